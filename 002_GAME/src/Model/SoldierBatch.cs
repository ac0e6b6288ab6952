using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;

/// <summary>
/// The soldier line-up (batch) before a battle: the mode it is made for, the content's room data
/// (babel tower and myth raid parties, mine, guild boss, kings war, babel abyss, monster war), and
/// for the open batch screen (SOLDIERBATCH) the soldiers placed on the grid, the enemy shown and
/// the slot line-ups.
/// </summary>
public class SoldierBatch : MonoBehaviour
{
	public const int MAX_GRID = 15;
	public const int MAX_PARTY = 4;
	public const int SLOT_MAX = 5;
	public const int MILITARY_SLOT_MAX = 3;

	/// <summary>
	/// One member of a party room.
	/// </summary>
	public class PartyPersonInfo
	{
		public long nPartyPersonID;
		public string strCharName = string.Empty;
		public short nLevel;
		public bool bReady;
		public short i16GuardianAngel;
		public byte ui8SlotType;
		public int i32CharKind;

		public void SetInfo(long i64PersonID, string strName, short i16Level, bool bReadyState, byte ui8SlotType, int i32CharKind, short i16Angel = 0)
		{
			i16GuardianAngel = i16Angel;
			this.ui8SlotType = ui8SlotType;
			this.i32CharKind = i32CharKind;
			nPartyPersonID = i64PersonID;
			strCharName = strName;
			nLevel = i16Level;
			bReady = bReadyState;
		}

		public void Init()
		{
			SetInfo(0L, string.Empty, 0, false, 0, 0);
		}
	}

	/// <summary>
	/// A party room (babel tower or myth raid): its place, leader, level range and members.
	/// </summary>
	public class PartyBatchInfo
	{
		public int m_nRoomIndex;
		public long m_i64LeaderPersonID;
		public short m_i16MinLevel;
		public short m_i16MaxLevel;
		// The room's content: the tower floor and bounty hunt, or the raid's difficulty.
		public short m_i16Floor;
		public short m_i16SubFloor;
		public short m_i16FloorType;
		public short m_i16BountyHuntUnique;
		public int m_i32BountyHuntKind;
		public short m_i16BountyHuntPage;
		public int m_i32Difficulty;
		private int m_nPartyCount;
		public PartyPersonInfo[] stBabelPersonInfo = new PartyPersonInfo[MAX_PARTY];
		public List<BABEL_RNDINVITE_PERSON> m_kRndInvitePerson = new List<BABEL_RNDINVITE_PERSON>();

		public PartyBatchInfo()
		{
			for (int i = 0; i < MAX_PARTY; i++)
				stBabelPersonInfo[i] = new PartyPersonInfo();
		}

		public PartyPersonInfo[] stMythRaidPersonInfo
		{
			get { return stBabelPersonInfo; }
		}

		public void Init()
		{
			m_nRoomIndex = 0;
			m_i64LeaderPersonID = 0L;
			m_nPartyCount = 0;
			for (int i = 0; i < MAX_PARTY; i++)
				stBabelPersonInfo[i].Init();
			m_kRndInvitePerson.Clear();
		}

		public void SetBabelTowerInfo(int nRoomIndex, short i16Floor, short i16SubFloor, long i64LeaderPersonID, short i16MinLevel, short i16MaxLevel, short i16BountyHuntUnique, short i16FloorType, int i32BountyHuntKind, short i16BountyHuntPage)
		{
			m_nRoomIndex = nRoomIndex;
			m_i64LeaderPersonID = i64LeaderPersonID;
			m_i16MinLevel = i16MinLevel;
			m_i16MaxLevel = i16MaxLevel;
			m_i16Floor = i16Floor;
			m_i16SubFloor = i16SubFloor;
			m_i16FloorType = i16FloorType;
			m_i16BountyHuntUnique = i16BountyHuntUnique;
			m_i32BountyHuntKind = i32BountyHuntKind;
			m_i16BountyHuntPage = i16BountyHuntPage;
		}

