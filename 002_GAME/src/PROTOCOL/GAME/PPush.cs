namespace PROTOCOL.GAME
{
	/// <summary>Asks for the push blocks the server holds; GS_PUSH_BLOCK_GET_ACK answers.</summary>
	public struct GS_PUSH_BLOCK_GET_REQ
	{
	}

	public struct GS_PUSH_BLOCK_GET_ACK
	{
		public int i32Result;
		public byte byFriend;
		public byte byGuild;
		public byte byNotice;
	}

	/// <summary>Saves the push blocks (non-zero is blocked); GS_PUSH_BLOCK_SET_ACK answers with what was saved.</summary>
	public struct GS_PUSH_BLOCK_SET_REQ
	{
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
