/*
 * Loads the map unit table by handing the reader to the base class's generic helper with MAP_UNIT
 * rows.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NkTableMapUnit

public class NkTableMapUnit: NrTableBase
{
	public NkTableMapUnit() : base( CDefinePath.MAP_UNIT_URL )
	{
	}

    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<MAP_UNIT>(dr);
    }
};
