using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The turn order (initiative) of the soldiers placed in the line-up: a row per soldier with its
/// name, level and initiative value.
/// </summary>
public class InitiativeSetDlg : Form
{
	private NewListBox m_nlbSolList;

	private List<NkSoldierInfo> m_kBatchSolList = new List<NkSoldierInfo>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_InitiativeSet", G_ID.INITIATIVESET_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbSolList = base.GetControl("NLB_SolList") as NewListBox;
		base.SetScreenCenter();
	}

	public void SetBatchSolList(List<NkSoldierInfo> kSolList)
	{
		this.m_kBatchSolList = new List<NkSoldierInfo>(kSolList);
		this.Refresh();
	}

	/// <summary>
	/// Shows the soldiers' values again, as the server changed them.
	/// </summary>
	public void Refresh()
	{
		this.m_nlbSolList.Clear();
		for (int i = 0; i < this.m_kBatchSolList.Count; i++)
		{
			NkSoldierInfo kSol = this.m_kBatchSolList[i];
			NewListItem item = new NewListItem(this.m_nlbSolList.ColumnNum, true, string.Empty);
			item.SetListItemData(0, kSol.GetName());
			item.SetListItemData(1, kSol.GetLevel().ToString());
			item.SetListItemData(2, kSol.GetInitiativeValue().ToString());
			item.Data = kSol;
			this.m_nlbSolList.Add(item);
		}
		this.m_nlbSolList.RepositionItems();
	}
}
