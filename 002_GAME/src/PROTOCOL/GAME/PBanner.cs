/*
 * Banner info request, answered with a one-byte banner count.
 */
namespace PROTOCOL.GAME
{
	public class GS_BANNER_INFO_ACK
	{
		public byte i8BannerCount;
	}

	public struct GS_BANNER_INFO_REQ
	{
	}
}
