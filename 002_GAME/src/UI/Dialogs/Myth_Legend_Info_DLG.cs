using UnityForms;

/// <summary>
/// Legend info of a soldier kind: its name, how many soldiers of it the player owns, the knight
/// chosen to become legend and the soldier the last legend evolution made.
/// </summary>
public class Myth_Legend_Info_DLG : Form
{
	private Label m_lbCharName;

	private Label m_lbSolCount;

	private Label m_lbKnight;

	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_MythLegendInfo", G_ID.MYTH_LEGEND_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbCharName = (base.GetControl("LB_CharName") as Label);
		this.m_lbSolCount = (base.GetControl("LB_SolCount") as Label);
		this.m_lbKnight = (base.GetControl("LB_Knight") as Label);
		this.m_lbResult = (base.GetControl("LB_Result") as Label);
		base.SetScreenCenter();
	}

	public void InitSetCharKind(int i32CharKind)
	{
		this.m_lbCharName.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind);
		int nCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList().FindAll((NkSoldierInfo x) => x.GetCharKind() == i32CharKind).Count;
		this.m_lbSolCount.Text = nCount.ToString();
	}

	/// <summary>
	/// A legend soldier was made: it is shown and the kind's info read again.
	/// </summary>
	public void ElementSolSuccess(GAME.SOLDIER_INFO kSolInfo)
	{
		this.m_lbResult.Text = string.Format("{0} {1}", NrTSingleton<NrCharKindInfoManager>.Instance.GetName(kSolInfo.CharKind), kSolInfo.Grade + 1);
		this.InitSetCharKind(kSolInfo.CharKind);
	}

	public void Set_KnightsMythLegend(NkSoldierInfo kSolInfo)
	{
		this.m_lbKnight.Text = kSolInfo.GetName();
	}
}
