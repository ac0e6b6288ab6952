/*
 * World server records: server, channel and char lists led by counts, char creation and name
 * check, device id and OTP auth, coupons, content limits and other results. Fixed-length strings
 * are char arrays sized by MarshalAs: 21 for names and 65 for ids and keys.
 */
using System.Runtime.InteropServices;
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL.WORLD
{
	public struct WS_ALL_WORLDSERVER_INFO_ACK
	{
		public byte byCHID;
		public short i16WSID;
		public int i32OrginWorldID;
		public short i16WS_INFO_Count;
	}

	public class WS_AUCTION_AUTHINFO_ACK
	{
		public int i32Result;
	}

	public struct WS_CHANNEL_LIST_ACK
	{
		public int NumChannels;
	}

	public class WS_CHARLIST_ACK
	{
		public int Result;
		public int NumChars;

		/// <summary>
		/// Nested in WS_CHARLIST_ACK. Each entry allocates its name array and a new NrCharBasePart
		/// in its constructor, so a freshly built entry has both parts in place.
		/// </summary>
		public class NEW_CHARLIST_INFO
		{
			public long PersonID;
			public long SolID;
			public long LastLoginTime;
			public short Level;
			public int CharKind;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
			public char[] szCharName;
			public NrCharBasePart kBasePart;

			public NEW_CHARLIST_INFO()
			{
				szCharName = new char[21];
				kBasePart = new NrCharBasePart();
			}
		}
	}

	public class WS_CONNECT_GAMESERVER_ACK
	{
		public int Result;
	}

	public class WS_CONTENTSLIMIT_ACK
	{
		public short i16Count;
		public byte i8Reload;
	}

	public class WS_COUPON_USE_ACK
	{
		public int i32Result;
		public short i16EndLevel;
		public short i16StartLevel;
		public long i64CreateDate_Limit;
		public long i64EndTime;
	}

	public struct WS_CREATE_CHAR_ACK
	{
		public int Result;
		public long PersonID;
		public long SolID;
		public int CharKind;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;
		/// <summary>
		/// Unlike NEW_CHARLIST_INFO, this struct has no constructor, so szCharName starts null
		/// until the code that builds it allocates it.
		/// </summary>
		public NrCharBasePart kBasePart;
	}

	public struct WS_DEVICEID_SET_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] DeviceID;

		/// <summary>
		/// The parameterless struct constructor runs only on new WS_DEVICEID_SET_REQ(); default
		/// values skip it and keep DeviceID null.
		/// </summary>
		public WS_DEVICEID_SET_REQ()
		{
			DeviceID = new char[65];
		}
	}

	public class WS_INQUIRE_ANSWER_COUNT_ACK
	{
		public int iAnswerCount;
	}

	public struct WS_NAME_DUPLICATION_CHECK_ACK
	{
		public int Result;
	}

	public class WS_OTPAUTH_ACK
	{
		public int Result;
		public int nOTPRequestType;
		/// <summary>
		/// The OTP auth key is a 65-char array, the same size as the device id and login auth key,
		/// and the constructor allocates it.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
		public char[] szOTPAuthKey;

		public WS_OTPAUTH_ACK()
		{
			szOTPAuthKey = new char[65];
		}
	}

	public struct WS_OTPAUTH_REQ
	{
		public int nOTPRequestType;
	}

	public class WS_PLATFORM_INVITE_FRIENDS_ACK
	{
		public int i32Result;
	}

	public class WS_PLAYLOCK_REWAED_ACK
	{
		public int Result;
	}

	public class WS_SUPPORTER_ADD_ACK
	{
	}

	public class WS_USER_RELOGIN_ACK
	{
		public int Result;
	}
}
