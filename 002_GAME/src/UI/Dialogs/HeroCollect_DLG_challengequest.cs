using UnityForms;

/// <summary>
/// The hero collection opened by a challenge quest (premium ticket, transcendence) to show the
/// player where to go; it shows the quest's title.
/// </summary>
public class HeroCollect_DLG_challengequest : Form
{
	public short _ChallengeQuestUnique;

	private Label m_lbTitle;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolGuide/DLG_HeroCollect_ChallengeQuest", G_ID.HEROCOLLECT_CHALLENGEQUEST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		base.SetScreenCenter();
	}

	/// <summary>
	/// Fills the view for the quest set in _ChallengeQuestUnique.
	/// </summary>
	public void InitDummyUI()
	{
		ChallengeTable kTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(this._ChallengeQuestUnique);
		this.m_lbTitle.SetText((kTable == null) ? string.Empty : NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(kTable.m_szTitleTextKey));
	}
}
