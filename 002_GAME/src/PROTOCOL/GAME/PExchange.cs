/*
 * Exchange layouts for event items, agit production, jewelry, tickets and wedding items. The
 * jewelry and ticket requests share the same five int fields.
 */
namespace PROTOCOL.GAME
{
	public struct GS_EXCHANGE_EVENT_ITEM_REQ
	{
		public int nIDX;
		public int nType;
		public int nSelectNum;
	}

	public class GS_EXCHANGE_AGIT_PRODUCTION_ACK
	{
		public int i32Result;
		public int itemnum;
		public int itemunique;
		public int i32CharUnique;
		public long i64AfterMoney;
		public int nType;

		/// <summary>
		/// By default enum numbering, Exchange is 0 and Select is 1.
		/// </summary>
		public enum eResult
		{
			Exchange,
			Select
		}
	}

	public struct GS_EXCHANGE_AGIT_PRODUCTION_REQ
	{
		public int i32ItemNum;
		public int i32ProductionIndex;
		/// <summary>
		/// The type is a byte here, while the ack reports nType as an int.
		/// </summary>
		public byte i8Type;
	}

	public class GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK
	{
		public short i16Count;
	}

	public class GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ
	{
	}

	public class GS_EXCHANGE_JEWELRY_REQ
	{
		public int nIDX;
		public int nItemNum;
		public int nItemUnique;
		public int nSelectNum;
		public int nType;
	}

	public class GS_EXCHANGE_TICKET_REQ
	{
		public int nIDX;
		public int nItemNum;
		public int nItemUnique;
		public int nSelectNum;
		public int nType;
	}

	public class GS_EXCHANGE_WEDDINGITEM_ACK
	{
		public int i32Result;
		public int i32ItemNum;
		public int i32ItemUnique;
	}

	public struct GS_EXCHANGE_WEDDINGITEM_REQ
	{
		public int i32IDX;
	}
}
