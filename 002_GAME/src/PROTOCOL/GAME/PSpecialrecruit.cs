/*
 * Special-recruit banner and mark messages: each ack holds one 2-byte short, and each request has
 * an empty body.
 */
namespace PROTOCOL.GAME
{
	public struct GS_SPECIALRECRUIT_BANNER_ACK
	{
		public short i16BannerImageIndex;
	}

	public struct GS_SPECIALRECRUIT_BANNER_REQ
	{
	}

	public class GS_SPECIALRECRUIT_MARK_ACK
	{
		public short i16MarkImageIndex;
	}

	public struct GS_SPECIALRECRUIT_REQ
	{
	}
}