		public void SetMythRaidInfo(int nRoomIndex, eMYTHRAID_DIFFICULTY eDifficulty, long i64LeaderPersonID, short i16MinLevel, short i16MaxLevel)
		{
			m_i32Difficulty = (int)eDifficulty;
			m_nRoomIndex = nRoomIndex;
			m_i64LeaderPersonID = i64LeaderPersonID;
			m_i16MinLevel = i16MinLevel;
			m_i16MaxLevel = i16MaxLevel;
		}

		public void SetPossibleLevel(short i16MinLevel, short i16MaxLevel)
		{
			m_i16MinLevel = i16MinLevel;
			m_i16MaxLevel = i16MaxLevel;
		}

		/// <summary>
		/// Counts the members in the room.
		/// </summary>
		public void SetPartyCount()
		{
			m_nPartyCount = 0;
			for (int i = 0; i < MAX_PARTY; i++)
			{
				if (stBabelPersonInfo[i].nPartyPersonID > 0L)
					m_nPartyCount++;
			}
		}

		public int GetPartyCount()
		{
			return m_nPartyCount;
		}

		public bool IsPartyBatch()
		{
			return m_nPartyCount > 1;
		}

		public bool IsBabelLeader(long i64PersonID)
		{
			return m_i64LeaderPersonID == i64PersonID;
		}

		public bool IsMythRaidLeader(long i64PersonID)
		{
			return IsBabelLeader(i64PersonID);
		}

		public void DeletePartyPerson(long i64PersonID)
		{
			for (int i = 0; i < MAX_PARTY; i++)
			{
				if (stBabelPersonInfo[i].nPartyPersonID == i64PersonID)
					stBabelPersonInfo[i].Init();
			}
			SetPartyCount();
		}

		public void InitReadyState()
		{
			for (int i = 0; i < MAX_PARTY; i++)
				stBabelPersonInfo[i].bReady = false;
		}

		public void SetReadyBattle(long i64PersonID, bool bReady)
		{
			for (int i = 0; i < MAX_PARTY; i++)
			{
				if (stBabelPersonInfo[i].nPartyPersonID == i64PersonID)
					stBabelPersonInfo[i].bReady = bReady;
			}
		}

		public void SetSlotType(int nPos, byte ui8SlotType)
		{
			if (nPos >= 0 && nPos < MAX_PARTY)
				stBabelPersonInfo[nPos].ui8SlotType = ui8SlotType;
		}

		public void AddRndInvitePerson(BABEL_RNDINVITE_PERSON kPerson)
		{
			m_kRndInvitePerson.Add(kPerson);
		}
	}

	/// <summary>
	/// The mine the soldiers go to and the search that found it.
	/// </summary>
	public class MineBatchInfo
	{
		public long m_i64MineID;
		public byte m_nMineGrade;
		public long m_lastSearchGuildID;
		public byte m_eLastSearchMode;

		public void SetMineMilitarySolList(MINE_MILITARY_USER_SOLINFO[] kSolInfo)
		{
		}
	}

	/// <summary>
	/// Who is fought: the opposing leader (drawn only, nothing is kept).
	/// </summary>
	public class TargetInfo
	{
		public void SetTargetCharInfo(string strName, int nLevel, long lMoney)
		{
		}
	}

