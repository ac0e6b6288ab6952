using UnityForms;

/// <summary>
/// The own soldiers to pick for composing, each with its lock mark.
/// </summary>
public class SolComposeListDlg : Form
{
	private NewListBox m_nlbSolList;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/Compose/DLG_SolComposeList", G_ID.SOL_COMPOSE_LIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbSolList = (base.GetControl("NLB_SolList") as NewListBox);
		foreach (NkSoldierInfo kSolInfo in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetAllSolList())
		{
			this.m_nlbSolList.Add(SolComposeListDlg.MakeSolItem(kSolInfo, kSolInfo.IsAtbCommonFlag(1L)));
		}
		this.m_nlbSolList.RepositionItems();
		base.SetScreenCenter();
	}

	/// <summary>
	/// Redraws the soldier's row with its lock state (a soldier not listed yet is added).
	/// </summary>
	public void RefreshSoldierInfo(NkSoldierInfo kSolInfo, bool bLock)
	{
		int nIndex = this.m_nlbSolList.Count;
		for (int i = 0; i < this.m_nlbSolList.Count; i++)
		{
			NkSoldierInfo kListSol = this.m_nlbSolList.GetItem(i).Data as NkSoldierInfo;
			if (kListSol != null && kListSol.GetSolID() == kSolInfo.GetSolID())
			{
				nIndex = i;
				break;
			}
		}
		this.m_nlbSolList.UpdateContents(nIndex, SolComposeListDlg.MakeSolItem(kSolInfo, bLock));
	}

	private static NewListItem MakeSolItem(NkSoldierInfo kSolInfo, bool bLock)
	{
		NewListItem item = new NewListItem(3, true, string.Empty);
		item.Data = kSolInfo;
		item.SetListItemData(0, kSolInfo.GetName());
		item.SetListItemData(1, kSolInfo.GetLevel().ToString());
		item.SetListItemData(2, bLock ? "L" : string.Empty);
		return item;
	}
}
