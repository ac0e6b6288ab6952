/// <summary>
/// Keeps which panel (tab) of a toolbar is current; also the depths the UI layers sit at.
/// </summary>
public class UIPanelManager
{
	public const float UI_DEPTH = 100f;

	public const float CHATWINDOW_UI_DEPTH = 80f;

	public const float DIRECT_UI_DEPTH = 60f;

	public const float EFFECT_UI_DEPTH = 40f;

	public const float NOTIFY_UI_DEPTH = 20f;

	public const float TOPMOST_UI_DEPTH = 10f;

	public UIPanelTab CurrentPanel;
}
