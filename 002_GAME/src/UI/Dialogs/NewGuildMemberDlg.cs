using UnityForms;

/// <summary>
/// The guild members' window: the agit part (level and enter button once the guild has an agit,
/// otherwise the create button) and the guild boss notice mark.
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
		this.SetLayerState();
		this.CheckAgitEnter();
		this.m_lbGuildBossNotice.Visible = false;
	}

	/// <summary>
	/// An agit exists once the guild has an agit level.
	/// </summary>
	public void SetLayerState()
	{
		short i16AgitLevel = NrTSingleton<NewGuildManager>.Instance.GetAgitLevel();
		base.SetShowLayer(LAYER_AGIT, i16AgitLevel > 0);
		base.SetShowLayer(LAYER_NO_AGIT, i16AgitLevel <= 0);
		this.m_lbAgitLevel.Text = i16AgitLevel.ToString();
	}

	/// <summary>
	/// The agit can be entered when the guild has one and the player is not in it already.
	/// </summary>
	public void CheckAgitEnter()
	{
		this.m_btAgitEnter.SetEnabled(NrTSingleton<NewGuildManager>.Instance.GetAgitLevel() > 0 && !NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsGuildAgit());
	}

	/// <summary>
	/// The guild boss has news (a reward or a fought floor): the mark shows while the content is open.
	/// </summary>
	public void GuildBossCheck()
	{
		this.m_lbGuildBossNotice.Visible = NrTSingleton<ContentsLimitManager>.Instance.IsGuildBoss();
	}
}
