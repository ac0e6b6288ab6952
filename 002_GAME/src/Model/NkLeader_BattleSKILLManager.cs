using System.Collections.Generic;

/// <summary>
/// The leader's (own hero's) battle skills, by skill unique, from the LEADER_BATTLESKILL_DATA rows
/// of the table manager.
/// </summary>
public class NkLeader_BattleSKILLManager
{
	private NkLeader_BattleSKILLManager()
	{
	}

	public Dictionary<int, LEADER_BATTLESKILL_DATA> GetLeaderBattleSkill()
	{
		Dictionary<int, LEADER_BATTLESKILL_DATA> kSkills = new Dictionary<int, LEADER_BATTLESKILL_DATA>();
		System.Collections.ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<LEADER_BATTLESKILL_DATA>();
		if (kRows == null)
			return kSkills;
		foreach (LEADER_BATTLESKILL_DATA kData in kRows)
		{
			kSkills[kData.i32SkillUniq] = kData;
		}
		return kSkills;
	}
}
