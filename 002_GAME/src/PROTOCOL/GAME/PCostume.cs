/*
 * Costume buy result, and an on or off request for one costume unique.
 */
namespace PROTOCOL.GAME
{
	public struct GS_COSTUME_BUY_ACK
	{
		public int Result;
	}

	public struct GS_COSTUME_ONOFF_REQ
	{
		public byte bCostumeOn;
		public int i32CostumeUnique;
	}
}
