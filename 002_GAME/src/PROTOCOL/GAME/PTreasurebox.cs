/*
 * Treasure-box click, reward and move messages. The move ack returns a result, a destination as
 * three floats and a map index, 20 bytes in all.
 */
namespace PROTOCOL.GAME
{
	public class GS_TREASUREBOX_CLICK_ACK
	{
		public int i32Result;
	}

	public struct GS_TREASUREBOX_CLICK_REQ
	{
		public int i32CharUnique;
		public int i32SelectNum;
	}

	public struct GS_TREASUREBOX_GETREWARD_ACK
	{
		public int i32Result;
	}

	public struct GS_TREASUREBOX_GETREWARD_REQ
	{
		public short i16TreasureUnique;
		public int i32SelectNum;
	}

	public class GS_TREASUREBOX_MOVE_ACK
	{
		public int i32Result;
		public float fDestX;
		public float fDestY;
		public float fDestZ;
		public int i32DestMapIndex;
	}
}
