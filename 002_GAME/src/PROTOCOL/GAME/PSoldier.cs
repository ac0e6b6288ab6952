/*
 * Holds soldier messages: battle positions and military placement, demigod alchemy, extract and
 * knight binding, element soldiers, extraction, upgrades, knights, limit breaks, natures,
 * recruiting, reincarnation, warehouse moves and stat records. Most are flat structs, and parallel
 * fixed arrays within a type share one SizeConst. Some types take array sizes from the eEQUIPMODE,
 * eMILITARY_LEVELCOUNT and eSOL_SUB_DATATYPE constants. Every constructor here sizes each array of
 * its type to that array's SizeConst. Several replies carry only counts, with no matching array
 * field.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// Pairs a soldier ID with its battle position as one byte, while other types here hold
	/// BattlePos as a short or an int.
	/// </summary>
	public struct SOL_BATCH_POS_INFO
	{
		public long SolID;
		public byte nBattlePos;
	}

	/// <summary>
	/// Holds one placement record; GS_SET_SOLDIER_MILITARY_REQ and its ack embed five of these
	/// inline, in field order SolID, SolPosType, SolPosIndex, MilitaryUnique, BattlePos.
	/// </summary>
	public struct SOLDIER_MILITARY_INFO
	{
		public long SolID;
		public byte SolPosType;
		public byte SolPosIndex;
		public byte MilitaryUnique;
		public short BattlePos;
	}

	// Values on the SolPosType scale: 1 the person's battle party, 3 knights.
	public enum SOLDIER_POSTYPE : byte
	{
		/// <summary>
		/// The enum is byte-backed to match the byte SolPosType fields; a received byte other than
		/// 1 or 3 casts to an unnamed value rather than failing.
		/// </summary>
		SOLDIER_POSTYPE_PERSONINFO = 1,
		SOLDIER_POSTYPE_KNIGHTS = 3
	}

	public struct GS_DEMIGOD_ALCHEMY_ACK
	{
		public int i32Result;
		public long i64CurMoney;
		/// <summary>
		/// Holds four element soldier IDs, the same count the request sends.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] i64ElementSolID;
	}

	public struct GS_DEMIGOD_ALCHEMY_REQ
	{
		public int i32Demigod_CharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public long[] i64ElementSolID;

		/// <summary>
		/// Sizes the element ID array to four; only new GS_DEMIGOD_ALCHEMY_REQ() runs this, and
		/// default values keep the array null.
		/// </summary>
		public GS_DEMIGOD_ALCHEMY_REQ()
		{
			i64ElementSolID = new long[4];
		}
	}

	public struct GS_DEMIGOD_EXTRACT_ACK
	{
		public int i32Result;
		public long i64DemigodSolID;
		public int ExtractItemUnique;
		public bool bGreat;
		public int i32DemigodExtractItemNum;
	}

	/// <summary>
	/// Holds counts only; the battle skill, knight, nature, soldier and sub-data records they count
	/// are not fields here.
	/// </summary>
	public struct GS_DEMIGOD_KNIGHTS_LOAD_NFY
	{
		public short i16BattleSkillCount;
		public short i16DemigodKnightCount;
		public short i16NatureCount;
		public short i16SolCount;
		public short i16SolSubCount;
	}

	/// <summary>
	/// Has the same trailing members as GS_DEMIGOD_KNIGHT_SET_ACK: a SOLDIER_INFO, six
	/// BATTLESKILL_DATA and twenty sub-data ints, none of them created here.
	/// </summary>
	public struct GS_DEMIGOD_KNIGHT_RELEASE_ACK
	{
		public int i32Result;
		public long i64MainSolID;
		public short i16ContentsInitiativeCount;
		public short i16NatureUpdateCount;
		public SOLDIER_INFO SoldierInfo;
		/// <summary>
		/// This struct has no constructor, so both arrays stay null until they are unmarshalled or
		/// assigned.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] SolSubData;
	}

	public struct GS_DEMIGOD_KNIGHT_RELEASE_REQ
	{
		public long i64MainSolID;
	}

	public struct GS_DEMIGOD_KNIGHT_SET_ACK
	{
		public int i32Result;
		public long i64DemigodSolID;
		public long i64MainSolID;
		public short i16NatureUpdateCount;
		public SOLDIER_INFO SoldierInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] SolSubData;
	}

	public struct GS_DEMIGOD_KNIGHT_SET_REQ
	{
		public long i64DemigodSolID;
		public long i64MainSolID;
	}

	public struct GS_DEMIGOD_POINT_REQ
	{
	}

	public struct GS_DEMIGOD_STATINFO_NFY
	{
		public byte ui8Type;
	}

	/// <summary>
	/// Has the same layout as GS_ELEMENT_SOL_GET_ACK, with i64KnightMainSolID added after the
	/// result.
	/// </summary>
	public struct GS_ELEMENT_LEGENDSOL_GET_ACK
	{
		public int i32Result;
		public long i64KnightMainSolID;
		public int SolCount;
		public int SolSubDataCount;
		public long i64CurrentMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] i64SolID;
	}

	public struct GS_ELEMENT_SOL_GET_ACK
	{
		public int i32Result;
		public int SolCount;
		public int SolSubDataCount;
		public long i64CurrentMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] i64SolID;
	}

	public struct GS_ELEMENT_SOL_GET_REQ
	{
		public long i64PersonID;
		public int i32CharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public long[] i64SolID;

		/// <summary>
		/// Sizes i64SolID to its SizeConst of 5.
		/// </summary>
		public GS_ELEMENT_SOL_GET_REQ()
		{
			i64SolID = new long[5];
		}
	}

	public struct GS_SET_SOLDIER_MILITARY_ACK
	{
		public int nResult;
		public long i64MineID;
		public int nLegionActionID;
		public int nLegionID;
		public int nState;
		public byte ui8Mode;
		public int i32GuildPushCount;
		public long i64TotalCount_MineDayJoin;
		public byte nLeaderMilitary;
		public int nMilitaryUnique;
		/// <summary>
		/// Holds five placement records inline, matching the size of the request's MilitaryInfo.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public SOLDIER_MILITARY_INFO[] MilitaryInfo;
	}

	public struct GS_SET_SOLDIER_MILITARY_REQ
	{
		public long m_nGuildID;
		public long m_nMineID;
		public int nCombinationUnique;
		public byte m_nMineGrade;
		public byte m_nMode;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public SOLDIER_MILITARY_INFO[] MilitaryInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32ItemUnique;

		/// <summary>
		/// Builds all three arrays at their SizeConst (5, 2, 2); the five SOLDIER_MILITARY_INFO
		/// entries start zeroed, so SolID and SolPosType are 0, a value SOLDIER_POSTYPE does not
		/// name.
		/// </summary>
		public GS_SET_SOLDIER_MILITARY_REQ()
		{
			MilitaryInfo = new SOLDIER_MILITARY_INFO[5];
			i32ItemNum = new int[2];
			i32ItemUnique = new int[2];
		}
	}

	public struct GS_SOLDIERS_EXTRACT_ACK
	{
		public int i32Result;
		public int ExtractItemUnique;
		/// <summary>
		/// Three parallel ten-slot arrays: a soldier ID, an item count and a bool flag at each
		/// index.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64ExtractSolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] ExtractItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public bool[] bGreat;
	}

	/// <summary>
	/// Has the same shape as GS_SOLDIERS_EXTRACT_ACK, with Myth-prefixed array names.
	/// </summary>
	public struct GS_SOLDIERS_MYTHEXTRACT_ACK
	{
		public int i32Result;
		public int ExtractItemUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64MythExtractSolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] MythExtractItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public bool[] bGreat;
	}

	/// <summary>
	/// Holds counts only, in a block of ints followed by a block of shorts; the records they count
	/// are not fields here.
	/// </summary>
	public struct GS_SOLDIERS_NFY
	{
		public int BattleSkillCount;
		public int KnightDataCount;
		public int SolCount;
		public int SolSubDataCount;
		public short i16ArtifactDataCount;
		public short i16ContentsInitiativeCount;
		public short i16DemigodKnightCount;
		public short i16NatureUpdateCount;
	}

	public struct GS_SOLDIERS_UPGRADE_ACK
	{
		public int i32Result;
		public long i64BaseSolID;
		public long i64KnightMainSolID;
		public byte i8Cnt;
		public short i16Level;
		public int i32TradeCount;
		public long i64AddExp;
		public long i64Exp;
		public byte nAddEvolutionExp;
		public int nEvolutionExp;
		public byte nMaxLevelEvolution;
		public byte ui8Grade;
		/// <summary>
		/// A fixed ten-slot ID array that stays null until unmarshalled, since this struct has no
		/// constructor.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64SubSolID;
	}

	/// <summary>
	/// BattlePos is an int here, unlike the byte and short forms elsewhere in this file.
	/// </summary>
	public struct GS_SOLDIER_ACTIVE_ACK
	{
		public long ActiveSolID;
		public long ReadySolID;
		public int Index;
		public int BattlePos;
	}

	public struct GS_SOLDIER_CHANGE_BATTLEPOS_ACK
	{
		/// <summary>
		/// Six parallel battle positions and soldier IDs; this int BattlePos array differs from the
		/// short array in GS_SOLDIER_GROUPSTATUS_UPDATE_NFY.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] SolID;
	}

	public struct GS_SOLDIER_CHANGE_POSTYPE_ACK
	{
		public long SolID;
		public int BattlePos;
		public byte MilitaryUnique;
		/// <summary>
		/// SolPosIndex is an int here but a byte in SOLDIER_MILITARY_INFO, so converting between
		/// them needs a cast.
		/// </summary>
		public int SolPosIndex;
		public byte SolPosType;
	}

	public struct GS_SOLDIER_EQUIPITEM_DURA_NFY
	{
		public int Cnt;
	}

	public struct GS_SOLDIER_EQUIPITEM_NFY
	{
		public int Result;
		/// <summary>
		/// Twenty item counts and twenty soldier IDs held in parallel arrays.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] nItemCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public long[] SolID;
	}

	public struct GS_SOLDIER_GROUPSTATUS_UPDATE_NFY
	{
		/// <summary>
		/// Six parallel slots of soldier ID, short battle position and status, in the same types as
		/// GS_SOLDIER_STATUS_UPDATE_NFY's three fields.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] SolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public short[] BattlePos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] SolStatus;
	}

	public struct GS_SOLDIER_INJURYCURE_ACK
	{
		public long nSolID;
		public long nInjurySubData;
	}

	public struct GS_SOLDIER_KNIGHTS_DELETE_ACK
	{
		public int i32Result;
		public long i64KnightSolID;
		public long i64MainSolID;
		public byte i8SlotIndex;
	}

	/// <summary>
	/// Has the same four fields as GS_SOLDIER_KNIGHTS_RELEASE_REQ and GS_SOLDIER_KNIGHTS_SET_REQ.
	/// </summary>
	public struct GS_SOLDIER_KNIGHTS_DELETE_REQ
	{
		public long i64KnightSolID;
		public long i64MainSolID;
		public long i64PersonID;
		public byte i8SlotIndex;
	}

	public class GS_SOLDIER_KNIGHTS_RELEASE_ACK
	{
		public int i32Result;
		public long i64MainSolID;
		public short i16ArtifactsCount;
		public short i16ContentsInitiativeCount;
		public short i16NatureUpdateCount;
		public byte i8SlotIndex;
		public SOLDIER_INFO SoldierInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] SolSubData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public KNIGHTS_INFO[] pKnightInfo;

		/// <summary>
		/// Builds every member at its SizeConst (6, 20, 4) and fills each BattleSkillData and
		/// pKnightInfo slot with a new instance. The loop bounds are literals, so changing a
		/// SizeConst means changing its loop too.
		/// </summary>
		public GS_SOLDIER_KNIGHTS_RELEASE_ACK()
		{
			SoldierInfo = new SOLDIER_INFO();
			BattleSkillData = new BATTLESKILL_DATA[6];
			for (int i = 0; i < 6; i++)
				BattleSkillData[i] = new BATTLESKILL_DATA();
			SolSubData = new int[20];
			pKnightInfo = new KNIGHTS_INFO[4];
			for (int i = 0; i < 4; i++)
				pKnightInfo[i] = new KNIGHTS_INFO();
		}
	}

	public struct GS_SOLDIER_KNIGHTS_RELEASE_REQ
	{
		public long i64KnightSolID;
		public long i64MainSolID;
		public long i64PersonID;
		public byte i8SlotIndex;
	}

	public class GS_SOLDIER_KNIGHTS_SET_ACK
	{
		public int i32Result;
	}

	public struct GS_SOLDIER_KNIGHTS_SET_REQ
	{
		public long i64KnightSolID;
		public long i64MainSolID;
		public long i64PersonID;
		public byte i8SlotIndex;
	}

	public struct GS_SOLDIER_KNIGHTS_SOLDIERINFO_INIT_REQ
	{
	}

	public struct GS_SOLDIER_LIMIT_BREAK_ACK
	{
		public int i32Result;
		public long i64UseSolID;
		public long i64SolID;
		public long i64SubDataValue;
		public long i64Gold_Cur;
	}

	public struct GS_SOLDIER_LIMIT_INFO_GET_ACK
	{
		public short i16Count;
	}

	public struct GS_SOLDIER_LIMIT_INFO_GET_REQ
	{
	}

	public class GS_SOLDIER_LOAD_GET_ACK
	{
		public SOLDIER_INFO SoldierInfo;
		/// <summary>
		/// SizeConst takes the enum member cast to int, which is a compile-time constant; the
		/// constructor uses the same casts, so array lengths and marshal sizes stay equal.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eEQUIPMODE.EQUIPMODE_MAX)]
		public ITEM[] EquipItem;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eSOL_SUB_DATATYPE.SOL_SUB_MAX)]
		public int[] SolSubData;

		public GS_SOLDIER_LOAD_GET_ACK()
		{
			// Creates SoldierInfo, then each equip and battle skill slot, so every slot holds a
			// constructed instance rather than its default.
			SoldierInfo = new SOLDIER_INFO();
			EquipItem = new ITEM[(int)eEQUIPMODE.EQUIPMODE_MAX];
			for (int i = 0; i < (int)eEQUIPMODE.EQUIPMODE_MAX; i++)
				EquipItem[i] = new ITEM();
			BattleSkillData = new BATTLESKILL_DATA[(int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL];
			for (int i = 0; i < (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL; i++)
				BattleSkillData[i] = new BATTLESKILL_DATA();
			SolSubData = new int[(int)eSOL_SUB_DATATYPE.SOL_SUB_MAX];
		}
	}

	public struct GS_SOLDIER_LOAD_GET_REQ
	{
		public long i64SolID;
	}

	public struct GS_SOLDIER_NATUREUPDATE_RESET_NFY
	{
		public int i32Result;
		public long i64SolID;
	}

	public struct GS_SOLDIER_NATUREUPDATE_SET_ACK
	{
		public int i32Result;
		public long i64SolID;
		public int i32NatureID;
		public int i32SlotID;
		public int i32NatureLevel;
		public int i32NeedItemUnique;
		public long i64AfterGold;
		public ITEM tNeedItem;
	}

	public struct GS_SOLDIER_NATUREUPDATE_SET_REQ
	{
		public int i32SlotID;
		public long i64SolID;
	}

	/// <summary>
	/// SolCount and SolSubDataCount are counts only, and kItem is one embedded ITEM.
	/// </summary>
	public struct GS_SOLDIER_RECRUIT_ACK
	{
		public int Result;
		public long i64ItemMallID;
		public int SolCount;
		public int RecruitType;
		public byte i8bPosted;
		public byte ui8VoucherType;
		public int SolSubDataCount;
		public long i64RefreshTime;
		public ITEM kItem;
	}

	public struct GS_SOLDIER_RECRUIT_REQ
	{
		public int ItemUnique;
		public int RecruitType;
		public int SubData;
	}

	public class GS_SOLDIER_REINCARNATION_SET_ACK
	{
		public int i32Result;
		public byte i8ResultEffect;
		public long i64SolID;
		public int i32CharKind;
		public short i16Level;
		public int i32CharSubDataType;
		public int i32SolSubDataType1;
		public long i64CharSubDataValue;
		public long i64CurMoney;
		public long i64Exp;
		public long i64SolSubDataValue1;
		public byte i8Grade;
		/// <summary>
		/// Both skill arrays share the MAX_MILITARY_LEVEL size that BattleSkillData uses elsewhere
		/// in this file.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL)]
		public short[] i16SkillLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL)]
		public int[] i32SkillUnique;

		public GS_SOLDIER_REINCARNATION_SET_ACK()
		{
			i16SkillLevel = new short[(int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL];
			i32SkillUnique = new int[(int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL];
		}

		/// <summary>
		/// SUCCESS is 0 and ERROR_DONT_MATCH_CLASS is 1, so an i32Result of 1 equals
		/// (int)eRESULT.ERROR_DONT_MATCH_CLASS.
		/// </summary>
		public enum eRESULT
		{
			SUCCESS,
			ERROR_DONT_MATCH_CLASS
		}
	}

	public struct GS_SOLDIER_STATUS_UPDATE_NFY
	{
		public long SolID;
		public short BattlePos;
		public int SolStatus;
	}

	public struct GS_SOLDIER_SUBDATA_ACK
	{
		public int i32Result;
		public byte i8Type;
		public int nDataCount;
	}

	public struct GS_SOLDIER_SUBDATA_NFY
	{
		public int i32Result;
	}

	public struct GS_SOLDIER_UPDATE_INFO_NFY
	{
		public short i16CharUnique;
		public int i32UpdateCount;
	}

	public class GS_SOLDIER_WAREHOUSE_ADD_ACK
	{
		public int i32Result;
		public int i32SubDataType;
		public long i64SubDataValue;

		public enum eRESULT
		{
			SUCCESS
		}
	}

	public class GS_SOLDIER_WAREHOUSE_MOVE_ACK
	{
		public int i32Result;
		public byte ui8SolPosType;
		public short i16ArtifactsCount;
		public short i16ContentsInitiativeCount;
		public short i16DemigodKnightCount;
		public short i16NatureUpdateCount;
		public SOLDIER_INFO SoldierInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public SOLDIER_SIMPLE_KNIGHTS_INFO[] KnightInfo;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eEQUIPMODE.EQUIPMODE_MAX)]
		public ITEM[] EquipItem;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)eSOL_SUB_DATATYPE.SOL_SUB_MAX)]
		public int[] SolSubData;

		/// <summary>
		/// Builds all four arrays. KnightInfo uses the literal 4 while the others use the enum
		/// constants, each matching its SizeConst, and every object slot gets a new instance.
		/// </summary>
		public GS_SOLDIER_WAREHOUSE_MOVE_ACK()
		{
			SoldierInfo = new SOLDIER_INFO();
			KnightInfo = new SOLDIER_SIMPLE_KNIGHTS_INFO[4];
			for (int i = 0; i < 4; i++)
				KnightInfo[i] = new SOLDIER_SIMPLE_KNIGHTS_INFO();
			BattleSkillData = new BATTLESKILL_DATA[(int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL];
			for (int i = 0; i < (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL; i++)
				BattleSkillData[i] = new BATTLESKILL_DATA();
			EquipItem = new ITEM[(int)eEQUIPMODE.EQUIPMODE_MAX];
			for (int i = 0; i < (int)eEQUIPMODE.EQUIPMODE_MAX; i++)
				EquipItem[i] = new ITEM();
			SolSubData = new int[(int)eSOL_SUB_DATATYPE.SOL_SUB_MAX];
		}

		public enum eRESULT
		{
			SUCCESS
		}
	}

	public class GS_SOL_COSTUME_LIMIT_INFO_ACK
	{
		public byte i8ShowType;
		public short i16count;
	}

	public struct SOLDIER_OPEN_INFO
	{
		public short m_i16State;
		public PRODUCTION_COMMISSION_INFO m_SoldierOpenData;
	}

	/// <summary>
	/// Every field is scalar, so default(SOLDIER_SPECIAL_STAT) is complete, with each field 0.
	/// </summary>
	public struct SOLDIER_SPECIAL_STAT
	{
		public float fDecreaseMonsterDamage;
		public float fDecreasePVPDamage;
		public float fIncreaseBossDamage;
		public float fIncreasePVPDamage;
		public int i32DecreaseCriticalRate;
		public int i32ImmuneBossSkillCount;
		public int i32IncreaseDefenceonActive;
		public int i32IncreaseWeponActive;
		public int i32Kind;
	}

	/// <summary>A soldier's stats as the server counts them (the demigod stat board's common block).</summary>
	public class SOLDIER_STAT
	{
		/// <summary>
		/// Only m_MaxHP is a long; the other stats are ints.
		/// </summary>
		public int m_Kind;
		public long m_MaxHP;
		public int m_MinDamage;
		public int m_MaxDamage;
		public int m_PhysicalDefense;
		public int m_MagicDefense;
		public int m_CriticalDamageRate;

		/// <summary>The board text of this stat block under the given name, as the special stat block shows its own.</summary>
		public string ToString(string strName)
		{
			// Overloads rather than overrides ToString, so ToString() still returns the type name.
			// Example: name "Hero", HP 100, damage 5 and 9, defenses 3 and 4, and rate 150 give
			// six lines from "NAME : Hero" to " - Critical Damage Rate : 150", the last with no
			// trailing newline.
			return string.Format("NAME : {0}\n" +
								 " - Max HP : {1}\n" +
								 " - Damage : {2} ~ {3}\n" +
								 " - Physical Defense : {4}\n" +
								 " - Magic Defense : {5}\n" +
								 " - Critical Damage Rate : {6}", strName, m_MaxHP, m_MinDamage, m_MaxDamage, m_PhysicalDefense, m_MagicDefense, m_CriticalDamageRate);
		}
	}

	/// <summary>
	/// Holds one artifact record per soldier ID, with bonus, unique, experience, level and a param
	/// byte.
	/// </summary>
	public class SOL_ARTIFACTSINFO
	{
		public long i64SolID;
		public int i32ArtifactBonus;
		public int i32ArtifactsUnique;
		public long i64ArtifactsEXP;
		public byte i8ArtifactsLevel;
		public byte i8ArtifactsParam;
	}
}
