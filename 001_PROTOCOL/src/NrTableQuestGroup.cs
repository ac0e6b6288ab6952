/*
 * Adds each quest group row to NkQuestManager as a QUEST_GROUP_INFO.
 */
using TsLibs;
using UnityEngine;


public class NrTableQuestGroup : NrTableBase
{
	public NrTableQuestGroup(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			QUEST_GROUP_INFO kData = new QUEST_GROUP_INFO();
			kData.SetData(row);

			bool brt = NrTSingleton<NkQuestManager>.Instance.AddQuestGroupInfo( kData );
			// A rejected row only logs a warning with its group unique; the loop goes on, and the
			// parse still returns true.
			if(brt == false)
			{
				Debug.LogWarning("QuestGroup Error! - kData.m_i32QuestGroupUniuque = " + kData.m_i32QuestGroupUniuque);
			}
		}
		
		return true;
	}
}
