/*
 * Parses every item skill reinforce row into an ITEMSKILLREINFORCE record and hands it to
 * ITEMSKILLREINFORCE_Manager; nothing is cleared beforehand, and parsing always reports success.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTable_ITEMSKILLREINFORCE

public class NrTable_ITEMSKILLREINFORCE: NrTableBase
{
	public NrTable_ITEMSKILLREINFORCE() : base( CDefinePath.s_strItemSkillReinforceURL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			ITEMSKILLREINFORCE rec = new ITEMSKILLREINFORCE();
			rec.SetData(dataRow);

			NrTSingleton<ITEMSKILLREINFORCE_Manager>.Instance.SetItemSkillReinforceData(rec);
		}
		return true;
	}
};
