/*
 * Declares the new exploration records for starting, stage challenges, resets, treasure, the end
 * result, and rank, rank list and rank reward exchanges. The start request and the treasure ack
 * are classes that size their arrays when constructed. The reward and reset acks are structs whose
 * arrays stay null until assigned.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public class GS_NEWEXPLORATION_END_ACK
	{
		public int i32Result;
		public int i32ItemUnique;
		public int i32ItemNum;
		public int i32ItemNum2;
		public int i32ItemUnique2;
		public bool bIsMailBox;
		public int i32SubDataType;
		public long i64SubDataValue;
	}

	public class GS_NEWEXPLORATION_NFY
	{
		public int i32Result;
	}

	public struct GS_NEWEXPLORATION_RANKREWARD_CHECK_ACK
	{
		public bool CanGetReward;
	}

	public struct GS_NEWEXPLORATION_RANK_GET_ACK
	{
		public bool bCanGetRankReward;
		public int i32Rank;
		public int i32TotalUserCount;
		public long i64BossDamage;
		public byte i8Floor;
		public byte i8SubFloor;
	}

	public struct GS_NEWEXPLORATION_RANK_GET_REQ
	{
	}

	public struct GS_NEWEXPLORATION_RANK_LIST_GET_ACK
	{
		public byte i8ListCount;
		public bool bLastWeekPlayInfo;
	}

	public struct GS_NEWEXPLORATION_RANK_LIST_GET_REQ
	{
		public bool bLastWeekPlayInfo;
		public int i32MinRank;
	}

	public struct GS_NEWEXPLORATION_RANK_REWARD_GET_ACK
	{
		public int i32Result;
		/// <summary>
		/// The two three-entry arrays share length, so index k of i32ItemNum pairs with index k of
		/// i32ItemUnique.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ItemUnique;
	}

	public struct GS_NEWEXPLORATION_RANK_REWARD_GET_REQ
	{
	}

	public struct GS_NEWEXPLORATION_RESET_ACK
	{
		public int i32Result;
		public bool bIsWarJumpEnd;
		public int i32SubDataType;
		public long i64SubDataValue;
		/// <summary>
		/// Two two-entry arrays of different element types, int and long, that share one length.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] i32DetailType;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public long[] i64DetailValue;
	}

	public class GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK
	{
		public int i32Result;
	}

	public struct GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ
	{
		public byte i8Floor;
	}

	public class GS_NEWEXPLORATION_START_ACK
	{
		public int i32Result;
	}

	public class GS_NEWEXPLORATION_TREASURE_ACK
	{
		public int i32Result;
		public int i32WeekDataType;
		public long i64WeekDataValue;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ItemNum;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ItemUnique;

		public GS_NEWEXPLORATION_TREASURE_ACK()
		{
			// Sizes both three-entry reward arrays so a handler can fill them by index at once.
			i32ItemNum = new int[3];
			i32ItemUnique = new int[3];
		}
	}

	public class GS_NEWEXPLORATION_START_REQ
	{
		/// <summary>
		/// Field initializers run on every construction, so i64SolID and i8BattlePos start with six
		/// entries each and one index reaches both.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public long[] i64SolID = new long[6];
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] i8BattlePos = new byte[6];
		public int i32CombinationUnique;
		public bool bAutoBattle;
	}

	public struct GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ
	{
	}

	public struct GS_NEWEXPLORATION_TREASURE_REQ
	{
	}

	public struct GS_NEWEXPLORATION_RESET_REQ
	{
	}
}
