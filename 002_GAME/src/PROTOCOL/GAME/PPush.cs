namespace PROTOCOL.GAME
{
	public struct GS_PUSH_BLOCK_GET_ACK
	{
		public int i32Result;
		public byte byFriend;
		public byte byGuild;
		public byte byNotice;
	}

	public struct GS_PUSH_BLOCK_SET_ACK
	{
		public int i32Result;
		public byte byFriend;
		public byte byGuild;
		public byte byNotice;
	}
}
