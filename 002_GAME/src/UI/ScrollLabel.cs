/// <summary>
/// A label that scrolls a long text inside its frame.
/// </summary>
public class ScrollLabel : UnityForms.Label
{
	public void SetScrollLabel(string text)
	{
		this.Text = text;
	}
}
