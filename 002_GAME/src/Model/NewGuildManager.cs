using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The own guild: its name and image (taken from the own character's guild name), members and
/// applicants, fund, agit (level, experience, NPCs, golden egg) and the daily reset data of the own
/// membership.
/// </summary>
public class NewGuildManager
{
	public const int AGIT_MAP_INDEX = 12;
	public const int MAX_MEMBER = 30;
	public const int NEWBIE_LIMIT_HOUR = 72;
	private int m_i32FundDonation = 10000;
	private int m_i32FundExchangeRate = 100;
	private short m_i16AgitLevel;
	private int m_i32GoldenEggGetCount;
	private bool m_bAutoJoin;
	private long m_i64PowerJoinLimit;
	private MEMBER_DAILYRESET_INFO m_kDailyResetInfo = new MEMBER_DAILYRESET_INFO();
	private List<NewGuildMember> m_kMember = new List<NewGuildMember>();
	private List<NEWGUILD_APPLICANT_INFO> m_kApplicant = new List<NEWGUILD_APPLICANT_INFO>();
	private Dictionary<byte, AGIT_NPC_SUB_DATA> m_kAgitNPC = new Dictionary<byte, AGIT_NPC_SUB_DATA>();
	private List<AGIT_GOLDENEGG_INFO_SUB_DATA> m_kRewardPersonInfo = new List<AGIT_GOLDENEGG_INFO_SUB_DATA>();
	private List<NEWGUILD_CONTRIBUTE_DATA> m_kContributeData = new List<NEWGUILD_CONTRIBUTE_DATA>();

	private NewGuildManager()
	{
	}

	private GUILD_NAME_INFO_CLIENT GetMyGuildNameInfo()
	{
		NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		return (kUser == null) ? null : kUser.GetUserGuildName();
	}

	public GUILD_NAME_INFO_CLIENT GetGuildNameInfo()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		return (kInfo == null) ? new GUILD_NAME_INFO_CLIENT() : kInfo;
	}

	public long GetGuildID()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		return (kInfo == null) ? 0L : kInfo.m_info.i64GuildID;
	}

	public string GetGuildName()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		return (kInfo == null) ? string.Empty : kInfo.m_strGuildName;
	}

	public bool IsGuildWar()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		return kInfo != null && kInfo.m_info.bIsGuildWar;
	}

	public void ChangeGuildName(string strGuildName)
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		if (kInfo != null)
			kInfo.m_strGuildName = strGuildName;
	}

	public void ChangeGuildMessage(string strMessage)		{ }
	public void ChangeGuildNotice(string strNotice)			{ }
	public void SetImage(bool bSetImage)					{ }

	public void AddJoin()
	{
	}

	/// <summary>
	/// The own character leaves the guild.
	/// </summary>
	public void Leave()
	{
		NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (kUser != null)
			kUser.SetUserGuildName(new GUILD_NAME_INFO_CLIENT());
	}

	public void Clear()
	{
		m_kMember.Clear();
		m_kApplicant.Clear();
	}

	/// <summary>Closes the guild's screens (its member list and the master's menu).</summary>
	public void ClearDlg()
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWGUILD_MEMBER_DLG);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWGUILD_ADMIN_MENU_DLG);
	}

	// ---- members ----

	public int GetMemberCount()								{ return m_kMember.Count; }
	public int GetMaxMemberNum()							{ return MAX_MEMBER; }

	public NewGuildMember GetMemberInfoFromIndex(int nIndex)
	{
		return (nIndex < 0 || nIndex >= m_kMember.Count) ? null : m_kMember[nIndex];
	}

	public NewGuildMember GetMemberInfoFromPersonID(long i64PersonID)
	{
		return m_kMember.Find(x => x.GetPersonID() == i64PersonID);
	}

	private bool IsRank(long i64PersonID, NEWGUILD_RANK eRank)
	{
		NewGuildMember kMember = GetMemberInfoFromPersonID(i64PersonID);
		return kMember != null && kMember.GetRank() == eRank;
	}

	public bool IsMaster(long i64PersonID)					{ return IsRank(i64PersonID, NEWGUILD_RANK.MASTER); }
	public bool IsSubMaster(long i64PersonID)				{ return IsRank(i64PersonID, NEWGUILD_RANK.SUB_MASTER); }
	public bool IsOfficer(long i64PersonID)					{ return IsRank(i64PersonID, NEWGUILD_RANK.OFFICER); }

	public void AddApplicantInfo(NEWGUILD_APPLICANT_INFO kInfo)
	{
		m_kApplicant.Add(kInfo);
	}

	public bool IsAutoJoin()								{ return m_bAutoJoin; }
	public long GetPowerJoinLimit()							{ return m_i64PowerJoinLimit; }

	/// <summary>
	/// A guild younger than the newbie limit is a newbie guild (it has fewer members than half).
	/// </summary>
	public bool IsNewbieGuild()
	{
		return GetGuildID() > 0L && m_kMember.Count < MAX_MEMBER / 2 && m_i16AgitLevel <= 1;
	}

	public int GetNewbieLimitTimeHour()						{ return NEWBIE_LIMIT_HOUR; }

	public UIBaseInfoLoader GetGuildDefaultTexture()
	{
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_GuildMark");
	}

	public UIBaseInfoLoader GetGuildDefaultTexture_NewBieGuild()
	{
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_GuildMarkNewbie");
	}

	// ---- fund and contribution ----

	public void SetFund(long i64Fund)						{ }
	public int GetFundDonation()							{ return m_i32FundDonation; }
	public int GetFundExchangeRate()						{ return m_i32FundExchangeRate; }
	public void SetWeeklyContributeLevel(int nLevel)		{ }
	public void SetWeeklyContributeRewardLevel(int nLevel)	{ }

	public void AddContirubuteData(NEWGUILD_CONTRIBUTE_DATA kData)
	{
		m_kContributeData.Add(kData);
	}

	public MEMBER_DAILYRESET_INFO GetMemberDailyResetInfo()	{ return m_kDailyResetInfo; }
	public void SetMemberDailyResetInfo(MEMBER_DAILYRESET_INFO kInfo)	{ m_kDailyResetInfo = kInfo; }

	// ---- agit ----

	public short GetAgitLevel()								{ return m_i16AgitLevel; }
	public void SetAgitLevel(short i16Level)				{ m_i16AgitLevel = i16Level; }
	public void SetAgitExp(long i64Exp)						{ }
	public void Set_Agit_Resut(int i32Result)				{ }
	public void SetExitAgit(bool bExit)						{ }

	public void ClearAgit()
	{
		m_i16AgitLevel = 0;
		m_kAgitNPC.Clear();
	}

	public void ClearAgitNPCSubData()
	{
		m_kAgitNPC.Clear();
	}

	public void AddAgitNPCData(AGIT_NPC_SUB_DATA kData)
	{
		m_kAgitNPC[kData.ui8NPCType] = kData;
	}

	public AGIT_NPC_SUB_DATA GetAgitNPCSubDataFromNPCType(byte ui8NPCType)
	{
		AGIT_NPC_SUB_DATA kData = null;
		m_kAgitNPC.TryGetValue(ui8NPCType, out kData);
		return kData;
	}

	public bool IsAgitNPC(int nNPCType)
	{
		return m_kAgitNPC.ContainsKey((byte)nNPCType);
	}

	public void MakeAgitNPC(byte ui8NPCType)
	{
		if (!m_kAgitNPC.ContainsKey(ui8NPCType))
		{
			AGIT_NPC_SUB_DATA kData = new AGIT_NPC_SUB_DATA();
			kData.ui8NPCType = ui8NPCType;
			m_kAgitNPC[ui8NPCType] = kData;
		}
	}

	public void DelAgitNPC(byte ui8NPCType)
	{
		m_kAgitNPC.Remove(ui8NPCType);
	}

	public void Set_GS_NEWGUILD_AGIT_ADD_NPC_ACK(GS_NEWGUILD_AGIT_ADD_NPC_ACK kAck)
	{
		MakeAgitNPC(kAck.ui8NPCType);
	}

	public void Set_GS_NEWGUILD_AGIT_NPC_USE_ACK(int i32Result)
	{
	}

	public int GetGoldenEggGetCount()						{ return m_i32GoldenEggGetCount; }
	public void SetGoldenEggGetCount(int nCount)			{ m_i32GoldenEggGetCount = nCount; }
	public void SetCanGoldenEggReward(bool bCan)			{ }
	public List<AGIT_GOLDENEGG_INFO_SUB_DATA> GetRewardPersonInfoList()	{ return m_kRewardPersonInfo; }

	/// <summary>
	/// The golden egg's reward was given out: no more reward is waiting.
	/// </summary>
	public void GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY()
	{
		m_kRewardPersonInfo.Clear();
	}

	// ---- requests ----

	public void Send_GS_NEWGUILD_INFO_REQ(int nType)
	{
		GS_NEWGUILD_INFO_REQ kReq = new GS_NEWGUILD_INFO_REQ();
		kReq.i32Type = nType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_INFO_REQ, kReq);
	}

	public void Send_GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ()
	{
		GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ kReq = new GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ, kReq);
	}

	public void Send_GS_NEWGUILD_DONATION_FUND_REQ(long i64Fund)
	{
		GS_NEWGUILD_DONATION_FUND_REQ kReq = new GS_NEWGUILD_DONATION_FUND_REQ();
		kReq.i64Fund = i64Fund;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_DONATION_FUND_REQ, kReq);
	}
}
