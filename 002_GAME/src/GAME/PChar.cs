/*
 * Character move, status and delete records, keyed by the short CharUnique; a move carries start
 * and destination points.
 */
using PROTOCOL.GAME;

namespace GAME
{
	public struct CHAR_MOVE_INFO
	{
		public short CharUnique;
		public int MoveType;
		public int Speed;
		public POS3D PosDest;
		public POS3D PosStart;
	}

	public struct CHAR_STATUS_INFO
	{
		public short CharUnique;
		public int Status;
	}

	public class DEL_CHAR_INFO
	{
		public short CharUnique;
	}
}
