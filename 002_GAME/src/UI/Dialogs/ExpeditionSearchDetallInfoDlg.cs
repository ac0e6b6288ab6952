using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// An expedition target found by a search (grade, mine, monster level, plunder) or the detail of one under way.
/// </summary>
public class ExpeditionSearchDetallInfoDlg : Form
{
	private Label m_lbMode;

	private Label m_lbGrade;

	private Label m_lbCreateDataID;

	private Label m_lbMineNum;

	private Label m_lbMonLevel;

	private Label m_lbPlunderItemNum;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Expedition/DLG_ExpeditionSearchDetallInfo", G_ID.EXPEDITION_SEARCH_DETALLINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMode = (base.GetControl("LB_Mode") as Label);
		this.m_lbGrade = (base.GetControl("LB_Grade") as Label);
		this.m_lbCreateDataID = (base.GetControl("LB_CreateDataID") as Label);
		this.m_lbMineNum = (base.GetControl("LB_MineNum") as Label);
		this.m_lbMonLevel = (base.GetControl("LB_MonLevel") as Label);
		this.m_lbPlunderItemNum = (base.GetControl("LB_PlunderItemNum") as Label);
		base.SetScreenCenter();
	}

	public void SetExpeditionSearchData(byte ui8ExpeditionGrade, short i16ExpeditionCreateDataID, int i32MineNum, short i16MonLevel, int i32MonPlunderItemNum)
	{
		this.m_lbGrade.Text = ui8ExpeditionGrade.ToString();
		this.m_lbCreateDataID.Text = i16ExpeditionCreateDataID.ToString();
		this.m_lbMineNum.Text = i32MineNum.ToString();
		this.m_lbMonLevel.Text = i16MonLevel.ToString();
		this.m_lbPlunderItemNum.Text = i32MonPlunderItemNum.ToString();
	}

	/// <summary>
	/// In SEARCH mode (no detail packet) the search data set before is shown; INFO mode hides it.
	/// </summary>
	public void SetExpeditionInfo(GS_EXPEDITION_DETAILINFO_ACK kDetailInfo, eExpeditionSearchDetailInfo_Mode eMode)
	{
		bool bSearch = eMode == eExpeditionSearchDetailInfo_Mode.SEARCH;
		this.m_lbMode.Text = eMode.ToString();
		this.m_lbGrade.Visible = bSearch;
		this.m_lbCreateDataID.Visible = bSearch;
		this.m_lbMineNum.Visible = bSearch;
		this.m_lbMonLevel.Visible = bSearch;
		this.m_lbPlunderItemNum.Visible = bSearch;
	}
}
