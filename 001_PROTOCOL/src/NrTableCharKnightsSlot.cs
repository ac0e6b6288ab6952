/*
 * Reloads the knights slot table. It clears the data manager's slot values, then adds one
 * KNIGHT_SLOT_DATA built from each row, so the values are replaced rather than accumulated.
 */
using TsLibs;

public class NrTableCharKnightsSlot : NrTableBase
{
	public NrTableCharKnightsSlot() : base(CDefinePath.CHARKNIGHTS_SLOT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<NrTableCharKnightsDataManager>.Instance.Clear_KnightsSlotValue();
		foreach (TsDataReader.Row current in dr)
		{
			KNIGHT_SLOT_DATA knighsSlotData = new KNIGHT_SLOT_DATA();
			knighsSlotData.SetData(current);
			NrTSingleton<NrTableCharKnightsDataManager>.Instance.Add_KnightsSlotValue(knighsSlotData);
		}
		return true;
	}
}
