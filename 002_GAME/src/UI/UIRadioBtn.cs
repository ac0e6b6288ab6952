/// <summary>
/// A button of a group of which one is chosen (the tabs of a toolbar).
/// </summary>
public class UIRadioBtn : UIButton
{
}
