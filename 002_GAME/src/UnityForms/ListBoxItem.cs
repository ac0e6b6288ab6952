namespace UnityForms
{
	/// <summary>
	/// The row made for a ListItem; its Data is that ListItem (or the data added with the text).
	/// </summary>
	public class ListBoxItem : ControlBase
	{
	}
}
