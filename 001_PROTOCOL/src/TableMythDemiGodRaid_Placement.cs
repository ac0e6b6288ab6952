/*
 * Loads demigod raid placement rows through the base helper typed to
 * MYTHDEMIGOD_RAID_PLACEMENT_DATA.
 */
using UnityEngine;
using TsLibs;


public class TableMythDemiGodRaid_Placement : NrTableBase
{
	public TableMythDemiGodRaid_Placement() : base( CDefinePath.MYTH_DEMIGOD_RAID_PLACEMENT_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		return ParseDataFromNDT_ForHelper<MYTHDEMIGOD_RAID_PLACEMENT_DATA>( _DataReader );
	}
};
