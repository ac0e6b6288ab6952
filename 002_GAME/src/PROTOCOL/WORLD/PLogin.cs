/*
 * World login records: the reply when moving world, with person, UID and session key, and the
 * logout notify.
 */
namespace PROTOCOL.WORLD
{
	public struct WS_USER_LOGIN_MOVING_WORLD_ACK
	{
		public int Result;
		public long PersonID;
		public int m_nUID;
		public int m_nSessionKey;
	}

	public class WS_USER_LOGIN_OUT_NFY
	{
		public int Result;
	}
}
