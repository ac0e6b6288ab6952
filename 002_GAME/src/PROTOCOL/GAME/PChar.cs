/*
 * Message layouts for character data: login and load snapshots, movement and pathing, player
 * skills, adventure battles, daily dungeons, event attendance and intro messages. Most are plain
 * value structs. Fixed arrays are marked MarshalAs ByValArray so they marshal inline at a set
 * length, and the types that allocate those arrays do it in a parameterless constructor. Several
 * notices carry only counts, such as the login info with one count per data kind, while per-kind
 * entries are separate small type and value structs.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	/// <summary>
	/// Subdata entry: an int type with a 64-bit value.
	/// </summary>
	public struct CHARACTER_SUBDATA
	{
		public int nSubDataType;
		public long nSubDataValue;
	}

	/// <summary>
	/// Type and value pair; the month data struct has the same shape, and the week data one adds
	/// nParamValue.
	/// </summary>
	public struct CHAR_DETAIL_INFO
	{
		public int nType;
		public int nValue;
	}

	public struct CHAR_MONTHDATA_INFO
	{
		public int nType;
		public int nValue;
	}

	public struct CHAR_WEEKDATA_INFO
	{
		public int nType;
		public int nValue;
		public int nParamValue;
	}

	public class GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY
	{
		public int i32Result;
		public byte ui8Difficulty;
		public int i32ClearStar;
		public int i32QuestGroupUnique;
	}

	public struct GS_CHARACTER_ADVENTURE_POINT_NFY
	{
		public int i32Point;
		public long i64NextTime;
	}

	public struct GS_CHARACTER_ADVENTURE_REQ
	{
		public bool bIsSpeedBattle;
		public bool bIsForceClose;
		public bool bIsSweepBattle;
		public int i32BattleCount;
		public int i32CombinationUnique;
		public int i32QuestUnique;
		public byte ui8BattleType;
		public byte ui8Difficulty;
		/// <summary>
		/// Six grid position bytes; arrSolID below also has six slots.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] arrGridPos;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] arrSolID;
		/// <summary>
		/// Three slots each for friend person ids and friend soldier ids.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] nFriendPersonID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] nFriendSolID;

		/// <summary>
		/// Allocates every array at its declared size. As a struct constructor it runs only for new
		/// GS_CHARACTER_ADVENTURE_REQ(); default(...) or a fresh array element leaves all four
		/// arrays null.
		/// </summary>
		public GS_CHARACTER_ADVENTURE_REQ()
		{
			arrGridPos = new byte[6];
			arrSolID = new long[6];
			nFriendPersonID = new long[3];
			nFriendSolID = new long[3];
		}
	}

	/// <summary>
	/// A class, so its constructor runs for every instance, and both reward arrays always start
	/// with 10 slots.
	/// </summary>
	public class GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK
	{
		public int i32Result;
		public int i32Act;
		public int i32StarCount;
		public byte ui8Difficulty;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] i32RewardItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] i32RewardItemUnique;

		public GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK()
		{
			i32RewardItemNum = new int[10];
			i32RewardItemUnique = new int[10];
		}
	}

	/// <summary>
	/// The constructor gives all six arrays seven slots, matching their SizeConst.
	/// </summary>
	public class GS_CHARACTER_DAILYDUNGEON_GET_ACK
	{
		public int i32Result;
		public bool bOnlyData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] i32DayOfWeek;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] i32IsClear;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public int[] i32ResetCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public byte[] i8Diff;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public byte[] i8IsReward;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
		public byte[] i8Sequence;

		public GS_CHARACTER_DAILYDUNGEON_GET_ACK()
		{
			i32DayOfWeek = new int[7];
			i32IsClear = new int[7];
			i32ResetCount = new int[7];
			i8Diff = new byte[7];
			i8IsReward = new byte[7];
			i8Sequence = new byte[7];
		}
	}

	public struct GS_CHARACTER_DAILYDUNGEON_GET_REQ
	{
		public bool bOnlyData;
	}

	/// <summary>
	/// Single-entry form of the daily dungeon get ack: scalar fields instead of seven-slot arrays,
	/// plus i8Refreash.
	/// </summary>
	public class GS_CHARACTER_DAILYDUNGEON_RESET_ACK
	{
		public int i32Result;
		public int i32DayOfWeek;
		public int i32IsClear;
		public int i32ResetCount;
		public byte i8Diff;
		public byte i8IsReward;
		public byte i8Refreash;
		public byte i8Sequence;
	}

	public struct GS_CHARACTER_DAILYDUNGEON_RESET_REQ
	{
		public int i32DayOfWeek;
	}

	public class GS_CHARACTER_DAILYDUNGEON_REWARD_ACK
	{
		public int i32Result;
		public int i32DayOfWeek;
		public byte i8Diff;
		public byte i8IsReward;
	}

	public struct GS_CHARACTER_DAILYDUNGEON_REWARD_REQ
	{
		public int i32DayOfWeek;
	}

	public class GS_CHARACTER_DAILYDUNGEON_SET_ACK
	{
		public byte i8IsReward;
		public int i32DayOfWeek;
		public int i32IsClear;
		public int i32ResetCount;
		public byte i8Diff;
		public byte i8Sequence;
	}

	public struct GS_CHARACTER_DAILYDUNGEON_SET_REQ
	{
		public int i32DayOfWeek;
		/// <summary>
		/// Signed here (-128 to 127), while the acks carry i8Diff as an unsigned byte (0 to 255).
		/// </summary>
		public sbyte i8Diff;
		public byte i8IsReset;
		public int nCombinationUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public SOL_BATCH_POS_INFO[] clSolBatchPosInfo;

		/// <summary>
		/// Allocates a six-slot array but does not fill its entries; default(...) skips this and
		/// leaves the array null.
		/// </summary>
		public GS_CHARACTER_DAILYDUNGEON_SET_REQ()
		{
			clSolBatchPosInfo = new SOL_BATCH_POS_INFO[6];
		}
	}

	public struct GS_CHARACTER_GET_EVENT_ATTENDANCE_ACK
	{
		public int i32Result;
		public byte i8RewardType;
		public long i64RegDate;
		public byte i8EventType;
		public byte i8Seq;
	}

	public struct GS_CHARACTER_GET_EVENT_ATTENDANCE_REQ
	{
		public long i64PersonID;
	}

	public struct GS_CHARACTER_GMCOMMAND_EVENT_ATTENDANCE_NFY
	{
		public byte i8RewardType;
		public long i64RegDate;
		public byte i8EventType;
		public byte i8Seq;
	}

	public struct GS_CHARACTER_INTRO_MSG_NFY
	{
		/// <summary>
		/// 129 chars stored inline; the set ack and szIntroMsg in GS_CHAR_ETCDATAINFO_NFY use the
		/// same size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szIntromsg;
	}

	public struct GS_CHARACTER_INTRO_MSG_SET_ACK
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szIntromsg;
	}

	public struct GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK
	{
		public int i32Result;
		public byte i8RewardType;
		public int i32ItemNum;
		public int i32ItemUnique;
		public long i64RegDate;
		public byte i8EventType;
		public byte i8Seq;
	}

	public struct GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ
	{
		public long i64PersonID;
		public byte i8RewardType;
	}

	public struct GS_CHARACTER_SUBDATA_ACK
	{
		/// <summary>
		/// Only the entry count; the struct has no field for the entries.
		/// </summary>
		public int nDataCount;
	}

	public struct GS_CHARACTER_SUBDATA_REQ
	{
		public CHARACTER_SUBDATA kCharSubData;
	}

	public struct GS_CHAR_ACTIVITY_UPDATE_NFY
	{
		public int ActivityPoint;
		public int ActivityPointMax;
		public int VipActivityAddTime;
	}

	public struct GS_CHAR_DETAIL_INFO_NFY
	{
		public int nCount;
	}

	/// <summary>
	/// Mostly counts and ids. szIntroMsg has no allocating constructor, so it stays null until a
	/// caller assigns it, and MarshalAs expects 129 chars.
	/// </summary>
	public struct GS_CHAR_ETCDATAINFO_NFY
	{
		public long nNewLastStoryCommentID;
		public int NewBountyHuntClearInfoCnt;
		public int NewBountyHuntCurCnt;
		public int NewBountyHuntKindCnt;
		public bool bIsExistNewGuildAgitCollectionData;
		public int i32UserAdventurePlayInfoCount;
		public int nAdventure_Act_ClearStarCount;
		public int nAdventure_ClearStarCount;
		public int nBountyHuntCount;
		public int nBountyHuntUnique;
		public int nItemShop_PopUpShopCount;
		public int nVoucherCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] szIntroMsg;
	}

	/// <summary>
	/// Holds the mover's short unique, a path length and the current position, but no path points.
	/// </summary>
	public struct GS_CHAR_FINDPATH_ACK
	{
		public short CharUnique;
		public int PathCount;
		public POS3D CurPos;
	}

	public struct GS_CHAR_FINDPATH_REQ
	{
		public POS3D DestPos;
	}

	public struct GS_CHAR_GROUP_MOVE_ACK
	{
		public int MoveCount;
	}

	/// <summary>
	/// One count per data kind loaded at login; the counts are the whole payload.
	/// </summary>
	public struct GS_CHAR_LOGINDATAINFO_NFY
	{
		public int nVipDataCount;
		public int nTreasureCount;
		public int nAgitNpcCount;
		public int nDetailinfoCount;
		public int nEventHeroCount;
		public int nMonthDataCount;
		public int nSubDataCount;
		public int nWeekDataCount;
	}

	public struct GS_CHAR_MONTHDATA_NFY
	{
		public int nCount;
	}

	/// <summary>
	/// A class, unlike most types here, holding a move from PosStart to PosDest at Speed for one
	/// short char unique.
	/// </summary>
	public class GS_CHAR_MOVE_ACK
	{
		public short CharUnique;
		public int MoveType;
		public int Speed;
		public POS3D PosStart;
		public POS3D PosDest;
	}

	public struct GS_CHAR_PATH
	{
		public POS3D Pos;
	}

	public struct GS_CHAR_WEEKDATA_NFY
	{
		public int nCount;
	}

	public struct GS_DELETE_CHAR_NFY
	{
		public short m_shCharUnique;
	}

	/// <summary>
	/// Load snapshot with ids, colosseum and ranking values, server time and UTC offset, money as a
	/// 64-bit long, and the NrCharPartInfo part data.
	/// </summary>
	public struct GS_LOAD_CHAR_NFY
	{
		public long PersonID;
		public int WorldID;
		public int MapUnique;
		public bool bIsCanGetNewColosseumReward;
		public short i16BabelAbyssClearFloor;
		public short i16PlayerSkillNum;
		public int i32HP_Auth;
		public int i32NewColosseumPoint;
		public int i32NewColosseumRank;
		public int i32NewColosseumTotalUserCount;
		public int i32tLeaderSkillCount;
		public byte i8DebtState;
		public byte m_i8RankingReward;
		public int m_nColosseumGrade;
		public int m_nColosseumGradePoint;
		public int m_nColosseumOldGrade;
		public int m_nColosseumOldRank;
		public int m_nColosseumWinCount;
		public int m_nPlunderRank;
		public int nServerTime;
		public int nUTCDiffTime;
		public byte ui8NewColosseumGrade;
		public long Money;
		public NrCharPartInfo kPartInfo;
	}

	public struct GS_SET_CHAR_GROUP_STATUS_ACK
	{
		public int StatusCount;
	}

	public struct GS_SET_CHAR_PLAYERSKILL_ACK
	{
		public int PlayerSkillLevel;
		public int PlayerSkillUnique;
		public byte TotalPoint;
		/// <summary>
		/// nReult holds the result code; TotalPoint is one byte (0 to 255), while UsePoint is an
		/// int.
		/// </summary>
		public int nReult;
		public int UsePoint;
	}

	public struct GS_SET_CHAR_PLAYERSKILL_REQ
	{
		public int LearnType;
		public int PlayerSkillLevel;
		public int PlayerSkillUnique;
	}

	/// <summary>
	/// Reset result with the total and usable points, each one byte (0 to 255).
	/// </summary>
	public struct GS_SET_CHAR_PLAYERSKILL_RESET_ACK
	{
		public int i32Result;
		public byte i8PlayerTotalPoint;
		public byte i8PlayerUsablePoint;
	}

	public struct GS_SET_CHAR_PLAYERSKILL_RESET_REQ
	{
		public short i16ItemNum;
		public int i32ItemUnique;
	}

	public struct GS_SET_CHAR_STATUS_ACK
	{
		public short CharUnique;
		public int Status;
	}
}
