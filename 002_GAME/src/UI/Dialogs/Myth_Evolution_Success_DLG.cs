using UnityForms;

/// <summary>
/// Shows a soldier that went through myth evolution with its grade before and after; OK closes it.
/// </summary>
public class Myth_Evolution_Success_DLG : Form
{
	protected Label m_lbSolName;

	protected Label m_lbGrade;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Evolution/DLG_MythEvolutionSuccess", G_ID.MYTH_EVOLUTION_SUCCESS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbSolName = (base.GetControl("LB_SolName") as Label);
		this.m_lbGrade = (base.GetControl("LB_Grade") as Label);
		Button button = base.GetControl("BT_OK") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The grades come counted from 1 (the stored grade + 1).
	/// </summary>
	public void LoadMyth_Evolurion(NkSoldierInfo kSolInfo, byte i8PrevGrade, byte i8Grade)
	{
		this.m_lbSolName.Text = ((kSolInfo == null) ? string.Empty : kSolInfo.GetName());
		this.m_lbGrade.Text = string.Format("{0} -> {1}", i8PrevGrade, i8Grade);
	}
}
