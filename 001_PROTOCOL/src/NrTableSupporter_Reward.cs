/*
 * Loads the supporter reward table by handing its rows to the base helper as SUPPORTER_REWARD
 * entries.
 */
using TsLibs;

public class NrTableSupporter_Reward : NrTableBase
{
    public NrTableSupporter_Reward()
        : base(CDefinePath.SUPPORTER_REWARD_TABLE_PATH)
    {
    }

    public override bool ParseDataFromNDT(TsLibs.TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<SUPPORTER_REWARD>(dr);
    }
}
