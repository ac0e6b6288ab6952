/*
 * Chat layouts: user entries with 21-char names, sent and received chat lines of up to 129 chars,
 * and room join, add, delete and leave notices keyed by RoomUnique.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct CHAT_USERINFO
	{
		public long PersonID;
		public int FaceChakKind;
		public byte PlayerState;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] CharName;
	}

	public struct GS_CHAT_ACK
	{
		public long SenderPersonID;
		public int ChatType;
		public short ColoseumGrade;
		public int Color;
		public int RoomUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] Msg;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] SenderName;
	}

	public struct GS_CHAT_ADDUSER_NFY
	{
		public int RoomUnique;
		public bool Request;
		public int Type;
		public int UserCount;
	}

	public struct GS_CHAT_DELETEROOM_NFY
	{
		public int RoomUnique;
	}

	public struct GS_CHAT_DELUSER_NFY
	{
		public long PersonID;
		public int RoomUnique;
	}

	public struct GS_CHAT_JOINROOM_NFY
	{
		public int RoomUnique;
		public int Type;
	}

	public class GS_CHAT_REQ
	{
		public byte ChatType;
		public short Color;
		public long i64LeaderPersonID;
		public int RoomUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] Msg = new char[129];
		/// <summary>
		/// Every request starts with its own new GAME.ITEM for the linked item.
		/// </summary>
		public global::GAME.ITEM LinkItem = new global::GAME.ITEM();
	}
}
