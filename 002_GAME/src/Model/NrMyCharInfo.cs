/*
 * Holds the own character's state beyond its person info. Packet handlers push data in through Set
 * and Add methods, and screens read it back through getters that return 0, null or false when
 * nothing is stored. Soldier lookups draw on three sources: the person info of char 1 from
 * NkCharManager (the battle slots), the ready list and the warehouse. The face getters resolve the
 * face soldier through character sub data 0. The activity maximum follows the VIP level that is
 * kept in that same sub data map.
 */
using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;

/// <summary>
/// Everything the client keeps about the own character beyond its person: money, activity points,
/// the character's sub/detail/week/month data, the ready list, the warehouse, military groups,
/// demigod knights, friends, player and leader skills, missions, and the per-content records
/// (arena, colosseum, babel tower, bounty hunt, vouchers, adventure, attendance).
/// </summary>
public class NrMyCharInfo
{
	// ---- account and place ----
	public long m_PersonID;
	public long m_SN;
	public long m_Money;
	public string m_szServerName = string.Empty;
	public string m_szWorldType = string.Empty;
	public string m_szChannel = string.Empty;
	public NrCharMapInfo m_kCharMapInfo = new NrCharMapInfo();
	public int m_nIndunUnique = -1;
	public bool m_bNoMove;
	public bool m_bGameConnected;
	public bool m_bRequestFollowCharPos;
	public byte m_i8WeekDay;
	public byte m_i8WeekDayCompleteCount;
	public NkFriendInfo m_kFriendInfo = new NkFriendInfo();

	// ---- activity points ----
	public int m_nActivityPoint;
	/// <summary>
	/// Starts at 0 and is set by SetActivityMax or SetActivityPointMax. SetActivityPoint clamps to
	/// it, so until one of those runs, any positive point is clamped to 0.
	/// </summary>
	public int m_nMaxActivityPoint;

	// ---- plain values the screens and handlers set and read ----
	public string IntroMsg { get; set; } = string.Empty;
	public long DepolyCombatPower { get; set; }
	public int HP_Auth { get; set; }
	public eDEBT_STATE DebtState { get; set; }
	public int CustomerAnswerCount { get; set; }
	public byte ChatChannel { get; set; }
	public int BountyHuntUnique { get; set; }
	public long NextRefreshTime { get; set; }
	public bool UserPortrait { get; set; }
	public Texture2D UserPortraitTexture { get; set; }
	public int PlunderRank { get; set; }
	public string PlunderCharName { get; set; } = string.Empty;
	public int PlunderCharLevel { get; set; }
	public int PlunderMoney { get; set; }

	// The grade and rank the arena screens show are those of the latest rank data (SET_ARENA_LAST_RANK_DATA).
	public int Arena_Grade { get { return (m_kArenaLastRankData == null) ? 0 : m_kArenaLastRankData.GRADE; } }
	public int Arena_Point { get; set; }
	public int Arena_Rank { get { return (m_kArenaLastRankData == null) ? 0 : m_kArenaLastRankData.RANK; } }
	public int Arena_TotalCount { get; set; }
	public int Arena_WinCount { get; set; }
	public int Arena_TicketNum { get; set; } = -1;	// negative until the arena data is loaded
	public int Arena_LastWeek_Grade { get { return (m_kArenaLastWeekRankData == null) ? 0 : m_kArenaLastWeekRankData.GRADE; } }
	public bool Arena_ExistTargets { get; set; }
	public int ArenaReward { get; set; }
	public string ArenaWorldName { get; set; } = string.Empty;
	public byte ArenaSelectBatchIndex { get; set; }

	public int ColosseumGrade { get; set; }
	public int ColosseumGradePoint { get; set; }
	public int ColosseumOldGrade { get; set; }
	public int ColosseumOldRank { get; set; }
	public int ColosseumWinCount { get; set; }
	public bool ColosseumMatching { get; set; }
	public bool Tournament { get; set; }

	public byte NewColosseumGrade { get; set; }
	public int NewColosseumPoint { get; set; }
	public int NewColosseumRank { get; set; }
	public int NewColosseumTotalUserCount { get; set; }
	public bool IsCanGetNewColosseumReward { get; set; }

	public int InfinityBattle_Rank { get; set; }
	public int InfinityBattle_OldRank { get; set; }
	public int InifBattle_TotalCount { get; set; }
	public int InifBattle_WinCount { get; set; }
	public int InfiBattleStraightWin { get; set; }
	public byte InfiBattleReward { get; set; }
	public int InfiBattleCharLevel { get; set; }

	public short BabelAbyssClearFloor { get; set; }
	public int Adventure_RepeatPoint { get; set; }
	public long Adventure_RepeatNextTime { get; set; }

	public byte ConsecutivelyattendanceCurrentNum { get; set; }
	public byte ConsecutivelyattendanceTotalNum { get; set; }
	public bool ConsecutivelyattendanceReward { get; set; }
	public byte ConsecutivelyattendanceRewardType { get; set; }
	public EVENT_ATTENDANCE LastEventAttendanceInfo { get; set; } = new EVENT_ATTENDANCE();

	// ---- soldiers ----
	private NkReadySolList m_kReadySolList = new NkReadySolList();
	private NrSolWarehouse m_kSolWarehouse = new NrSolWarehouse();
	private NkMilitaryList m_kMilitaryList = new NkMilitaryList();
	/// <summary>
	/// Demigod knight soldiers, keyed by their own sol ID and kept apart from the ready list and
	/// the warehouse.
	/// </summary>
	private Dictionary<long, NkSoldierInfo> m_kDemigodKnights = new Dictionary<long, NkSoldierInfo>();

	// ---- character data by type ----
	private Dictionary<int, long> m_kCharSubData = new Dictionary<int, long>();
	private Dictionary<int, long> m_kCharDetail = new Dictionary<int, long>();
	private Dictionary<int, long> m_kCharWeekData = new Dictionary<int, long>();
	private Dictionary<int, long> m_kCharMonthData = new Dictionary<int, long>();
	private List<int> m_kSolGuideCharKind = new List<int>();
	private List<int> m_kTreasureMapIndex = new List<int>();

	// ---- skills ----
	private Dictionary<int, int> m_kPlayerSkill = new Dictionary<int, int>();
	/// <summary>
	/// Holds one entry per skill unique; ADD_LEADERSKLL updates a matching entry instead of adding
	/// a second one.
	/// </summary>
	private List<LEADER_SOLDIER_SKILL_DATA> m_kLeaderSkill = new List<LEADER_SOLDIER_SKILL_DATA>();

