using UnityForms;

/// <summary>
/// The GM command window; its check box turns on drawing the characters' navigation paths.
/// </summary>
public class GMCommand_Dlg : Form
{
	public static bool m_bShowNavPath;

	private CheckBox m_cbShowNavPath;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_GMCommand");
	}

	public override void SetComponent()
	{
		this.m_cbShowNavPath = (base.GetControl("CB_ShowNavPath") as CheckBox);
		this.m_cbShowNavPath.SetCheckState(GMCommand_Dlg.m_bShowNavPath ? 1 : 0);
		this.m_cbShowNavPath.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickShowNavPath));
	}

	private void OnClickShowNavPath(IUIObject obj)
	{
		GMCommand_Dlg.m_bShowNavPath = this.m_cbShowNavPath.IsChecked();
	}
}
