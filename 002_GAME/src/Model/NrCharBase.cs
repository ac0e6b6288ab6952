using GAME;
using UnityEngine;

/// <summary>
/// A character in the world: its IDs, its person info (name, position, soldiers), its state flags
/// and its mover. The 3D side (m_k3DChar) only goes through the engine stand-in.
/// </summary>
public class NrCharBase
{
	public enum e3DCharStep
	{
		NONE,
		CREATE,
		LOADING,
		CHARACTION,
		DIED,
		DELETE
	}

	protected NkCharIDInfo m_kIDInfo = new NkCharIDInfo();
	protected NrPersonInfoBase m_kPersonInfo;
	public NrCharMove m_kCharMove;
	public Nr3DCharBase m_k3DChar;
	public e3DCharStep m_e3DCharStep = e3DCharStep.NONE;

	protected long m_nCharState;

	public NrCharBase()
	{
		m_kPersonInfo = CreatePersonInfo();
		m_kCharMove = new NrCharMove(this);
	}

	protected virtual NrPersonInfoBase CreatePersonInfo()
	{
		return new NrPersonInfoBase();
	}

	/// <summary>
	/// Takes the server's make info: IDs, person, kind, name, position and speed. The model is made
	/// right after, so the character can act.
	/// </summary>
	public virtual void SetMakeCharInfo(int nCharID, NEW_MAKECHAR_INFO kInfo)
	{
		m_kIDInfo.m_nClientID = nCharID;
		m_kIDInfo.m_nCharUnique = kInfo.CharUnique;
		m_kPersonInfo.SetPersonID(kInfo.PersonID);
		m_kPersonInfo.SetCharKind(0, kInfo.CharKind);
		m_kPersonInfo.SetCharName(TKString.NEWString(kInfo.CharName));
		m_kPersonInfo.SetCharPos(kInfo.CharPos.x, kInfo.CharPos.y, kInfo.CharPos.z);
		m_kPersonInfo.SetDirection(kInfo.Direction.x, kInfo.Direction.y, kInfo.Direction.z);
		Init3DModel();
	}

	public NkCharIDInfo GetIDInfo()
	{
		return m_kIDInfo;
	}

	public int GetID()
	{
		return m_kIDInfo.m_nClientID;
	}

	public short GetCharUnique()
	{
		return m_kIDInfo.m_nCharUnique;
	}

	public NrPersonInfoBase GetPersonInfo()
	{
		return m_kPersonInfo;
	}

	public long GetPersonID()
	{
		return m_kPersonInfo.GetPersonID();
	}

	public virtual int GetCharKind()
	{
		return m_kPersonInfo.GetKind(0);
	}

	public string GetCharName()
	{
		return m_kPersonInfo.GetCharName();
	}

	public NrCharKindInfo GetCharKindInfo()
	{
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(GetCharKind());
	}

