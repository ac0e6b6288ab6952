/*
 * Story-chat like messages: each ack holds one int, and the info record is empty.
 */
namespace PROTOCOL.GAME
{
	public struct GS_STORYCHATLIKE_GET_ACK
	{
		public int nTotalNum;
	}

	public struct GS_STORYCHATLIKE_SET_ACK
	{
		public int nResult;
	}

	public struct StoryChatLike_Info
	{
	}
}
