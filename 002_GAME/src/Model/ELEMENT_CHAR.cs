/// <summary>
/// One material soldier of an alchemy recipe: its char code and the grade (rank) it must have.
/// </summary>
public class ELEMENT_CHAR
{
	public string CharCode = string.Empty;
	public int Element_Rank;

	public int GetCharCharKind()
	{
		if (string.IsNullOrEmpty(CharCode))
			return 0;
		return NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(CharCode);
	}

	public int GetCharCharRank()
	{
		return Element_Rank;
	}
}
