/*
 * Records for KINGSWAR rewards: a ranked appointee with the leader's kind, costume and fixed-size
 * names, an award entry, and a respect entry with a start time.
 */
using System.Runtime.InteropServices;
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	public class KINGSWAR_REWARD_APPOINT_RANK_INFO
	{
		public int i32RankID;
		public long i64PersonID;
		public int i32LeaderCharKind;
		public long i64LeaderCostumeUnique;
		/// <summary>
		/// Both names are 21-char arrays, the length that MarshalAs SizeConst fixes; the
		/// constructor allocates them so a new record matches that size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szGuildName;

		public KINGSWAR_REWARD_APPOINT_RANK_INFO()
		{
			szCharName = new char[21];
			szGuildName = new char[21];
		}
	}

	public class KINGSWAR_REWARD_AWARD_INFO
	{
		public long i64PersonID;
		public int bAwardType;
	}

	public struct KINGSWAR_REWARD_RESPECT_INFO
	{
		public long i64StartTime;
		public byte i8Type;
	}
}
