/*
 * Loads the demigod raid ban list by passing the reader to the base helper as
 * MYTHDEMIGOD_RAID_BANLIST_DATA rows.
 */
using UnityEngine;
using TsLibs;


public class NrTableMythDemiGodRaid_Banlist : NrTableBase
{
	public NrTableMythDemiGodRaid_Banlist() : base( CDefinePath.MYTH_DEMIGOD_RAID_BANLIST )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHDEMIGOD_RAID_BANLIST_DATA>( dr );
	}
};
