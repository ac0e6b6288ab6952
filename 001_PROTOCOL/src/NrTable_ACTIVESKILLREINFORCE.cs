/*
 * Reads each active-skill reinforce table row into a new ACTIVESKILLREINFORCE and passes it to
 * ACTIVESKILLREINFORCE_Manager, which keeps the first row per group and skill level.
 */
using TsLibs;
using UnityEngine;

public class NrTable_ACTIVESKILLREINFORCE : NrTableBase
{
	public NrTable_ACTIVESKILLREINFORCE()
		: base(CDefinePath.s_strActiveSkillReinforceURL) { }
	
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			ACTIVESKILLREINFORCE ActiveSkillReinforceData = new ACTIVESKILLREINFORCE();
			ActiveSkillReinforceData.SetData(row);
			NrTSingleton<ACTIVESKILLREINFORCE_Manager>.Instance.SetActiveSkillReinforceData(ActiveSkillReinforceData);
		}

		return true;
	}
}
