using UnityForms;

/// <summary>
/// The ticket recruit window opened by a challenge quest, under its own window id.
/// </summary>
public class SolRecruitDlg_ChallengeQuest : SolRecruitDlg
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_SolRecruit", G_ID.SOLRECRUIT_DLG, true);
		base.SetScreenCenter();
	}
}
