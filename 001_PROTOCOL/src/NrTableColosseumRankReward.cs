/*
 * Two table loaders each turn every row from a data reader into a rank-reward or grade-info record
 * and pass it to one shared manager singleton.
 */
using TsLibs;

public class NrTable_ColosseumRankReward : NrTableBase
{
	public NrTable_ColosseumRankReward()	: base(CDefinePath.s_strColosseumRankRewardURL) {;}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row drr in dr)
		{
			COLOSSEUM_RANK_REWARD agent = new COLOSSEUM_RANK_REWARD();
			// The record fills its own fields from the row before it is registered.
			agent.SetData(drr);

			NrTSingleton<NrTable_ColosseumRankReward_Manager>.Instance.AddRewardInfo(agent);
		}
		// Returns true even when the reader has no rows.
		return true;
	}
}

public class NrTable_ColosseumGradeInfo : NrTableBase
{
	public NrTable_ColosseumGradeInfo()	: base(CDefinePath.s_strColosseumGradeInfoURL) {;}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row drr in dr)
		{
			COLOSSEUM_GRADEINFO agent = new COLOSSEUM_GRADEINFO();
			agent.SetData(drr);

			// The same manager instance that receives the rank rewards.
			NrTSingleton<NrTable_ColosseumRankReward_Manager>.Instance.AddGradeInfo(agent);
		}
		return true;
	}
}
