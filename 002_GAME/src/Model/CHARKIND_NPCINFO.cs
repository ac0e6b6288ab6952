using TsLibs;

/// <summary>
/// An NPC kind's extra row (table CHARKIND_NPCINFO): CHARCODE, NPCTYPE, TALKTEXTKEY.
/// </summary>
public class CHARKIND_NPCINFO : CHARKIND_PART
{
	public int NPCTYPE;
	public string TALKTEXTKEY = string.Empty;


	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
		row.GetColumn(1, out this.NPCTYPE);
		row.GetColumn(2, out this.TALKTEXTKEY);
	}
}
