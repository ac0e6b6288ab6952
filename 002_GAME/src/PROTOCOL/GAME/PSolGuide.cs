/*
 * Defines a soldier guide request by character kind and element type, and a reply that adds a
 * count.
 */
namespace PROTOCOL.GAME
{
	public struct GS_SOLGUIDE_INFO_ACK
	{
		public byte i8ElementType;
		public short i16Count;
		public int i32CharKind;
	}

	public struct GS_SOLGUIDE_INFO_REQ
	{
		public int i32CharKind;
		public byte i8ElementType;
	}
}
