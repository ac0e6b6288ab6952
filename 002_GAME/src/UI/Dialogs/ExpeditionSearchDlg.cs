using UnityForms;

/// <summary>
/// The expedition search window, opened when no expedition is under way.
/// </summary>
public class ExpeditionSearchDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Expedition/DLG_ExpeditionSearch", G_ID.EXPEDITION_SEARCH_DLG, false);
	}

	public override void SetComponent()
	{
		base.SetScreenCenter();
	}
}
