namespace GAME
{
	/// <summary>
	/// The three player-skill trees of the achievement screen; 0 means no tree is open.
	/// </summary>
	public enum ePLAYERSKILL_GROUPTYPE
	{
		NONE = 0,
		GROWTH = 1,
		BATTLE = 2,
		ADVENTURE = 3,
	}
}
