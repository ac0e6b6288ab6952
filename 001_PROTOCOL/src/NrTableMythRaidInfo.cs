/*
 * Loads myth raid info by passing the reader to the base helper typed to MYTHRAIDINFO_DATA.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTableMythRaidInfo

public class NrTableMythRaidInfo: NrTableBase
{
	public NrTableMythRaidInfo() : base( CDefinePath.MYTHRAID_INFO )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHRAIDINFO_DATA>( dr );
	}
};
