/*
 * Time-shop ack with counts, a refresh end time and two byte flags, 14 bytes in all; the server
 * data record is empty.
 */
namespace PROTOCOL.GAME
{
	public struct GS_TIMESHOP_ACK
	{
		public short i16Count;
		public short i16RefreshCount;
		public long i64RefreshEndTime;
		public byte i8Reload;
		public byte i8Type;
	}

	public class TIMESHOP_SERVERDATA
	{
	}
}
