/*
 * Reads the adventure hard-reset table into the adventure manager, one record per row, and always
 * reports success.
 */
using UnityEngine;
using TsLibs;

public class NrTable_Adventure_Hard_Reset : NrTableBase
{
	public NrTable_Adventure_Hard_Reset()
        : base(CDefinePath.s_strADVENTURE_HARD_RESET_INFO_URL)
	{
	}

    public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
        // Clearing first makes a reload replace the earlier records instead of adding duplicates.
        NrTSingleton<AdventureManager>.Instance.ClearAdventureHardResetInfo();
        foreach (TsDataReader.Row row in _DataReader)
		{
			ADVENTURE_HARD_RESET_INFO pkReward = new ADVENTURE_HARD_RESET_INFO();
			pkReward.SetData( row );
            NrTSingleton<AdventureManager>.Instance.InsertAdventureHardResetInfo( pkReward );
		}

		return true;
	}
}
