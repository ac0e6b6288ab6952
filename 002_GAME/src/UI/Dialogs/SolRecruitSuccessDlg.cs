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

	/// <summary>
	/// A soldier kind's name at a grade, with its legend mark (empty for a kind not in the table).
	/// </summary>
	public static string GetSolName(int charKind, int grade)
	{
		NrCharKindInfoManager kManager = NrTSingleton<NrCharKindInfoManager>.Instance;
		return kManager.GetLegendName(charKind, grade, kManager.GetName(charKind));
	}

	/// <summary>
	/// A recruited soldier's row of the recruit result windows: name, grade and level.
	/// </summary>
	public static NewListItem MakeSolRow(NewListBox list, GAME.SOLDIER_INFO solInfo)
	{
		NewListItem item = new NewListItem(list.ColumnNum, true);
		item.SetListItemData(0, SolRecruitSuccessDlg.GetSolName(solInfo.CharKind, solInfo.Grade));
		item.SetListItemData(1, solInfo.Grade.ToString());
		item.SetListItemData(2, solInfo.Level.ToString());
		return item;
	}

	private NewListItem MakeSolRow(GAME.SOLDIER_INFO solInfo, NkSoldierInfo solData)
	{
		NewListItem item = SolRecruitSuccessDlg.MakeSolRow(this.m_nlbSol, solInfo);
		item.SetListItemData(3, (solData == null) ? string.Empty : solData.GetFightPower().ToString());
		return item;
	}
}
