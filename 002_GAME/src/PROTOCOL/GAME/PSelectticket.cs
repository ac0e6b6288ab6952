/*
 * Defines a select-ticket soldier request naming the used item, its position and the chosen
 * character kind, with a result-only reply.
 */
namespace PROTOCOL.GAME
{
	public class GS_SELECTTICKET_SOL_ACK
	{
		public int i32Result;
	}

	public struct GS_SELECTTICKET_SOL_REQ
	{
		public long i64UseItemID;
		public int i32ItemPos;
		public int i32PosType;
		public int i32SelectCharKind;
		public int i32UseItemUnique;
	}
}
