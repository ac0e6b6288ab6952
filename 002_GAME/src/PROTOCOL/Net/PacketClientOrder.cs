/// <summary>
/// A received battle packet queued for the battle to apply in order.
/// </summary>
public class PacketClientOrder
{
	private object m_kPacket;

	public PacketClientOrder(string strPacketName, object kPacket)
	{
		m_kPacket = kPacket;
	}

	public object Packet
	{
		get { return m_kPacket; }
	}
}
