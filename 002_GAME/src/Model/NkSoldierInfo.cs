/*
 * Holds one soldier: its server record fields, sub data values by type, six battle skill slots,
 * equipment, artifact, four knight slots, a demigod knight link, nature updates and initiative per
 * battle room, plus the stats derived from them. Set(SOLDIER_INFO) copies only the record fields,
 * while Set(NkSoldierInfo) also copies skills, sub data, equipment, knights and the base and
 * demigod data, then recomputes the stats. UpdateSoldierStatInfo is where the derived stats and
 * fight power get written, so a change of level, equipment, natures, artifact or demigod knight
 * shows only after it runs; AddExp, both Set overloads that take a soldier or a kind, and
 * SetKnightsInfoFromSolInfo by default run it themselves. Getters that need the character kind
 * look it up by m_i32CharKind each time and fall back to 0, empty or false when the kind is
 * unknown.
 */
using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;

/// <summary>
/// One soldier (hero) of a person: its identity and position, level, grade and experience, its
/// six battle skills, sub data, equipment, knights, nature updates and the stats computed from
/// them (UpdateSoldierStatInfo).
/// </summary>
public class NkSoldierInfo
{
	/// <summary>
	/// Position type of the battle slots; the soldier at index 0 of it is the leader (IsLeader).
	/// </summary>
	public const byte SOLPOS_BATTLE = 1;
	public const byte SOLPOS_WAREHOUSE = 5;
	public const int MAX_BATTLESKILL = 6;
	public const int MAX_KNIGHTS = 4;
	/// <summary>
	/// Bit inside the SOL_SUBDATA_COMMONFLAG sub data that marks the soldier as injured.
	/// </summary>
	public const long ATB_COMMONFLAG_INJURY = 2L;

	private long m_i64SolID;
	private byte m_ui8SolPosType;
	private byte m_ui8SolPosIndex;
	private int m_i32SolStatus;
	private byte m_ui8MilitaryUnique;
	private short m_i16BattlePos;
	private int m_i32CharKind;
	private byte m_ui8Grade;
	private short m_i16Level;
	private long m_i64Exp;
	private long m_i64FriendPersonID;
	private int m_i32InitiativeValue;
	private bool m_bReceivedEquipItem;
	private bool m_bLoadAllInfo;
	private long m_i64AddHelpExp;

	/// <summary>
	/// Current HP, held between 0 and the max by SetHP and UpdateSoldierStatInfo.
	/// </summary>
	private long m_i64HP;
	private long m_i64MaxHP;
	private int m_i32MinDamage;
	private int m_i32MaxDamage;
	private int m_i32PhysicalDefense;
	private int m_i32MagicDefense;
	private int m_i32CriticalDamageRate;
	private long m_i64FightPower;
	/// <summary>
	/// The last computed fight power of the linked demigod knight, written in
	/// UpdateSoldierStatInfo; 0 when no knight is linked.
	/// </summary>
	private long m_i64DemiGodFightPower;

	public SOLDIER_BATTLESKILL_INFO m_kBattleSkill = new SOLDIER_BATTLESKILL_INFO();
	public BatchDummyData BatchDummy = new BatchDummyData();
	/// <summary>
	/// Sub data values keyed by type; a type that was never set reads as 0.
	/// </summary>
	private Dictionary<int, long> m_kSolSubData = new Dictionary<int, long>();
	private NkEquipItemInfo m_kEquipItemInfo = new NkEquipItemInfo();
	/// <summary>
	/// Init replaces this object rather than resetting it, so an object handed in by
	/// SetArtifactData is left untouched by a later Init.
	/// </summary>
	private SOL_ARTIFACTSINFO m_kArtifactInfo = new SOL_ARTIFACTSINFO();
	private SOLDIER_KNIGHTS_INFO m_kKnightsInfo = new SOLDIER_KNIGHTS_INFO();
	private long m_i64DemigodKnightSolID;
	private List<SOLDIER_NATUREUPDATE_INFO> m_kNatureUpdateList = new List<SOLDIER_NATUREUPDATE_INFO>();
	private List<CONTENTS_INITIATIVE_INFO> m_kContentsInitiative = new List<CONTENTS_INITIATIVE_INFO>();
	private NkAdventBaseAndDemiGodSolInfo m_kBaseAndDemiGodSolInfo = new NkAdventBaseAndDemiGodSolInfo();

	public NkSoldierInfo()
	{
		// Runs Init so every member starts at zero or empty before any Set call.
		Init();
	}

	public void Init()
	{
		m_i64SolID = 0L;
		m_ui8SolPosType = 0;
		m_ui8SolPosIndex = 0;
		m_i32SolStatus = 0;
		m_ui8MilitaryUnique = 0;
		m_i16BattlePos = 0;
		m_i32CharKind = 0;
		m_ui8Grade = 0;
		m_i16Level = 0;
		m_i64Exp = 0L;
		m_i64FriendPersonID = 0L;
		m_i32InitiativeValue = 0;
		m_bReceivedEquipItem = false;
		m_bLoadAllInfo = false;
		m_i64AddHelpExp = 0L;
		m_i64HP = 0L;
		m_i64MaxHP = 0L;
		m_i32MinDamage = 0;
		m_i32MaxDamage = 0;
		m_i32PhysicalDefense = 0;
		m_i32MagicDefense = 0;
		m_i32CriticalDamageRate = 0;
		m_i64FightPower = 0L;
		m_i64DemiGodFightPower = 0L;
		m_kBattleSkill.Init();
		BatchDummy.Init();
		m_kSolSubData.Clear();
		m_kEquipItemInfo.Init();
		m_kArtifactInfo = new SOL_ARTIFACTSINFO();
		m_kKnightsInfo.Init();
		// The knights owner ID is cleared here; SetKnightsInfoData stamps this soldier's ID again
		// on the next slot write.
		m_kKnightsInfo.SolID = 0L;
		m_i64DemigodKnightSolID = 0L;
		m_kNatureUpdateList.Clear();
		m_kContentsInitiative.Clear();
		m_kBaseAndDemiGodSolInfo.Init();
	}

