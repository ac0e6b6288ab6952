namespace PROTOCOL.GAME
{
	public class AGIT_GOLDENEGG_INFO_SUB_DATA
	{
		public long i64PersonID;
	}

	public struct AGIT_MERCHANT_SUB_INFO
	{
	}

	public class AGIT_NPC_SUB_DATA
	{
		public short i16NPCLevel;
		public byte ui8NPCType;
	}
}
