/*
 * Loads the myth raid guardian angel table, parsing all rows through the base helper as
 * MYTHRAID_GUARDIANANGEL_INFO records.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTableMythRaid_GuardianAngel

public class NrTableMythRaid_GuardianAngel: NrTableBase
{
	public NrTableMythRaid_GuardianAngel() : base( CDefinePath.MYTHRAID_GuardianAngel )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHRAID_GUARDIANANGEL_INFO>( dr );
	}
};
