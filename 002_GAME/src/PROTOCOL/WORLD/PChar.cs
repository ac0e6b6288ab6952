/*
 * World server char replies: a rename result, and a delete result with the person id.
 */
using GAME;
using PROTOCOL.GAME;

namespace PROTOCOL.WORLD
{
	public class WS_CHANGE_CHAR_NAME_ACK
	{
		public int nResult;
	}

	public struct WS_DELETE_CHAR_ACK
	{
		public int Result;
		public long nPersonID;
	}
}
