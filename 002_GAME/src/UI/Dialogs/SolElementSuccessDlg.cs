using UnityForms;

/// <summary>
/// The result of an element evolution: the soldier it made, with its name, grade and level.
/// </summary>
public class SolElementSuccessDlg : Form
{
	private Label m_lbName;

	private Label m_lbGrade;

	private Label m_lbLevel;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolElementSuccess", G_ID.SOLELEMENT_SUCCESS_DLG, false);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		this.m_lbName = base.GetControl("LB_Name") as Label;
		this.m_lbGrade = base.GetControl("LB_Grade") as Label;
		this.m_lbLevel = base.GetControl("LB_Level") as Label;
	}

	public void LoadSolCompleteElement(GAME.SOLDIER_INFO solInfo)
	{
		this.m_lbName.Text = SolRecruitSuccessDlg.GetSolName(solInfo.CharKind, solInfo.Grade);
		this.m_lbGrade.Text = solInfo.Grade.ToString();
		this.m_lbLevel.Text = solInfo.Level.ToString();
	}
}
