/*
 * Declares item messages for composing, durability updates, item gacha draws and their ranking
 * pages, material and supply use, auto-selling, and ticket extraction. It also declares the
 * records for exchange limits and regular-shop buy limits. Most types are plain field sets; the
 * supply-use reply adds a fixed array of six ints.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_ITEM_COMPOSE_ACK
	{
		public int m_nResult;
		public int m_CreateItemUnique;
	}

	public struct GS_ITEM_EQUIP_DURA_NFY
	{
		public short i16PosItem;
		public byte i8PosType;
		public int i32Durability;
	}

	public class GS_ITEM_GACHA_ACK
	{
		public int i32Result;
		public byte i8ItemGachaCount;
	}

	public class GS_ITEM_GACHA_RANKING_ACK
	{
		public int i32Result;
		public byte i8ItemCount;
	}

	public struct GS_ITEM_GACHA_RANKING_DATA_ACK
	{
		public byte i8SubDataCount;
	}

	/// <summary>
	/// Page size and page step are shorts, so each is limited to 32767.
	/// </summary>
	public struct GS_ITEM_GACHA_RANKING_DATA_REQ
	{
		public short i16PageSize;
		public short i16PageStep;
	}

	public struct GS_ITEM_GACHA_RANKING_REQ
	{
		public long i64MallIndex;
	}

	public struct GS_ITEM_GACHA_REQ
	{
		public byte i8ItemGachaType;
	}

	public class GS_ITEM_MATERIAL_USE_ACK
	{
		public int m_i32Result;
		public long i64SolID;
		public byte m_bType;
		public int i32CharKind;
		public int m_i32CharSubDataType;
		public int m_i32CharSubDataValue;
	}

	public struct GS_ITEM_SELL_AUTO_BABEL_REQ
	{
		public short i16BabelAutoSellGrade;
		public short i16BabelAutoSellRank;
	}

	public struct GS_ITEM_SUPPLY_CANCEL_NFY
	{
		public int m_nSupplyFunction;
	}

	/// <summary>
	/// Ints and longs alternate, so sequential layout pads to eight-byte alignment. m_nResult sits
	/// at offset 0 and m_nDestSolID at offset 8, after four bytes of padding.
	/// </summary>
	public struct GS_ITEM_SUPPLY_USE_ACK
	{
		public int m_nResult;
		public long m_nDestSolID;
		public int m_nItemUnique;
		public int m_shPara1;
		public long m_ni64CurrnetMoney;
		public int m_shPara2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public int[] m_nParaArray1;
	}

	public struct GS_ITEM_TICKET_EXTRACT_ACK
	{
		public int i32Result;
		public int ExtractAddTotalNum;
		public int ExtractItemUnique;
	}

	public struct ITEM_EXCHANGE_LIMIT
	{
		public int i32EventUnique;
		public int i32ExchangeLimit;
	}

	public struct ITEM_REGULARSHOP_DATA
	{
		public long i64ItemMallID;
		public int i32BuyLimitCount;
	}
}
