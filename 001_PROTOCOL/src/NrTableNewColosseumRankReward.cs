/*
 * Rebuilds NewColosseumManager's rank reward data: the data is cleared, then each row is added
 * under its byte position, with 0 for the first row, 1 for the next, and so on.
 */
using TsLibs;
using UnityEngine;

public class NrTableNewColosseumRankReward : NrTableBase
{
	public NrTableNewColosseumRankReward() : base(CDefinePath.NEWCOLOSSEUM_RANK_REWARD_URL) {}

	public override bool ParseDataFromNDT(TsDataReader DataReader)
	{
		NrTSingleton<NewColosseumManager>.Instance.ClearToRewardData();

		byte ui8Index = 0;
		foreach (TsDataReader.Row kRow in DataReader)
		{
			NEWCOLOSSEUM_RANK_REWARD_DATA kData = new NEWCOLOSSEUM_RANK_REWARD_DATA();
			if(kData == null)
			{
				Debug.LogError("NrTableNewColosseumReward - ParseDataFromNDT() : NULL");
				return false;
			}
			kData.SetData(kRow);
			NrTSingleton<NewColosseumManager>.Instance.AddRewardData(ui8Index++, kData);
		}
		return true;
	}
}
