using UnityForms;

/// <summary>
/// A hero's details from the guide: the kind's name, grade and season, and a tab with the own
/// element soldier that last evolved.
/// </summary>
public class SolDetail_Info_Dlg : Form
{
	public enum eSOLTOOLBAR
	{
		eSOLINFO,
		eEIEMENTSOL
	}

	private Toolbar m_tbTab;

	private Label m_lbName;

	private Label m_lbGrade;

	private Label m_lbSeason;

	private Label m_lbElementSol;

	private SolSlotData m_SolSlotData;

	private GAME.SOLDIER_INFO m_ElementSol;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "SolGuide/DLG_SolDetailInfo", G_ID.SOLDETAIL_INFO_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_tbTab = base.GetControl("TB_Tab") as Toolbar;
		for (int i = 0; i < this.m_tbTab.Count; i++)
		{
			this.m_tbTab.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		this.m_lbName = base.GetControl("LB_Name") as Label;
		this.m_lbGrade = base.GetControl("LB_Grade") as Label;
		this.m_lbSeason = base.GetControl("LB_Season") as Label;
		this.m_lbElementSol = base.GetControl("LB_ElementSol") as Label;
		this.ShowTab(eSOLTOOLBAR.eSOLINFO);
	}

	public void SetSolKind(SolSlotData solSlotData)
	{
		this.m_SolSlotData = solSlotData;
		this.m_lbName.Text = solSlotData.strSolName;
		this.m_lbGrade.Text = solSlotData.bSolGrade.ToString();
		this.m_lbSeason.Text = solSlotData.i32Season.ToString();
	}

	/// <summary>
	/// The kind picked from the guide, shown at its lowest grade.
	/// </summary>
	public void SetSelectSolKind(int charKind)
	{
		SolSlotData solSlotData = SolSlotData.GetSolSlotData(charKind, 0);
		if (solSlotData != null)
		{
			this.SetSolKind(solSlotData);
		}
	}

	public void SetTabButtonHide(eSOLTOOLBAR tab)
	{
		this.m_tbTab.Control_Tab[(int)tab].Visible = false;
		this.m_tbTab.RePositionOnly();
		if (this.m_tbTab.CurrentPanel == this.m_tbTab.Control_Tab[(int)tab])
		{
			this.ShowTab(eSOLTOOLBAR.eSOLINFO);
		}
	}

	/// <summary>
	/// An element soldier that evolved; bSelectTab also brings its tab forward.
	/// </summary>
	public void ElementSolSuccess(GAME.SOLDIER_INFO elementSol, bool bSelectTab)
	{
		this.m_ElementSol = elementSol;
		this.ShowElementSol();
		if (bSelectTab)
		{
			this.ShowTab(eSOLTOOLBAR.eEIEMENTSOL);
		}
	}

	/// <summary>
	/// A soldier's state changed elsewhere: the element tab is redrawn when it shows that soldier.
	/// </summary>
	public void GetSelectToolBarRefresh(long solID)
	{
		if (this.m_ElementSol == null || this.m_ElementSol.SolID != solID)
		{
			return;
		}
		NkSoldierInfo solInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(solID);
		if (solInfo != null)
		{
			this.m_ElementSol = solInfo.GetSoldierInfo();
		}
		this.ShowElementSol();
	}

	private void ShowElementSol()
	{
		if (this.m_ElementSol == null)
		{
			this.m_lbElementSol.Text = string.Empty;
			return;
		}
		this.m_lbElementSol.Text = string.Format("{0} Lv.{1}", SolRecruitSuccessDlg.GetSolName(this.m_ElementSol.CharKind, this.m_ElementSol.Grade), this.m_ElementSol.Level);
	}

	private void ShowTab(eSOLTOOLBAR tab)
	{
		this.m_tbTab.SetSelectTabIndex((int)tab);
		this.m_lbName.Visible = (tab == eSOLTOOLBAR.eSOLINFO);
		this.m_lbGrade.Visible = (tab == eSOLTOOLBAR.eSOLINFO);
		this.m_lbSeason.Visible = (tab == eSOLTOOLBAR.eSOLINFO);
		this.m_lbElementSol.Visible = (tab == eSOLTOOLBAR.eEIEMENTSOL);
	}

	private void OnClickTab(IUIObject obj)
	{
		this.ShowTab((eSOLTOOLBAR)((UIPanelTab)obj).index);
	}
}
