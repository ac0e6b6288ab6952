using UnityForms;

/// <summary>
/// The opponent of a battle: its leader's name and level, the money at stake, and for the infinite
/// battle its rank and win streak.
/// </summary>
public class PlunderTargetInfoDlg : Form
{
	private Label m_lbName;

	private Label m_lbLevel;

	private Label m_lbMoney;

	private Label m_lbRank;

	private Label m_lbStraightWin;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderTargetInfo", G_ID.PLUNDER_TARGETINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbName = (base.GetControl("LB_Name") as Label);
		this.m_lbLevel = (base.GetControl("LB_Level") as Label);
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		this.m_lbRank = (base.GetControl("LB_Rank") as Label);
		this.m_lbStraightWin = (base.GetControl("LB_StraightWin") as Label);
	}

	public void SetTargetInfo(string strName, int nLevel, long lMoney)
	{
		this.m_lbName.Text = strName;
		this.m_lbLevel.Text = nLevel.ToString();
		this.m_lbMoney.Text = lMoney.ToString();
		this.m_lbMoney.Visible = true;
		this.m_lbRank.Visible = false;
		this.m_lbStraightWin.Visible = false;
	}

	/// <summary>
	/// The infinite battle opponent; its rank and win streak show only when the target is shown.
	/// </summary>
	public void SetTargetInfoInfiBattle(bool bTargetShow, string strName, short i16Level, int i32Rank, int i32StraightWin)
	{
		this.m_lbName.Text = strName;
		this.m_lbLevel.Text = i16Level.ToString();
		this.m_lbMoney.Visible = false;
		this.m_lbRank.Text = i32Rank.ToString();
		this.m_lbRank.Visible = bTargetShow;
		this.m_lbStraightWin.Text = i32StraightWin.ToString();
		this.m_lbStraightWin.Visible = bTargetShow;
	}
}
