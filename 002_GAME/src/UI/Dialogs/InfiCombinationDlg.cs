using UnityForms;

/// <summary>
/// The infinity battle's soldier combination window; a failed battle start closes it.
/// </summary>
public class InfiCombinationDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "InfiBattle/DLG_InfiCombination", G_ID.INFI_COMBINATION_DLG, false);
	}

	public override void SetComponent()
	{
		base.SetScreenCenter();
	}
}