	/// <summary>
	/// A soldier made on the client (no server record): ID, kind and level.
	/// </summary>
	public void Set(long i64SolID, int i32CharKind, short i16Level)
	{
		// Init first, so nothing of a previous soldier (skills, equipment, sub data, knights)
		// remains; the stats are then computed from the level with grade 0.
		Init();
		m_i64SolID = i64SolID;
		m_i32CharKind = i32CharKind;
		m_i16Level = i16Level;
		UpdateSoldierStatInfo();
	}

	public void Set(NkSoldierInfo kInfo)
	{
		// The record is copied through a fresh SOLDIER_INFO; sub data is merged, so types present
		// here but absent in kInfo keep their old values. Artifact, nature updates, initiative and
		// the demigod knight ID are not copied.
		Set(kInfo.GetSoldierInfo());
		m_kBattleSkill.Set(kInfo.m_kBattleSkill);
		foreach (KeyValuePair<int, long> kSub in kInfo.m_kSolSubData)
			m_kSolSubData[kSub.Key] = kSub.Value;
		m_kEquipItemInfo.Set(kInfo.m_kEquipItemInfo);
		m_kKnightsInfo.Set(kInfo.m_kKnightsInfo);
		m_kBaseAndDemiGodSolInfo.SET(kInfo.m_kBaseAndDemiGodSolInfo);
		UpdateSoldierStatInfo();
	}

	/// <summary>
	/// Takes the server's soldier record.
	/// </summary>
	public void Set(GAME.SOLDIER_INFO kInfo)
	{
		// Copies the record fields only and does not recompute stats; NkReadySolList.AddSolInfo
		// does that when asked with bUpdateStat.
		m_i64SolID = kInfo.SolID;
		m_ui8SolPosType = kInfo.SolPosType;
		m_ui8SolPosIndex = kInfo.SolPosIndex;
		m_i32SolStatus = kInfo.SolStatus;
		m_ui8MilitaryUnique = kInfo.MilitaryUnique;
		m_i16BattlePos = (short)kInfo.BattlePos;
		m_i32CharKind = kInfo.CharKind;
		m_ui8Grade = kInfo.Grade;
		m_i16Level = kInfo.Level;
		m_i64Exp = kInfo.Exp;
		m_i64FriendPersonID = kInfo.nFriendPersonID;
		m_i32InitiativeValue = kInfo.nInitiativeValue;
	}

	public GAME.SOLDIER_INFO GetSoldierInfo()
	{
		GAME.SOLDIER_INFO kInfo = new GAME.SOLDIER_INFO();
		kInfo.SolID = m_i64SolID;
		kInfo.SolPosType = m_ui8SolPosType;
		kInfo.SolPosIndex = m_ui8SolPosIndex;
		kInfo.SolStatus = m_i32SolStatus;
		kInfo.MilitaryUnique = m_ui8MilitaryUnique;
		kInfo.BattlePos = m_i16BattlePos;
		kInfo.CharKind = m_i32CharKind;
		kInfo.Grade = m_ui8Grade;
		kInfo.Level = m_i16Level;
		kInfo.Exp = m_i64Exp;
		kInfo.nFriendPersonID = m_i64FriendPersonID;
		kInfo.nInitiativeValue = m_i32InitiativeValue;
		return kInfo;
	}

	public bool IsValid()
	{
		// Needs both a nonzero ID and a positive kind; a soldier right after Init is invalid.
		return m_i64SolID != 0L && m_i32CharKind > 0;
	}

	public bool IsLeader()
	{
		return m_ui8SolPosType == SOLPOS_BATTLE && m_ui8SolPosIndex == 0;
	}

	// ---- identity and position ----

	public long GetSolID()										{ return m_i64SolID; }
	public void SetSolID(long i64SolID)							{ m_i64SolID = i64SolID; }
	public int GetCharKind()									{ return m_i32CharKind; }
	public byte GetSolPosType()									{ return m_ui8SolPosType; }
	public void SetSolPosType(byte ui8SolPosType)				{ m_ui8SolPosType = ui8SolPosType; }
	public byte GetSolPosIndex()								{ return m_ui8SolPosIndex; }
	public void SetSolPosIndex(byte ui8SolPosIndex)				{ m_ui8SolPosIndex = ui8SolPosIndex; }
	public byte GetMilitaryUnique()							{ return m_ui8MilitaryUnique; }
	public void SetMilitaryUnique(byte ui8MilitaryUnique)		{ m_ui8MilitaryUnique = ui8MilitaryUnique; }
	public short GetBattlePos()									{ return m_i16BattlePos; }
	public void SetBattlePos(short i16BattlePos)				{ m_i16BattlePos = i16BattlePos; }
	public void SetSolStatus(int i32SolStatus)					{ m_i32SolStatus = i32SolStatus; }
	public long GetFriendPersonID()								{ return m_i64FriendPersonID; }
	public void SetFriendPersonID(long i64PersonID)				{ m_i64FriendPersonID = i64PersonID; }
	public int GetInitiativeValue()								{ return m_i32InitiativeValue; }
	public void SetReceivedEquipItem(bool bReceived)			{ m_bReceivedEquipItem = bReceived; }
	public void SetLoadAllInfo(bool bLoad)						{ m_bLoadAllInfo = bLoad; }

