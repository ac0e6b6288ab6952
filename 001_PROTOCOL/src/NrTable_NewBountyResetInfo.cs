/*
 * Reloads bounty reset info: NewBountyManager's reset info is cleared first, then every row
 * becomes a TABLE_NEWBOUNTY_RESET_INFO_DATA inserted into the manager, leaving the plain info data
 * alone.
 */
using UnityEngine;
using TsLibs;

public class NrTable_NewBountyResetInfo : NrTableBase
{
	public NrTable_NewBountyResetInfo() : base( CDefinePath.NEWBOUNTYRESET_INFO_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		NrTSingleton<NewBountyManager>.Instance.ClearNewBountyReSetInfoData();

		foreach (TsDataReader.Row dataRow in _DataReader)
		{
			TABLE_NEWBOUNTY_RESET_INFO_DATA rec = new TABLE_NEWBOUNTY_RESET_INFO_DATA();

			rec.SetData( dataRow );

			NrTSingleton<NewBountyManager>.Instance.InsertNewBountyResetInfoData( rec );
		}
		return true;
	}

};
