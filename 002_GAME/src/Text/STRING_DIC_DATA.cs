/// <summary>One text of the dictionary: its key and text.</summary>
public class STRING_DIC_DATA
{
	public string LTEXT;

	public STRING_DIC_DATA(string strKey, string strText)
	{
		this.LTEXT = strText;
	}
}
