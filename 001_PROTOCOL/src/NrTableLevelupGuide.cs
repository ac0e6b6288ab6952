/*
 * Loads the level-up guide table, parsing every row through the base class's generic helper as
 * LEVELUPGUIDE_INFO.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTableLevelupGuide

public class NrTableLevelupGuide: NrTableBase
{
	public NrTableLevelupGuide() : base( CDefinePath.LEVELUP_GUIDE_URL )
	{
	}
    public override bool ParseDataFromNDT(TsDataReader dr)
    {
        return ParseDataFromNDT_ForHelper<LEVELUPGUIDE_INFO>(dr);
    }
};
