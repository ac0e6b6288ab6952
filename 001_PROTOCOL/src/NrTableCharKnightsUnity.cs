/*
 * Loads the knights unity table after clearing the data manager's unity values, and adds each
 * parsed row once its main character code is resolved.
 */
using TsLibs;

public class NrTableCharKnightsUnity : NrTableBase
{
	public NrTableCharKnightsUnity() : base(CDefinePath.CHARKNIGHTS_UNITY_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTSingleton<NrTableCharKnightsDataManager>.Instance.Clear_KnightsUnityValue();
		foreach (TsDataReader.Row current in dr)
		{
			KNIGHT_UNITY_DATA knighsUnityData = new KNIGHT_UNITY_DATA();
			knighsUnityData.SetData(current);
			// A non-empty code is turned into a character kind through the char kind manager; with
			// an empty code, m_i32MainCharKind keeps whatever SetData gave it.
			if (knighsUnityData.TemStrMainCharCode != string.Empty)
			{
				knighsUnityData.m_i32MainCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(knighsUnityData.TemStrMainCharCode);
			}
			NrTSingleton<NrTableCharKnightsDataManager>.Instance.Add_KnightsUnityValue(knighsUnityData);
		}
		return true;
	}
}
