/*
 * Relogin ack with ids, map, state, money and part info, plus a verify ack with a result and patch
 * version.
 */
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_CLIENT_RELOGIN_ACK
	{
		public long PersonID;
		public int BFID;
		public int WorldID;
		public int CharState;
		public int MapUnique;
		public long Money;
		public NrCharPartInfo kPartInfo;
	}

	public struct WS_CLIENT_VERIFY_ACK
	{
		public int Result;
		public int nPatchVersion;
	}
}
