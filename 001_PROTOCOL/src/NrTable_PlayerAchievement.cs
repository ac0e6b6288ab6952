/*
 * Three table loaders for player achievements, each reading its own file path: level rows, limit
 * rows and skill info rows. Each row is parsed by its data class's SetData and handed, one at a
 * time in file order, to PlayerAchievement_Manager through the setter that matches its kind, so
 * the manager receives levels, limits and skill info by separate calls.
 */
using TsLibs;

public class NrTable_PlayerAchievement_Level : NrTableBase
{	
	public NrTable_PlayerAchievement_Level()
		: base(CDefinePath.s_strACHIEVEMENT_LEVEL_URL) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			PlayerAchievement_Level  achievementData = new PlayerAchievement_Level();
			achievementData.SetData(row);
			NrTSingleton<PlayerAchievement_Manager>.Instance.SetAchieveMentLevelData(achievementData);
		}

		return true;
	}
}

public class NrTable_PlayerAchievement_Limit : NrTableBase
{	
	public NrTable_PlayerAchievement_Limit()
		: base(CDefinePath.s_strACHIEVEMENT_LIMIT_URL) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			PlayerAchievement_Limit  achievementData = new PlayerAchievement_Limit();
			achievementData.SetData(row);
			NrTSingleton<PlayerAchievement_Manager>.Instance.SetAchieveMentLimitData(achievementData);
		}

		return true;
	}
}


public class NrTable_PlayerAchievement_SKillInfo : NrTableBase
{	
	public NrTable_PlayerAchievement_SKillInfo()
		: base(CDefinePath.s_strACHIEVEMENT_SKILLINFO_URL) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			PlayerAchievement_SkillInfo  achievementData = new PlayerAchievement_SkillInfo();
			achievementData.SetData(row);
			NrTSingleton<PlayerAchievement_Manager>.Instance.SetAchieveMentSkillInfo(achievementData);
		}

		return true;
	}
}
