/// <summary>
/// A soldier shown in the hero guide: its kind, grade, season and name.
/// </summary>
public class SolSlotData
{
	public int i32KindInfo;
	public byte bSolGrade;
	public int i32Season;
	public string strSolName = string.Empty;

	public static SolSlotData GetSolSlotData(int i32CharKind, byte bGrade)
	{
		NrCharKindInfo kInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
		if (kInfo == null)
			return null;
		SolSlotData kData = new SolSlotData();
		kData.i32KindInfo = i32CharKind;
		kData.bSolGrade = bGrade;
		kData.i32Season = kInfo.GetSeason(bGrade);
		kData.strSolName = NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(i32CharKind, bGrade, kInfo.GetName());
		return kData;
	}
}
