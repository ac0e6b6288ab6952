using UnityForms;

/// <summary>
/// The recruited soldiers of one recruit: a row each with name, grade and level, the count, and
/// a notice when the rest went to the post box.
/// </summary>
public class SolRecruitSuccessDlg : Form
{
	/// <summary>
	/// The reveal used: the normal one for every recruit type, the demigod one for alchemy.
	/// </summary>
	public enum eBundleIndexType
	{
		BI_NORMAL,
		BI_DEMIGOD,
		MAX_BI
	}

	/// <summary>
	/// Set by the card-open window just before it closes this one.
	/// </summary>
	public bool bCloseCardOpenDlg;

	private NewListBox m_nlbSol;

	private Label m_lbCount;

	private Label m_lbMyth;

	private Label m_lbRemainSolPost;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolRecruitResult", G_ID.SOLRECRUIT_SUCCESS_DLG, false);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		this.m_nlbSol = base.GetControl("NLB_Sol") as NewListBox;
		this.m_lbCount = base.GetControl("LB_Count") as Label;
		this.m_lbMyth = base.GetControl("LB_Myth") as Label;
		this.m_lbRemainSolPost = base.GetControl("LB_RemainSolPost") as Label;
		this.m_lbMyth.Visible = false;
		this.m_lbRemainSolPost.Visible = false;
	}

	/// <summary>
	/// Recruit types of the recruit table use the normal reveal; others have none.
	/// </summary>
	public eBundleIndexType CheckBundleIndex(int recruitType)
	{
		return (recruitType >= 0 && recruitType < (int)GAME.eSolRecruitType.SRT_MAX) ? eBundleIndexType.BI_NORMAL : eBundleIndexType.MAX_BI;
	}

	/// <summary>
	/// Starts the reveal of a recruit: how many soldiers it brought; a myth recruit is marked.
	/// </summary>
	public void StartSoldierGetBundle(int recruitType, int solCount)
	{
		this.m_lbMyth.Visible = (recruitType == (int)GAME.eSolRecruitType.SRT_MYTH_RECRUIT_ELEVEN);
		this.m_lbCount.Text = solCount.ToString();
	}

	/// <summary>
	/// The myth reveal of a single soldier.
	/// </summary>
	public void StartSoldierGetBundle_Myth(int recruitType)
	{
		this.StartSoldierGetBundle(recruitType, 1);
		this.m_lbMyth.Visible = true;
	}

	public void SetImage(GAME.SOLDIER_INFO[] solInfos)
	{
		this.m_nlbSol.Clear();
		for (int i = 0; i < solInfos.Length; i++)
		{
			if (solInfos[i] != null)
			{
				this.m_nlbSol.Add(this.MakeSolRow(solInfos[i], null));
			}
		}
		this.m_nlbSol.RepositionItems();
	}

	/// <summary>
	/// One soldier; the full soldier data, when given, adds its fight power.
	/// </summary>
	public void SetImage(GAME.SOLDIER_INFO solInfo, NkSoldierInfo solData = null)
	{
		this.m_nlbSol.Clear();
		this.m_nlbSol.Add(this.MakeSolRow(solInfo, solData));
		this.m_nlbSol.RepositionItems();
	}

	/// <summary>
	/// Shows that the soldiers beyond the free slots were sent to the post box.
	/// </summary>
	public void SetNotifyByRemainSolPost(bool bRemainSolPost)
	{
		this.m_lbRemainSolPost.Visible = bRemainSolPost;
		this.m_lbRemainSolPost.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("685");
	}

	private NewListItem MakeSolRow(GAME.SOLDIER_INFO solInfo, NkSoldierInfo solData)
	{
		NewListItem item = new NewListItem(this.m_nlbSol.ColumnNum, true);
		NrCharKindInfo kindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(solInfo.CharKind);
		item.SetListItemData(0, (kindInfo == null) ? string.Empty : NrTSingleton<NrCharKindInfoManager>.Instance.GetLegendName(solInfo.CharKind, solInfo.Grade, kindInfo.GetName()));
		item.SetListItemData(1, solInfo.Grade.ToString());
		item.SetListItemData(2, solInfo.Level.ToString());
		item.SetListItemData(3, (solData == null) ? string.Empty : solData.GetFightPower().ToString());
		return item;
	}
}
