using UnityForms;

/// <summary>
/// The guild members' window: the agit part (level and enter button once the guild has an agit,
/// otherwise the create button), the guild boss notice mark, the way to the guild battles and, for
/// the master and sub-master, to the master's menu.
/// </summary>
public class NewGuildMemberDlg : Form
{
	private const int LAYER_AGIT = 1;

	private const int LAYER_NO_AGIT = 2;

	private Label m_lbAgitLevel;

	private Button m_btAgitEnter;

	private Label m_lbGuildBossNotice;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/DLG_NewGuild_Member", G_ID.NEWGUILD_MEMBER_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbAgitLevel = (base.GetControl("LB_AgitLevel") as Label);
		this.m_btAgitEnter = (base.GetControl("BT_AgitEnter") as Button);
		this.m_lbGuildBossNotice = (base.GetControl("LB_GuildBossNotice") as Label);
		this.m_btAgitEnter.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAgitEnter));
		(base.GetControl("BT_Battle") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickBattle));
		Button btAdmin = base.GetControl("BT_Admin") as Button;
		btAdmin.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAdmin));
		long i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		btAdmin.Visible = NrTSingleton<NewGuildManager>.Instance.IsMaster(i64PersonID) || NrTSingleton<NewGuildManager>.Instance.IsSubMaster(i64PersonID);
		this.SetLayerState();
		this.CheckAgitEnter();
		this.m_lbGuildBossNotice.Visible = false;
	}

	public void SetLayerState()
	{
		bool bExistAgit = NrTSingleton<NewGuildManager>.Instance.IsExistAgit();
		base.SetShowLayer(LAYER_AGIT, bExistAgit);
		base.SetShowLayer(LAYER_NO_AGIT, !bExistAgit);
		this.m_lbAgitLevel.Text = NrTSingleton<NewGuildManager>.Instance.GetAgitLevel().ToString();
	}

	/// <summary>
	/// The agit can be entered when the guild has one and the player is not in it already.
	/// </summary>
	public void CheckAgitEnter()
	{
		this.m_btAgitEnter.SetEnabled(NrTSingleton<NewGuildManager>.Instance.IsExistAgit() && !NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsGuildAgit());
	}

	private void OnClickAgitEnter(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.AGIT_MAIN_DLG);
	}

	/// <summary>
	/// The guild battles' window opens with the declare war list (GS_DECLAREWAR_LIST_ACK fills it).
	/// </summary>
	private void OnClickBattle(IUIObject obj)
	{
		NewGuildMainDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GUILD_BG_DLG) as NewGuildMainDlg;
		if (kDlg != null)
		{
			kDlg.Send_GS_DECLAREWAR_LIST_REQ();
		}
	}

	private void OnClickAdmin(IUIObject obj)
	{
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.NEWGUILD_ADMIN_MENU_DLG);
	}

	/// <summary>
	/// The guild boss has news (a reward or a fought floor): the mark shows while the content is open.
	/// </summary>
	public void GuildBossCheck()
	{
		this.m_lbGuildBossNotice.Visible = NrTSingleton<ContentsLimitManager>.Instance.IsGuildBoss();
	}
}
