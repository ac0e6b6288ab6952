using UnityForms;

/// <summary>
/// The compose result: the soldier with its grade and level before and now, the experience gained,
/// the evolution experience, and the ex-plus evolution grade before and now; OK closes it.
/// </summary>
public class SolComposeSuccessDlg : Form
{
	private Label m_lbSolName;

	private Label m_lbGrade;

	private Label m_lbLevel;

	private Label m_lbAddExp;

	private Label m_lbEvolutionExp;

	private Label m_lbExPlusEvolution;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Compose/DLG_SolComposeSuccess", G_ID.SOL_COMPOSE_SUCCESS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbSolName = (base.GetControl("LB_SolName") as Label);
		this.m_lbGrade = (base.GetControl("LB_Grade") as Label);
		this.m_lbLevel = (base.GetControl("LB_Level") as Label);
		this.m_lbAddExp = (base.GetControl("LB_AddExp") as Label);
		this.m_lbEvolutionExp = (base.GetControl("LB_EvolutionExp") as Label);
		this.m_lbExPlusEvolution = (base.GetControl("LB_ExPlusEvolution") as Label);
		Button button = base.GetControl("BT_OK") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The grade and level the soldier had before; the soldier holds the new ones.
	/// </summary>
	public void SetData(byte i8OldGrade, short i16OldLevel, long i64AddExp, NkSoldierInfo kSolInfo)
	{
		this.m_lbSolName.Text = kSolInfo.GetName();
		this.m_lbGrade.Text = string.Format("{0} -> {1}", i8OldGrade + 1, kSolInfo.GetGrade() + 1);
		this.m_lbLevel.Text = string.Format("{0} -> {1}", i16OldLevel, kSolInfo.GetLevel());
		this.m_lbAddExp.Text = i64AddExp.ToString();
		this.m_lbEvolutionExp.Text = string.Empty;
	}

	/// <summary>
	/// Also the evolution experience gained, and whether the max level grew by evolution.
	/// </summary>
	public void SetData(byte i8OldGrade, short i16OldLevel, long i64AddExp, NkSoldierInfo kSolInfo, int nAddEvolutionExp, byte nMaxLevelEvolution)
	{
		this.SetData(i8OldGrade, i16OldLevel, i64AddExp, kSolInfo);
		this.m_lbEvolutionExp.Text = string.Format("{0} {1}", nAddEvolutionExp, nMaxLevelEvolution);
	}

	/// <summary>
	/// The ex-plus evolution grade and experience before; the soldier gives the present ones.
	/// </summary>
	public void InitExPlusEvolution(NkSoldierInfo kSolInfo, byte ui8OldGrade, uint ui32OldExperience)
	{
		ExPlusEvolutionManager kManager = NrTSingleton<ExPlusEvolutionManager>.Instance;
		this.m_lbExPlusEvolution.Text = string.Format("{0} -> {1} ({2} -> {3})", ui8OldGrade, kManager.Get_ExPlusEvolutionGrade(kSolInfo), ui32OldExperience, kManager.Get_ExPlusEvolutionExperience(kSolInfo));
	}
}
