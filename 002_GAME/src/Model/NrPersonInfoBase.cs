using GAME;
using UnityEngine;

/// <summary>
/// The person behind a character: person ID, name, kind, position and facing, drawn parts and its
/// six battle slots of soldiers.
/// </summary>
public class NrPersonInfoBase
{
	public const int MAX_KIND = NrSoldierList.MAX_SOLDIER;

	protected long m_i64PersonID;
	protected string m_strCharName = string.Empty;
	protected int[] m_arCharKind = new int[MAX_KIND];
	protected Vector3 m_vCharPos = Vector3.zero;
	protected Vector3 m_vDirection = Vector3.forward;
	protected NrCharPartInfo m_kPartInfo = new NrCharPartInfo();
	protected CHAR_SHAPE_INFO m_kShapeInfo = new CHAR_SHAPE_INFO();
	public NrSoldierList m_kSoldierList = new NrSoldierList();

	public long GetPersonID()
	{
		return m_i64PersonID;
	}

	public void SetPersonID(long i64PersonID)
	{
		m_i64PersonID = i64PersonID;
	}

	public string GetCharName()
	{
		return m_strCharName;
	}

	public void SetCharName(string strCharName)
	{
		m_strCharName = strCharName;
	}

	public int GetKind(int nIndex)
	{
		if (nIndex < 0 || nIndex >= MAX_KIND)
			return 0;
		return m_arCharKind[nIndex];
	}

	/// <summary>
	/// The kind shown for a slot; slot 0 is the person's own (leader) kind.
	/// </summary>
	public void SetCharKind(int nIndex, int nCharKind)
	{
		if (nIndex < 0 || nIndex >= MAX_KIND)
			return;
		m_arCharKind[nIndex] = nCharKind;
	}

	/// <summary>Where the character is on the screen (the main camera's view), zero without a camera.</summary>
	public Vector3 GetScreenPos()
	{
		Camera kCamera = Camera.main;
		if (kCamera == null)
			return Vector3.zero;
		return kCamera.WorldToScreenPoint(GetCharPos());
	}

	public Vector3 GetCharPos()
	{
		return m_vCharPos;
	}

	public void SetCharPos(float x, float y, float z)
	{
		m_vCharPos = new Vector3(x, y, z);
	}

	public Vector3 GetDirection()
	{
		return m_vDirection;
	}

	public void SetDirection(float x, float y, float z)
	{
		m_vDirection = new Vector3(x, y, z);
	}

	public NrCharPartInfo GetPartInfo()
	{
		return m_kPartInfo;
	}

	public void SetBasePart(NrCharBasePart kBasePart)
	{
		m_kPartInfo.m_kBasePart.SetData(kBasePart);
	}

	public void SetShapeInfo(CHAR_SHAPE_INFO kShapeInfo)
	{
		m_kShapeInfo.nFaceCharKind = kShapeInfo.nFaceCharKind;
		m_kShapeInfo.nFaceGrade = kShapeInfo.nFaceGrade;
		m_kShapeInfo.kPartInfo.Set(kShapeInfo.kPartInfo);
		m_kPartInfo.Set(kShapeInfo.kPartInfo);
	}

	public NrSoldierList GetSoldierList()
	{
		return m_kSoldierList;
	}

	public NkSoldierInfo GetSoldierInfo(int nIndex)
	{
		return m_kSoldierList.GetSoldierInfo(nIndex);
	}

	public NkSoldierInfo GetLeaderSoldierInfo()
	{
		return m_kSoldierList.GetSoldierInfo(0);
	}

	/// <summary>
	/// A soldier record for a battle slot; slot 0 also gives the person its kind.
	/// </summary>
	public void SetSoldierInfo(int nIndex, GAME.SOLDIER_INFO kInfo)
	{
		m_kSoldierList.SetSoldierInfo(nIndex, kInfo);
		SetCharKind(nIndex, kInfo.CharKind);
	}

	public virtual NkSoldierInfo GetSoldierInfoFromSolID(long i64SolID)
	{
		return m_kSoldierList.GetSoldierInfoBySolID(i64SolID);
	}

	/// <summary>
	/// Level of the soldier; 0 asks for the leader.
	/// </summary>
	public int GetLevel(long i64SolID)
	{
		NkSoldierInfo kSolInfo = (i64SolID == 0L) ? GetLeaderSoldierInfo() : GetSoldierInfoFromSolID(i64SolID);
		return (kSolInfo == null) ? 0 : kSolInfo.GetLevel();
	}
}
