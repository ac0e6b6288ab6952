using UnityForms;

/// <summary>
/// One own soldier's details: name, level, grade, fight power, worn costume and, for a knight,
/// its experience.
/// </summary>
public class SolDetailinfoDlg : Form
{
	private Label m_lbName;

	private Label m_lbLevel;

	private Label m_lbGrade;

	private Label m_lbFightPower;

	private Label m_lbCostume;

	private Label m_lbKnightExp;

	private NkSoldierInfo m_SolInfo;

	private int m_CostumeUnique;

	private bool m_bShowCostume;

	private bool m_bKnight;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolDetailinfo", G_ID.SOL_DETAIL_INFO_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbName = base.GetControl("LB_Name") as Label;
		this.m_lbLevel = base.GetControl("LB_Level") as Label;
		this.m_lbGrade = base.GetControl("LB_Grade") as Label;
		this.m_lbFightPower = base.GetControl("LB_FightPower") as Label;
		this.m_lbCostume = base.GetControl("LB_Costume") as Label;
		this.m_lbKnightExp = base.GetControl("LB_KnightExp") as Label;
		this.m_lbCostume.Visible = false;
		this.m_lbKnightExp.Visible = false;
	}

	public void SetData(ref NkSoldierInfo solInfo)
	{
		this.m_SolInfo = solInfo;
		this.SetSolder();
	}

	/// <summary>
	/// The shown soldier's data changed: redrawn when it is the same soldier.
	/// </summary>
	public void RefreshSolDetailData(NkSoldierInfo solInfo)
	{
		if (solInfo == null || this.m_SolInfo == null || solInfo.GetSolID() != this.m_SolInfo.GetSolID())
		{
			return;
		}
		this.m_SolInfo = solInfo;
		this.SetSolder();
	}

	/// <summary>
	/// The costume the soldier wears, shown when bShow is set.
	/// </summary>
	public void SetCostumeUnique(int costumeUnique, bool bShow)
	{
		this.m_CostumeUnique = costumeUnique;
		this.m_bShowCostume = bShow;
		this.SetSolder();
	}

	/// <summary>
	/// Shows the soldier as a knight: its experience towards the next level.
	/// </summary>
	public void Set_KnightComponent()
	{
		this.m_bKnight = true;
		this.SetSolder();
	}

	public void SetFocus()
	{
		this.Show();
	}

	/// <summary>
	/// Redraws the soldier from the own soldier data, which the server may have changed.
	/// </summary>
	public void SetSolder()
	{
		if (this.m_SolInfo == null)
		{
			return;
		}
		NkSoldierInfo current = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(this.m_SolInfo.GetSolID());
		if (current != null)
		{
			this.m_SolInfo = current;
		}
		this.m_lbName.Text = this.m_SolInfo.GetName();
		this.m_lbLevel.Text = this.m_SolInfo.GetLevel().ToString();
		this.m_lbGrade.Text = this.m_SolInfo.GetGrade().ToString();
		this.m_lbFightPower.Text = this.m_SolInfo.GetFightPower().ToString();
		this.m_lbCostume.Visible = this.m_bShowCostume && this.m_CostumeUnique > 0;
		this.m_lbCostume.Text = this.m_CostumeUnique.ToString();
		this.m_lbKnightExp.Visible = this.m_bKnight;
		this.m_lbKnightExp.Text = string.Format("{0:0.#}%", this.m_SolInfo.GetExpPercent() * 100f);
	}
}
