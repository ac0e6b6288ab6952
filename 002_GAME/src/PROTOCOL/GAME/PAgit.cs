namespace PROTOCOL.GAME
{
	public class AGIT_GOLDENEGG_INFO_SUB_DATA
	{
		public long i64PersonID;
	}

	/// <summary>
	/// A good the agit merchant offers: the item, its count and its gold price.
	/// </summary>
	public struct AGIT_MERCHANT_SUB_INFO
	{
		public int i32ItemUnique;
		public int i32ItemNum;
		public long i64PriceGold;
	}

	public class AGIT_NPC_SUB_DATA
	{
		public short i16NPCLevel;
		public byte ui8NPCType;
	}
}
