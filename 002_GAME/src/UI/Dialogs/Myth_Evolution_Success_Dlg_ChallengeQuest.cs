using UnityForms;

/// <summary>
/// The myth evolution result of the challenge quest guide (the same window under the guide's id).
/// </summary>
public class Myth_Evolution_Success_Dlg_ChallengeQuest : Myth_Evolution_Success_DLG
{
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_MythEvolutionSuccess", G_ID.DLG_MYTH_EVOLVE_SUCCESS, false);
	}
}