	public static eSOLDIER_BATCH_MODE SOLDIER_BATCH_MODE;
	public static PartyBatchInfo BABELTOWER_INFO = new PartyBatchInfo();
	public static PartyBatchInfo MYTHRAID_INFO = new PartyBatchInfo();
	public static MineBatchInfo MINE_INFO = new MineBatchInfo();
	public static clGuildBossInfo GUILDBOSS_INFO = new clGuildBossInfo();
	public static clKingsWarInfo KINGSWAR_INFO = new clKingsWarInfo();
	public static clBabelAbyssInfo BABELABYSSINFO = new clBabelAbyssInfo();
	public static cMonsterWarInfo MONSTERWARINFO = new cMonsterWarInfo();
	public static TIMEDUNGEON_ENTERINFO TIMEDUNGEONENTERINFO_SOLDERIBATCH = new TIMEDUNGEON_ENTERINFO();
	public static GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK NEWEXPLORATION_CHALLENGE_INFO;
	public static SoldierBatch_SmartMilitary SMART_MILITARY_BATCH = new SoldierBatch_SmartMilitary();
	private static SoldierBatch s_kSoldierBatch;
	private static List<string> s_kNotify = new List<string>();

	public SoldierBatch_SlotBatch SLOTBATCH = new SoldierBatch_SlotBatch();
	public bool SolBatchLock;
	public bool RemoveLoadingEffect;
	public bool m_bMakeEnemyChar;
	public TargetInfo m_cTargetInfo = new TargetInfo();
	private clTempBattlePos[] m_kTempBattlePos = new clTempBattlePos[MAX_GRID];
	private List<PLUNDER_TARGETSOL_INFO> m_kEnemyCharInfo = new List<PLUNDER_TARGETSOL_INFO>();
	private Dictionary<long, long> m_kPartyBatch = new Dictionary<long, long>();

	public static SoldierBatch SOLDIERBATCH
	{
		get { return s_kSoldierBatch; }
	}

	private void Awake()
	{
		s_kSoldierBatch = this;
		for (int i = 0; i < MAX_GRID; i++)
			m_kTempBattlePos[i] = new clTempBattlePos();
	}

	private void OnDestroy()
	{
		if (s_kSoldierBatch == this)
			s_kSoldierBatch = null;
	}

	// ================================================================ modes

	public static bool IsMilitary(eSOLDIER_BATCH_MODE eMode)
	{
		return eMode == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP || eMode == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP;
	}

	public static bool IsMilitaryPosType(NkSoldierInfo kSolInfo)
	{
		return kSolInfo != null && kSolInfo.IsMilitarySolPosType();
	}

	public static eSOLDIER_BATCH_MODE GetMilitarySoldierBatchMode()
	{
		return IsMilitary(SOLDIER_BATCH_MODE) ? SOLDIER_BATCH_MODE : eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP;
	}

	public static int GetSlotMax()
	{
		return GetSlotMax(SOLDIER_BATCH_MODE);
	}

	public static int GetSlotMax(eSOLDIER_BATCH_MODE eMode)
	{
		return IsMilitary(eMode) ? MILITARY_SLOT_MAX : SLOT_MAX;
	}

	/// <summary>
	/// Battles need the leader on the field except in the modes fought only by soldiers.
	/// </summary>
	public static bool IsNeedLeader(eSOLDIER_BATCH_MODE eMode)
	{
		return !IsMilitary(eMode);
	}

	public static eBATTLE_ROOMTYPE GetBatchModeRoomType(eSOLDIER_BATCH_MODE eMode)
	{
		switch (eMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_PLUNDER:
			return eBATTLE_ROOMTYPE.PLUNDER;
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			return eBATTLE_ROOMTYPE.MYTHRAID;
		case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
			return eBATTLE_ROOMTYPE.BABELABYSS;
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			return eBATTLE_ROOMTYPE.NEWEXPLORATION;
		}
		return eBATTLE_ROOMTYPE.INDUN;
	}

	/// <summary>
	/// A grid index as the server's battle position: five cells to a row, the row is the type.
	/// </summary>
	public static void GetCalcBattlePos(int nGrid, ref byte ui8BattlePos, ref byte ui8BattlePosType)
	{
		ui8BattlePos = (byte)(nGrid % SLOT_MAX);
		ui8BattlePosType = (byte)(nGrid / SLOT_MAX);
	}

	public static int SetCalcBattlePos(int nBattlePos, byte ui8BattlePosType)
	{
		return ui8BattlePosType * SLOT_MAX + nBattlePos;
	}

