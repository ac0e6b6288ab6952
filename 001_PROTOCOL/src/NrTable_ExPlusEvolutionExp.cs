/*
 * Rebuilds ExPlusEvolutionManager's evolution exp data: the data is cleared, then each row is
 * inserted with its grade shifted down by one.
 */
using System;
using TsLibs;
using UnityEngine;

public class NrTable_ExPlusEvolutionExp : NrTableBase
{
	public NrTable_ExPlusEvolutionExp() : base(CDefinePath.EXPLUS_EVOLUTION_EXP_URL) {}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		// 테이블 초기화
		NrTSingleton<ExPlusEvolutionManager>.Instance.Clear_ExPlusEvolutionExpData();

		// 테이블 Data를 add
		foreach( TsDataReader.Row kRow in _DataReader )
		{
			NrTableData_ExPlusEvolutionExp kData = new NrTableData_ExPlusEvolutionExp();
			if( kData == null ) continue;

			kData.SetData(kRow);
			// Grade 3 becomes 2; grade 0 gives -1, which Math.Max raises to 0 before the byte
			// cast, so the result cannot wrap around.
			kData.ui8Grade = (byte)Math.Max( kData.ui8Grade - 1, 0 );
			
			NrTSingleton<ExPlusEvolutionManager>.Instance.Insert_ExPlusEvolutionExpData( kData );
		}

		return true;
	}
}
