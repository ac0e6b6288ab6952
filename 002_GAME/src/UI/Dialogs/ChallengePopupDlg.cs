using UnityForms;

/// <summary>
/// Pops up a challenge step that can now be rewarded: the challenge title, the step's condition and its reward.
/// </summary>
public class ChallengePopupDlg : Form
{
	private Label m_lbTitle;

	private Label m_lbCondition;

	private Label m_lbReward;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Challenge/DLG_ChallengePopup", G_ID.CHALLENGE_POPUP_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbCondition = (base.GetControl("LB_Condition") as Label);
		this.m_lbReward = (base.GetControl("LB_Reward") as Label);
		base.SetScreenCenter();
	}

	/// <summary>
	/// i16Index is the reward step of the challenge; an unknown challenge or step leaves the texts empty.
	/// </summary>
	public void SetPopupInfo(short i16Unique, short i16Index)
	{
		ChallengeTable kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(i16Unique);
		if (kTable == null || i16Index < 0 || i16Index >= kTable.m_kRewardInfo.Count)
		{
			return;
		}
		ChallengeTable.RewardInfo kReward = kTable.m_kRewardInfo[i16Index];
		this.m_lbTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(kTable.m_szTitleTextKey);
		string strCondition = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCondition, NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(kReward.m_szConditionTextKey), "count", kReward.m_nConditionCount);
		this.m_lbCondition.Text = strCondition;
		this.m_lbReward.Text = (kReward.m_nItemUnique > 0) ? string.Format("{0} {1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kReward.m_nItemUnique), kReward.m_nItemNum) : string.Empty;
	}
}
