/*
 * Battle message layouts: soldier and character info, point and attribute notices keyed by battle
 * unit ID, result and reward records, and speed, stop and close messages. Text fields are mostly
 * 21-char ByValArray arrays, and cutscene codes are 65 chars. Classes such as BATTLE_SOLDIER_INFO,
 * GS_BATTLE_RESULT_ITEM and GS_BATTLE_NEWCOLOSSEUM_INFO_NFY build their arrays and sub-objects in
 * the constructor, while the structs without a constructor leave their arrays null until assigned.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// A user in the kings war battle: level, soldiers brought and name.
	/// </summary>
	public struct BATTLE_KINGSWAR_CHARINFO
	{
		public short i16Level;
		public byte ui8SolCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	/// <summary>
	/// A user in the mine battle: level, soldiers brought and name.
	/// </summary>
	public struct BATTLE_MINE_CHARINFO
	{
		public short i16Level;
		public byte ui8SolCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	/// <summary>
	/// A class whose constructor allocates the 21-char name and six skill slots.
	/// </summary>
	public class BATTLE_SOLDIER_INFO
	{
		public long SolID;
		public long BUID;
		public short CharKind;
		public byte Ally;
		public byte Grade;
		public short Level;
		public long Exp;
		public int HP;
		public int HP_Max;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] CharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public BATTLESKILL_DATA[] BattleSkillData;

		public BATTLE_SOLDIER_INFO()
		{
			CharName = new char[21];
			BattleSkillData = new BATTLESKILL_DATA[6];
			// Six slots to match SizeConst, each given its own new BATTLESKILL_DATA so none is
			// left at the element default.
			for (int i = 0; i < 6; i++)
				BattleSkillData[i] = new BATTLESKILL_DATA();
		}
	}

	public struct GS_BATTLE_ADVENTURE_RESULT_NFY
	{
		public byte ui8Difficulty;
		public int i32QuestUnique;
		public byte ui8PlayCount;
		public bool bIsForceClose;
		public bool bIsVipBonus;
		public int i32RewardGold;
		public int i32SpecialRewardUnique;
		public byte ui8AcquiredItemCount;
		public byte ui8SoldierCount;
		public byte ui8StarCount;
		public byte ui8WinAlly;
		/// <summary>
		/// Five special reward indexes as bytes; the struct does not allocate the array.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public byte[] arrSpecialRewardIndex;
	}

	public struct GS_BATTLE_ANGERLY_POINT_NFY
	{
		public int i32AngerlyPoint;
	}

	public struct GS_BATTLE_ANGRYPOINT_NFY
	{
		public int nAngryPoint;
	}

	public struct GS_BATTLE_BABELTOWER_CHARINFO_ACK
	{
		public int stBabelCharInfo;
	}

	public struct GS_BATTLE_BATTLECHAR_ATB_NFY
	{
		/// <summary>
		/// The battle unit ID is a short here, while BATTLE_SOLDIER_INFO holds BUID as a long and
		/// GS_BATTLE_KINGSWAR_ERASECHAR_NFY uses ints.
		/// </summary>
		public short i16BUID;
		public int i32BATTLEATB;
	}

	public struct GS_BATTLE_BATTLESKILL_ATB_NFY
	{
		public short i16BUID;
		public int i32BattleSkillCharATB;
	}

	public struct GS_BATTLE_BOSS_AGGRO_NFY
	{
		public short i16BUID;
	}

	public struct GS_BATTLE_CHANGE_SOLDIER_NFY
	{
		public int nResult;
	}

	public struct GS_BATTLE_CHAR_POS_NFY
	{
	}

	public struct GS_BATTLE_CLOSE_NFY
	{
	}

	public struct GS_BATTLE_COLOSSEUM_INFO_NFY
	{
		public bool bObserver;
		/// <summary>
		/// The struct does not allocate either name; each stays null until a reader assigns it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szAlly0Name;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szAlly1Name;
	}

	public struct GS_BATTLE_COLOSSEUM_WAIT_NFY
	{
		public float m_fRemainTime;
	}

	public struct GS_BATTLE_CONTINUE_ACK
	{
		public byte i8Mode;
	}

	public struct GS_BATTLE_CUTSCENE_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] sCutsceneCode;
	}

	public struct GS_BATTLE_DEMIGOD_ADVENT_NFY
	{
		public int i32Result;
		public short i16BUID;
		public int i32CostumeUnique;
		public int i32SubNatureCount;
		/// <summary>
		/// SizeConst 1: a one-element array holding a single option value.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public int[] i32OptionValue;
	}

	public struct GS_BATTLE_DEMIGOD_INFO_NFY
	{
		public int i32SubCount;
	}

	public class GS_BATTLE_DEMIGOD_INFO_SUB
	{
		public long i64BaseSolID;
		public int i32DemiGodCharKind;
		public int i32BaseCharKind;
	}

	public struct GS_BATTLE_DEMIGOD_POINT_NFY
	{
		public short i16BUID;
		public int i32DemiGodPoint;
	}

	public struct GS_BATTLE_EMOTICON_ACK
	{
	}

	public struct GS_BATTLE_END_NFY
	{
		public int i32BattleRoomType;
	}

	public struct GS_BATTLE_FIGHT_ALLOW_ACK
	{
		public long nPersonID;
		public short nCharUnique;
		public int nLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_BATTLE_FRIEND_HELP_ACK
	{
		public int nResult;
	}

	public struct GS_BATTLE_GUILDBOSS_RANKCHANGE_NFY
	{
		public long nUpperRankerPersonID;
		public int nBeforeRank;
		public int nNewRank;
		public int nUpperRankerDamage;
	}

	public struct GS_BATTLE_INFO_NFY
	{
		public int i32CombinationIDX;
		/// <summary>
		/// A GAME enum field; its marshaled width follows the enum's underlying type.
		/// </summary>
		public eBATTLE_ROOMTYPE eBattleRoomType;
	}

	public struct GS_BATTLE_KINGSWAR_CHARINFO_NFY
	{
		public int nKingsWarCharinfoCount;
	}

	public struct GS_BATTLE_KINGSWAR_ERASECHAR_NFY
	{
		/// <summary>
		/// Five erase slots as ints, while GS_BATTLE_MINE_ERASECHAR_ACK uses shorts for the same
		/// five.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public int[] nEraseBUID;
	}

	public struct GS_BATTLE_MINE_CHARINFO_ACK
	{
		public int nMineCharinfoCount;
	}

	public struct GS_BATTLE_MINE_ERASECHAR_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public short[] nEraseBUID;
	}

	public struct GS_BATTLE_MINE_GUILD_INFO
	{
		public byte i8Ally;
	}

	public struct GS_BATTLE_MINE_GUILD_INFO_NFY
	{
		public byte i8Count;
	}

	public struct GS_BATTLE_MYTHRAID_DAMAGE_NFY
	{
		public long i64AddTotalDamage;
	}

	public struct GS_BATTLE_MYTHRAID_PARTY_BESTDAMAGE_NFY
	{
		public int nAccumulateDamage;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szBestRecordUserName;
	}

	public struct GS_BATTLE_NEWCOLOSSEUM_ADDTIME_NFY
	{
		public bool bSetMod;
		public byte i8CurrentTurnAlly;
		public long i64AddServerTime;
	}

	public class GS_BATTLE_NEWCOLOSSEUM_INFO_NFY
	{
		public long i64PersonID;
		public byte ui8EnemyGrade;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szEnemyName;
		public NEWCOLOSSEUM_BATTLE_WAIT_SOL_DATA BattleWaitSolData;

		/// <summary>
		/// Allocates the 21-char enemy name and a new wait-soldier record on every new, since this
		/// is a class.
		/// </summary>
		public GS_BATTLE_NEWCOLOSSEUM_INFO_NFY()
		{
			szEnemyName = new char[21];
			BattleWaitSolData = new NEWCOLOSSEUM_BATTLE_WAIT_SOL_DATA();
		}
	}

	public struct GS_BATTLE_NEWCOLOSSEUM_SOLDIER_CALL_NFY
	{
		public int i32Result;
		public long i64SolID;
	}

	public struct GS_BATTLE_NEWRESULT_NFY
	{
		public byte ui8WinAlly;
	}

	/// <summary>
	/// Has every field of GS_BATTLE_RESULT_SOLDIER plus nAddEvolutionExp; as a class it is passed
	/// by reference, while GS_BATTLE_RESULT_SOLDIER is copied on each assignment.
	/// </summary>
	public class GS_BATTLE_NEWRESULT_SOLDIER
	{
		public long SolID;
		public int CharKind;
		public int SolGrade;
		public short i16Level;
		public int i32AddExp;
		public int i32CostumeUnique;
		public int nAddEvolutionExp;
		public int ExPlusGrade;
		public bool bCostumeOn;
		public bool bInjury;
	}

	public struct GS_BATTLE_OPEN_FIGHT_REQ
	{
		public long nPersonID;
		public int nCharUnique;
	}

	public class GS_BATTLE_RADIO_ALARM_ACK
	{
		public byte i8RadioAlarmKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szRequestUserName;

		public GS_BATTLE_RADIO_ALARM_ACK()
		{
			// Sized to 21 chars like the other name fields.
			szRequestUserName = new char[21];
		}
	}

	public struct GS_BATTLE_RECONNECTINFO_NFY
	{
		public int nSolCount;
		public int nTurnStateCount;
		public int nBuffCount;
		public int m_nChangeCount;
	}

	public struct GS_BATTLE_RECONNECT_SOLDIERINFO
	{
	}

	public class GS_BATTLE_RESULT_ITEM
	{
		public int ItemNum;
		public ITEM m_sItem;

		public GS_BATTLE_RESULT_ITEM()
		{
			// Creates m_sItem up front, so a reader can fill the item without a null check.
			m_sItem = new ITEM();
		}
	}

	public struct GS_BATTLE_RESULT_SOLDIER
	{
		public long SolID;
		public int CharKind;
		public int SolGrade;
		public short i16Level;
		public int i32AddExp;
		public int i32CostumeUnique;
		public int ExPlusGrade;
		public bool bCostumeOn;
		public bool bInjury;
	}

	public struct GS_BATTLE_RESULT_TUTORIAL_NFY
	{
		public int nResult;
	}

	public struct GS_BATTLE_REVIVE_SOLDIER_NFY
	{
		public int nResult;
	}

	public struct GS_BATTLE_ROOM_USER_PERSONID_INFO_NFY
	{
		public byte bAttackPersonCount;
		public byte bDefencePersonCount;
	}

	public struct GS_BATTLE_ROOM_USER_PERSONID_INFO_SUB
	{
		public long i64PersonID;
	}

	public struct GS_BATTLE_SERVER_ERROR_NFY
	{
	}

	public struct GS_BATTLE_SLOW_ACK
	{
	}

	public struct GS_BATTLE_SOLDIER_LIST_NFY
	{
		public int NumSoldiers;
	}

	public struct GS_BATTLE_SOLDIER_LIST_SUBDATA_NFY
	{
		public int NumSoldiers;
	}

	public struct GS_BATTLE_SPEED_ACK
	{
		public float fAddBattleSpeedRate;
	}

	public struct GS_BATTLE_SPEED_GET_ACK
	{
		public float fBattleSpeed;
	}

	/// <summary>
	/// The request and the speed answer share the field name fAddBattleSpeedRate, both as floats.
	/// </summary>
	public struct GS_BATTLE_SPEED_REQ
	{
		public float fAddBattleSpeedRate;
	}

	// Laid out as Battle_Adventure_ResultDlg.ReceiveSpecialRewardData reads it; the soldiers, then the items follow.
	public struct GS_BATTLE_SREWARD_ACK
	{
		public int m_nRewardRealMoney;
		public int m_nRewardUnique;
		public int m_nRewardProductIndex;
		public int m_nRewardNumSoldiers;
		public int m_nRewardNumItems;
		public bool bGiveVal;
	}

	public struct GS_BATTLE_SREWARD_REQ
	{
		public int m_nRewardUnique;
	}

	public struct GS_BATTLE_STOP_ACK
	{
		public byte i8Result;
		public bool bStop;
	}

	public struct GS_BATTLE_CLOSE_REQ
	{
	}

	public struct GS_BATTLE_ARENA_AGGROADD_REQ
	{
		/// <summary>
		/// Target and count are shorts, the same width as the BUID fields of the battle notices.
		/// </summary>
		public short i16TargetBUID;
		public short i16AggroCount;
	}

	public struct GS_BATTLE_AUTO_REQ
	{
		public byte i8AutoType;
	}
}
