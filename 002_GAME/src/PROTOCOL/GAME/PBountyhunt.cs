/*
 * Bounty hunt layouts: a clear record keyed by a short unique, a result ack, and a request with a
 * one-byte flag.
 */
namespace PROTOCOL.GAME
{
	public struct BOUNTYHUNT_CLEARINFO
	{
		public short i16BountyHuntUnique;
	}

	public struct GS_BOUNTYHUNT_DETAILINFO_ACK
	{
		public int i32Result;
	}

	public struct GS_BOUNTYHUNT_DETAILINFO_REQ
	{
	}

	public struct GS_BOUNTYHUNT_REPEAT_REQ
	{
		public byte i8isNewBountyHunt;
	}
}
