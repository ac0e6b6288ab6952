/*
 * Loads myth evolution rows by hand: each row becomes a MYTH_EVOLUTION record that is registered
 * with two singletons.
 */
using UnityEngine;
using TsLibs;

//------------------------------------------
// class NrTableMythEvolution

public class NrTableMythEvolution: NrTableBase
{
	public NrTableMythEvolution() : base( CDefinePath.MYTH_EVOLUTION_URL )
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row dataRow in dr)
		{
			MYTH_EVOLUTION rec = new MYTH_EVOLUTION();
			rec.SetData( dataRow );

			// The same record object goes to both the evolution manager and the base table
			// manager.
			NrTSingleton<NrTableMyth_EvolutionManager>.Instance.AddMyth_Evolution( rec );
			NrTSingleton<NrBaseTableManager>.Instance.SetData( rec );
		}
		return true;
	}
};