	/// <summary>
	/// A notice for the batch screen (interface text key).
	/// </summary>
	public static void AddNotify(string strTextKey)
	{
		string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(strTextKey);
		s_kNotify.Add(strText);
		Main_UI_SystemMessage.ADDMessage(strText);
	}

	/// <summary>
	/// A military group is to be sent: the batch mode becomes that group's; with SMART the saved
	/// slot of the highest fight power goes at once.
	/// </summary>
	public static void SoldierBathProgressByGoMilitaryType(eSOLDIER_BATCH_MODE eMode, eGO_MILITARY_TYPE eGoType)
	{
		SOLDIER_BATCH_MODE = eMode;
		if (eGoType != eGO_MILITARY_TYPE.SMART)
			return;
		SoldierBatch_SmartMilitary kSmart = SMART_MILITARY_BATCH;
		kSmart.LoadSlotSoldierInfoList(eMode);
		int iBestSlot = -1;
		long i64BestPower = 0L;
		for (int iSlot = 0; iSlot < GetSlotMax(eMode); iSlot++)
		{
			if (kSmart.IsSlotEmpty(eMode, iSlot))
				continue;
			long i64Power = kSmart.GetTotalFightingPower(iSlot);
			if (iBestSlot < 0 || i64Power > i64BestPower)
			{
				iBestSlot = iSlot;
				i64BestPower = i64Power;
			}
		}
		if (iBestSlot >= 0)
			kSmart.StartGoMilitary(iBestSlot);
	}

	// ================================================================ the batch screen's grid

	public clTempBattlePos[] GetTempBattlePosInfo()
	{
		return m_kTempBattlePos;
	}

	public void InsertEmptyGrid(int nAlly, int nGridPos, long i64SolID, int nCharKind, int nBattlePos, int nBattlePosType)
	{
		if (nGridPos < 0 || nGridPos >= MAX_GRID)
			return;
		m_kTempBattlePos[nGridPos].m_nSolID = i64SolID;
		m_kTempBattlePos[nGridPos].m_nCharKind = nCharKind;
		m_kTempBattlePos[nGridPos].m_nBattlePos = (byte)nGridPos;
	}

	/// <summary>
	/// Places the soldier on the first empty cell.
	/// </summary>
	public void MakePlunderCharFromUI(long i64SolID, int nCharKind, int nBattlePos, int nBattlePosType, int nAlly, bool bMyChar)
	{
		for (int i = 0; i < MAX_GRID; i++)
		{
			if (m_kTempBattlePos[i].m_nSolID == 0L)
			{
				InsertEmptyGrid(nAlly, i, i64SolID, nCharKind, nBattlePos, nBattlePosType);
				return;
			}
		}
	}

	public void ResetSolPosition()
	{
		for (int i = 0; i < MAX_GRID; i++)
		{
			m_kTempBattlePos[i].m_nSolID = 0L;
			m_kTempBattlePos[i].m_nCharKind = 0;
		}
	}

	public void ResetSelectStartPosGrid(int nGrid)
	{
	}

	public int GetSolBatchNum()
	{
		int nCount = 0;
		for (int i = 0; i < MAX_GRID; i++)
		{
			if (m_kTempBattlePos[i].m_nSolID != 0L)
				nCount++;
		}
		return nCount;
	}

	public long GetSolIDbyIndex(eSOLDIER_BATCH_MODE eMode, int nIndex)
	{
		int nFound = 0;
		for (int i = 0; i < MAX_GRID; i++)
		{
			if (m_kTempBattlePos[i].m_nSolID == 0L)
				continue;
			if (nFound == nIndex)
				return m_kTempBattlePos[i].m_nSolID;
			nFound++;
		}
		return 0L;
	}

