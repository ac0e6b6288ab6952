using System.Collections.Generic;

/// <summary>
/// One player achievement level: the level's row and the limits that apply at it.
/// </summary>
public class PlayerAchieveInfo
{
	public byte mLevel;
	public PlayerAchievement_Level mLevelData;
	public List<PlayerAchievement_Limit> mLimitList;
}
