using UnityForms;

/// <summary>
/// The raid on a mine's transport; the mine status list closes and loads it again so it is built
/// from the new status.
/// </summary>
public class MineGuildPushConfirmDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineGuildPushConfirm", G_ID.MINE_REFRESH_CONFIRM_DLG, false);
	}

	public override void SetComponent()
	{
		base.SetScreenCenter();
	}
}
