namespace PROTOCOL.BASE
{
	/// <summary>
	/// Precedes every packet: size counts the body bytes only (not these 8), type is the packet id.
	/// </summary>
	public struct PacketHeader
	{
		public int size;

		public int type;
	}
}
