/*
 * Declares mailbox messages for listing mail, reading one mail, taking what it holds, sending to a
 * named character or to the guild, and checking a recipient name. GS_MAILBOX_INFO describes one
 * mail: its item, soldier kind and grade, money, and send and end times. The take reply returns
 * money, an ITEM, and a SOLDIER_INFO with six battle skills and twenty sub-data values. Requests
 * that carry text allocate their buffers in constructors at the declared lengths.
 */
using System.Runtime.InteropServices;
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_MAILBOX_INFO
	{
		public long i64ItemID;
		public long i64MailID;
		public long i64SolID;
		public int i32CharKind;
		public int i32ItemNum;
		public int i32ItemUnique;
		public int i32MailType;
		public long i64CharMoney;
		public long i64DateVary_End;
		public long i64DateVary_Send;
		public byte i8Grade;
	}

	public struct GS_MAILBOX_MAILINFO_ACK
	{
	}

	public struct GS_MAILBOX_MAILINFO_REPORT_ACK
	{
		public int i32MailType;
	}

	public struct GS_MAILBOX_MINE_ACK
	{
		public int i32MailBoxNum;
		public int i32TotalMailNum;
	}

	public struct GS_MAILBOX_SEND_ACK
	{
		public int nResult;
		public long nMoney;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szRecvName;
	}

	public struct GS_MAILBOX_SEND_GUILD_ACK
	{
		public int i32Result;
		public long i64AfterMoney;
	}

	public struct GS_MAILBOX_TAKE_ACK
	{
		public int result;
		public long Addmoney;
		public int AddItemNum;
		public int PosType;
		public long money;
		public SOLDIER_INFO SoldierInfo;
		public ITEM nItem;
		/// <summary>
		/// The six skill entries and twenty sub-data ints are inline arrays with no constructor to
		/// allocate them, so a default value holds null for both.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public BATTLESKILL_DATA[] BattleSkillData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public int[] SolSubData;
	}

	public struct GS_MAILBOX_VERIFY_CHARNAME_ACK
	{
		public int Result;
	}

	public struct GS_MAILBOX_MINE_REQ
	{
	}

	public struct GS_MAILBOX_MAILINFO_REQ
	{
		public long i64MailID;
	}

	public struct GS_MAILBOX_TAKE_REQ
	{
		public long i64MailID;
	}

	public struct GS_MAILBOX_VERIFY_CHARNAME_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szCharName;

		public GS_MAILBOX_VERIFY_CHARNAME_REQ()
		{
			szCharName = new char[21];
		}
	}

	public struct GS_MAILBOX_SEND_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] szRecvName;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
		public char[] szMessage;

		/// <summary>
		/// Allocates the 21-char recipient and the 100-char message, so both match their marshaled
		/// lengths.
		/// </summary>
		public GS_MAILBOX_SEND_REQ()
		{
			szRecvName = new char[21];
			szMessage = new char[100];
		}
	}

	public struct GS_MAILBOX_SEND_GUILD_REQ
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
		public char[] szMessage;

		public GS_MAILBOX_SEND_GUILD_REQ()
		{
			szMessage = new char[100];
		}
	}
}
