/*
 * Two costume-buy results, named for a shortage of either stone.
 */
namespace ClientSystem
{
	public enum eCostume_BUY_TYPE
	{
		BigRuneStoneNotEnough,
		RuneStoneNotEnough
	}
}
