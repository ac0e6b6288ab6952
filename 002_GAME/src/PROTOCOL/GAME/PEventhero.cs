/*
 * Add, all and delete notices for event heroes, each holding only a count.
 */
namespace PROTOCOL.GAME
{
	public struct GS_EVENTHERO_ADDDATA_NFY
	{
		public int i32EventHeroCount;
	}

	public struct GS_EVENTHERO_ALLDATA_NFY
	{
		public int i32EventHeroCount;
	}

	public struct GS_EVENTHERO_DELDATA_NFY
	{
		public int i32EventHeroCount;
	}
}
