using UnityForms;

/// <summary>
/// The soldiers to place for a battle: the own soldiers with a mark on those placed, and how many
/// are placed.
/// </summary>
public class PlunderSolListDlg : Form
{
	/// <summary>
	/// Set by the party battles (babel tower, myth raid), where each player places only their own soldiers.
	/// </summary>
	public bool m_bMyBatchMode;

	private Label m_lbSolNum;

	private NewListBox m_nlbSolList;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderSolList", G_ID.PLUNDERSOLLIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbSolNum = (base.GetControl("LB_SolNum") as Label);
		this.m_nlbSolList = (base.GetControl("NLB_SolList") as NewListBox);
	}

	/// <summary>
	/// The count of placed soldiers; unless told otherwise the list is read again too.
	/// </summary>
	public void SetSolNum(int nSolNum, bool bUpdateList = true)
	{
		this.m_lbSolNum.Text = nSolNum.ToString();
		if (bUpdateList)
		{
			this.UpdateMilitaryList();
		}
	}

	public void UpdateMilitaryList()
	{
		this.m_nlbSolList.Clear();
		foreach (NkSoldierInfo kSolInfo in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolList())
		{
			this.m_nlbSolList.Add(this.MakeSolItem(kSolInfo));
		}
		this.m_nlbSolList.RepositionItems();
	}

	/// <summary>
	/// Redraws the soldier's row (its placed mark).
	/// </summary>
	public void UpdateSolList(long i64SolID)
	{
		for (int i = 0; i < this.m_nlbSolList.Count; i++)
		{
			NkSoldierInfo kSolInfo = this.m_nlbSolList.GetItem(i).Data as NkSoldierInfo;
			if (kSolInfo != null && kSolInfo.GetSolID() == i64SolID)
			{
				this.m_nlbSolList.UpdateContents(i, this.MakeSolItem(kSolInfo));
				return;
			}
		}
	}

	private NewListItem MakeSolItem(NkSoldierInfo kSolInfo)
	{
		NewListItem item = new NewListItem(3, true, string.Empty);
		item.Data = kSolInfo;
		item.SetListItemData(0, kSolInfo.GetName());
		item.SetListItemData(1, kSolInfo.GetLevel().ToString());
		item.SetListItemData(2, PlunderSolListDlg.IsBatched(kSolInfo.GetSolID()) ? "*" : string.Empty);
		return item;
	}

	private static bool IsBatched(long i64SolID)
	{
		if (SoldierBatch.SOLDIERBATCH == null)
		{
			return false;
		}
		foreach (clTempBattlePos kPos in SoldierBatch.SOLDIERBATCH.GetTempBattlePosInfo())
		{
			if (kPos.m_nSolID == i64SolID)
			{
				return true;
			}
		}
		return false;
	}
}
