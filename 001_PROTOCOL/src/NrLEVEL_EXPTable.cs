/*
 * Loads the level experience table from a path the caller gives. It calls the level manager's Init
 * once, then adds each row to the manager in reader order.
 */
using UnityEngine;
using TsLibs;

public class NrLEVEL_EXPTable : NrTableBase
{

	public NrLEVEL_EXPTable(string strFilePath)
		: base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NkLevelManager levelInfo = NrTSingleton<NkLevelManager>.Instance;

		levelInfo.Init();

		foreach (TsDataReader.Row row in dr)
		{
			LEVEL_EXP rowData = new LEVEL_EXP();
			rowData.SetData(row);
			levelInfo.Add(rowData);
		}

		return true;
	}
}
