/*
 * Item records: a move request giving the source and destination item ids, Sol ids, positions and
 * a move type, and a voucher entry.
 */
namespace PROTOCOL
{
	public struct GS_ITEM_MOVE_REQ
	{
		public int m_nDestItemID;
		public long m_nDestSolID;
		public long m_nSrcItemID;
		public long m_nSrcSolID;
		public int m_nDestItemPos;
		public int m_nMoveType;
		public int m_nSrcItemPos;
	}

	public class ITEM_VOUCHER_DATA
	{
		public long i64ItemMallID;
		public byte ui8VoucherType;
	}
}
