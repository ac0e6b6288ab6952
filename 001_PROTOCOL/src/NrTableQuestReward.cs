/*
 * Adds each quest item reward row to NkQuestManager as a QEUST_REWARD_ITEM.
 */
using TsLibs;
using UnityEngine;

/// <summary>
/// 아이템 보상 테이블
/// </summary>
public class NrTableQuestReward : NrTableBase
{
	public NrTableQuestReward(string strFilePath) : base(strFilePath) { }

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			QEUST_REWARD_ITEM kData = new QEUST_REWARD_ITEM();
			kData.SetData(row);

			bool brt = NrTSingleton<NkQuestManager>.Instance.AddQuestReward(kData);
			// A rejected row raises an NrMainSystem alert with its quest unique text; later rows
			// are still processed, and the parse returns true.
			if(brt == false)
			{
				string output = "QEUST_REWARD_ITEM! - kData.strQuestUnique = " + kData.strQuestUnique;
				NrTSingleton<NrMainSystem>.Instance.Alert(output);
			}
		}

		return true;
	}
}
