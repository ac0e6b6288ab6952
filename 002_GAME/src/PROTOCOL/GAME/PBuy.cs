/*
 * Buy-item result, and a notice holding a long money amount with a type.
 */
namespace PROTOCOL.GAME
{
	public struct GS_BUY_ITEM_ACK
	{
		public int m_nResult;
	}

	public struct GS_BUY_ITEM_MONEY_NFY
	{
		public long m_lBuyMoney;
		public int m_nType;
	}
}
