/*
 * Loads the knights base table: it clears the data manager's base values, then builds and adds one
 * KNIGHT_BASE_DATA per row, so a reload replaces the values instead of appending.
 */
using TsLibs;

public class NrTableCharKnightsBase : NrTableBase
{
	public NrTableCharKnightsBase() : base(CDefinePath.CHARKNIGHTS_BASE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<NrTableCharKnightsDataManager>.Instance.Clear_KnightsBaseValue();
		foreach (TsDataReader.Row current in dr)
		{
			KNIGHT_BASE_DATA knighsBaseData = new KNIGHT_BASE_DATA();
			knighsBaseData.SetData(current);
			NrTSingleton<NrTableCharKnightsDataManager>.Instance.Add_KnightsBaseValue(knighsBaseData);
		}
		return true;
	}
}
