/*
 * Sit ack with a short char unique, a sit position and a look-at point, plus an object char
 * unique.
 */
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_ECO_CHAR_SIT_ACK
	{
		public short i16CharUnique;
		public POS3D PosSit;
		public POS3D PosLookAt;
	}

	public struct GS_ECO_OBJECT_MAKECHAR_ACK
	{
		public short i16ObjCharUnique;
	}
}
