/*
 * Loads an exploration table from a path given by the caller, builds an ExplorationTable for each
 * row and adds it to ExplorationManager; ParseDataFromNDT always returns true.
 */
using UnityEngine;
using TsLibs;

public class NrTable_ExplorationTable : NrTableBase
{
	public NrTable_ExplorationTable(string strFilePath) : base(strFilePath)
	{}

	public override bool		ParseDataFromNDT( TsDataReader dr )
	{
		foreach(TsDataReader.Row row in dr)
		{
            ExplorationTable data = new ExplorationTable();
			data.SetData(row);
			
			NrTSingleton<ExplorationManager>.Instance.AddExplorationTable(data);
		}
		return true;
	}
}
