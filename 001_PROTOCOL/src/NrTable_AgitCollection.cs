/*
 * Parses the agit collection table, turning each row into an AGITCOLLECTION_INFO handed to the
 * manager singleton for storage; parsing reports success even for an empty table.
 */
using UnityEngine;
using TsLibs;
using PROTOCOL;
using GAME;

public class NrTable_AgitCollection : NrTableBase
{
	public NrTable_AgitCollection() : base(CDefinePath.AGIT_COLLECTION_URL)
	{
	}
	
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach(TsDataReader.Row row in dr)
		{
			AGITCOLLECTION_INFO value = new AGITCOLLECTION_INFO();
			value.SetData(row);
			NrTSingleton<NrTable_AgitCollection_Manager>.Instance.Set_Value(value);
		}
		
		return true;
	}
};
