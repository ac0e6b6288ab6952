using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Fills the parameters of the texts: a text holds "{name}" where ReplaceParam puts the value paired with
/// "name" (names match case-sensitively). Colours come from the font colour table as "[#RRGGBBAA]" markup.
/// </summary>
public partial class CTextParser : NrTSingleton<CTextParser>
{
	/// <summary>The font colour code of ordinary text.</summary>
	public const string BASE_COLOR_CODE = "1002";

	private Dictionary<string, string> m_kTextColor = new Dictionary<string, string>();

	private CTextParser()
	{
	}

	/// <summary>
	/// args[0] is the text; then come pairs of parameter name and value. The filled text goes to
	/// strOut; a name without a value after it is left alone.
	/// </summary>
	public void ReplaceParam(ref string strOut, params object[] args)
	{
		if (args == null || args.Length == 0)
		{
			strOut = string.Empty;
			return;
		}
		string strText = ToText(args[0]);
		for (int i = 1; i + 1 < args.Length; i += 2)
		{
			string strName = ToText(args[i]);
			if (strName.Length == 0)
			{
				continue;
			}
			strText = strText.Replace("{" + strName + "}", ToText(args[i + 1]));
		}
		strOut = strText;
	}

	/// <summary>Kept by NrFontColorTable: code to "RRGGBBAA".</summary>
	public void AddTextColor(string strCode, string strColor)
	{
		this.m_kTextColor[strCode] = "[#" + strColor + "]";
	}

	/// <summary>The colour markup of the code; an unknown code gives the base colour.</summary>
	public string GetTextColor(string strCode)
	{
		string strColor;
		if (strCode != null && this.m_kTextColor.TryGetValue(strCode, out strColor))
		{
			return strColor;
		}
		return this.GetBaseColor();
	}

	public string GetBaseColor()
	{
		string strColor;
		if (this.m_kTextColor.TryGetValue(BASE_COLOR_CODE, out strColor))
		{
			return strColor;
		}
		return "[#FFFFFFFF]";
	}

	private static string ToText(object value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
