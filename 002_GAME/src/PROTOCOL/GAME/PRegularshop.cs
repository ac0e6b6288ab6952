/*
 * Defines a regular shop item init reply holding a record count, and a sub record holding one item
 * mall ID.
 */
namespace PROTOCOL.GAME
{
	public struct GS_REGULARSHOP_ITEM_INIT_ACK
	{
		public int i32RecordCount;
	}

	public struct REGULARSHOP_ITEM_INIT_SUB
	{
		public long i64ItemMallID;
	}
}
