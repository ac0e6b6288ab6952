/*
 * Loads the new colosseum soldier limit table into NewColosseumManager, clearing its limit data
 * first and then adding each row under a running index that starts at 0.
 */
using TsLibs;
using UnityEngine;

public class NrTableNewColosseumLimitSoldier : NrTableBase
{
	public NrTableNewColosseumLimitSoldier() : base(CDefinePath.NEWCOLOSSEUM_LIMIT_SOLDIER_URL) {}

	public override bool ParseDataFromNDT(TsDataReader DataReader)
	{
		NrTSingleton<NewColosseumManager>.Instance.ClearToLimitSoldier();

		byte ui8Index = 0;

		foreach(TsDataReader.Row kRow in DataReader)
		{
			NEWCOLOSSEUM_LIMIT_SOLDIER_DATA	kData	= new NEWCOLOSSEUM_LIMIT_SOLDIER_DATA();
			if(kData == null)
				continue;

			kData.SetData(kRow);

			// The index is a byte, so in the default unchecked context it wraps back to 0 after
			// row 255.
			NrTSingleton<NewColosseumManager>.Instance.AddLimitSoldierData(ui8Index++, kData);
		}

		return true;
	}
}
