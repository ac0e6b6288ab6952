/// <summary>
/// A list row that a drop-down or list box makes for the entries added to it.
/// </summary>
public class ControlBase : UIListItemContainer
{
}