	public long AddHelpExp
	{
		get { return m_i64AddHelpExp; }
		set { m_i64AddHelpExp = value; }
	}

	/// <summary>
	/// Mine, expedition and kings-war groups (position types 2, 6 and 8).
	/// </summary>
	public bool IsMilitarySolPosType()
	{
		// The same three position types the mine, expedition and kings war groups report.
		return m_ui8SolPosType == 2 || m_ui8SolPosType == 6 || m_ui8SolPosType == 8;
	}

	public void SetCharKind(int i32CharKind)
	{
		m_i32CharKind = i32CharKind;
	}

	public NrCharKindInfo GetCharKindInfo()
	{
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(m_i32CharKind);
	}

	public string GetName()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		if (kInfo == null)
			return string.Empty;
		// The shown name goes through the legend name lookup with the grade, so it can change as
		// the grade rises.
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(m_i32CharKind, m_ui8Grade, kInfo.GetName());
	}

	public string GetCharCode()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		return (kInfo == null) ? string.Empty : kInfo.GetCode();
	}

	public CHARKIND_ATTACKINFO GetAttackInfo()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		return (kInfo == null) ? null : kInfo.GetCHARKIND_ATTACKINFO();
	}

	public int GetWeaponType()
	{
		CHARKIND_ATTACKINFO kAttack = GetAttackInfo();
		return (kAttack == null) ? 0 : kAttack.nWeaponType;
	}

	public bool IsEquipClassType(int i32WeaponType, long i64EquipClassType)
	{
		// A class mask of 0 lets any soldier equip; otherwise the kind's class bits must share at
		// least one bit with it, e.g. class 0x4 against mask 0x6 passes, against 0x3 fails.
		if (i64EquipClassType == 0L)
			return true;
		NrCharKindInfo kInfo = GetCharKindInfo();
		if (kInfo == null)
			return false;
		return (kInfo.GetClassType() & i64EquipClassType) != 0L;
	}

	public int GetSeason()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		return (kInfo == null) ? 0 : kInfo.GetSeason(m_ui8Grade);
	}

	public bool IsDemiGod()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		return kInfo != null && kInfo.IsDemiGod();
	}

	public bool IsImmortal()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		return kInfo != null && kInfo.IsImmortal();
	}

	public eSOLDIER_DEMIGOD_TYPE GetSoldierDemigodType()
	{
		NrCharKindInfo kInfo = GetCharKindInfo();
		// An unknown kind gives demigod type 0.
		return (eSOLDIER_DEMIGOD_TYPE)((kInfo == null) ? 0 : kInfo.GetDemigodType());
	}

	// ---- level, grade and experience ----

	public short GetLevel()										{ return m_i16Level; }
	public void SetLevel(int i32Level)							{ m_i16Level = (short)i32Level; }
	public byte GetGrade()										{ return m_ui8Grade; }
	public void SetGrade(int i32Grade)							{ m_ui8Grade = (byte)i32Grade; }
	public long GetExp()										{ return m_i64Exp; }
	public void SetExp(long i64Exp)								{ m_i64Exp = i64Exp; }

	public short GetSolMaxLevel()
	{
		short i16MaxLevel = NrTSingleton<NrCharKindInfoManager>.Instance.GetGradeMaxLevel(m_i32CharKind, m_ui8Grade);
		// Grade max level plus the LIMIT_BREAK sub data, e.g. a grade cap of 60 with limit break
		// 10 gives 70.
		return (short)(i16MaxLevel + GetSolSubData(eSOL_SUBDATA.LIMIT_BREAK));
	}

	public bool IsMaxLevel()
	{
		return m_i16Level >= GetSolMaxLevel();
	}

	public bool IsMaxGrade()
	{
		return m_ui8Grade >= NrTSingleton<NrCharKindInfoManager>.Instance.GetMaxGrade(m_i32CharKind);
	}

	/// <summary>
	/// Adds experience and raises the level while the experience reaches the next level's total,
	/// up to the soldier's max level.
	/// </summary>
	public void AddExp(long i64AddExp)
	{
		// The experience is a running total across all levels, not the amount inside the current
		// level.
		m_i64Exp += i64AddExp;
		short i16MaxLevel = GetSolMaxLevel();
		while (m_i16Level < i16MaxLevel)
		{
			// GetSolNeedExp(n) is taken as the total needed to reach level n. With level 5, exp
			// 1200, need(6)=1000 and need(7)=1500 the level becomes 6 and the loop stops; a table
			// value of 0 or less also stops it. Stats are recomputed once after the loop.
			long i64NextExp = NrTSingleton<NkLevelManager>.Instance.GetSolNeedExp(m_i16Level + 1);
			if (i64NextExp <= 0L || m_i64Exp < i64NextExp)
				break;
			m_i16Level++;
		}
		UpdateSoldierStatInfo();
	}

	/// <summary>
	/// The total experience at which the current level starts.
	/// </summary>
	public long GetCurBaseExp()
	{
		return NrTSingleton<NkLevelManager>.Instance.GetSolNeedExp(m_i16Level);
	}

	/// <summary>
	/// Progress from the current level's start to the next level, 0..1.
	/// </summary>
	public float GetExpPercent()
	{
		// At max level the bar shows full whatever the experience.
		if (IsMaxLevel())
			return 1f;
		long i64Base = GetCurBaseExp();
		long i64Next = NrTSingleton<NkLevelManager>.Instance.GetSolNeedExp(m_i16Level + 1);
		// A table gap of zero or less gives 0 and keeps the division below from dividing by zero.
		if (i64Next <= i64Base)
			return 0f;
		// Base 1000, next 1500, exp 1200 gives 200 / 500 = 0.4; the result is clamped to 0..1.
		return Math.Min(1f, Math.Max(0f, (float)(m_i64Exp - i64Base) / (float)(i64Next - i64Base)));
	}

	public float GetEvolutionExpPercent()
	{
		long i64EvolutionExp = GetSolSubData(eSOL_SUBDATA.EVOLUTION_EXP);
		long i64NeedExp = NrTSingleton<NkLevelManager>.Instance.GetEvolutionNeedExp(m_ui8Grade);
		// At max grade, or when the table gives no need for this grade, the bar shows full.
		if (IsMaxGrade() || i64NeedExp <= 0L)
			return 1f;
		// E.g. 300 of 1200 gives 0.25; more than the need is capped at 1.
		return Math.Min(1f, (float)i64EvolutionExp / (float)i64NeedExp);
	}

	public bool CanTranscendence()
	{
		// Only a demigod that is at max level but still below max grade can transcend.
		return IsDemiGod() && IsMaxLevel() && IsMaxGrade() == false;
	}

	// ---- sub data and flags ----

	public long GetSolSubData(int i32SubDataType)
	{
		long i64Value = 0L;
		m_kSolSubData.TryGetValue(i32SubDataType, out i64Value);
		return i64Value;
	}

	public long GetSolSubData(eSOL_SUBDATA eSubDataType)
	{
		return GetSolSubData((int)eSubDataType);
	}

	public void SetSolSubData(long i64SubDataType, long i64Value)
	{
		// The type is cast to int, so it lands on the same key GetSolSubData(int) reads.
		m_kSolSubData[(int)i64SubDataType] = i64Value;
	}

	public bool IsAtbCommonFlag(long i64Flag)
	{
		return (GetSolSubData(eSOL_SUBDATA.SOL_SUBDATA_COMMONFLAG) & i64Flag) != 0L;
	}

	public bool IsInjuryStatus()
	{
		return IsAtbCommonFlag(ATB_COMMONFLAG_INJURY);
	}

	public void SetInjuryStatus(bool bInjury)
	{
		// Only the injury bit changes and the other flag bits are kept: flags 5 become 7 when
		// injured and 5 again when healed.
		long i64Flag = GetSolSubData(eSOL_SUBDATA.SOL_SUBDATA_COMMONFLAG);
		if (bInjury)
			i64Flag |= ATB_COMMONFLAG_INJURY;
		else
			i64Flag &= ~ATB_COMMONFLAG_INJURY;
		SetSolSubData((int)eSOL_SUBDATA.SOL_SUBDATA_COMMONFLAG, i64Flag);
	}

	public bool IsCostumeEquip()
	{
		return GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE) > 0L;
	}

	public int GetCostumeBattleSkillUnique()
	{
		return (int)GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE);
	}

	// ---- battle skills ----

	public void SetBattleSkillInfo(SOLDIER_BATTLESKILL_INFO kInfo)
	{
		m_kBattleSkill.Set(kInfo);
	}

	public void SetBattleSkillData(int i32Index, ref BATTLESKILL_DATA kData)
	{
		// An index outside 0..MAX_BATTLESKILL-1 is ignored.
		if (i32Index < 0 || i32Index >= MAX_BATTLESKILL)
			return;
		m_kBattleSkill.BattleSkillData[i32Index].Set(ref kData);
	}

	public void SetBattleSkillData(int i32Index, int i32SkillUnique, int i32SkillLevel)
	{
		if (i32Index < 0 || i32Index >= MAX_BATTLESKILL)
			return;
		m_kBattleSkill.BattleSkillData[i32Index].BattleSkillUnique = i32SkillUnique;
		m_kBattleSkill.BattleSkillData[i32Index].BattleSkillLevel = i32SkillLevel;
	}

	public int GetBattleSkillUnique(int i32Index)
	{
		if (i32Index < 0 || i32Index >= MAX_BATTLESKILL)
			return 0;
		return m_kBattleSkill.BattleSkillData[i32Index].BattleSkillUnique;
	}

	public int GetBattleSkillLevelByIndex(int i32Index)
	{
		if (i32Index < 0 || i32Index >= MAX_BATTLESKILL)
			return 0;
		return m_kBattleSkill.BattleSkillData[i32Index].BattleSkillLevel;
	}

	public int GetBattleSkillIndexByUnique(int i32SkillUnique)
	{
		// Gives the first slot holding the unique, -1 when none does; asking for 0 finds the first
		// empty slot, which GetEmptyBattleSkillIndex relies on.
		for (int i = 0; i < MAX_BATTLESKILL; i++)
		{
			if (m_kBattleSkill.BattleSkillData[i].BattleSkillUnique == i32SkillUnique)
				return i;
		}
		return -1;
	}

	public int GetBattleSkillLevel(int i32SkillUnique)
	{
		int i32Index = GetBattleSkillIndexByUnique(i32SkillUnique);
		return (i32Index < 0) ? 0 : m_kBattleSkill.BattleSkillData[i32Index].BattleSkillLevel;
	}

	public int GetEmptyBattleSkillIndex()
	{
		return GetBattleSkillIndexByUnique(0);
	}

	/// <summary>
	/// True when every learned skill is at the soldier's level (skills cannot pass it).
	/// </summary>
	public bool GetMaxSkillLevel()
	{
		for (int i = 0; i < MAX_BATTLESKILL; i++)
		{
			BATTLESKILL_DATA kData = m_kBattleSkill.BattleSkillData[i];
			// Empty slots (unique 0) are skipped, so a soldier with no learned skill gives true.
			if (kData.BattleSkillUnique > 0 && kData.BattleSkillLevel < m_i16Level)
				return false;
		}
		return true;
	}

	public bool CanMythSkillUpdate(int i32SkillUnique)
	{
		int i32Level = GetBattleSkillLevel(i32SkillUnique);
		// A skill not learned reads as level 0 and gives false; skill level 30 on a level 40
		// soldier gives true.
		return i32Level > 0 && i32Level < m_i16Level;
	}

	// ---- equipment ----

	public NkEquipItemInfo GetEquipItemInfo()
	{
		return m_kEquipItemInfo;
	}

	public bool SetItem(ITEM kItem)
	{
		return m_kEquipItemInfo.SetItem(kItem);
	}

	public ITEM GetEquipItem(int i32ItemPos)
	{
		return m_kEquipItemInfo.GetItem(i32ItemPos);
	}

	public NkItem GetValidEquipItem(int i32ItemPos)
	{
		ITEM kItem = m_kEquipItemInfo.GetItem(i32ItemPos);
		// An item that fails IsValid counts as an empty slot.
		if (kItem == null || !kItem.IsValid())
			return null;
		return new NkItem(kItem);
	}

	public bool IsEquipItem()
	{
		return m_kEquipItemInfo.GetItemCount() > 0;
	}

	public bool SetEquipItemSocket(int i32ItemPos, int i32SocketIndex, int i32SocketValue)
	{
		ITEM kItem = m_kEquipItemInfo.GetItem(i32ItemPos);
		// The socket index is checked against this item's own socket array, so its length sets the
		// range.
		if (kItem == null || !kItem.IsValid() || i32SocketIndex < 0 || i32SocketIndex >= kItem.m_nSocketValue.Length)
			return false;
		kItem.m_nSocketValue[i32SocketIndex] = i32SocketValue;
		return true;
	}

	public bool SetEquipItemOption(int i32ItemPos, int i32OptionIndex, short i16Value)
	{
		ITEM kItem = m_kEquipItemInfo.GetItem(i32ItemPos);
		if (kItem == null || !kItem.IsValid() || i32OptionIndex < 0 || i32OptionIndex >= kItem.m_nOption.Length)
			return false;
		kItem.m_nOption[i32OptionIndex] = i16Value;
		return true;
	}

	/// <summary>
	/// The wings sub data (EVOLUTION_EXP) holds the worn wings' level times 100000 plus the hero's
	/// own wings level.
	/// </summary>
	public int GetFlyLevelByEquip()
	{
		// E.g. a sub data value of 1200015 gives 12 here and 15 from GetFlyLevelByStat.
		return (int)(GetSolSubData(eSOL_SUBDATA.EVOLUTION_EXP) / 100000L);
	}

	public int GetFlyLevelByStat()
	{
		return (int)(GetSolSubData(eSOL_SUBDATA.EVOLUTION_EXP) % 100000L);
	}

	// ---- artifact ----

	public SOL_ARTIFACTSINFO GetArtifactInfo()
	{
		return m_kArtifactInfo;
	}

	public void SetArtifactData(SOL_ARTIFACTSINFO kInfo)
	{
		// The given object is kept as is, so later changes to it show in this soldier too.
		m_kArtifactInfo = kInfo;
	}

	public bool IsArtifact()
	{
		// Both the unique and the level must be positive; either at 0 means no artifact.
		return m_kArtifactInfo != null && m_kArtifactInfo.i32ArtifactsUnique > 0 && m_kArtifactInfo.i8ArtifactsLevel > 0;
	}

	// ---- knights ----

	public SOLDIER_KNIGHTS_INFO GetSoldierKnightsInfo()
	{
		return m_kKnightsInfo;
	}

	public KNIGHTS_INFO GetKnightsInfo(int i32SlotIndex)
	{
		// Null for a slot outside 0..MAX_KNIGHTS-1.
		if (i32SlotIndex < 0 || i32SlotIndex >= MAX_KNIGHTS)
			return null;
		return m_kKnightsInfo.KnightsData[i32SlotIndex];
	}

	public void SetKnightsInfoData(byte ui8SlotIndex, ref KNIGHTS_INFO kData)
	{
		// The slot is a byte, so only the upper bound needs checking.
		if (ui8SlotIndex >= MAX_KNIGHTS)
			return;
		// Every slot write also stamps this soldier's ID as the knights owner.
		m_kKnightsInfo.SolID = m_i64SolID;
		m_kKnightsInfo.KnightsData[ui8SlotIndex].Set(ref kData);
	}

	public void SetKnightsData(byte ui8SlotIndex, KNIGHTS_INFO kData)
	{
		SetKnightsInfoData(ui8SlotIndex, ref kData);
	}

	/// <summary>Puts the soldier into the knight slot, with his kind, grade, level and experience.</summary>
	public void SetKnightsData(byte ui8SlotIndex, NkSoldierInfo kKnight)
	{
		if (kKnight == null)
			return;
		KNIGHTS_INFO kData = new KNIGHTS_INFO();
		kData.KnightSolID = kKnight.GetSolID();
		kData.CharKind = kKnight.GetCharKind();
		kData.Grade = kKnight.GetGrade();
		kData.Level = kKnight.GetLevel();
		kData.LevelExp = kKnight.GetExp();
		kData.EvolutionExp = (int)kKnight.GetSolSubData(eSOL_SUBDATA.EVOLUTION_EXP);
		SetKnightsInfoData(ui8SlotIndex, ref kData);
	}

	public void SetKnightsExpInfo(byte ui8SlotIndex, long i64KnightSolID, short i16Level, long i64Exp)
	{
		if (ui8SlotIndex >= MAX_KNIGHTS)
			return;
		KNIGHTS_INFO kKnight = m_kKnightsInfo.KnightsData[ui8SlotIndex];
		// The slot object is changed in place, and only while it still holds that knight; data for
		// a knight already released from the slot is dropped.
		if (kKnight.KnightSolID != i64KnightSolID)
			return;
		kKnight.Level = i16Level;
		kKnight.LevelExp = i64Exp;
	}

	public void ReleaseKnightInfo(byte ui8SlotIndex, long i64KnightSolID)
	{
		if (ui8SlotIndex >= MAX_KNIGHTS)
			return;
		// Releases only when the slot still holds that knight, so a stale release does not clear a
		// newer one.
		if (m_kKnightsInfo.KnightsData[ui8SlotIndex].KnightSolID == i64KnightSolID)
			m_kKnightsInfo.KnightsData[ui8SlotIndex].Init();
	}

	/// <summary>
	/// Refreshes the knight slot that holds kSolInfo from that soldier's current values.
	/// </summary>
	public void SetKnightsInfoFromSolInfo(NkSoldierInfo kSolInfo, bool bUpdateStat = true)
	{
		if (kSolInfo == null)
			return;
		// Every slot holding that soldier is refreshed; unlike SetKnightsData, the evolution
		// experience is not copied here.
		for (int i = 0; i < MAX_KNIGHTS; i++)
		{
			KNIGHTS_INFO kKnight = m_kKnightsInfo.KnightsData[i];
			if (kKnight.KnightSolID != kSolInfo.GetSolID())
				continue;
			kKnight.CharKind = kSolInfo.GetCharKind();
			kKnight.Grade = kSolInfo.GetGrade();
			kKnight.Level = kSolInfo.GetLevel();
			kKnight.LevelExp = kSolInfo.GetExp();
		}
		if (bUpdateStat)
			UpdateSoldierStatInfo();
	}

	public bool IsSetKnightInfo()
	{
		// Any slot with a positive knight ID counts.
		for (int i = 0; i < MAX_KNIGHTS; i++)
		{
			if (m_kKnightsInfo.KnightsData[i].KnightSolID > 0L)
				return true;
		}
		return false;
	}

	public bool CheckKnightInfoByCharKind(int i32CharKind)
	{
		for (int i = 0; i < MAX_KNIGHTS; i++)
		{
			if (m_kKnightsInfo.KnightsData[i].KnightSolID > 0L && m_kKnightsInfo.KnightsData[i].CharKind == i32CharKind)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The unity bonus in percent of the knights table for the effect type, given the set knights.
	/// </summary>
	public float GetKnightsUnityIncreasePer(byte ui8EffectType)
	{
		// Sums the percent of every unity entry over each of its slots whose effect type matches,
		// e.g. two entries giving 5 and 3 for the type make 8.
		List<KNIGHT_UNITY_DATA> kUnityList = NrTSingleton<NrTableCharKnightsDataManager>.Instance.Get_KnightUnityList(this, m_kKnightsInfo);
		if (kUnityList == null)
			return 0f;
		float fValue = 0f;
		for (int i = 0; i < kUnityList.Count; i++)
		{
			KNIGHT_UNITY_DATA kUnity = kUnityList[i];
			for (int j = 0; j < kUnity.m_i32IncreasePercent.Length; j++)
			{
				if (kUnity.m_i8SlotEffectType[j] == ui8EffectType)
					fValue += kUnity.m_i32IncreasePercent[j];
			}
		}
		return fValue;
	}

	public void SetDemigodKnight(SOLDIER_DEMIGOD_KNIGHT kInfo)
	{
		m_i64DemigodKnightSolID = kInfo.i64DemigodKnightSolID;
	}

	public void SetDemigodKnight(long i64DemigodKnightSolID)
	{
		m_i64DemigodKnightSolID = i64DemigodKnightSolID;
	}

	public long GetDemigodKnight_KnightSolID()
	{
		return m_i64DemigodKnightSolID;
	}

	public bool CheckHaveDemigodKnight()
	{
		return m_i64DemigodKnightSolID > 0L;
	}

	public void ReleaseDemigodKnight(long i64DemigodKnightSolID)
	{
		// Clears the link only when it still points at that knight.
		if (m_i64DemigodKnightSolID == i64DemigodKnightSolID)
			m_i64DemigodKnightSolID = 0L;
	}

	public NkAdventBaseAndDemiGodSolInfo GetBaseAndDemiGodSolInfo()
	{
		return m_kBaseAndDemiGodSolInfo;
	}

	/// <summary>
	/// The soldier turns into a demigod in battle: the base form is kept, and the demigod's record,
	/// natures and skills become the soldier's.
	/// </summary>
	public void DemiGodSoldierInfoChange(GAME.SOLDIER_INFO kDemiGod, List<SOLDIER_NATUREUPDATE_INFO> kNatureList, BATTLESKILL_DATA[] kBattleSkillData)
	{
		// The base form is stored first, while this soldier still holds its base values; the
		// fields below then take the demigod's. SolID, position, equipment and knights stay as
		// they were.
		m_kBaseAndDemiGodSolInfo.SET_BASE_DEMIGOD_SOL(this, kDemiGod, kBattleSkillData);
		m_i32CharKind = kDemiGod.CharKind;
		m_ui8Grade = kDemiGod.Grade;
		m_i16Level = kDemiGod.Level;
		m_i64Exp = kDemiGod.Exp;
		m_i32InitiativeValue = kDemiGod.nInitiativeValue;
		m_kNatureUpdateList.Clear();
		// kNatureList and kBattleSkillData must not be null; at most MAX_BATTLESKILL skills are
		// copied and slots past the array's end keep their old data.
		for (int i = 0; i < kNatureList.Count; i++)
			SetNatureUpdateInfo(kNatureList[i]);
		for (int i = 0; i < MAX_BATTLESKILL && i < kBattleSkillData.Length; i++)
			m_kBattleSkill.BattleSkillData[i].Set(ref kBattleSkillData[i]);
	}

	// ---- natures and initiative ----

	public void InitNatureUpdateInfoList(eNATUREUPDATE_TYPE eType)
	{
		m_kNatureUpdateList.Clear();
	}

	public void SetNatureUpdateInfo(SOLDIER_NATUREUPDATE_INFO kInfo)
	{
		// One entry per slot ID: an existing one is updated, otherwise a copy of kInfo is added,
		// so the caller's object is never stored.
		for (int i = 0; i < m_kNatureUpdateList.Count; i++)
		{
			if (m_kNatureUpdateList[i].i32SlotID == kInfo.i32SlotID)
			{
				m_kNatureUpdateList[i].Set(kInfo);
				return;
			}
		}
		SOLDIER_NATUREUPDATE_INFO kNew = new SOLDIER_NATUREUPDATE_INFO();
		kNew.Set(kInfo);
		m_kNatureUpdateList.Add(kNew);
	}

	public SOLDIER_NATUREUPDATE_INFO GetNatureUpdateInfo(int i32SlotID)
	{
		for (int i = 0; i < m_kNatureUpdateList.Count; i++)
		{
			if (m_kNatureUpdateList[i].i32SlotID == i32SlotID)
				return m_kNatureUpdateList[i];
		}
		return null;
	}

	public List<SOLDIER_NATUREUPDATE_INFO> GetNatureUpdatelist()
	{
		return m_kNatureUpdateList;
	}

	/// <summary>
	/// A slot without table data cannot be raised; one whose condition slot is still at level 0
	/// waits for that step; one at the table's last level is done; any other can be raised.
	/// </summary>
	public eSOLDIER_NATUREUPDATE_LOCKSTATE IsNatureUpdateLock(int i32SlotID)
	{
		SOLDIER_NATUREUPDATE_SLOT_DATA kSlotData = NrTSingleton<CSoldierNatureUpdateSlotData>.Instance.GetData(m_i32CharKind, i32SlotID);
		if (kSlotData == null)
			return eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_IMPOSSIBLE;
		// The condition is another slot ID that must have reached at least level 1 before this
		// slot opens.
		if (kSlotData.m_i32Condition > 0)
		{
			SOLDIER_NATUREUPDATE_INFO kCondition = GetNatureUpdateInfo(kSlotData.m_i32Condition);
			if (kCondition == null || kCondition.i32NatureLevel <= 0)
				return eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_STEPFAIL;
		}
		SOLDIER_NATUREUPDATE_INFO kInfo = GetNatureUpdateInfo(i32SlotID);
		int i32Level = (kInfo == null) ? 0 : kInfo.i32NatureLevel;
		int i32MaxLevel = NrTSingleton<CSoldierNatureUpdateData>.Instance.GetMaxLevel(m_i32CharKind, i32SlotID);
		// A table max of 0 or less never reports MAXLEVEL.
		if (i32MaxLevel > 0 && i32Level >= i32MaxLevel)
			return eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_MAXLEVEL;
		return eSOLDIER_NATUREUPDATE_LOCKSTATE.eSOLDIER_NATUREUPDATE_LOCKSTATE_UNLOCK;
	}

	public void AddContentsInitiative(CONTENTS_INITIATIVE_INFO kInfo)
	{
		for (int i = 0; i < m_kContentsInitiative.Count; i++)
		{
			// One entry per battle room type, updated in place or added as a copy.
			if (m_kContentsInitiative[i].i32BattleRoomType == kInfo.i32BattleRoomType)
			{
				m_kContentsInitiative[i].Set(kInfo);
				return;
			}
		}
		CONTENTS_INITIATIVE_INFO kNew = new CONTENTS_INITIATIVE_INFO();
		kNew.Set(kInfo);
		m_kContentsInitiative.Add(kNew);
	}

	// ---- stats ----

	public long GetHP()											{ return m_i64HP; }
	public long GetMaxHP()										{ return m_i64MaxHP; }
	public int GetMinDamage()									{ return m_i32MinDamage; }
	public int GetMaxDamage()									{ return m_i32MaxDamage; }
	public int GetPhysicalDefense()								{ return m_i32PhysicalDefense; }
	public int GetMagicDefense()								{ return m_i32MagicDefense; }
	public int GetCriticalDamageRate()							{ return m_i32CriticalDamageRate; }
	public long GetFightPower()									{ return m_i64FightPower; }
	public long GetDemiGodFightPower()							{ return m_i64DemiGodFightPower; }

	public long GetTotalFightPower()
	{
		return m_i64FightPower + m_i64DemiGodFightPower;
	}

	public bool OnDemiGodFightPower()
	{
		return m_i64DemiGodFightPower > 0L;
	}

	public void SetHP(long i64HP, long i64AddHP)
	{
		// The cap is max HP plus the added amount, so added HP can pass the max: HP 480, add 50,
		// max 500 gives min(550, 530) = 530. A negative result becomes 0.
		m_i64HP = Math.Max(0L, Math.Min(m_i64MaxHP + i64AddHP, i64HP + i64AddHP));
	}

	/// <summary>
	/// Recomputes the stats from level and grade, the equipped items, the nature updates and the
	/// artifact, and the fight power from them. HP is refilled when it was full.
	/// </summary>
	public void UpdateSoldierStatInfo()
	{
		// Taken before the max changes, so a soldier at full HP stays full after a level up; on a
		// fresh soldier HP and max are both 0, so the first run fills HP.
		bool bFullHP = m_i64HP >= m_i64MaxHP;
		// Level counts at least 1 and grade from 1. Level 10, grade 2 (factor 3) gives HP 850,
		// damage 100..135 and 65 for each defense.
		int i32Level = Math.Max(1, (int)m_i16Level);
		int i32Grade = m_ui8Grade + 1;
		long i64MaxHP = 100L + i32Level * 25L * i32Grade;
		int i32MinDamage = 10 + i32Level * 3 * i32Grade;
		int i32MaxDamage = 15 + i32Level * 4 * i32Grade;
		int i32PhysicalDefense = 5 + i32Level * 2 * i32Grade;
		int i32MagicDefense = 5 + i32Level * 2 * i32Grade;
		int i32CriticalDamageRate = 150;

		// Equipment adds to damage and defenses only, not to HP.
		m_kEquipItemInfo.AddItemStat(ref i32MinDamage, ref i32MaxDamage, ref i32PhysicalDefense, ref i32MagicDefense);

		for (int i = 0; i < m_kNatureUpdateList.Count; i++)
		{
			SOLDIER_NATUREUPDATE_INFO kNature = m_kNatureUpdateList[i];
			// Each nature entry adds its table value for its slot and level to max HP only.
			i64MaxHP += NrTSingleton<CSoldierNatureUpdateData>.Instance.GetDataValue(m_i32CharKind, kNature.i32SlotID, kNature.i32NatureLevel);
		}
		if (IsArtifact())
		{
			int i32Bonus = m_kArtifactInfo.i32ArtifactBonus;
			// The bonus is in thousandths with integer division: bonus 50 on damage 100 gives 105.
			i32MinDamage += i32MinDamage * i32Bonus / 1000;
			i32MaxDamage += i32MaxDamage * i32Bonus / 1000;
		}

		m_i64MaxHP = i64MaxHP;
		m_i32MinDamage = i32MinDamage;
		m_i32MaxDamage = i32MaxDamage;
		m_i32PhysicalDefense = i32PhysicalDefense;
		m_i32MagicDefense = i32MagicDefense;
		m_i32CriticalDamageRate = i32CriticalDamageRate;
		// HP is also trimmed when it is above the new max.
		if (bFullHP || m_i64HP > m_i64MaxHP)
			m_i64HP = m_i64MaxHP;

		// From the example above: 850 / 10 + (100 + 135) / 2 + 65 + 65 = 85 + 117 + 130 = 332.
		m_i64FightPower = (m_i64MaxHP / 10L) + (m_i32MinDamage + m_i32MaxDamage) / 2 + m_i32PhysicalDefense + m_i32MagicDefense;
		m_i64DemiGodFightPower = 0L;
		if (m_i64DemigodKnightSolID > 0L)
		{
			// The knight's fight power is read as last computed, not recomputed, so the knight
			// must be updated first; a soldier linked to itself gets 0.
			NkSoldierInfo kDemigod = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Get_DemigodKnights(m_i64DemigodKnightSolID);
			if (kDemigod != null && kDemigod != this)
				m_i64DemiGodFightPower = kDemigod.GetFightPower();
		}
	}

	public void Force_UpdateSoldierStatInfo()
	{
		// HP ends at the new max whatever it was before.
		m_i64HP = 0L;
		UpdateSoldierStatInfo();
		m_i64HP = m_i64MaxHP;
	}

	public void UpdateSoldierInfo()
	{
		UpdateSoldierStatInfo();
	}

	/// <summary>
	/// The entry a soldier list control shows for this soldier.
	/// </summary>
	public NkListSolInfo GetListSolInfo(bool bShowLevel)
	{
		// ShowCombat, ShowCombatDemigod and the weapon type are not set and keep their defaults.
		NkListSolInfo kList = new NkListSolInfo();
		kList.SolCharKind = m_i32CharKind;
		kList.SolGrade = m_ui8Grade;
		kList.SolLevel = m_i16Level;
		kList.ShowLevel = bShowLevel;
		kList.ShowGrade = true;
		kList.FightPower = m_i64FightPower;
		kList.DemiGodFightPower = m_i64DemiGodFightPower;
		kList.SolInjuryStatus = IsInjuryStatus();
		// The portrait path comes from the COSTUME_UNIQUE sub data, which is 0 when no costume is
		// worn.
		kList.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath((int)GetSolSubData(eSOL_SUBDATA.COSTUME_UNIQUE));
		kList.ExPlusGrade = (int)GetSolSubData(eSOL_SUBDATA.EXPLUS);
		return kList;
	}
}
