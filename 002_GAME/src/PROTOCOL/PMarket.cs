/*
 * Market records: list and price-list requests and acks led by item counts, buy and
 * sell-registration results with money amounts, a sell cancel that returns an item, and the notify
 * of the current sell money.
 */
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	public struct GS_MARKET_BUY_ACK
	{
		public int m_nResult;
		public int m_nMode;
		public long m_lMoney;
		public int m_nItemUnique;
		/// <summary>
		/// The buy reply carries a whole ITEM record from GAME; the cancel reply carries one the
		/// same way.
		/// </summary>
		public ITEM m_cItem;
	}

	public struct GS_MARKET_CURRENT_SELLMONEY_NFY
	{
		public bool bAttackPlunder;
		public long m_lSellMoney;
	}

	public struct GS_MARKET_LIST_ACK
	{
		public int m_nItemNum;
	}

	public struct GS_MARKET_LIST_REQ
	{
		public int m_nItemUnique;
		public int m_nMode;
	}

	public struct GS_MARKET_PRICE_LIST_ACK
	{
		public int m_nItemNum;
	}

	public struct GS_MARKET_REGISTRY_MULTISELL_ACK
	{
		public int m_nResult;
		/// <summary>
		/// The multi-sell reply gives one total for all items sold, not a per-item amount.
		/// </summary>
		public long m_lSellItemAllMoney;
	}

	public struct GS_MARKET_REGISTRY_SELL_ACK
	{
		public int m_nResult;
		public byte m_byPosType;
		public long m_lMoney;
		public int m_shPosItem;
	}

	public struct GS_MARKET_REGISTRY_SELL_CANCEL_ACK
	{
		public int m_nResult;
		public ITEM m_cItem;
	}

	public struct GS_MARKET_SELL_LIST_ACK
	{
		public int m_nItemNum;
	}
}
