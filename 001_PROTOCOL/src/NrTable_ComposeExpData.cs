/*
 * Loads the compose experience table from SOLCOMPOSEEXP_URL, turns each row into ComposeExpData
 * and passes it to ComposeExpManager.Set_Value; parsing always reports success.
 */
using UnityEngine;
using TsLibs;

public class NrTable_ComposeExpData : NrTableBase
{
	public NrTable_ComposeExpData() : base(CDefinePath.SOLCOMPOSEEXP_URL)
	{}

	public override bool		ParseDataFromNDT( TsDataReader dr )
	{
		foreach(TsDataReader.Row row in dr)
		{
			ComposeExpData data = new ComposeExpData();
			data.SetData(row);
			
			NrTSingleton<ComposeExpManager>.Instance.Set_Value(data);
		}
		return true;
	}
}
