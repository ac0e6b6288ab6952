/*
 * Declares item mall messages: trade and free-trade requests with their replies, gift-name checks
 * and period item pickup. It also covers popup-shop and banner lists, and the mall info exchange
 * that reports buy, open, regular and voucher data counts. ITEMMALL_DATA, ITEMMALL_ITEM_BASE_DATA
 * and ITEM_REGULARSHOP_DATA share the same two fields: a mall ID and a buy limit.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_ITEMMALL_CHECK_CAN_TRADE_ACK
	{
		public int m_nResult;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGiftUserName;
	}

	public struct GS_ITEMMALL_CHECK_CAN_TRADE_REQ
	{
		public long MallIndex;
	}

	public struct GS_ITEMMALL_FREE_TRADE_ACK
	{
		public int m_nResult;
		public int RecruitType;
		public int SolSubDataCount;
		public int SubDataType;
		public int SubDataValue;
	}

	public struct GS_ITEMMALL_FREE_TRADE_REQ
	{
		public long ItemID;
	}

	/// <summary>
	/// By default each bool marshals as a four-byte value. bStart, bEnd and bShowDLG therefore take
	/// four bytes each, not one, in the marshaled layout.
	/// </summary>
	public struct GS_ITEMMALL_INFO_ACK
	{
		public bool bStart;
		public int i32ItemMallMode;
		public bool bEnd;
		public bool bShowDLG;
		public short i16BaseCount;
		public short i16BuyCount;
		public short i16Count;
		public short i16ItemRegularDataCount;
		public short i16ItemVoucherDataCount;
		public short i16OpenCount;
		public int i32ItemMallType;
		public int i32VoucherRefillTime;
		public byte i8Login;
	}

	public struct GS_ITEMMALL_PERIOD_ITEM_GET_ACK
	{
		public int iResult;
	}

	public struct GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK
	{
		public int i32Result;
		public int i32DataCount;
	}

	public struct GS_ITEMMALL_POPUPSHOP_MULTI_INFO_ACK
	{
		public int i32Result;
		public int i32DataCount;
	}

	public struct GS_ITEMMALL_TRADE_ACK
	{
		public int m_nResult;
		public int m_MallIndex;
		public bool bIsInvenFull;
		public int i32BuyCount;
		public long i64Money;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
		public char[] strGiftCharName;
		public VOUCHER_DATA VoucherData;
	}

	public class ITEMMALL_BANNER
	{
		public long m_i64Banner_ItemShopUnique;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
		public char[] m_strBannerBundleText;

		/// <summary>
		/// Allocates the banner text at 129 chars, so it matches its fixed marshaled length.
		/// </summary>
		public ITEMMALL_BANNER()
		{
			m_strBannerBundleText = new char[129];
		}
	}

	public struct ITEMMALL_DATA
	{
		public long i64ItemMallID;
		public int i32BuyLimitCount;
	}

	public struct ITEMMALL_ITEM_BASE_DATA
	{
		public long i64ItemMallID;
		public int i32BuyLimitCount;
	}

	public struct ITEMMALL_OPEN_DATA
	{
		public int i32ItemMallType;
		public long i64StartTime;
		public long i64EndTime;
	}

	public class ITEMMALL_POPUPSHOP_MULTI
	{
		public bool bBuy;
	}

	public struct GS_ITEMMALL_TRADE_REQ
	{
		public long MallIndex;
	}

	public struct GS_ITEMMALL_INFO_REQ
	{
		public int i32ItemMallType;
		public bool bShowDLG;
		public int i32ItemMallMode;
	}
}
