/*
 * Event dungeon request naming a char kind and index, and an ack with a short result and three
 * item kinds.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_EVENTDUNGEON_REQUEST_ACK
	{
		public short i16Result;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public int[] i32ItemKind;
	}

	public struct GS_EVENTDUNGEON_REQUEST_REQ
	{
		public int i32CharKind;
		public byte i8Index;
	}
}
