/// <summary>Interface texts with one parameter filled in.</summary>
public static class StringMgr
{
	/// <summary>
	/// Looks up the interface text and replaces "{strParam}" in it with strValue; a missing key
	/// yields an empty string.
	/// </summary>
	public static string GetTextWithReplace(string strKey, string strParam, string strValue)
	{
		string strResult = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strKey), strParam, strValue);
		return strResult;
	}
}
