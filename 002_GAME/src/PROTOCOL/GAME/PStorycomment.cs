/*
 * Story-comment messages: the get ack packs a 1-byte bool before its total, making 5 bytes. The
 * new-count ack pairs a last ID with a count for each of three chat channels.
 */
namespace PROTOCOL.GAME
{
	public struct GS_STORYCOMMENT_GET_ACK
	{
		public bool bCanLike;
		public int nTotalNum;
	}

	public struct GS_STORYCOMMENT_NEWCOUNT_ACK
	{
		public int nFriendChatID;
		public int nGuildChatID;
		public int nReplayChatID;
		public int nFriendChatCount;
		public int nGuildChatCount;
		public int nReplayChatCount;
	}

	public struct GS_STORYCOMMENT_SET_ACK
	{
		public int nNewLastCommentID;
		public int m_nStoryCommentID;
	}

	public struct StoryComment_Info
	{
	}
}
