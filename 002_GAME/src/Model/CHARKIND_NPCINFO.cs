using TsLibs;

/// <summary>
/// An NPC kind's extra row (table CHARKIND_NPCINFO): CHARCODE, NPCTYPE, TALKTEXTKEY.
/// </summary>
public class CHARKIND_NPCINFO : CHARKIND_PART
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
	}
}
