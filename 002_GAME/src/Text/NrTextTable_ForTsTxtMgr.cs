using TsLibs;

/// <summary>
/// One text table: rows of key and text. "\n" in a text stands for a line break.
/// </summary>
public class NrTextTable_ForTsTxtMgr : NrTableBase
{
	private NrTextMgr.eTEXTMGR m_eTextType;

	public NrTextTable_ForTsTxtMgr(NrTextMgr.eTEXTMGR eTextType, string strFilePath) : base(strFilePath)
	{
		this.m_eTextType = eTextType;
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		NrTextMgr kTextMgr = NrTSingleton<NrTextMgr>.Instance;
		kTextMgr.ClearText(this.m_eTextType);
		foreach (TsDataReader.Row row in dr)
		{
			string strKey;
			string strText;
			row.GetColumn(0, out strKey);
			row.GetColumn(1, out strText);
			if (strKey.Length == 0)
			{
				continue;
			}
			kTextMgr.AddText(this.m_eTextType, strKey, strText.Replace("\\n", "\n"));
		}
		return true;
	}
}
