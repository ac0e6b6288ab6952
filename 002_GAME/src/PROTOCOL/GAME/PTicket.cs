/*
 * Ticket sale messages; TICKET_SELL_INFO is a 9-byte record of a character kind, a grade and a
 * hearts count.
 */
namespace PROTOCOL.GAME
{
	public class GS_TICKET_SELL_INFO_ACK
	{
		public bool bSpecailRecruit;
		public short i16SolCount;
	}

	public struct GS_TICKET_SELL_INFO_REQ
	{
		public bool bSpecailRecruit;
	}

	public struct GS_TICKET_SELL_INFO_USE_REQ
	{
		public int i32CharKind;
		public byte i8Grade;
	}

	public class TICKET_SELL_INFO
	{
		public int i32CharKind;
		public byte i8Grade;
		public int i32HeartsNum;
	}
}
