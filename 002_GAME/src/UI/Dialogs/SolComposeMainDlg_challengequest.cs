using UnityForms;

/// <summary>
/// The challenge quest hint that recommends composing soldiers; it goes once its challenge is done.
/// </summary>
public class SolComposeMainDlg_challengequest : Form
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Compose/DLG_SolComposeRecommend", G_ID.SOL_RECOMMEND_CHALLENGE_QUEST_DLG, false);
	}

	public void ClearRecommendChallenge()
	{
		this.Close();
	}
}
