using UnityForms;

/// <summary>
/// One tab of a toolbar. A tab stands for the panel it brings in, so panel.index is the tab's index.
/// </summary>
public class UIPanelTab : UIRadioBtn
{
	public int index;

	public UIPanelManager panelManager;

	/// <summary>
	/// Whether this tab is the current one.
	/// </summary>
	public bool Value
	{
		get
		{
			return this.panelManager != null && this.panelManager.CurrentPanel == this;
		}
	}

	public UIPanelTab panel
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// The tab's click delegate under the name tabs use for it.
	/// </summary>
	public EZValueChangedDelegate ButtonClick
	{
		get
		{
			return this.changeDelegate;
		}
		set
		{
			this.changeDelegate = value;
		}
	}

	/// <summary>
	/// The handler runs while the old panel is still current (handlers compare the two), then the
	/// clicked tab's panel becomes current.
	/// </summary>
	public override bool OnClick()
	{
		if (!base.OnClick())
		{
			return false;
		}
		if (this.panelManager != null)
		{
			this.panelManager.CurrentPanel = this;
		}
		return true;
	}
}
