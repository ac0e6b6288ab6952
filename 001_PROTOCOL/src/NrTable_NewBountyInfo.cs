/*
 * Reloads bounty info: NewBountyManager's info data is cleared, then each row is parsed into
 * TABLE_NEWBOUNTY_INFO_DATA and inserted, so a reload starts from cleared data.
 */
using UnityEngine;
using TsLibs;

public class NrTable_NewBountyInfo : NrTableBase
{
	public NrTable_NewBountyInfo() : base( CDefinePath.NEWBOUNTY_INFO_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		NrTSingleton<NewBountyManager>.Instance.ClearNewBountyInfoData();

		foreach (TsDataReader.Row dataRow in _DataReader)
		{
			TABLE_NEWBOUNTY_INFO_DATA rec = new TABLE_NEWBOUNTY_INFO_DATA();
			rec.SetData( dataRow );

			NrTSingleton<NewBountyManager>.Instance.InsertNewBountyInfoData( rec );

		}
		return true;
	}

};
