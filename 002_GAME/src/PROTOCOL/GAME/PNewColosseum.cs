/*
 * Declares the new colosseum records for lineup batches, matchmaking, practice battles, results,
 * weekly rewards, rankings, records and the exchange shop. The batch set request and ack carry
 * NEWCOLOSSEUM_BATCH_DATA, a class whose constructor sizes its four arrays. Several acks carry
 * only counts or a result. Structs keep sequential layout, so their bool fields marshal as four
 * bytes each. The rank-list and record entries near the end are classes that allocate their two
 * name buffers on construction.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_NEWCOLOSSEUM_BATCH_GET_ACK
	{
		public int i32Result;
		public int i32SubCount;
	}

	public struct GS_NEWCOLOSSEUM_BATCH_GET_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_BATCH_GM_NFY
	{
		public int i32GmCharKindCount;
	}

	public struct GS_NEWCOLOSSEUM_BATCH_SET_ACK
	{
		public int i32Result;
		/// <summary>
		/// BatchData is a class reference with no initializer here, so it is null until assigned.
		/// </summary>
		public NEWCOLOSSEUM_BATCH_DATA BatchData;
	}

	public struct GS_NEWCOLOSSEUM_BATCH_SET_REQ
	{
		public NEWCOLOSSEUM_BATCH_DATA BatchData;

		/// <summary>
		/// The struct holds a class reference: this constructor creates the batch, but default(...)
		/// leaves BatchData null. Copying the struct copies only the reference, so the copies share
		/// one batch object.
		/// </summary>
		public GS_NEWCOLOSSEUM_BATCH_SET_REQ()
		{
			BatchData = new NEWCOLOSSEUM_BATCH_DATA();
		}
	}

	public struct GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_ACK
	{
		public int i32Result;
	}

	public struct GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_EXCHANGE_ACK
	{
		public int i32Result;
		public int i32ExchangeItemNum;
		public int i32ExchangeItemUnique;
		/// <summary>
		/// Sub is a struct, so its two ints are embedded inline right after i32ExchangeItemUnique
		/// rather than referenced.
		/// </summary>
		public GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB Sub;
	}

	public struct GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK
	{
		public short i16Season;
		public byte i8ListCount;
	}

	public struct GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_EXCHANGE_INFO_SUB
	{
		public int i32ResourceIndex;
		public int i32BuyCount;
	}

	public struct GS_NEWCOLOSSEUM_EXCHANGE_REQ
	{
		public int i32BuyItemCount;
		public int i32DataIndex;
		public int i32ItemNum;
	}

	public struct GS_NEWCOLOSSEUM_GRADE_NFY
	{
		public int i32Point;
		public byte i8Grade;
	}

	public struct GS_NEWCOLOSSEUM_INFO_ACK
	{
		/// <summary>
		/// Layout under default marshaling: the bool takes offsets 0 to 3, the short 4 to 5, two
		/// padding bytes follow, i32Season sits at 8, the four bytes at 12 to 15, and i8WinLose
		/// starts at 16.
		/// </summary>
		public bool bIsCanGetReward;
		public short i16BattleWinCount;
		public int i32Season;
		public byte i8LastBatchIndex;
		public byte i8UpgradeBattleType;
		public byte i8UpgradeLoseCount;
		public byte i8UpgradeWinCount;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
		public sbyte[] i8WinLose;
	}

	public struct GS_NEWCOLOSSEUM_INFO_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK
	{
		public short i16WinCount;
		public int i32Rank;
		public int i32TotalUserCount;
		public short i16LoseCount;
		public int i32RewardGradeItemUnique;
		public int i32RewardRankItemUnique;
		public byte i8Grade;
		public bool bIsCanGetReward;
		public int i32RewardGradeItemCount;
		public int i32RewardRankItemCount;
	}

	public struct GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_MATCH_ACK
	{
		public int i32Result;
		public bool bIsSubData;
		public byte i8MatchGrade;
	}

	public struct GS_NEWCOLOSSEUM_MATCH_ACK_SUB
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct GS_NEWCOLOSSEUM_MATCH_CHECK_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_MATCH_DEL_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_MATCH_REQ
	{
		public bool bIsPVE;
	}

	public struct GS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ
	{
		public long i64TargetPersonID;
	}

	public struct GS_NEWCOLOSSEUM_PRACTICE_BATTLE_REQUEST_BY_OTHER_USER_ACK
	{
		public int i32Result;
		public long i64ReqPersonID;
		public int i32ReqLevel;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szReqCharName;
	}

	public struct GS_NEWCOLOSSEUM_PRACTICE_BATTLE_USER_REQ
	{
		public long i64ReqPersonID;
		public bool bIsOK;
	}

	public struct GS_NEWCOLOSSEUM_RANK_GET_ACK
	{
		public int i32Rank;
		public int i32TotalUserCount;
	}

	public struct GS_NEWCOLOSSEUM_RANK_GET_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK
	{
		public short i16MyWinCount;
		public bool bisLastWeek;
		public short i16MyLoseCount;
		public int i32MyPoint;
		public int i32MyRank;
		public byte i8ListCount;
		public byte i8MyGrade;
	}

	public struct GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ
	{
		/// <summary>
		/// Each bool marshals as four bytes, so the three flags take offsets 0, 4 and 8 and
		/// i32BestRank sits at 12, for 16 bytes in all.
		/// </summary>
		public bool bIsLastWeek;
		public bool bIsMyRank;
		public bool bIsSendByStatistics;
		public int i32BestRank;
	}

	public struct GS_NEWCOLOSSEUM_RECORD_GET_ACK
	{
		public int i32CurrentLoseCount;
		public int i32CurrentRanking;
		public int i32CurrentTotalUserCount;
		public int i32CurrentWinCount;
		public int i32LastWeekRanking;
		public int i32LastWeekTotalUserCount;
		public int i32SubCount;
		public byte ui8LastWeekGrade;
	}

	public struct GS_NEWCOLOSSEUM_RECORD_GET_REQ
	{
	}

	public struct GS_NEWCOLOSSEUM_RECORD_SET_NFY
	{
		public int i32ResultPoint;
		public byte i8ResultGrade;
	}

	public struct GS_NEWCOLOSSEUM_RESULT_ACK
	{
		/// <summary>
		/// The short at 0 is followed by two padding bytes so i32Result starts at 4 and i64PersonID
		/// at 8; fBattleTime is a four-byte single.
		/// </summary>
		public short i16ResultPoint;
		public int i32Result;
		public long i64PersonID;
		public byte ui8WinAlly;
		public byte ui8UpGradeBattleType;
		public short i16CurrentWinCount;
		public long i64Gold;
		public byte ui8UpGradeLoseCount;
		public byte ui8UpGradeWinCount;
		public float fBattleTime;
		public short i16WinPoint;
		public int i32ItemNum;
		public int i32ItemUnique;
		public byte ui8Grade;
		public byte ui8RewardType;
		public byte ui8SolCount;
	}

	public struct GS_NEWCOLOSSEUM_SOLDIER_CALL_REQ
	{
		public long i64SolID;
		public int i32GridePos;
	}

	public struct GS_NEWCOLOSSEUM_TIME_NOTI_NFY
	{
		public byte i8CurTime;
		public byte i8OldTime;
	}

	public struct GS_NEWCOLOSSEUM_WEEK_REWARD_SET_ACK
	{
		public int i32Result;
		public int i32RewardGradeItemCount;
		public int i32RewardGradeItemUnique;
		public int i32RewardRankItemCount;
		public int i32RewardRankItemUnique;
	}

	public struct GS_NEWCOLOSSEUM_WEEK_REWARD_SET_REQ
	{
		public int i32Rank;
		public int i32TotalUserCount;
		public byte i8Grade;
	}

	/// <summary>
	/// i64BattleSolID, ui8BattleSolAttackOrder and ui8BattleSolPosition share length three, so one
	/// index covers a battle slot across all three; i64WaitSolID holds ten ids.
	/// </summary>
	public class NEWCOLOSSEUM_BATCH_DATA
	{
		public byte ui8SlotIndex;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public long[] i64BattleSolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] i64WaitSolID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] ui8BattleSolAttackOrder;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public byte[] ui8BattleSolPosition;

		/// <summary>
		/// Gives every array its SizeConst length, so a fresh instance holds 13 zeroed longs, 104
		/// bytes of ids, plus six zeroed bytes of order and position.
		/// </summary>
		public NEWCOLOSSEUM_BATCH_DATA()
		{
			i64BattleSolID = new long[3];
			i64WaitSolID = new long[10];
			ui8BattleSolAttackOrder = new byte[3];
			ui8BattleSolPosition = new byte[3];
		}
	}

	public class NEWCOLOSSEUM_HELP_SOLDATA
	{
		public int i32CharKind;
		public int i32CostumeUnique;
	}

	public class NEWCOLOSSEUM_RANK_LIST_INFO
	{
		public long i64PersonID;
		public int i32Rank;
		public short i16WinCount;
		public bool bIsGuildWar;
		public short i16LoesCount;
		public int i32Point;
		public byte i8Grade;
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;

		/// <summary>
		/// Sizes both name arrays at 21 so each entry owns its own buffers.
		/// </summary>
		public NEWCOLOSSEUM_RANK_LIST_INFO()
		{
			szCharName = new char[21];
			szGuildName = new char[21];
		}
	}

	public class NEWCOLOSSEUM_RECORDINFO
	{
		public int i32ResultPoint;
		public byte ui8UpGradeBattleType;
		public bool bIsWin;
		public byte ui8UpGradeLoseCount;
		public byte ui8UpGradeWinCount;
		public bool bIsPVP;
		public long i64BattleTime;
		public long i64NewColosseumBattleUnique;
		public byte ui8IsTargetGuildWar;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szTargetCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szTargetGuildName;

		/// <summary>
		/// Sizes both target name arrays at 21; as a class, the entry is shared by reference when
		/// assigned.
		/// </summary>
		public NEWCOLOSSEUM_RECORDINFO()
		{
			szTargetCharName = new char[21];
			szTargetGuildName = new char[21];
		}
	}
}
