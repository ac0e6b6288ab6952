using UnityForms;

/// <summary>
/// The mine search: its buttons (the guild war's first) are on only while their content is open,
/// e.g. the guild war during war time.
/// </summary>
public class MineSearchDlg : Form
{
	private Button[] m_btButton = new Button[1];

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineSearch", G_ID.MINE_SEARCH_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_btButton[(int)eBUTTON.eBUTTON_GUILDWAR] = base.GetControl("BT_GuildWar") as Button;
		base.SetScreenCenter();
	}

	/// <summary>
	/// nButton is an eBUTTON index.
	/// </summary>
	public void SetGrade(int nButton, bool bEnable)
	{
		this.m_btButton[nButton].controlIsEnabled = bEnable;
	}
}
