/*
 * Mine battle records: a notify naming the winner and loser guilds, count-led result list acks,
 * the result report and reward replies, the join-count notify, a tutorial item reply and the wait
 * info.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	public struct GS_MINE_BATTLE_NOTIFY_NFY
	{
		/// <summary>
		/// Both guild names are 21-char arrays by MarshalAs; this struct has no constructor, so
		/// whoever builds one must allocate them.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szLoseGuildName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szWinGuildName;
	}

	/// <summary>
	/// Followed by i32Count MINE_BATTLE_RESULT_GUILDWAR_INFO records.
	/// </summary>
	public struct GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK
	{
		public int i32Count;
	}

	/// <summary>
	/// Followed by i32Count MINE_BATTLE_RESULT_INFO records.
	/// </summary>
	public struct GS_MINE_BATTLE_RESULT_LIST_ACK
	{
		public int i32Count;
	}

	public struct GS_MINE_BATTLE_RESULT_REPORT_ACK
	{
		/// <summary>
		/// The report gives several counts and item numbers side by side, each read as its own int.
		/// </summary>
		public int i32MineResultCount;
		public int i32Result;
		public long i64MailID;
		public int i32BonusIteNum;
		public int i32ContRankUserInfoCount;
		public int i32IteNum;
		public int i32ItemUnique;
		public int i32SolCount;
	}

	public struct GS_MINE_BATTLE_RESULT_REWARD_GET_ACK
	{
		public int i32Result;
		public int i32ItemNum;
		public int i32ItemUnique;
		/// <summary>
		/// The total Sol experience is a long, while the item number and unique are ints.
		/// </summary>
		public long i64TotalSolExp;
	}

	public struct GS_MINE_BATTLE_RESULT_REWARD_GET_ALL_ACK
	{
		public int i32Result;
		public int i32ItemNum;
		public int i32ItemUnique;
		public long i64TotalSolExp;
		/// <summary>
		/// Same fields as the single reward reply, in the same order, plus isEnd.
		/// </summary>
		public bool isEnd;
	}

	public struct GS_MINE_JOIN_COUNT_GET_NFY
	{
		/// <summary>
		/// The join counts are shorts, and the time of the next count is a long.
		/// </summary>
		public short i16DecreaseJoinCount;
		public short i16JoinCount;
		public long i64RemainderCountGiveTime;
	}

	public struct GS_MINE_TUTORIAL_DIRECTION_ITEM_GET_ACK
	{
		public int i32Result;
	}

	public struct GS_MINE_WAIT_MILITARY_INFO_ACK
	{
		public int i32Result;
		/// <summary>
		/// MarshalAs fixes WaitGuildInfo at 10 ints.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public int[] WaitGuildInfo;
	}
}
