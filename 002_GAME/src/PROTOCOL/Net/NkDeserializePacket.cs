namespace PROTOCOL
{
	/// <summary>
	/// Reads one packet body from its start in the receive buffer: each GetPacket reads the next record
	/// and TotalReadByte sums what has been read, which the receiver compares with the header size.
	/// </summary>
	public class NkDeserializePacket
	{
		private byte[] m_btBuffer;
		private int m_nStartIndex;
		private int m_nTotalReadByte;

		public NkDeserializePacket(byte[] btBuffer, int index)
		{
			m_btBuffer = btBuffer;
			m_nStartIndex = index;
			m_nTotalReadByte = 0;
		}

		public int TotalReadByte
		{
			get { return m_nTotalReadByte; }
		}

		public T GetPacket<T>()
		{
			int offset = m_nStartIndex + m_nTotalReadByte;
			T kPacket = (T)PacketSerializer.Deserialize(typeof(T), m_btBuffer, ref offset);
			m_nTotalReadByte = offset - m_nStartIndex;
			return kPacket;
		}
	}
}
