/*
 * Defines two classes that each carry one byte of debt state, one a notify and one an update
 * reply.
 */
namespace PROTOCOL.GAME
{
	public class GS_PERSON_DEBT_STATE_NFY
	{
		public byte i8DebtState;
	}

	public class GS_PERSON_DEBT_STATE_UPDATE_ACK
	{
		public byte i8DebtState;
	}
}