	public bool IsCharKindATB(int nATBIndex, CHARKIND_INFO.eATB_IDX eIdx)
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		if (kInfo == null)
			return false;
		return kInfo.IsATB(1L << nATBIndex, eIdx);
	}

	public bool IsReayCreateCharInfo()
	{
		return GetCharKind() > 0 && GetPersonID() != 0L;
	}

	/// <summary>
	/// Makes the character's model through the engine stand-in and puts it at the person position.
	/// </summary>
	public virtual void Init3DModel()
	{
		if (m_k3DChar != null)
			m_k3DChar.Release();
		m_k3DChar = new Nr3DCharBase(GetCharName());
		m_k3DChar.SetPosition(m_kPersonInfo.GetCharPos());
		m_e3DCharStep = e3DCharStep.CHARACTION;
	}

	public virtual void Release()
	{
		if (m_k3DChar != null)
		{
			m_k3DChar.Release();
			m_k3DChar = null;
		}
		m_kCharMove.MoveStop(true, false);
		m_e3DCharStep = e3DCharStep.DELETE;
	}

	public e3DCharStep Get3DCharStep()
	{
		return m_e3DCharStep;
	}

	public bool IsReady3DModel()
	{
		return m_k3DChar != null && m_e3DCharStep == e3DCharStep.CHARACTION;
	}

	public bool IsReadyCharAction()
	{
		return IsReady3DModel() && !m_kCharMove.IsMoving();
	}

	public GameObject GetCharObject()
	{
		if (m_k3DChar == null)
			return null;
		return m_k3DChar.GetRootGameObject();
	}

	public Vector3 GetCenterPosition()
	{
		return m_kPersonInfo.GetCharPos() + new Vector3(0f, 1f, 0f);
	}

	public Vector3 GetCameraPosition()
	{
		return m_kPersonInfo.GetCharPos() + new Vector3(0f, 5f, -8f);
	}

	public void SetPosition(Vector3 vPos)
	{
		m_kPersonInfo.SetCharPos(vPos.x, vPos.y, vPos.z);
		if (m_k3DChar != null)
			m_k3DChar.SetPosition(vPos);
	}

	public void SetSpeed(float fSpeed)
	{
	}

	public void SetLookAt(float x, float y, float z)
	{
		Vector3 vPos = m_kPersonInfo.GetCharPos();
		m_kPersonInfo.SetDirection(x - vPos.x, 0f, z - vPos.z);
	}

	public void MoveTo(POS3D kPos)
	{
		MoveTo(new Vector3(kPos.x, kPos.y, kPos.z));
	}

	public void MoveTo(float x, float y, float z)
	{
		MoveTo(new Vector3(x, y, z));
	}

	public void MoveTo(Vector3 vPos)
	{
		m_kCharMove.MoveTo(vPos);
	}

	/// <summary>
	/// Puts the character at the start point at once and sends it on to the destination.
	/// </summary>
	public void MoveToFast(POS3D kStart, POS3D kDest)
	{
		m_kCharMove.MoveStop(true, false);
		SetPosition(new Vector3(kStart.x, kStart.y, kStart.z));
		MoveTo(kDest);
	}

	/// <summary>
	/// With bNow the character sits at once facing kLookAt; otherwise it sits when its move ends.
	/// </summary>
	public void SitDown(bool bNow, POS3D kLookAt)
	{
		m_kCharMove.SetSitDownReserved(!bNow);
		if (bNow)
		{
			SetLookAt(kLookAt.x, kLookAt.y, kLookAt.z);
		}
	}

	public void ClearReservedMoveTarget()
	{
		m_kCharMove.ClearReservedMoveTarget();
	}

	public void SetCharState_ALL(long nState)
	{
		m_nCharState = nState;
	}

	public void SetCharState(long nState)
	{
		m_nCharState |= nState;
	}

	public void DelCharState(long nState)
	{
		m_nCharState &= ~nState;
	}

	public void SetAnimationFromState()
	{
		if (m_k3DChar != null)
			m_k3DChar.SetAnimation(m_nCharState == 0 ? "stay" : "state" + m_nCharState);
	}

	public void SetIndunCharATB(long nATB)
	{
	}

	public void SetIndunTriggerAnimation(bool bSet, eCharAnimationType eAniType, int nLoopCount, eCharAnimationType eOrgAniType)
	{
		if (m_k3DChar != null)
			m_k3DChar.SetAnimation(eAniType.ToString());
	}

	public void MakeChatText(string strText)
	{
		MakeChatText(strText, false);
	}

	public void MakeChatText(string strText, bool bNotify)
	{
		if (m_k3DChar != null)
			m_k3DChar.SetChatText(strText);
	}

	public void RefreshCharName(bool bShow)
	{
		if (m_k3DChar != null)
			m_k3DChar.SetName(bShow ? GetCharName() : string.Empty);
	}

	public void DeleteQuestMonsterEffect()
	{
	}
}
