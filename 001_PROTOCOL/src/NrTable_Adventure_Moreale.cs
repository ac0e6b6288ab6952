/*
 * Reads the adventure morale table into the adventure manager, one record per row, after clearing
 * earlier morale data so a reload replaces it.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Adventure_Moreale : NrTableBase
{
	public NrTable_Adventure_Moreale()
        : base(CDefinePath.s_strADVENTURE_MOREALE_URL)
	{

	}

    public override bool ParseDataFromNDT(TsDataReader DataReader)
    {
		NrTSingleton<AdventureManager>.Instance.ClearAdventureMorale();
		foreach(TsDataReader.Row row in DataReader)
		{
			ADVENTURE_MORALE kMorale = new ADVENTURE_MORALE ();
			kMorale.SetData( row );
            NrTSingleton<AdventureManager>.Instance.InsertAdventureMorale( kMorale );
		}

		return true;


	}
}
