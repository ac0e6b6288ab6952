/*
 * Friend info count ack, and an invite reward request with a byte type and a short result.
 */
namespace PROTOCOL.GAME
{
	public struct GS_FACEBOOK_FRIENDINFO_GET_ACK
	{
		public int InfoCount;
	}

	public struct GS_FACEBOOK_INVITEREWARD_ACK
	{
		public short i16Result;
	}

	public struct GS_FACEBOOK_INVITEREWARD_REQ
	{
		public byte i8Type;
	}
}
