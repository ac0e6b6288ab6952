/*
 * Loads player skill training rows, turning each into a PLAYER_SKILL_TRAINING record stored
 * through PlayerSkillManager.SetPlayerSkillTraining, with no base data lookup or filtering.
 */
using UnityEngine;
using TsLibs;
using TsBundle;

//------------------------------------------
// class NrTable_PlayerSkill_Training

//------------------------------------------
public class NrTable_PlayerSkill_Training: NrTableBase
{
	public NrTable_PlayerSkill_Training() : base( CDefinePath.s_strPLAYERSKILL_TRAINING_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			PLAYER_SKILL_TRAINING newData = new PLAYER_SKILL_TRAINING();
			newData.SetData(dataRow);
			NrTSingleton<PlayerSkillManager>.Instance.SetPlayerSkillTraining(newData);
		}
		return true;
	}
};
