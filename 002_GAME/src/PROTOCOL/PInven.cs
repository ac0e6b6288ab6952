/*
 * Inventory load records: a request naming a position type, and an ack and a notify with their
 * counts.
 */
namespace PROTOCOL
{
	public struct GS_LOAD_INVEN_ACK
	{
		public int m_nPosType;
		public int Cnt;
	}

	public struct GS_LOAD_INVEN_NFY
	{
		public int m_shCount;
	}

	public struct GS_LOAD_INVEN_REQ
	{
		public int m_nPosType;
	}
}
