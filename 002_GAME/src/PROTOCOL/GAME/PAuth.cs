/*
 * Session check: the request sends IDs, a session key and a mode.
 */
namespace PROTOCOL.GAME
{
	public struct GS_AUTH_SESSION_ACK
	{
		public int Result;
	}

	public struct GS_AUTH_SESSION_REQ
	{
		public long PersonID;
		public long UID;
		public int SessionKey;
		public int nMode;
	}
}
