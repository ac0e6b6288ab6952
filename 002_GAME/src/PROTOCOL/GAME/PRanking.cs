/*
 * Defines a ranking open request with no fields, and its reply of a short state and an int time
 * value.
 */
namespace PROTOCOL.GAME
{
	public struct GS_RANKING_OPEN_ACK
	{
		public short i16State;
		public int i32TimeSce;
	}

	public struct GS_RANKING_OPEN_REQ
	{
	}
}
