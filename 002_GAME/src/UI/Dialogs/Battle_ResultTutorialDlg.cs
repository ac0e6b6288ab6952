using UnityForms;

/// <summary>
/// The tutorial battle's result: the win effect, shown once the result arrives; the lobby closes it.
/// </summary>
public class Battle_ResultTutorialDlg : Form
{
	private DrawTexture m_dtResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/RESULT/DLG_Battle_ResultTutorial", G_ID.BATTLE_RESULT_TUTORIAL_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_dtResult = base.GetControl("DT_Result") as DrawTexture;
		this.m_dtResult.Visible = false;
	}

	public void ShowResultFx()
	{
		this.m_dtResult.SetTexture("Bat_I_ResultWin");
		this.m_dtResult.Visible = true;
		NrSound.ImmedatePlay("UI_SFX", "BATTLE", "WIN", true);
	}
}
