/*
 * Rebuilds ExPlusEvolutionManager's evolution grade data the same way: clear first, then insert
 * every row with its grade lowered by one.
 */
using System;
using TsLibs;
using UnityEngine;

public class NrTable_ExPlusEvolutionGrade : NrTableBase
{
	public NrTable_ExPlusEvolutionGrade() : base(CDefinePath.EXPLUS_EVOLUTION_GRADE_URL) {}

	public override bool ParseDataFromNDT(TsDataReader _DataReader)
	{
		// 테이블 초기화
		NrTSingleton<ExPlusEvolutionManager>.Instance.Clear_ExPlusEvolutionGradeData();

		// 테이블 Data를 add
		foreach( TsDataReader.Row kRow in _DataReader )
		{
			NrTableData_ExPlusEvolutionGrade kData = new NrTableData_ExPlusEvolutionGrade();
			if( kData == null ) continue;

			kData.SetData(kRow);
			// For example, a table grade of 1 is stored as 0, and a grade of 0 also stays 0,
			// because the int result -1 is clamped before the byte cast.
			kData.ui8Grade = (byte)Math.Max( kData.ui8Grade - 1, 0 );

			NrTSingleton<ExPlusEvolutionManager>.Instance.Insert_ExPlusEvolutionGradeData( kData );
		}

		return true;
	}
}
