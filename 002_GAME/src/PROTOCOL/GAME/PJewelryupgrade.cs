/*
 * Pairs a jewelry exchange request, giving the base jewel and a count, with a reply of the result
 * and the money left.
 */
namespace PROTOCOL.GAME
{
	public class GS_JEWELRYUPGRADE_EXCHANGE_ACK
	{
		public int i32Result;
		public long i64LeftMoney;
	}

	public class GS_JEWELRYUPGRADE_EXCHANGE_REQ
	{
		public int i32BaseJewelryUnique;
		public int i32ExchangeCount;
	}
}