	// ---- content records ----
	private CPeriodEventUserData m_kPeriodEventUserData = new CPeriodEventUserData();
	private UserChallengeInfo m_kUserChallengeInfo = new UserChallengeInfo();
	private Dictionary<byte, CMissionData> m_kMissionData = new Dictionary<byte, CMissionData>();
	private Dictionary<int, EVENT_ATTENDANCE> m_kSpecialAttendance = new Dictionary<int, EVENT_ATTENDANCE>();
	/// <summary>
	/// Entries are created on first read by GetArenaBatchSolData.
	/// </summary>
	private Dictionary<byte, ARENA_SOL_BATCH_DATA> m_kArenaBatchSolData = new Dictionary<byte, ARENA_SOL_BATCH_DATA>();
	private ARENA_MATCH_TARGET_INFO m_kArenaTargetInfo;
	private ARENA_USER_RANK_DATA m_kArenaLastRankData;
	private ARENA_USER_RANK_DATA m_kArenaLastWeekRankData;
	private Dictionary<byte, NEWCOLOSSEUM_BATCH_DATA> m_kNewColosseumBatchData = new Dictionary<byte, NEWCOLOSSEUM_BATCH_DATA>();
	private List<NEWCOLOSSEUM_HELP_SOLDATA> m_kNewColosseumHelpSol = new List<NEWCOLOSSEUM_HELP_SOLDATA>();
	private List<COLOSSEUM_MYGRADE_USERINFO> m_kColosseumMyGradeUser = new List<COLOSSEUM_MYGRADE_USERINFO>();
	private List<int> m_kColosseumEnableBatchSolKind = new List<int>();
	private List<COLOSSEUM_SUPPORTSOLDIER> m_kColosseumSupportSoldier = new List<COLOSSEUM_SUPPORTSOLDIER>();
	/// <summary>
	/// Keyed by BabelKey(floor type, floor); the value holds one bit per cleared sub floor.
	/// </summary>
	private Dictionary<int, long> m_kBabelClearInfo = new Dictionary<int, long>();
	/// <summary>
	/// Keyed by BabelKey(floor type, floor) * 10 + sub floor.
	/// </summary>
	private Dictionary<int, BABEL_SUBFLOOR_RANKINFO> m_kBabelSubFloorRank = new Dictionary<int, BABEL_SUBFLOOR_RANKINFO>();
	private Dictionary<short, NEWGUILD_MY_BOSS_ROOMINFO> m_kGuildBossMyRoomInfo = new Dictionary<short, NEWGUILD_MY_BOSS_ROOMINFO>();
	private List<short> m_kGuildBossRoomState = new List<short>();
	private List<bool> m_kGuildBossReward = new List<bool>();
	private List<BOUNTYHUNT_CLEARINFO> m_kBountyHuntClearInfo = new List<BOUNTYHUNT_CLEARINFO>();
	private Dictionary<short, PROTOCOL.NEWBOUNTYHUNT_CLEARINFO> m_kNewBountyHuntClearInfo = new Dictionary<short, PROTOCOL.NEWBOUNTYHUNT_CLEARINFO>();
	private Dictionary<int, PROTOCOL.NEWBOUNTY_KIND> m_kNewBountyHuntKind = new Dictionary<int, PROTOCOL.NEWBOUNTY_KIND>();
	private PROTOCOL.NEWBOUNTYHUNT_CURRENT m_kNewBountyHuntCur;
	/// <summary>
	/// Holds at most one entry per voucher type and item mall ID pair, through AddVoucherData and
	/// SetVoucherRefreshTime.
	/// </summary>
	private List<VOUCHER_DATA> m_kVoucherData = new List<VOUCHER_DATA>();
	private List<USER_ADVENTURE_PLAY_INFO> m_kAdventurePlayInfo = new List<USER_ADVENTURE_PLAY_INFO>();
	private CHAR_FLY_INFO m_kFlyInfo;
	private Dictionary<int, int> m_kBattleFastPref = new Dictionary<int, int>();
	private Dictionary<int, int> m_kBattleFriendAutoPref = new Dictionary<int, int>();
	private E_BATTLE_CONTINUE_TYPE m_eBattleContinueType;
	private E_BF_AUTO_TYPE m_eAutoBattle;

	// ================================================================ soldiers

	public NkReadySolList GetReadySolList()				{ return m_kReadySolList; }
	public NrSolWarehouse GetWarehouseSolList()			{ return m_kSolWarehouse; }
	public NkMilitaryList GetMilitaryList()				{ return m_kMilitaryList; }
	public int GetReadySolCount()						{ return m_kReadySolList.GetCount(); }

	public List<NkSoldierInfo> GetSolWarehouseList()
	{
		return m_kSolWarehouse.GetList();
	}

	public void AddSolWarehouseInfo(NkSoldierInfo kSolInfo)
	{
		m_kSolWarehouse.AddSolInfo(kSolInfo);
	}

	/// <summary>
	/// A warehouse soldier loaded with its skills, sub data and equipment.
	/// </summary>
	public void AddSolWarehouseInfo(GS_SOLDIER_LOAD_GET_ACK kPacket)
	{
		NkSoldierInfo kSolInfo = new NkSoldierInfo();
		kSolInfo.Set(kPacket.SoldierInfo);
		// The loop stops at whichever is shorter, the soldier's skill slots or the packet's array.
		for (int i = 0; i < NkSoldierInfo.MAX_BATTLESKILL && i < kPacket.BattleSkillData.Length; i++)
			kSolInfo.SetBattleSkillData(i, ref kPacket.BattleSkillData[i]);
		for (int i = 0; i < kPacket.SolSubData.Length; i++)
			kSolInfo.SetSolSubData(i, kPacket.SolSubData[i]);
		for (int i = 0; i < kPacket.EquipItem.Length; i++)
		{
			// Equip slots with item ID 0 are skipped.
			if (kPacket.EquipItem[i].m_nItemID > 0L)
				kSolInfo.SetItem(kPacket.EquipItem[i]);
		}
		// The flags are set before UpdateSoldierStatInfo so that the stats are computed with the
		// equipment just added; the soldier goes into the warehouse only afterwards.
		kSolInfo.SetReceivedEquipItem(true);
		kSolInfo.SetLoadAllInfo(true);
		kSolInfo.UpdateSoldierStatInfo();
		m_kSolWarehouse.AddSolInfo(kSolInfo);
	}

	public void RemoveSolWarehouse(long i64SolID)
	{
		m_kSolWarehouse.RemoveSolWarehouse(i64SolID);
	}

	public NkSoldierInfo GetReadySoldierInfoBySolID(long i64SolID)
	{
		return m_kReadySolList.GetSolInfo(i64SolID);
	}

