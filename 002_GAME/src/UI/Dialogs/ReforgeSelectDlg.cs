using UnityForms;

/// <summary>
/// The reforge item choice, with the close button that a failed reforge shows again.
/// </summary>
public class ReforgeSelectDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Reforge/DLG_ReforgeSelect", G_ID.REFORGESELECT_DLG, false);
	}
}
