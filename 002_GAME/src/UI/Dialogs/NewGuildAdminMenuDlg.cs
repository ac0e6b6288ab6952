using UnityForms;

/// <summary>
/// The guild master's menu: the guild's mark, its message and its notice, and the ways to the
/// recruit settings and the invite list.
/// </summary>
public class NewGuildAdminMenuDlg : Form
{
	private DrawTexture m_dtGuildMark;

	private Label m_lbGuildMessage;

	private Label m_lbGuildNotice;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/DLG_NewGuild_AdminMenu", G_ID.NEWGUILD_ADMIN_MENU_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_dtGuildMark = (base.GetControl("DT_GuildMark") as DrawTexture);
		this.m_lbGuildMessage = (base.GetControl("LB_GuildMessage") as Label);
		this.m_lbGuildNotice = (base.GetControl("LB_GuildNotice") as Label);
		(base.GetControl("BT_Recruit") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRecruit));
		(base.GetControl("BT_Invite") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickInvite));
		this.RefreshGuildMessage(NrTSingleton<NewGuildManager>.Instance.GetGuildMessage());
		this.RefreshGuildNotice(NrTSingleton<NewGuildManager>.Instance.GetGuildNotice());
		this.SetLoadGuildMark();
		base.SetScreenCenter();
	}

	public void RefreshGuildMessage(string strGuildMessage)
	{
		this.m_lbGuildMessage.Text = strGuildMessage;
	}

	public void RefreshGuildNotice(string strGuildNotice)
	{
		this.m_lbGuildNotice.Text = strGuildNotice;
	}

	/// <summary>
	/// Loads the own guild's mark (the default mark while no image is set).
	/// </summary>
	public void SetLoadGuildMark()
	{
		NrTSingleton<NewGuildManager>.Instance.GetGuildNameInfo().m_info.SetGuildMark(this.m_dtGuildMark);
	}

	private void OnClickRecruit(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_RECRUITMANAGE_DLG);
	}

	private void OnClickInvite(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.GUILD_INVITE_DLG);
	}
}
