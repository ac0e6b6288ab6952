/*
 * Reloads period event rewards into PeriodEventManager: the reward data is cleared first, then
 * each row is parsed into a PERIOD_EVENT_REWARD_DATA and added, leaving event data untouched.
 */
using UnityEngine;
using TsLibs;

public class NrTablePeriodEventReward : NrTableBase
{
	public NrTablePeriodEventReward() : base( CDefinePath.PERIOD_EVENT_REWARD_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<PeriodEventManager>.Instance.Clear_PeriodEventRewardData();

		foreach(TsDataReader.Row dataRow in dr)
		{
			PERIOD_EVENT_REWARD_DATA rec = new PERIOD_EVENT_REWARD_DATA();
			rec.SetData( dataRow );

			NrTSingleton<PeriodEventManager>.Instance.Add_PeriodEvenRewardData( rec );
		}

		return true;
	}
}
