/*
 * InitSet empties the labels and the stored day. CheckDailyEventDay stores a day and redraws it,
 * and SetitemToolTip fills the reward text through the item box group lookup in
 * Normal_Attend_Dlg.GetRewardText.
 */
using UnityForms;

/// <summary>
/// The event attendance window: the event day reached and that day's reward.
/// </summary>
public class New_Attend_Dlg : Form
{
	private Label m_lbEventDay;

	private Label m_lbReward;

	private int m_nDailyEventDay;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_New_Attend", G_ID.NEW_ATTEND_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbEventDay = (base.GetControl("LB_EventDay") as Label);
		this.m_lbReward = (base.GetControl("LB_Reward") as Label);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void InitSet()
	{
		this.m_nDailyEventDay = 0;
		this.m_lbEventDay.Text = string.Empty;
		this.m_lbReward.Text = string.Empty;
	}

	public void CheckDailyEventDay(int nDay)
	{
		this.m_nDailyEventDay = nDay;
		this.DailyEventDay_View();
	}

	public void DailyEventDay_View()
	{
		this.m_lbEventDay.Text = this.m_nDailyEventDay.ToString();
	}

	public void SetitemToolTip(int nGroup, short sIndex)
	{
		// If no matching row is found, the reward label becomes empty.
		this.m_lbReward.Text = Normal_Attend_Dlg.GetRewardText(nGroup, sIndex);
	}
}
