/// <summary>
/// A button that stands in one of two states (checked or not).
/// </summary>
public class UIStateToggleBtn : UIButton
{
	public enum eBtnState
	{
		FALSE,
		TRUE
	}
}
