/// <summary>
/// A received battle packet queued for the battle to apply in order: its name and the packet read.
/// </summary>
public class PacketClientOrder
{
	private string m_strPacketName;
	private object m_kPacket;

	public PacketClientOrder(string strPacketName, object kPacket)
	{
		m_strPacketName = strPacketName;
		m_kPacket = kPacket;
	}

	public string PacketName
	{
		get { return m_strPacketName; }
	}

	public object Packet
	{
		get { return m_kPacket; }
	}
}
