using UnityForms;

/// <summary>
/// The item mall opened by a challenge quest: the mall in the mode the quest asks for, with the
/// quest's title.
/// </summary>
public class ItemMallDlg_ChallengeQuest : ItemMallDlg
{
	public short _ChallengeQuestUnique;

	private Label m_lbTitle;

	private Label m_lbMode;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Shop/DLG_ItemMall_ChallengeQuest", G_ID.ITEMMALL_CHALLENGEQUEST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_lbMode = base.GetControl("LB_Mode") as Label;
		base.SetScreenCenter();
	}

	/// <summary>
	/// Fills the view for the quest set in _ChallengeQuestUnique and the mode set by SetShowMode.
	/// </summary>
	public void InitDummyUI()
	{
		ChallengeTable kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(this._ChallengeQuestUnique);
		this.m_lbTitle.SetText((kTable == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(kTable.m_szTitleTextKey));
		this.m_lbMode.SetText(base.ShowMode.ToString());
	}
}
