/*
 * Adds each group reward row to NkQuestManager as a QUEST_GROUP_REWARD_TEMP.
 */
using TsLibs;
using UnityEngine;

/// <summary>
/// 그룹아이템 보상 테이블
/// </summary>
public class NrTableQuestGroupReward : NrTableBase
{
	public NrTableQuestGroupReward(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			QUEST_GROUP_REWARD_TEMP kData = new QUEST_GROUP_REWARD_TEMP();
			kData.SetData(row);

			bool brt = NrTSingleton<NkQuestManager>.Instance.AddQuestGroupReward(kData);
			// When the manager rejects a row, an alert naming its group unique is raised through
			// NrMainSystem, but the loop continues and the parse still returns true.
			if(brt == false)
			{
				string output = "QUEST_GROUP_REWARD_TEMP! - kData.i32GroupUnique = " + kData.i32GroupUnique;
				NrTSingleton<NrMainSystem>.Instance.Alert(output);
			}
		}

		return true;
	}
}
