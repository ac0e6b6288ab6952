/*
 * Wedding messages for proposals, the proposal room, divorce, attendance rewards and couple info.
 * Names travel as 21 two-byte chars, 42 bytes: a shorter name is padded with NULs and a longer one
 * is cut to 21.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_WEDDING_ATTENDANCE_REWARD_GET_ACK
	{
		public int i32Result;
	}

	public struct GS_WEDDING_ATTENDANCE_REWARD_GET_REQ
	{
	}

	public struct GS_WEDDING_DIVORCE_REQUEST_ACK
	{
		public int i32Result;
	}

	public struct GS_WEDDING_DIVORCE_REQUEST_REQ
	{
		public int i32Type;
	}

	public struct GS_WEDDING_FORCED_DIVORCE_REQ
	{
	}

	public struct GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_ACK
	{
		public int i32Reuslt;
	}

	public struct GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_REQ
	{
	}

	public struct GS_WEDDING_INFO_GET_NFY
	{
		public long i64CoupleID;
		public int i32CoupleCharKind;
		public int i32ElapsedDay;
		public int i32Gender;
		public long i64WeddingDate;
		/// <summary>
		/// Read back, this array holds all 21 chars with any trailing NULs, because only string
		/// fields are cut at the first NUL.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCoupleName;
	}

	public struct GS_WEDDING_PROPOSE_REQUEST_ACK
	{
		public int i32Result;
		public long i64SenderID;
		public long i64ReceiveID;
		public long i64CreateTime;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCoupleName;
	}

	public struct GS_WEDDING_PROPOSE_REQUEST_REQ
	{
		public long i64CoupleID;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCoupleName;

		/// <summary>
		/// Gives a new request a 21-char name buffer; the body is 50 bytes, the ID's 8 plus 42.
		/// </summary>
		public GS_WEDDING_PROPOSE_REQUEST_REQ()
		{
			szCoupleName = new char[21];
		}
	}

	public struct GS_WEDDING_PROPOSE_ROOM_DEL_ACK
	{
		public int i32Result;
		public long i64DeletePersonID;
		public long i64SenderID;
		public int i32Type;
		public long i64AfterGold;
		/// <summary>
		/// ITEM is written inline after the 32 bytes above, laid out from its own fields.
		/// </summary>
		public ITEM tNeedItem;
	}

	public struct GS_WEDDING_PROPOSE_ROOM_DEL_REQ
	{
		public int i32Type;
	}

	public struct GS_WEDDING_ROOM_DELETE_NFY
	{
	}

	public struct GS_WEDDING_ROOM_ENTER_ACK
	{
		public int i32Result;
		public long i64RoomCreatePersonID;
		public long i64TargetPersonID;
		public int i32RoomID;
		public int i32CreateCharCount;
		public int i32RoomState;
		public long i64RoomCreateTime;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCreatePersonName;
	}

	public struct GS_WEDDING_ROOM_ENTER_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCreatePersonName;

		public GS_WEDDING_ROOM_ENTER_REQ()
		{
			szCreatePersonName = new char[21];
		}
	}

	public struct GS_WEDDING_START_NFY
	{
	}
}
