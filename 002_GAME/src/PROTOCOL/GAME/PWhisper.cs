/*
 * Whisper room messages for invitations, answers, chat-state changes and result notices, with
 * names sent as fixed 21-char arrays.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_WHISPER_ACK
	{
		public int RoomUnique;
	}

	public struct GS_WHISPER_INVITE_ACK
	{
		public int i32RoomUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] sSendInvitePersonName;
	}

	public class GS_WHISPER_RESULTMSG_ACK
	{
		public short i16Result;
		public int i32RoomUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] Name;

		/// <summary>
		/// Unlike the invite ack, this class allocates its name array; the serializer would send
		/// zeros for a null one either way. The body is 48 bytes.
		/// </summary>
		public GS_WHISPER_RESULTMSG_ACK()
		{
			Name = new char[21];
		}
	}

	public class GS_WHISPER_STATE_CHANGE_ACK
	{
		public long nPersonID;
		public byte i8UserChatState;
		public int nRoomUnique;
	}

	public struct GS_WHISPER_STATE_CHANGE_REQ
	{
		public byte i8UserChatState;
	}

	public struct GS_WHISPER_INVITE_REQ
	{
		public int i32RoomUnique;
		public long i64InvitePersonID;
	}

	public struct GS_WHISPER_INVITE_ANSWER_REQ
	{
		public int i32RoomUnique;
		public bool bAccept;
	}
}
