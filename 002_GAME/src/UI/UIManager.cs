/// <summary>
/// Keyboard input state of the UI: the caret of the focused text field and whether a link is typed.
/// </summary>
public class UIManager
{
	public int insert;

	public int areaInsert;

	public bool bLinkText;

	private UIManager()
	{
	}

	public void CloseKeyboard()
	{
		this.insert = 0;
		this.areaInsert = 0;
	}
}
