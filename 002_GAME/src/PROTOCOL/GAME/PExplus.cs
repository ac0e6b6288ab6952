/*
 * Evolution messages: a sub entry naming a material soldier, and an ack with base soldier values
 * and a material count.
 */
namespace PROTOCOL.GAME
{
	public class EXPLUS_EVOLUTION_SUB
	{
		public long i64MaterialSolID;
	}

	public class GS_EXPLUS_EVOLUTION_ACK
	{
		public long i64BaseSolID;
		public long i64BaseSolAddExp;
		public short i16BaseSolLv;
		public int i32MaterialCount;
		public long i64BaseSolFightPower;
		public long i64SubDataValue;
	}
}
