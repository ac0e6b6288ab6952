/*
 * Defines three reward tables, each bound to its own path constant: myth raid clear rewards, myth
 * raid rank rewards and demigod raid rank rewards. All three parse the same way, handing the
 * reader to the base class's generic helper, and differ only in the row type.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTableMythRaid_Clear_Reward

public class NrTableMythRaid_Clear_Reward : NrTableBase
{
	public NrTableMythRaid_Clear_Reward() : base( CDefinePath.MYTHRAID_CLEAR_REWARD )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHRAID_CLEAR_REWARD_INFO>( dr );
	}
};

public class NrTableMythRaid_Rank_Reward : NrTableBase
{
	public NrTableMythRaid_Rank_Reward() : base( CDefinePath.MYTHRAID_RANK_REWARD )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHRAID_RANK_REWARD_INFO>( dr );
	}
};

public class NrTableMythDemiGod_Raid_Rank_Reward : NrTableBase
{
    public NrTableMythDemiGod_Raid_Rank_Reward() : base(CDefinePath.MYTHDEMIGOD_RAID_RANK_REWARD)
    {
    }

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<MYTHDEMIGOD_RAID_RANK_REWARD_INFO>(dr);
    }
};
