using UnityForms;

/// <summary>
/// The infinite battle menu: the own rank and the mark that last week's rank reward waits.
/// </summary>
public class PlunderMainDlg : Form
{
	private Label m_lbRank;

	private Label m_lbRewardMark;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderMain", G_ID.PLUNDER_MAIN, false);
	}

	public override void SetComponent()
	{
		this.m_lbRank = (base.GetControl("LB_Rank") as Label);
		this.m_lbRewardMark = (base.GetControl("LB_RewardMark") as Label);
		this.SetRewardMark();
		base.SetScreenCenter();
	}

	/// <summary>
	/// The mark shows while last week's rank has a reward not yet taken.
	/// </summary>
	public void SetRewardMark()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		this.m_lbRank.Text = kMyCharInfo.InfinityBattle_Rank.ToString();
		this.m_lbRewardMark.Visible = (kMyCharInfo.InfinityBattle_OldRank > 0 && kMyCharInfo.InfiBattleReward == 0);
	}
}
