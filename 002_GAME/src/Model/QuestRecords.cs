/// <summary>
/// A quest the client runs by itself (table row): its unique, the level from which it runs and the NPC kind it starts at.
/// </summary>
public class CAutoQuest
{
	public string strQuestUnique = string.Empty;
	public string strCharCode = string.Empty;

	public void SetData(TsLibs.TsDataReader.Row row)
	{
		row.GetColumn(0, out strQuestUnique);
		row.GetColumn(2, out strCharCode);
	}
}
