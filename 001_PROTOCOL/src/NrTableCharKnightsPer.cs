/*
 * Rebuilds the knights per values in the data manager: it clears them first, then adds one
 * KNIGHT_PER_DATA parsed from each row, and always returns true.
 */
using TsLibs;

public class NrTableCharKnightsPer : NrTableBase
{
	public NrTableCharKnightsPer() : base(CDefinePath.CHARKNIGHTS_PER_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<NrTableCharKnightsDataManager>.Instance.Clear_KnightsPerValue();
		foreach (TsDataReader.Row current in dr)
		{
			KNIGHT_PER_DATA knighsPerData = new KNIGHT_PER_DATA();
			knighsPerData.SetData(current);
			NrTSingleton<NrTableCharKnightsDataManager>.Instance.Add_KnightsPerValue(knighsPerData);
		}
		return true;
	}
}