	public NkSoldierInfo GetSoldierInfoBySolID(long i64SolID)
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		// When char 1 has person info, the lookup is handed to it. Only without that person info
		// are the ready list and then the warehouse searched.
		if (kPersonInfo != null)
			return kPersonInfo.GetSoldierInfoFromSolID(i64SolID);
		NkSoldierInfo kSolInfo = m_kReadySolList.GetSolInfo(i64SolID);
		return (kSolInfo != null) ? kSolInfo : m_kSolWarehouse.GetSolInfo(i64SolID);
	}

	/// <summary>
	/// The battle-slot soldiers followed by the ready ones.
	/// </summary>
	public List<NkSoldierInfo> GetSolList()
	{
		// A new list is built on each call, so callers such as GetSolList(out) and GetAllSolList
		// can add to it or remove from it freely.
		List<NkSoldierInfo> kList = new List<NkSoldierInfo>();
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kPersonInfo != null)
		{
			foreach (NkSoldierInfo kSolInfo in kPersonInfo.GetSoldierList().m_kSolInfo)
			{
				// Only valid slot entries are taken.
				if (kSolInfo.IsValid())
					kList.Add(kSolInfo);
			}
		}
		kList.AddRange(m_kReadySolList.GetList().Values);
		return kList;
	}

	/// <summary>The own soldiers (battle slots, ready list, warehouse) whose position type is one of those given.</summary>
	public void GetSolList(out List<NkSoldierInfo> kList, eSOL_POSTYPE[] arPosType)
	{
		kList = GetAllSolList();
		// A null filter returns every soldier, while an empty array removes them all.
		if (arPosType == null)
			return;
		kList.RemoveAll(x => Array.IndexOf(arPosType, (eSOL_POSTYPE)x.GetSolPosType()) < 0);
	}

	public List<NkSoldierInfo> GetAllSolList()
	{
		List<NkSoldierInfo> kList = GetSolList();
		kList.AddRange(m_kSolWarehouse.GetList());
		return kList;
	}

	public bool IsExist_MyLegendSolKind(int nCharKind)
	{
		// True when any own soldier in the battle slots, ready list or warehouse has this char
		// kind; the grade is not checked.
		return GetAllSolList().Exists(x => x.GetCharKind() == nCharKind);
	}

	/// <summary>
	/// Whether one more soldier may join the battle slots: the slots open for the leader's level.
	/// </summary>
	public bool IsAddBattleSoldier(int nCurSolCount)
	{
		int nLevel = GetLevel();
		// Examples: level 9 gives 3 slots, level 10 gives 4, level 30 gives 5 and level 50 or
		// above gives 6. At level 30 with 4 soldiers the result is true, and with 5 it is false.
		int nMaxSlot = (nLevel >= 50) ? 6 : (nLevel >= 30) ? 5 : (nLevel >= 10) ? 4 : 3;
		return nCurSolCount < nMaxSlot;
	}

	/// <summary>
	/// The summed fight power of the soldiers in the battle slots.
	/// </summary>
	public long GetBattle_ReadyCombatPower()
	{
		long i64Power = 0L;
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kPersonInfo == null)
			return 0L;
		foreach (NkSoldierInfo kSolInfo in kPersonInfo.GetSoldierList().m_kSolInfo)
		{
			// Invalid slot entries are skipped so that empty slots add nothing.
			if (kSolInfo.IsValid())
				i64Power += kSolInfo.GetTotalFightPower();
		}
		return i64Power;
	}

	public int GetLevel()
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		// Gives 0 when the own character has no person info.
		return (kPersonInfo == null) ? 0 : kPersonInfo.GetLevel(0L);
	}

	public bool IsSamePersonID(long i64PersonID)
	{
		return m_PersonID == i64PersonID;
	}

	// ---- demigod knights ----

	public NkSoldierInfo Get_DemigodKnights(long i64SolID)
	{
		NkSoldierInfo kSolInfo = null;
		m_kDemigodKnights.TryGetValue(i64SolID, out kSolInfo);
		return kSolInfo;
	}

	public void Set_DemgiodKnights(NkSoldierInfo kSolInfo)
	{
		// A null soldier or sol ID 0 is ignored, and a soldier with the same ID replaces the
		// stored one.
		if (kSolInfo != null && kSolInfo.GetSolID() != 0L)
			m_kDemigodKnights[kSolInfo.GetSolID()] = kSolInfo;
	}

	public void Set_DemgiodKnights_SolInfo(GAME.SOLDIER_INFO kInfo)
	{
		NkSoldierInfo kSolInfo = Get_DemigodKnights(kInfo.SolID);
		// An existing entry is updated in place, so any code holding that object sees the new
		// values; an entry is created only when none exists.
		if (kSolInfo == null)
		{
			kSolInfo = new NkSoldierInfo();
			m_kDemigodKnights[kInfo.SolID] = kSolInfo;
		}
		kSolInfo.Set(kInfo);
		kSolInfo.UpdateSoldierStatInfo();
	}

	public void Release_DemigodKnights(long i64SolID)
	{
		m_kDemigodKnights.Remove(i64SolID);
	}

	/// <summary>
	/// The own soldier whose demigod knight is the given one.
	/// </summary>
	public NkSoldierInfo Get_DemigodMainSoldier(long i64DemigodSolID)
	{
		// Searches the battle slots, ready list and warehouse and returns the first match, or
		// null.
		return GetAllSolList().Find(x => x.GetDemigodKnight_KnightSolID() == i64DemigodSolID);
	}

	public NkSoldierInfo Get_DemigodKnights_FromMainSolID(long i64MainSolID)
	{
		// The main soldier is found first, and its knight sol ID then keys the knight map; either
		// step can give null.
		NkSoldierInfo kMain = GetSoldierInfoBySolID(i64MainSolID);
		if (kMain == null)
			return null;
		return Get_DemigodKnights(kMain.GetDemigodKnight_KnightSolID());
	}

	// ---- face (the soldier the character looks like) ----

	/// <summary>
	/// The face soldier is sub data 0; while none is set the leader is the face.
	/// </summary>
	public long GetFaceSolID()
	{
		long i64FaceSolID = GetCharSubData(0);
		// A value of 0 or below counts as no face.
		if (i64FaceSolID > 0L)
			return i64FaceSolID;
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		// Without person info or a leader the result is 0, and then every face getter below
		// returns its default.
		if (kPersonInfo == null || kPersonInfo.GetLeaderSoldierInfo() == null)
			return 0L;
		return kPersonInfo.GetLeaderSoldierInfo().GetSolID();
	}

	private NkSoldierInfo GetFaceSolInfo()
	{
		long i64FaceSolID = GetFaceSolID();
		// Face ID 0 skips the lookup and gives null.
		return (i64FaceSolID > 0L) ? GetSoldierInfoBySolID(i64FaceSolID) : null;
	}

	public int GetFaceCharKind()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		return (kSolInfo == null) ? 0 : kSolInfo.GetCharKind();
	}

	public int GetImgFaceCharKind()
	{
		return GetFaceCharKind();
	}

	public byte GetFaceSolGrade()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		return (kSolInfo == null) ? (byte)0 : kSolInfo.GetGrade();
	}

	public int GetFaceCostumeUnique()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		// The sub data value is stored as long and cast to int.
		return (kSolInfo == null) ? 0 : (int)kSolInfo.GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE);
	}

	/// <summary>
	/// The costume shows unless the face soldier has common flag 32 set.
	/// </summary>
	public bool GetFaceCostumeOn()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		// With no face soldier the costume counts as shown.
		return kSolInfo == null || !kSolInfo.IsAtbCommonFlag(32L);
	}

	public int GetFaceFlyLevel()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		return (kSolInfo == null) ? 0 : kSolInfo.GetFlyLevelByEquip();
	}

	public byte GetFaceArtifactParam()
	{
		NkSoldierInfo kSolInfo = GetFaceSolInfo();
		// Gives 0 for no face soldier or for a soldier without an artifact.
		if (kSolInfo == null || !kSolInfo.IsArtifact())
			return 0;
		return kSolInfo.GetArtifactInfo().i8ArtifactsParam;
	}

	// ================================================================ character data

	public long GetCharSubData(int nType)
	{
		long i64Value = 0L;
		// Gives 0 for a type that was never set.
		m_kCharSubData.TryGetValue(nType, out i64Value);
		return i64Value;
	}

	public long GetCharSubData(eCHAR_SUBDATA eType)
	{
		return GetCharSubData((int)eType);
	}

	public void SetCharSubData(int nType, long i64Value)
	{
		m_kCharSubData[nType] = i64Value;
	}

	/// <summary>
	/// After a sub data change: the VIP level follows the VIP experience, the activity maximum is
	/// recomputed.
	/// </summary>
	public void ResultCharSubData(int nType, long i64Value, long i64OldValue)
	{
		// Nothing is stored here. VipLevel reads the stored sub data, so the caller must store the
		// new VIP value with SetCharSubData before this call for SetActivityMax to use it.
		if (nType == (int)eCHAR_SUBDATA.eCS_VIP)
			SetActivityMax();
	}

	public long GetCharDetail(int nType)
	{
		long i64Value = 0L;
		m_kCharDetail.TryGetValue(nType, out i64Value);
		return i64Value;
	}

	public void SetCharDetail(int nType, long i64Value)
	{
		m_kCharDetail[nType] = i64Value;
	}

	public void ResultCharDetail(int nType, long i64Value)
	{
		SetCharDetail(nType, i64Value);
	}

	public void InitCharDetail()
	{
		// Clears all detail values, and each then reads as 0.
		m_kCharDetail.Clear();
	}

	public long GetCharWeekData(int nType)
	{
		long i64Value = 0L;
		m_kCharWeekData.TryGetValue(nType, out i64Value);
		return i64Value;
	}

	public void SetCharWeekData(int nType, long i64Value)
	{
		m_kCharWeekData[nType] = i64Value;
	}

	public void InitCharWeekData()
	{
		m_kCharWeekData.Clear();
	}

	public void SetCharMonthData(int nType, long i64Value)
	{
		m_kCharMonthData[nType] = i64Value;
	}

	public byte VipLevel
	{
		// The long is narrowed to byte, so values above 255 wrap (256 reads as 0).
		get { return (byte)GetCharSubData(eCHAR_SUBDATA.eCS_VIP); }
	}

	/// <summary>
	/// Char kinds whose soldier guide the own character has opened.
	/// </summary>
	public void SetCharSolGuide(int nCharKind)
	{
		// A kind is added only once.
		if (!m_kSolGuideCharKind.Contains(nCharKind))
			m_kSolGuideCharKind.Add(nCharKind);
	}

	public void ClearTreasureMapData()
	{
		m_kTreasureMapIndex.Clear();
	}

	public void AddTreasureMapData(int nMapIndex)
	{
		m_kTreasureMapIndex.Add(nMapIndex);
	}

	/// <summary>
	/// Logs each sub data value that is below zero (a broken value from the server).
	/// </summary>
	public void ShowSubDataWaring()
	{
		foreach (KeyValuePair<int, long> kSub in m_kCharSubData)
		{
			// Only values below zero are logged; zero counts as valid.
			if (kSub.Value < 0L)
				Debug.LogWarning(string.Format("char sub data {0} is negative: {1}", kSub.Key, kSub.Value));
		}
	}

	// ================================================================ activity points

	/// <summary>
	/// The maximum activity point: 100 plus 10 per VIP level.
	/// </summary>
	public void SetActivityMax()
	{
		// Example: VIP 3 gives 100 + 30 = 130. This overwrites any maximum set earlier by
		// SetActivityPointMax.
		m_nMaxActivityPoint = 100 + 10 * VipLevel;
	}

	public void SetActivityPointMax(int nPoint, int nMaxPoint)
	{
		m_nActivityPoint = nPoint;
		m_nMaxActivityPoint = nMaxPoint;
	}

	public void SetActivityPoint(int nPoint)
	{
		// Only the upper bound is applied. With a maximum of 130, a value of 150 is stored as 130,
		// and a negative value is kept as it is.
		m_nActivityPoint = Math.Min(nPoint, m_nMaxActivityPoint);
	}

	public void SetActivityTime(long i64Time)
	{
	}

	public void SetVipActivityAddTime(long i64AddTime)
	{
	}

	/// <summary>
	/// VIP levels refill activity faster: 60 seconds less per level.
	/// </summary>
	public void RefreshVipActivityAddTime()
	{
	}

	public bool IsEnableBattleUseActivityPoint(int nWillSpend)
	{
		// Example: with 20 points, spending 20 is allowed and spending 21 is not.
		return m_nActivityPoint >= nWillSpend;
	}

	// ================================================================ skills

	public void SetUserPlayerSkill(int nSkillUnique, int nSkillLevel)
	{
		// Setting a known skill again overwrites its level.
		m_kPlayerSkill[nSkillUnique] = nSkillLevel;
	}

	public int GetUserPlayerSkillLevel(int nSkillUnique)
	{
		int nLevel = 0;
		m_kPlayerSkill.TryGetValue(nSkillUnique, out nLevel);
		return nLevel;
	}

	public void DelUserPlayerSkillAll()
	{
		m_kPlayerSkill.Clear();
	}

	/// <summary>
	/// Recomputes the soldiers' stats after the player skills changed; with bAll the ready ones too.
	/// </summary>
	public void PlayerSkillStatInit(bool bAll)
	{
		// Without bAll this covers the battle slot and ready soldiers; with bAll the warehouse
		// soldiers are recomputed as well.
		List<NkSoldierInfo> kList = bAll ? GetAllSolList() : GetSolList();
		foreach (NkSoldierInfo kSolInfo in kList)
			kSolInfo.UpdateSoldierStatInfo();
	}

	public void ADD_LEADERSKLL(LEADER_SOLDIER_SKILL_DATA kData)
	{
		// The data is copied with Set into a stored object, so the caller's object is never kept
		// in the list.
		LEADER_SOLDIER_SKILL_DATA kOld = GET_LEADERSKLL(kData.i32SkillUnq);
		if (kOld != null)
		{
			kOld.Set(kData);
			return;
		}
		LEADER_SOLDIER_SKILL_DATA kNew = new LEADER_SOLDIER_SKILL_DATA();
		kNew.Set(kData);
		m_kLeaderSkill.Add(kNew);
	}

	public LEADER_SOLDIER_SKILL_DATA GET_LEADERSKLL(int nSkillUnique)
	{
		return m_kLeaderSkill.Find(x => x.i32SkillUnq == nSkillUnique);
	}

	/// <summary>
	/// The leader skill in use (u8IsUse set), or null.
	/// </summary>
	public LEADER_SOLDIER_SKILL_DATA GET_SELECT_LEADERSKLL()
	{
		// Returns the first entry whose u8IsUse is not 0.
		return m_kLeaderSkill.Find(x => x.u8IsUse != 0);
	}

	// ================================================================ missions and events

	public CPeriodEventUserData GetPeriodEventUserData()	{ return m_kPeriodEventUserData; }
	public UserChallengeInfo GetUserChallengeInfo()			{ return m_kUserChallengeInfo; }

	public CMissionData GetMissionUserData(byte i8MissionType)
	{
		CMissionData kData = null;
		m_kMissionData.TryGetValue(i8MissionType, out kData);
		return kData;
	}

	public void AddMissionUserData(CMissionData kData)
	{
		// Holds one entry per mission type, and a new entry replaces the old one.
		m_kMissionData[kData.GetMissionType()] = kData;
	}

	public void SetMissionUserData(byte i8MissionType, int i32Unique, short i16Value, byte i8Reward)
	{
		// The entry for the type is created when it is missing, then filled.
		CMissionData kData = GetMissionUserData(i8MissionType);
		if (kData == null)
		{
			kData = new CMissionData();
			m_kMissionData[i8MissionType] = kData;
		}
		kData.SetMissionData(i8MissionType, i32Unique, i16Value, i8Reward);
	}

	public void SetMissionClear()
	{
		m_kMissionData.Clear();
	}

	public CMissionData GetMissionUseData_Unique(int i32MissionUnique)
	{
		// A linear search that returns the first mission with this unique.
		foreach (CMissionData kData in m_kMissionData.Values)
		{
			if (kData.GetMissionUnique() == i32MissionUnique)
				return kData;
		}
		return null;
	}

	/// <summary>Whether the mission's reward can be claimed now.</summary>
	public bool GetMissionRewardCheck(CMissionData kData)
	{
		return kData != null && kData.GetMissionReward();
	}

	/// <summary>
	/// True when some mission has a reward waiting.
	/// </summary>
	public bool GetMissionGetReward()
	{
		foreach (CMissionData kData in m_kMissionData.Values)
		{
			if (kData.GetMissionReward())
				return true;
		}
		return false;
	}

	public void SetSpecialEvnetAttendance(EVENT_ATTENDANCE kInfo)
	{
		// Keyed by reward type, so a later record of the same type replaces the earlier one; the
		// getter casts its enum to int to match.
		m_kSpecialAttendance[kInfo.i8RewardType] = kInfo;
	}

	public EVENT_ATTENDANCE GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE eType)
	{
		EVENT_ATTENDANCE kInfo = null;
		m_kSpecialAttendance.TryGetValue((int)eType, out kInfo);
		return kInfo;
	}

	public void Set_UserTimeShopInfo(short i16RefreshCount, long i64RefreshEndTime)
	{
	}

	public bool Can_GetReward(eUI_COLLECT eCollect)
	{
		// True while the agit collection manager reports more than 0 collectable entries.
		return NrTSingleton<AgitCollectionManager>.Instance.CanGetAgitCollectionCount() > 0;
	}

	public bool Can_GetAlarm(eUI_COLLECT eCollect)
	{
		// True for a guild member whose map index is not the agit map.
		return NrTSingleton<NewGuildManager>.Instance.GetGuildID() > 0L && IsGuildAgit() == false;
	}

	public bool IsGuildAgit()
	{
		return m_kCharMapInfo.MapIndex == NewGuildManager.AGIT_MAP_INDEX;
	}

	// ================================================================ arena

	public ARENA_SOL_BATCH_DATA GetArenaBatchSolData(byte ui8Index)
	{
		ARENA_SOL_BATCH_DATA kData = null;
		// Reading an unknown index adds an empty line-up under it, so this never returns null.
		if (!m_kArenaBatchSolData.TryGetValue(ui8Index, out kData))
		{
			kData = new ARENA_SOL_BATCH_DATA();
			m_kArenaBatchSolData[ui8Index] = kData;
		}
		return kData;
	}

	/// <summary>
	/// True when the selected arena line-up has at least one soldier.
	/// </summary>
	public bool GetArenaBatchSol_UseData()
	{
		// Reads the line-up at ArenaSelectBatchIndex, creating an empty one if it is missing; a
		// slot counts only when its sol ID is above 0.
		ARENA_SOL_BATCH_DATA kData = GetArenaBatchSolData(ArenaSelectBatchIndex);
		foreach (ARENA_SOLDATA kSol in kData.SOLDIER_DATA)
		{
			if (kSol.i64SolID > 0L)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Points every line-up entry at the own soldier it names (a soldier no longer owned is
	/// dropped from the line-up).
	/// </summary>
	public void RefreshArenaBatchSolData()
	{
		foreach (ARENA_SOL_BATCH_DATA kData in m_kArenaBatchSolData.Values)
		{
			foreach (ARENA_SOLDATA kSol in kData.SOLDIER_DATA)
			{
				// Empty slots are skipped and keep whatever kSolData they already hold.
				if (kSol.i64SolID <= 0L)
					continue;
				kSol.kSolData = GetSoldierInfoBySolID(kSol.i64SolID);
				// A soldier that cannot be found gets sol ID 0, which marks its slot as empty for
				// the other line-up checks.
				if (kSol.kSolData == null)
					kSol.i64SolID = 0L;
			}
		}
	}

	public void SetArenaBatchSolData(byte ui8Index, ARENA_SOL_BATCH_DATA kData)	{ m_kArenaBatchSolData[ui8Index] = kData; }

	public bool IsArenaBatchSoldier(long i64SolID)
	{
		// Searches every saved line-up, not only the selected one.
		foreach (ARENA_SOL_BATCH_DATA kData in m_kArenaBatchSolData.Values)
		{
			foreach (ARENA_SOLDATA kSol in kData.SOLDIER_DATA)
			{
				if (kSol.i64SolID == i64SolID)
					return true;
			}
		}
		return false;
	}

	public void SetArena_TargetInfo(ARENA_MATCH_TARGET_INFO kInfo)		{ m_kArenaTargetInfo = kInfo; }
	public ARENA_MATCH_TARGET_INFO GetArena_TargetInfo()				{ return m_kArenaTargetInfo; }
	public void SET_ARENA_LAST_RANK_DATA(ARENA_USER_RANK_DATA kData)		{ m_kArenaLastRankData = kData; }
	public ARENA_USER_RANK_DATA GET_ARENA_LAST_RANK_DATA()				{ return m_kArenaLastRankData; }
	public void SET_ARENA_LASTWEEK_RANK_DATA(ARENA_USER_RANK_DATA kData)	{ m_kArenaLastWeekRankData = kData; }
	public ARENA_USER_RANK_DATA GET_ARENA_LASTWEEK_RANK_DATA()			{ return m_kArenaLastWeekRankData; }

	// ================================================================ colosseum

	public void AddColosseum_MyGrade_UserInfo(COLOSSEUM_MYGRADE_USERINFO kInfo)
	{
		m_kColosseumMyGradeUser.Add(kInfo);
	}

	public void Colosseum_MyGrade_Userinfo_Init()
	{
		m_kColosseumMyGradeUser.Clear();
	}

	/// <summary>
	/// Highest grade point first.
	/// </summary>
	public void Colosseum_MyGrade_Sort()
	{
		// Orders entries by grade point, highest first; for example, points 300 and 500 become
		// 500, then 300. List.Sort is not stable, so ties can come in any order.
		m_kColosseumMyGradeUser.Sort((a, b) => b.i32GradePoint.CompareTo(a.i32GradePoint));
	}

	public void UpdateColosseumGradePoint(int i32GradePoint)
	{
		ColosseumGradePoint = i32GradePoint;
	}

	public void AddColosseumEnableBatchsoldierKind(int nCharKind)
	{
		// A kind is added only once.
		if (!m_kColosseumEnableBatchSolKind.Contains(nCharKind))
			m_kColosseumEnableBatchSolKind.Add(nCharKind);
	}

	public void ClearColosseumEnableBatchSoldierKind()
	{
		m_kColosseumEnableBatchSolKind.Clear();
	}

	public void AddColoseumSupportSoldier(COLOSSEUM_SUPPORTSOLDIER kSol)
	{
		m_kColosseumSupportSoldier.Add(kSol);
	}

	public void ClearColoseumSupportSoldier()
	{
		m_kColosseumSupportSoldier.Clear();
	}

	public NEWCOLOSSEUM_BATCH_DATA GetNewColosseumBatchData(byte ui8SlotIndex)
	{
		NEWCOLOSSEUM_BATCH_DATA kData = null;
		// Gives null for an unknown slot, unlike the arena getter, which creates an entry.
		m_kNewColosseumBatchData.TryGetValue(ui8SlotIndex, out kData);
		return kData;
	}

	public void SetNewColosseumBatchData(byte ui8SlotIndex, NEWCOLOSSEUM_BATCH_DATA kData)
	{
		m_kNewColosseumBatchData[ui8SlotIndex] = kData;
	}

	/// <summary>
	/// True when some saved new-colosseum line-up has a soldier in battle.
	/// </summary>
	public bool IsAvalibleNewcolosseumBatchData()
	{
		foreach (NEWCOLOSSEUM_BATCH_DATA kData in m_kNewColosseumBatchData.Values)
		{
			// True at the first non-zero battle sol ID in any saved line-up.
			for (int i = 0; i < kData.i64BattleSolID.Length; i++)
			{
				if (kData.i64BattleSolID[i] != 0L)
					return true;
			}
		}
		return false;
	}

	public void SetNewColosseumGmHelpCharKind(NEWCOLOSSEUM_HELP_SOLDATA kData)
	{
		m_kNewColosseumHelpSol.Add(kData);
	}

	public bool IsNewColosseumGmHelpCharKind(int nCharKind)
	{
		return m_kNewColosseumHelpSol.Exists(x => x.i32CharKind == nCharKind);
	}

	public void NewColosseumGmHelpCharKindClear()
	{
		m_kNewColosseumHelpSol.Clear();
	}

	public List<NEWCOLOSSEUM_HELP_SOLDATA> GetNewColosseumHelpSolDataList()
	{
		return m_kNewColosseumHelpSol;
	}

	// ================================================================ babel tower

	private static int BabelKey(int nFloorType, int nFloor)
	{
		// Example: floor type 2 and floor 15 give the key 20015.
		return nFloorType * 10000 + nFloor;
	}

	public void AddBabelClearInfo(BABEL_CLEARINFO kInfo)
	{
		SetBabelClearInfo(kInfo.column, kInfo.clearinfo, kInfo.floortype);
	}

	/// <summary>
	/// A column is one floor; each bit of its clear info is one cleared sub floor.
	/// </summary>
	public void SetBabelClearInfo(short i16Column, long i64ClearInfo, short i16FloorType)
	{
		m_kBabelClearInfo[BabelKey(i16FloorType, i16Column)] = i64ClearInfo;
	}

	public bool IsBabelClear(short i16Floor, int nSubFloor, int nFloorType)
	{
		long i64ClearInfo = 0L;
		if (!m_kBabelClearInfo.TryGetValue(BabelKey(nFloorType, i16Floor), out i64ClearInfo))
			return false;
		// Example: clear info 5 (binary 101) means sub floors 0 and 2 are cleared, and 1 is not;
		// shifting 1L keeps bits up to 63 usable.
		return (i64ClearInfo & (1L << nSubFloor)) != 0L;
	}

	public void AddBabelSubFloorRankInfo(BABEL_SUBFLOOR_RANKINFO kInfo)
	{
		// Example: floor type 2, floor 15, sub floor 3 give the key 200153. A record with the same
		// key replaces the stored one.
		m_kBabelSubFloorRank[BabelKey(kInfo.floortype, kInfo.floor) * 10 + kInfo.subfloor] = kInfo;
	}

	public void SetBabelSubFloorRankInfo(short i16Floor, byte ui8SubFloor, byte ui8Rank, bool bTreasure, short i16FloorType)
	{
		// A new record is built from the values and stored through the same keyed path as the
		// packet records.
		BABEL_SUBFLOOR_RANKINFO kInfo = new BABEL_SUBFLOOR_RANKINFO();
		kInfo.floor = i16Floor;
		kInfo.subfloor = ui8SubFloor;
		kInfo.rank = ui8Rank;
		kInfo.bTreasure = bTreasure;
		kInfo.floortype = i16FloorType;
		AddBabelSubFloorRankInfo(kInfo);
	}

	public byte GetBabelSubFloorRankInfo(short i16Floor, byte ui8FloorType, byte ui8SubFloor)
	{
		BABEL_SUBFLOOR_RANKINFO kInfo = null;
		// Gives 0 when no rank is stored for the sub floor.
		if (!m_kBabelSubFloorRank.TryGetValue(BabelKey(ui8FloorType, i16Floor) * 10 + ui8SubFloor, out kInfo))
			return 0;
		return kInfo.rank;
	}

	// ================================================================ guild boss

	public void InitGuildBossMyRoomInfo()								{ m_kGuildBossMyRoomInfo.Clear(); }
	/// <summary>
	/// The room states and the reward flags are cleared together.
	/// </summary>
	public void InitGuildBossRoomStateInfo()							{ m_kGuildBossRoomState.Clear(); m_kGuildBossReward.Clear(); }
	public void AddGuildBossRoomStateInfo(short i16Floor)				{ m_kGuildBossRoomState.Add(i16Floor); }
	public void AddGuildBossRewardInfo(bool bReward)					{ m_kGuildBossReward.Add(bReward); }

	public void AddGuildBossMyRoomInfo(NEWGUILD_MY_BOSS_ROOMINFO kInfo)
	{
		// Holds one room record per floor, and a later record replaces the earlier one.
		m_kGuildBossMyRoomInfo[kInfo.i16Floor] = kInfo;
	}

	public NEWGUILD_MY_BOSS_ROOMINFO GetGuildBossMyRoomInfo(short i16Floor)
	{
		NEWGUILD_MY_BOSS_ROOMINFO kInfo = null;
		m_kGuildBossMyRoomInfo.TryGetValue(i16Floor, out kInfo);
		return kInfo;
	}

	// ================================================================ bounty hunt

	public void ClearBountyHuntClearInfo()								{ m_kBountyHuntClearInfo.Clear(); }
	public void AddBountyHuntClearInfo(BOUNTYHUNT_CLEARINFO kInfo)		{ m_kBountyHuntClearInfo.Add(kInfo); }

	public bool IsBountyHuntClear(int i32BountyHuntUnique)
	{
		// The record's short unique is widened to int for the comparison.
		return m_kBountyHuntClearInfo.Exists(x => x.i16BountyHuntUnique == i32BountyHuntUnique);
	}

	public void AddNewBountyHuntClearInfo(PROTOCOL.NEWBOUNTYHUNT_CLEARINFO kInfo)
	{
		// Holds one record per page, and a later record replaces the earlier one.
		m_kNewBountyHuntClearInfo[kInfo.i16page] = kInfo;
	}

	public void AddNewBountyHuntClearInfo(int i32BountyKind, short i16Page, byte i8Rank)
	{
		// The record built here holds only the page and the clear rank.
		PROTOCOL.NEWBOUNTYHUNT_CLEARINFO kInfo = new PROTOCOL.NEWBOUNTYHUNT_CLEARINFO();
		kInfo.i16page = i16Page;
		kInfo.i8ClearRank = i8Rank;
		AddNewBountyHuntClearInfo(kInfo);
	}

	public PROTOCOL.NEWBOUNTYHUNT_CLEARINFO GetNewBountyHuntClearInfo(short i16Page)
	{
		PROTOCOL.NEWBOUNTYHUNT_CLEARINFO kInfo = null;
		m_kNewBountyHuntClearInfo.TryGetValue(i16Page, out kInfo);
		return kInfo;
	}

	public short GetLastNewBountyHuntClearPage()
	{
		// Gives the highest page stored, or 0 when there is none.
		short i16Last = 0;
		foreach (short i16Page in m_kNewBountyHuntClearInfo.Keys)
			i16Last = Math.Max(i16Last, i16Page);
		return i16Last;
	}

	public void AddNewBountyHuntKindInfo(int nIndex, PROTOCOL.NEWBOUNTY_KIND kKind)	{ m_kNewBountyHuntKind[nIndex] = kKind; }
	public void AddNewBountyHuntCurInfo(PROTOCOL.NEWBOUNTYHUNT_CURRENT kCur)		{ m_kNewBountyHuntCur = kCur; }
	public PROTOCOL.NEWBOUNTYHUNT_CURRENT GetNewBountyHuntCur()					{ return m_kNewBountyHuntCur; }
	/// <summary>Takes the current bounty and the three offered kinds from the info reply.</summary>
	public void NEWBOUNTYHUNT_INFO_SET(GS_NEWBOUNTYHUNT_INFO_GET_ACK kInfo)
	{
		// The current record is created on the first reply and updated in place on later replies.
		if (m_kNewBountyHuntCur == null)
		{
			m_kNewBountyHuntCur = new PROTOCOL.NEWBOUNTYHUNT_CURRENT();
		}
		m_kNewBountyHuntCur.i32BountyKIND = kInfo.i32BountyHuntKind;
		m_kNewBountyHuntCur.i6Page = kInfo.i16BountyHuntPage;
		m_kNewBountyHuntCur.i64AcceptTimeDate = kInfo.i64AcceptTime;
		m_kNewBountyHuntCur.i64BossKINDSetupDate = kInfo.i64BossKindListSetUpDate;
		// Fills indexes 0 to 2, so both arrays of the reply must hold at least three entries.
		for (int i = 0; i < 3; i++)
		{
			PROTOCOL.NEWBOUNTY_KIND kKind = new PROTOCOL.NEWBOUNTY_KIND();
			kKind.i32BOUNTYKind = kInfo.i32RandomBountyHuntKind[i];
			kKind.i32CharKind = kInfo.i32RandomKind[i];
			AddNewBountyHuntKindInfo(i, kKind);
		}
	}

	public PROTOCOL.NEWBOUNTY_KIND GetNewBountyHuntKindInfoFromIndex(int nIndex)
	{
		PROTOCOL.NEWBOUNTY_KIND kKind = null;
		m_kNewBountyHuntKind.TryGetValue(nIndex, out kKind);
		return kKind;
	}

	public bool IsNewBountyHunt()
	{
		// True once a current bounty has been stored, whether by AddNewBountyHuntCurInfo or by
		// NEWBOUNTYHUNT_INFO_SET.
		return m_kNewBountyHuntCur != null;
	}

	// ================================================================ vouchers

	public void ClearVoucherData()
	{
		m_kVoucherData.Clear();
	}

	public void AddVoucherData(VOUCHER_DATA kData)
	{
		// Any stored voucher with the same type and item mall ID is removed first, so the new one
		// replaces it.
		m_kVoucherData.RemoveAll(x => x.ui8VoucherType == kData.ui8VoucherType && x.i64ItemMallID == kData.i64ItemMallID);
		m_kVoucherData.Add(kData);
	}

	public void SetVoucherRefreshTime(eVOUCHER_TYPE eType, long i64ItemMallID, long i64RefreshTime)
	{
		VOUCHER_DATA kData = m_kVoucherData.Find(x => x.ui8VoucherType == (byte)eType && x.i64ItemMallID == i64ItemMallID);
		// The voucher is created when missing so that the refresh time always has an entry to land
		// in.
		if (kData == null)
		{
			kData = new VOUCHER_DATA();
			kData.ui8VoucherType = (byte)eType;
			kData.i64ItemMallID = i64ItemMallID;
			m_kVoucherData.Add(kData);
		}
		kData.i64RefreshTime = i64RefreshTime;
	}

	/// <summary>
	/// Seconds until the voucher can be used again: 0 when usable now, -1 when the user has none.
	/// </summary>
	public long GetVoucherRemainTime(eVOUCHER_TYPE eType, long i64ItemMallID)
	{
		VOUCHER_DATA kData = m_kVoucherData.Find(x => x.ui8VoucherType == (byte)eType && x.i64ItemMallID == i64ItemMallID);
		if (kData == null)
			return -1L;
		// Example: refresh time 1000 and current time 940 give 60; a current time of 1100 gives 0,
		// never a negative value.
		return Math.Max(0L, kData.i64RefreshTime - PublicMethod.GetCurTime());
	}

	// ================================================================ adventure

	public void ClearPlayerAdventure_PlayInfo()
	{
		m_kAdventurePlayInfo.Clear();
	}

	public void SetPlayerAdventure_PlayInfo(USER_ADVENTURE_PLAY_INFO kInfo)
	{
		// Entries are matched by difficulty and quest unique; a new entry is added when there is
		// no match, and Set copies the values into the stored one.
		USER_ADVENTURE_PLAY_INFO kOld = GetPlayerAdventure_PlayInfo(kInfo.ui8Difficulty, kInfo.i32QuestUnique);
		if (kOld == null)
		{
			kOld = new USER_ADVENTURE_PLAY_INFO();
			m_kAdventurePlayInfo.Add(kOld);
		}
		kOld.Set(kInfo);
	}

	public USER_ADVENTURE_PLAY_INFO GetPlayerAdventure_PlayInfo(byte ui8Difficulty, int i32QuestUnique)
	{
		return m_kAdventurePlayInfo.Find(x => x.ui8Difficulty == ui8Difficulty && x.i32QuestUnique == i32QuestUnique);
	}

	public int GetPlayerAdventure_PlayCount(byte ui8Difficulty, int i32QuestUnique)
	{
		USER_ADVENTURE_PLAY_INFO kInfo = GetPlayerAdventure_PlayInfo(ui8Difficulty, i32QuestUnique);
		// Gives 0 when the quest has not been played at that difficulty.
		return (kInfo == null) ? 0 : kInfo.ui8PlayCount;
	}

	// ================================================================ battle preferences

	public int GetBattleFast_Pref(eBATTLEFRIENDAUTO eType)
	{
		int nValue = 0;
		// A preference that was never set reads as 0.
		m_kBattleFastPref.TryGetValue((int)eType, out nValue);
		return nValue;
	}

	public void SetBattleFast_Pref(eBATTLEFRIENDAUTO eType, int nValue)
	{
		m_kBattleFastPref[(int)eType] = nValue;
	}

	public int GetBattleFriendAuto_Pref(eBATTLEFRIENDAUTO eType)
	{
		int nValue = 0;
		m_kBattleFriendAutoPref.TryGetValue((int)eType, out nValue);
		return nValue;
	}

	public void SetBattleFriendAuto_Pref(eBATTLEFRIENDAUTO eType, int nValue)
	{
		m_kBattleFriendAutoPref[(int)eType] = nValue;
	}

	public E_BF_AUTO_TYPE GetAutoBattle()								{ return m_eAutoBattle; }
	public void SetAutoBattle(E_BF_AUTO_TYPE eAuto)						{ m_eAutoBattle = eAuto; }

	public E_BATTLE_CONTINUE_TYPE GetBattleContinueType()				{ return m_eBattleContinueType; }
	public void SetBattleContinueType(E_BATTLE_CONTINUE_TYPE eType)		{ m_eBattleContinueType = eType; }

	// ================================================================ fly, portrait, plunder

	public CHAR_FLY_INFO GetFlyInfo()									{ return m_kFlyInfo; }
	public void SetFlyInfo(CHAR_FLY_INFO kInfo)							{ m_kFlyInfo = kInfo; }

	public void SetFlyExp(int i32Exp)
	{
		if (m_kFlyInfo == null)
			m_kFlyInfo = new CHAR_FLY_INFO();
		m_kFlyInfo.i32Exp = i32Exp;
	}

	/// <summary>
	/// Loads the own portrait from the web cache (bRefresh drops the cached one first).
	/// </summary>
	public void GetUserPortrait(bool bRefresh)
	{
		string strURL = NrTSingleton<NkCharManager>.Instance.GetUserPortraitURL(m_PersonID);
		// The cached file for the own portrait URL is dropped first so that the next load fetches
		// it again.
		if (bRefresh)
			Teldetec.Memory.WebFileCache.RemoveEventItem(strURL);
		// The flag is set whether or not a refresh was asked for.
		UserPortrait = true;
	}

	public void SetEquipSellMoney(long i64SellMoney, bool bAttackPlunder = false)
	{
	}

	// ================================================================ fight requests

	/// <summary>
	/// The fight asked for is accepted: the request goes to the server.
	/// </summary>
	public void OnFightOK(object a)
	{
		// The argument is typed object so the method can serve as a callback; anything other than
		// a GS_BATTLE_OPEN_FIGHT_REQ sends nothing.
		if (a is GS_BATTLE_OPEN_FIGHT_REQ)
			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_OPEN_FIGHT_REQ, (GS_BATTLE_OPEN_FIGHT_REQ)a);
	}

	/// <summary>
	/// The fight asked for is refused: nothing is sent.
	/// </summary>
	public void OnFightCancle(object a)
	{
	}

	/// <summary>
	/// An outdated client refuses the fight at once: nothing is sent.
	/// </summary>
	public void OnFightPatchCancle(GS_BATTLE_FIGHT_ALLOW_ACK kPacket)
	{
	}
}