	/// <summary>
	/// Whether the own leader is among the placed soldiers.
	/// </summary>
	public bool IsMyCharBatched()
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kPersonInfo == null || kPersonInfo.GetLeaderSoldierInfo() == null)
			return false;
		long i64LeaderSolID = kPersonInfo.GetLeaderSoldierInfo().GetSolID();
		for (int i = 0; i < MAX_GRID; i++)
		{
			if (i64LeaderSolID != 0L && m_kTempBattlePos[i].m_nSolID == i64LeaderSolID)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The summed fight power of the placed own soldiers.
	/// </summary>
	public long SumFightPower
	{
		get
		{
			long i64Sum = 0L;
			NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			for (int i = 0; kPersonInfo != null && i < MAX_GRID; i++)
			{
				NkSoldierInfo kSolInfo = kPersonInfo.GetSoldierInfoFromSolID(m_kTempBattlePos[i].m_nSolID);
				if (kSolInfo != null)
					i64Sum += kSolInfo.GetTotalFightPower();
			}
			return i64Sum;
		}
	}

	// ================================================================ enemies

	public void AddEnemyCharInfo(PLUNDER_TARGETSOL_INFO kInfo)
	{
		m_kEnemyCharInfo.Add(kInfo);
	}

	public void MakePlunderCharEnemy(PLUNDER_TARGETSOL_INFO kInfo, int nIndex)
	{
		AddEnemyCharInfo(kInfo);
		m_bMakeEnemyChar = true;
	}

	public void GS_PLUNDER_OBJECT_BATCH_ACK(GS_PLUNDER_OBJECT_BATCH_ACK kPacket)
	{
		m_bMakeEnemyChar = true;
	}

	// ================================================================ party rooms

	/// <summary>
	/// A party member's soldier placed in the babel tower room (by SolID, the member's person).
	/// </summary>
	public void SetBabelTowerSoldierBatch(GS_BABELTOWER_BATTLEPOS_SET_ACK kPacket)
	{
		m_kPartyBatch[kPacket.nSolID] = kPacket.nPersonID;
	}

	public void SetMythRaidSoldierBatch(GS_MYTHRAID_BATTLEPOS_SET_ACK kPacket)
	{
		m_kPartyBatch[kPacket.nSolID] = kPacket.nPersonID;
	}

	public int GetBabelTowerTotalBatchInfoCount()
	{
		return m_kPartyBatch.Count;
	}

	public long GetBabelTowerSolIDFromIndex(int nIndex)
	{
		int i = 0;
		foreach (long i64SolID in m_kPartyBatch.Keys)
		{
			if (i++ == nIndex)
				return i64SolID;
		}
		return 0L;
	}

	public void DeleteBabelBatchInfoFromSolID(long i64SolID)
	{
		m_kPartyBatch.Remove(i64SolID);
	}

	public int GetBabelTowerSolCount(long i64PersonID)
	{
		int nCount = 0;
		foreach (long i64Person in m_kPartyBatch.Values)
		{
			if (i64Person == i64PersonID)
				nCount++;
		}
		return nCount;
	}

	/// <summary>
	/// Puts the own placed soldiers back on the grid after the room changed.
	/// </summary>
	public void SetChangeBabelBatchGrid()
	{
		long i64MyPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		ResetSolPosition();
		foreach (KeyValuePair<long, long> kBatch in m_kPartyBatch)
		{
			if (kBatch.Value == i64MyPersonID)
				MakePlunderCharFromUI(kBatch.Key, 0, 0, 0, 0, true);
		}
	}

	/// <summary>
	/// Loads the own soldiers of the party's batch onto the grid (all placed soldiers with no
	/// packet).
	/// </summary>
	public void LoadBatchSolInfo_Party(GS_BABELTOWER_BATTLEPOS_SET_ACK[] arBatch)
	{
		if (arBatch != null)
		{
			for (int i = 0; i < arBatch.Length; i++)
				SetBabelTowerSoldierBatch(arBatch[i]);
		}
		SetChangeBabelBatchGrid();
	}
}
