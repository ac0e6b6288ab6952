using TsLibs;

/// <summary>Font colours: code and colour as RRGGBBAA, kept by CTextParser.</summary>
public class NrFontColorTable : NrTableBase
{
	public NrFontColorTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			string strCode;
			string strColor;
			row.GetColumn(0, out strCode);
			row.GetColumn(1, out strColor);
			NrTSingleton<CTextParser>.Instance.AddTextColor(strCode, strColor.Trim());
		}
		return true;
	}
}
