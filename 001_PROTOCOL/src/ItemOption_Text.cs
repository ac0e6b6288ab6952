/// <summary>
/// Holds one item option's display name, its value, and a main-option flag.
/// </summary>
public class ItemOption_Text
{
	public bool m_MainOption;

	public string m_OptionName = string.Empty;

	public string m_OptionValue = string.Empty;
}
