/*
 * Collect start, finish and cancel messages. The start request and start ack both name a char
 * unique and an X and Y position.
 */
namespace PROTOCOL.GAME
{
	public class GS_COLLECT_CANCEL_ACK
	{
	}

	public struct GS_COLLECT_FINISH_ACK
	{
		public int i32Result;
		public int i32CharUnique;
		public int itemnum;
		public int itemunique;
	}

	public class GS_COLLECT_START_ACK
	{
		public byte i8Result;
		public int i32CharUnique;
		public int i32PosX;
		public int i32PosY;
	}

	public struct GS_COLLECT_START_REQ
	{
		public int i32CharUnique;
		public int i32PosX;
		public int i32PosY;
	}
}
