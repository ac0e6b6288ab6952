/*
 * Declares the notification payloads: a short type header, item results and name or text buffers.
 * Structs marshal in declared field order, and each ByValArray field is laid out inline at its
 * SizeConst length.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_MESSAGE_NFY
	{
	}

	public struct MESSAGE_FRIEND_LOGIN
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct MESSAGE_FRIEND_LOGOUT
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct MESSAGE_GUILD_MEMBER_JOINED
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct MESSAGE_GUILD_MEMBER_LEFT
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct MESSAGE_GUILD_MEMBER_RANK_CHANGED
	{
		public byte byRank;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
	}

	public struct MESSAGE_HEADER
	{
		public short i16Type;
	}

	public struct MESSAGE_MAKEITEM_COMPLETED
	{
		public int i32ItemNum;
		public int nItemUnique;
	}

	public struct MESSAGE_TEST
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] msg;
	}

	/// <summary>
	/// The long after the first int forces four padding bytes under default sequential layout:
	/// i32ItemNum at 0, i64TotalPrice at 8, nItemUnique at 16, total size 24.
	/// </summary>
	public struct MESSAGE_TESTMESSAGE_MARKET_ITEMSOLD
	{
		public int i32ItemNum;
		public long i64TotalPrice;
		public int nItemUnique;
	}
}
