using UnityForms;

/// <summary>
/// The player's current bounty hunt: its week title, episode, the NPC who gives it and whether it is cleared.
/// </summary>
public class BountyHuntingDlg : Form
{
	private Label m_lbTitle;

	private Label m_lbEpisode;

	private Label m_lbNPC;

	private CheckBox m_cbClear;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Bounty/DLG_BountyHunting", G_ID.BOUNTYHUNTING_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbEpisode = (base.GetControl("LB_Episode") as Label);
		this.m_lbNPC = (base.GetControl("LB_NPC") as Label);
		this.m_cbClear = (base.GetControl("CB_Clear") as CheckBox);
		this.m_cbClear.SetEnabled(false);
		base.SetScreenCenter();
	}

	/// <summary>
	/// Shows the bounty of the unique the character info holds; with none the fields are emptied.
	/// </summary>
	public void SetData()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		BountyInfoData kData = (kMyCharInfo == null) ? null : NrTSingleton<BountyHuntManager>.Instance.GetBountyInfoDataFromUnique((short)kMyCharInfo.BountyHuntUnique);
		if (kData == null)
		{
			this.m_lbTitle.Text = string.Empty;
			this.m_lbEpisode.Text = string.Empty;
			this.m_lbNPC.Text = string.Empty;
			this.m_cbClear.SetCheckState(0);
			return;
		}
		this.m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kData.i32WeekTitleKey.ToString());
		this.m_lbEpisode.Text = kData.i16Episode.ToString();
		this.m_lbNPC.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kData.i32NPCCharKind);
		this.m_cbClear.SetCheckState(NrTSingleton<BountyHuntManager>.Instance.IsClearBounty() ? 1 : 0);
	}
}
