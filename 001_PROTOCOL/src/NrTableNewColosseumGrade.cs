/*
 * Clears NewColosseumManager's rank data, then adds each grade row under the grade value that the
 * row's own data reports through GetGrade, not under its position.
 */
using TsLibs;
using UnityEngine;

public class NrTableNewColosseumGrade : NrTableBase
{
	public NrTableNewColosseumGrade() : base(CDefinePath.NEWCOLOSSEUM_GRADE_URL) {}

	public override bool ParseDataFromNDT(TsDataReader DataReader)
	{
		NrTSingleton<NewColosseumManager>.Instance.ClearToRankData();
		foreach (TsDataReader.Row kRow in DataReader)
		{
			NEWCOLOSSEUM_GRADE_DATA kData = new NEWCOLOSSEUM_GRADE_DATA();
			kData.SetData(kRow);

			byte ui8Grade = kData.GetGrade();

			NrTSingleton<NewColosseumManager>.Instance.AddRankData(ui8Grade, kData);
		}
		return true;
	}
}
