/*
 * Keeps the client's view of its own guild. Guild identity (ID, name, war, newbie and image flags)
 * is never cached here: each call reads the guild name info of character 1 in NkCharManager, so it
 * follows whatever that character holds. Members, applicants, fund, contribution, agit and golden
 * egg data sit in fields that the caller fills from server replies through the Set, Add and Clear
 * methods. The Send_ methods only post requests through SendPacket and change no field; new values
 * arrive later through those setters.
 */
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
	/// <summary>
	/// Only reported through GetMaxMemberNum; SetMemberList and AddJoin do not cap the list by it.
	/// </summary>
	public const int MAX_MEMBER = 30;
	/// <summary>
	/// Only returned by GetNewbieLimitTimeHour; nothing in this class compares times against it.
	/// </summary>
	public const int NEWBIE_LIMIT_HOUR = 72;
	// The donation unit NewGuild_Fund_MsgBoxDlg starts from; no packet sends another.
	private int m_i32FundDonation = 1000000;
	// No packet carries an exchange rate: 0 leaves the exchange out of the fund box.
	private int m_i32FundExchangeRate;
	private long m_i64Fund;
	private short m_i16AgitLevel;
	private long m_i64AgitExp;
	private bool m_bExistAgit;
	private int m_i32WeeklyContributeLevel;
	private int m_i32WeeklyContributeRewardLevel;
	private int m_i32GoldenEggGetCount;
	private bool m_bCanGoldenEggReward;
	private bool m_bAutoJoin;
	private long m_i64PowerJoinLimit;
	private string m_strGuildMessage = string.Empty;
	private string m_strGuildNotice = string.Empty;
	/// <summary>
	/// Replaced as a whole by SetMemberDailyResetInfo, which stores the given reference, not a
	/// copy.
	/// </summary>
	private MEMBER_DAILYRESET_INFO m_kDailyResetInfo = new MEMBER_DAILYRESET_INFO();
	/// <summary>
	/// Order is the server's order from SetMemberList, so GetMemberInfoFromIndex indexes into that
	/// order.
	/// </summary>
	private List<NewGuildMember> m_kMember = new List<NewGuildMember>();
	private List<NEWGUILD_APPLICANT_INFO> m_kApplicant = new List<NEWGUILD_APPLICANT_INFO>();
	/// <summary>
	/// Keyed by NPC type, so the guild holds at most one entry per type; adding a type again
	/// replaces its entry.
	/// </summary>
	private Dictionary<byte, AGIT_NPC_SUB_DATA> m_kAgitNPC = new Dictionary<byte, AGIT_NPC_SUB_DATA>();
	/// <summary>
	/// Handed out by reference through GetRewardPersonInfoList; the golden egg reward notice is the
	/// only place here that empties it.
	/// </summary>
	private List<AGIT_GOLDENEGG_INFO_SUB_DATA> m_kRewardPersonInfo = new List<AGIT_GOLDENEGG_INFO_SUB_DATA>();
	/// <summary>
	/// Only appended to; neither Clear nor ClearAgit empties it.
	/// </summary>
	private List<NEWGUILD_CONTRIBUTE_DATA> m_kContributeData = new List<NEWGUILD_CONTRIBUTE_DATA>();

	/// <summary>
	/// Private, so no other class can construct it with new.
	/// </summary>
	private NewGuildManager()
	{
	}

	/// <summary>
	/// Returns null when character 1 is missing or is not an NrCharUser. Every guild identity
	/// getter and setter below goes through this lookup.
	/// </summary>
	private GUILD_NAME_INFO_CLIENT GetMyGuildNameInfo()
	{
		NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		return (kUser == null) ? null : kUser.GetUserGuildName();
	}

	public GUILD_NAME_INFO_CLIENT GetGuildNameInfo()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		// Without a user a new empty info is returned, so anything written into it is lost.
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

	/// <summary>
	/// Writes into the character's own info object, so the next GetGuildName returns the new name;
	/// without a user nothing changes.
	/// </summary>
	public void ChangeGuildName(string strGuildName)
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		if (kInfo != null)
			kInfo.m_strGuildName = strGuildName;
	}

	/// <summary>
	/// Message and notice are held only here, not in the character's guild name info.
	/// </summary>
	public void ChangeGuildMessage(string strMessage)		{ m_strGuildMessage = strMessage; }
	public string GetGuildMessage()							{ return m_strGuildMessage; }
	public void ChangeGuildNotice(string strNotice)			{ m_strGuildNotice = strNotice; }
	public string GetGuildNotice()							{ return m_strGuildNotice; }

	/// <summary>
	/// Whether the own guild has set its mark image (read by its mark, SetGuildMark).
	/// </summary>
	public void SetImage(bool bSetImage)
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		if (kInfo != null)
			kInfo.m_info.bIsSetImg = bSetImage;
	}

	/// <summary>
	/// The own character made the guild it now has: it is its master and first member.
	/// </summary>
	public void AddJoin()
	{
		// Builds the single member entry from the own character's person ID, name and level; the
		// level is cast to short.
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		NewGuildMember kMember = new NewGuildMember();
		kMember.m_i64PersonID = kCharManager.m_kMyCharInfo.m_PersonID;
		kMember.m_strCharName = kCharManager.GetCharName();
		kMember.m_eRank = NEWGUILD_RANK.MASTER;
		kMember.m_i16Level = (short)kCharManager.m_kMyCharInfo.GetLevel();
		kMember.m_bConnected = true;
		// Cleared first so the list ends up holding exactly this one master.
		m_kMember.Clear();
		m_kMember.Add(kMember);
	}

	/// <summary>
	/// The own character leaves the guild.
	/// </summary>
	public void Leave()
	{
		// Only swaps in an empty guild name info; members, applicants and agit data stay until
		// Clear or ClearAgit is called.
		NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
		if (kUser != null)
			kUser.SetUserGuildName(new GUILD_NAME_INFO_CLIENT());
	}

	public void Clear()
	{
		// The agit flag is reset but the agit level is not, so IsExistAgit stays true while the
		// level is above 0.
		m_kMember.Clear();
		m_kApplicant.Clear();
		m_bExistAgit = false;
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
		// Out-of-range indices, negative included, give null instead of throwing.
		return (nIndex < 0 || nIndex >= m_kMember.Count) ? null : m_kMember[nIndex];
	}

	public NewGuildMember GetMemberInfoFromPersonID(long i64PersonID)
	{
		// Returns the first member with that person ID, or null when there is none.
		return m_kMember.Find(x => x.GetPersonID() == i64PersonID);
	}

	private bool IsRank(long i64PersonID, NEWGUILD_RANK eRank)
	{
		NewGuildMember kMember = GetMemberInfoFromPersonID(i64PersonID);
		// A person who is not in the member list is never any rank.
		return kMember != null && kMember.GetRank() == eRank;
	}

	public bool IsMaster(long i64PersonID)					{ return IsRank(i64PersonID, NEWGUILD_RANK.MASTER); }
	public bool IsSubMaster(long i64PersonID)				{ return IsRank(i64PersonID, NEWGUILD_RANK.SUB_MASTER); }
	public bool IsOfficer(long i64PersonID)					{ return IsRank(i64PersonID, NEWGUILD_RANK.OFFICER); }

	/// <summary>
	/// The members as the server lists them (GS_NEWGUILD_MEMBER_LOG_ACK).
	/// </summary>
	public void SetMemberList(List<NEWGUILD_MEMBER_INFO> kList)
	{
		// Replaces the whole list; kList must not be null, since the foreach would throw.
		m_kMember.Clear();
		foreach (NEWGUILD_MEMBER_INFO kInfo in kList)
		{
			NewGuildMember kMember = new NewGuildMember();
			kMember.Set(kInfo);
			m_kMember.Add(kMember);
		}
	}

	public void AddApplicantInfo(NEWGUILD_APPLICANT_INFO kInfo)
	{
		// Appends with no duplicate check; only Clear empties applicants.
		m_kApplicant.Add(kInfo);
	}

	public bool IsAutoJoin()								{ return m_bAutoJoin; }
	public long GetPowerJoinLimit()							{ return m_i64PowerJoinLimit; }

	public void SetJoinCondition(bool bAutoJoin, long i64PowerJoinLimit)
	{
		m_bAutoJoin = bAutoJoin;
		m_i64PowerJoinLimit = i64PowerJoinLimit;
	}

	/// <summary>
	/// The own guild is a newbie guild as its name info says.
	/// </summary>
	public bool IsNewbieGuild()
	{
		GUILD_NAME_INFO_CLIENT kInfo = GetMyGuildNameInfo();
		// Needs both a valid info and the newbie flag, so having no user, or an info that IsValid
		// rejects, reads as not newbie.
		return kInfo != null && kInfo.m_info.IsValid() && kInfo.m_info.bIsNewbieGuild;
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

	public void SetFund(long i64Fund)						{ m_i64Fund = i64Fund; }
	public long GetFund()									{ return m_i64Fund; }
	public int GetFundDonation()							{ return m_i32FundDonation; }
	public int GetFundExchangeRate()						{ return m_i32FundExchangeRate; }
	public void SetWeeklyContributeLevel(int nLevel)		{ m_i32WeeklyContributeLevel = nLevel; }
	public int GetWeeklyContributeLevel()					{ return m_i32WeeklyContributeLevel; }
	public void SetWeeklyContributeRewardLevel(int nLevel)	{ m_i32WeeklyContributeRewardLevel = nLevel; }
	public int GetWeeklyContributeRewardLevel()				{ return m_i32WeeklyContributeRewardLevel; }

	/// <summary>
	/// Appends each entry as given, with no merging by member.
	/// </summary>
	public void AddContirubuteData(NEWGUILD_CONTRIBUTE_DATA kData)
	{
		m_kContributeData.Add(kData);
	}

	public List<NEWGUILD_CONTRIBUTE_DATA> GetContributeData()	{ return m_kContributeData; }

	public MEMBER_DAILYRESET_INFO GetMemberDailyResetInfo()	{ return m_kDailyResetInfo; }
	public void SetMemberDailyResetInfo(MEMBER_DAILYRESET_INFO kInfo)	{ m_kDailyResetInfo = kInfo; }

	// ---- agit ----

	public short GetAgitLevel()								{ return m_i16AgitLevel; }
	public void SetAgitLevel(short i16Level)				{ m_i16AgitLevel = i16Level; }
	public void SetAgitExp(long i64Exp)						{ m_i64AgitExp = i64Exp; }
	public long GetAgitExp()								{ return m_i64AgitExp; }

	/// <summary>
	/// A failed guild fund or agit request: its result shown as the guild's failures are.
	/// </summary>
	public void Set_Agit_Resut(int i32Result)
	{
		NewGuildInventory.ShowErrorMessage(i32Result);
	}

	/// <summary>
	/// Whether the guild has an agit (set once it is made).
	/// </summary>
	public void SetExitAgit(bool bExist)					{ m_bExistAgit = bExist; }
	/// <summary>
	/// Either source counts. Example: after Clear the flag is false, but a level of 3 still gives
	/// true; only after ClearAgit as well (level 0) does it give false.
	/// </summary>
	public bool IsExistAgit()								{ return m_bExistAgit || m_i16AgitLevel > 0; }

	public void ClearAgit()
	{
		// Leaves m_bExistAgit and the agit experience unchanged.
		m_i16AgitLevel = 0;
		m_kAgitNPC.Clear();
	}

	public void ClearAgitNPCSubData()
	{
		m_kAgitNPC.Clear();
	}

	public void AddAgitNPCData(AGIT_NPC_SUB_DATA kData)
	{
		// Overwrites any entry of the same NPC type.
		m_kAgitNPC[kData.ui8NPCType] = kData;
	}

	public AGIT_NPC_SUB_DATA GetAgitNPCSubDataFromNPCType(byte ui8NPCType)
	{
		AGIT_NPC_SUB_DATA kData = null;
		// TryGetValue leaves kData null for an unknown type.
		m_kAgitNPC.TryGetValue(ui8NPCType, out kData);
		return kData;
	}

	public bool IsAgitNPC(int nNPCType)
	{
		// The cast to byte wraps larger values, e.g. 257 is looked up as type 1.
		return m_kAgitNPC.ContainsKey((byte)nNPCType);
	}

	public void MakeAgitNPC(byte ui8NPCType)
	{
		// An existing entry is kept, so data stored by AddAgitNPCData is not replaced by a blank
		// one.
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
		// The acknowledgement only records a blank entry for the type; its other fields stay at
		// their defaults until AddAgitNPCData sets them.
		MakeAgitNPC(kAck.ui8NPCType);
	}

	public void Set_GS_NEWGUILD_AGIT_NPC_USE_ACK(int i32Result)
	{
		// The use result is only shown as a message; no NPC data changes.
		Set_Agit_Resut(i32Result);
	}

	public int GetGoldenEggGetCount()						{ return m_i32GoldenEggGetCount; }
	public void SetGoldenEggGetCount(int nCount)			{ m_i32GoldenEggGetCount = nCount; }
	public void SetCanGoldenEggReward(bool bCan)			{ m_bCanGoldenEggReward = bCan; }
	public bool IsCanGoldenEggReward()						{ return m_bCanGoldenEggReward; }
	public List<AGIT_GOLDENEGG_INFO_SUB_DATA> GetRewardPersonInfoList()	{ return m_kRewardPersonInfo; }

	/// <summary>
	/// The golden egg's reward was given out: no more reward is waiting.
	/// </summary>
	public void GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY()
	{
		// Empties the list handed out by GetRewardPersonInfoList, so callers holding it see it
		// empty too.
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
		// The fund field is not changed here; the new total comes in only through SetFund.
		kReq.i64Fund = i64Fund;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWGUILD_DONATION_FUND_REQ, kReq);
	}
}
