using UnityForms;

/// <summary>
/// The mine system's main window: its mine button asks for the guild's mine status, and the
/// window closes when that list arrives.
/// </summary>
public class MineMainSelectDlg : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineMainSelect", G_ID.GUILD_MINE_SELECT_DLG, false);
	}

	public override void SetComponent()
	{
		(base.GetControl("BT_Mine") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickMine));
		base.SetScreenCenter();
	}

	/// <summary>
	/// The own guild's mines, first page, as the challenge's mine button asks.
	/// </summary>
	private void OnClickMine(IUIObject obj)
	{
		NrTSingleton<MineManager>.Instance.Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, 1, 0L);
	}
}
