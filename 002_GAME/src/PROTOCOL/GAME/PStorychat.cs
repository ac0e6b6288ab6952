/*
 * Story-chat messages: the get request pages by ID range, page and page size in a 26-byte body,
 * and the acks return totals and new IDs.
 */
namespace PROTOCOL.GAME
{
	public struct GS_STORYCHAT_GET_ACK
	{
		public int nType;
		public int nTotalNum;
	}

	public struct GS_STORYCHAT_GET_REQ
	{
		public int nFirstStoryChatID;
		public int nLastStoryChatID;
		public long nPersonID;
		public byte bNextRequest;
		public int nPage;
		public int nPageSize;
		public byte nType;
	}

	public struct GS_STORYCHAT_SET_ACK
	{
		public int nNewLastCommentID;
		public int m_nStoryChatID;
		public int m_nType;
	}

	public struct StoryChat_Info
	{
		public long nStoryChatID;
	}
}
