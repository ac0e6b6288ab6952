/*
 * Warp request and answer; the ack's 1-byte result makes its body 9 bytes.
 */
namespace PROTOCOL.GAME
{
	public struct GS_WARP_ACK
	{
		public byte m_byResult;
		public int Mode;
		public int nIndunUnique;
	}

	public struct GS_WARP_REQ
	{
		public int nMode;
		public int nGateIndex;
		public int nWorldMapWarp_MapIDX;
	}
}
