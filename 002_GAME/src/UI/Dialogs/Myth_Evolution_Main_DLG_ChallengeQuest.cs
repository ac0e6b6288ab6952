using UnityForms;

/// <summary>
/// The myth evolution window of the challenge quest guide: the leader stands in as the base soldier
/// and the evolve button opens the guide's check window for it.
/// </summary>
public class Myth_Evolution_Main_DLG_ChallengeQuest : Myth_Evolution_Main_DLG
{
	public short ChallengeQuestUnique;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_MythEvolutionMain", G_ID.MYTH_EVOLUTION_MAIN_CHALLENGEQUEST_DLG, false);
	}

	public void InitDummyUI()
	{
		NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		base.SetBaseSol((kPersonInfo == null) ? null : kPersonInfo.GetLeaderSoldierInfo());
		this.m_btEvolution.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClickEvolution));
	}

	private void OnClickEvolution(IUIObject obj)
	{
		Myth_Evolution_Check_DLG_ChallengeQuest dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_MYTH_EVOLVE_CHECK) as Myth_Evolution_Check_DLG_ChallengeQuest;
		if (dlg != null)
		{
			dlg.SetMythEvolutionCheck(this.m_BaseSol);
		}
	}
}
