/*
 * NEWEXPLORATION records: a last-week play summary with best and last-week floor, sub floor and
 * boss damage, and a rank list row with the face char and names.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	public struct NEWEXPLORATION_LASTWEEK_PLAY_INFO
	{
		public int i32LastWeekRank;
		public int i32LastWeekTotalUserCount;
		public byte i8LastWeekFloor;
		public byte i8LastWeekSubFloor;
		public bool bRankReward;
		public long i64BestBossDamage;
		public long i64LastWeekBossDamage;
		public byte i8BestFloor;
		public byte i8BestSubFloor;
	}

	public struct NEWEXPLORATION_RANK_LIST_INFO
	{
		public int i32Rank;
		public long i64BossDamage;
		public byte i8SubFloor;
		public int i32FaceCharCostumeUnique;
		public int i32FaceCharKind;
		public byte i8Floor;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}
}
