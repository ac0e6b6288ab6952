/*
 * Keeps a user character's look on top of NrCharBase: a shape record names the face soldier, and
 * that soldier's kind overrides the person's kind; the class also holds the guild name and a list
 * of sub character kinds. Each change to kind, face or parts first writes the new values into the
 * person or shape info and then calls Init3DModel, so the model is rebuilt from data that is
 * already updated.
 */
using System.Collections.Generic;
using GAME;

/// <summary>
/// A user's character: a person with soldiers, a face (shape) taken from one soldier, its guild
/// name and the sub characters that follow it.
/// </summary>
public class NrCharUser : NrCharBase
{
	/// <summary>
	/// A face kind above 0 takes the place of the person's kind in GetCharKind.
	/// </summary>
	private CHAR_SHAPE_INFO m_kShapeInfo = new CHAR_SHAPE_INFO();
	private GUILD_NAME_INFO_CLIENT m_kGuildName = new GUILD_NAME_INFO_CLIENT();
	private List<int> m_kSubCharKind = new List<int>();

	protected override NrPersonInfoBase CreatePersonInfo()
	{
		return new NrPersonInfoUser();
	}

	public NrPersonInfoUser GetPersonInfoUser()
	{
		// The as cast gives null if the person info is not an NrPersonInfoUser; CreatePersonInfo
		// creates one of that type.
		return m_kPersonInfo as NrPersonInfoUser;
	}

	/// <summary>
	/// A character of the account's list: its person and its leader soldier in slot 0.
	/// </summary>
	public void SetCharListInfo(int nCharID, PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO kInfo)
	{
		m_kIDInfo.m_nClientID = nCharID;
		m_kPersonInfo.SetPersonID(kInfo.PersonID);
		m_kPersonInfo.SetCharName(TKString.NEWString(kInfo.szCharName));
		m_kPersonInfo.SetCharKind(0, kInfo.CharKind);
		m_kPersonInfo.SetBasePart(kInfo.kBasePart);
		NkSoldierInfo kLeader = m_kPersonInfo.GetSoldierInfo(0);
		// Init runs before the setters so that it cannot undo the values written below.
		kLeader.Init();
		kLeader.SetSolID(kInfo.SolID);
		kLeader.SetCharKind(kInfo.CharKind);
		kLeader.SetLevel(kInfo.Level);
		kLeader.SetSolPosType(NkSoldierInfo.SOLPOS_BATTLE);
		// The leader is also the face here, so GetCharKind returns the kind of the list entry.
		m_kShapeInfo.nFaceCharKind = kInfo.CharKind;
		m_kShapeInfo.nFaceCharSolID = kInfo.SolID;
		Init3DModel();
	}

	public override int GetCharKind()
	{
		if (m_kShapeInfo.nFaceCharKind > 0)
			return m_kShapeInfo.nFaceCharKind;
		return base.GetCharKind();
	}

	public void ChangeCharModel(int nFaceCharKind, byte nFaceGrade, long nFaceSolID, int nFaceCostumeUnique, bool bFaceCostumeOn, int nFaceFlyLevel, byte nArtifactParam)
	{
		m_kShapeInfo.nFaceCharKind = nFaceCharKind;
		m_kShapeInfo.nFaceGrade = nFaceGrade;
		m_kShapeInfo.nFaceCharSolID = nFaceSolID;
		m_kShapeInfo.nFaceCostumeUnique = nFaceCostumeUnique;
		m_kShapeInfo.bFaceCostumeOn = bFaceCostumeOn;
		m_kShapeInfo.nFaceFlyLevel = nFaceFlyLevel;
		m_kShapeInfo.nArtifactParam = nArtifactParam;
		Init3DModel();
	}

	public void ChangeCharPartInfo(NrCharPartInfo kPartInfo, bool bBasePart, bool bEquipPart)
	{
		NrCharPartInfo kMyPart = m_kPersonInfo.GetPartInfo();
		// SetData copies element by element, so later changes to kPartInfo do not reach this
		// character. The model is rebuilt even when both flags are false.
		if (bBasePart)
			kMyPart.m_kBasePart.SetData(kPartInfo.m_kBasePart);
		if (bEquipPart)
			kMyPart.m_kEquipPart.SetData(kPartInfo.m_kEquipPart);
		Init3DModel();
	}

	/// <summary>
	/// Rebuilds the shown equipment from the leader soldier's equipped items.
	/// </summary>
	public void ChangeEquipItem()
	{
		NkSoldierInfo kLeader = GetUserSoldierInfo();
		// Without a leader soldier, the parts and the model stay as they are.
		if (kLeader == null)
			return;
		m_kPersonInfo.GetPartInfo().m_kEquipPart.SetFromEquipItem(kLeader.GetEquipItemInfo());
		Init3DModel();
	}

	public void SetReadyPartInfo()
	{
		ChangeEquipItem();
	}

	public void SetClassChage(int nCharKind)
	{
		m_kPersonInfo.SetCharKind(0, nCharKind);
		NkSoldierInfo kLeader = GetUserSoldierInfo();
		if (kLeader != null)
			kLeader.SetCharKind(nCharKind);
		// The face follows the new kind only when no face soldier is set (ID 0) or the face
		// soldier is the leader. A different face soldier keeps its own kind.
		if (m_kShapeInfo.nFaceCharSolID == 0 || (kLeader != null && m_kShapeInfo.nFaceCharSolID == kLeader.GetSolID()))
			m_kShapeInfo.nFaceCharKind = nCharKind;
		Init3DModel();
	}

	public void SetCharKind(int nCharKind, bool bMake3DModel = true)
	{
		m_kPersonInfo.SetCharKind(0, nCharKind);
		// Passing false lets a caller make more changes and then build the model once.
		if (bMake3DModel)
			Init3DModel();
	}

	public long GetFaceSolID()
	{
		return m_kShapeInfo.nFaceCharSolID;
	}

	public int GetFaceCharKind()
	{
		return m_kShapeInfo.nFaceCharKind;
	}

	public bool GetFaceCostumeOn()
	{
		return m_kShapeInfo.bFaceCostumeOn;
	}

	public NkSoldierInfo GetUserSoldierInfo()
	{
		return m_kPersonInfo.GetLeaderSoldierInfo();
	}

	public void SetGrade(short i16Grade)
	{
	}

	public GUILD_NAME_INFO_CLIENT GetUserGuildName()
	{
		return m_kGuildName;
	}

	/// <summary>Without a guild (the name shown on the character goes away).</summary>
	public void SetUserGuildName()
	{
		SetUserGuildName(new GUILD_NAME_INFO_CLIENT());
	}

	public void SetUserGuildName(GUILD_NAME_INFO_CLIENT kGuildName)
	{
		// The guild is stored before the refresh so that the refreshed name reads the new guild.
		m_kGuildName = kGuildName;
		RefreshCharName(true);
	}

	public void SetSubCharKindFromList(int[] arSubCharKind)
	{
		m_kSubCharKind.Clear();
		for (int i = 0; i < arSubCharKind.Length; i++)
		{
			// Entries of 0 or below are dropped, and the old list is replaced rather than merged.
			if (arSubCharKind[i] > 0)
				m_kSubCharKind.Add(arSubCharKind[i]);
		}
	}

	public void DeleteSubCharAll()
	{
		m_kSubCharKind.Clear();
	}

	public void SetFollowCharPersonID(long i64PersonID, string strName)
	{
	}
}
