/*
 * Defines a request to start a hero preview by character kind and costume, and its result-only
 * reply.
 */
namespace PROTOCOL.GAME
{
	public struct GS_PREVIEW_HERO_START_ACK
	{
		public int i32Result;
	}

	public struct GS_PREVIEW_HERO_START_REQ
	{
		public int i32CharKind;
		public int i32CostumeUnique;
	}
}
