using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The soldiers a group recruit (a ticket bundle) brought, under the ticket's name; soldiers
/// used up as compose material leave the list.
/// </summary>
public class SolRecruitSuccessGroupDlg : Form
{
	private Label m_lbTitle;

	private NewListBox m_nlbSol;

	private List<GAME.SOLDIER_INFO> m_SolList = new List<GAME.SOLDIER_INFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Soldier/DLG_SolRecruitSuccessGroup", G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG, false);
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_nlbSol = base.GetControl("NLB_Sol") as NewListBox;
	}

	public void SetList(GAME.SOLDIER_INFO[] solInfos, string itemName)
	{
		this.m_lbTitle.Text = itemName;
		this.m_SolList.Clear();
		for (int i = 0; i < solInfos.Length; i++)
		{
			if (solInfos[i] != null)
			{
				this.m_SolList.Add(solInfos[i]);
			}
		}
		this.ShowList();
	}

	/// <summary>
	/// A listed soldier changed: bRemoved drops it (used up), otherwise it is read again.
	/// </summary>
	public void UpdateData(long solID, bool bRemoved)
	{
		int index = this.m_SolList.FindIndex((GAME.SOLDIER_INFO s) => s.SolID == solID);
		if (index < 0)
		{
			return;
		}
		NkSoldierInfo solInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(solID);
		if (bRemoved || solInfo == null)
		{
			this.m_SolList.RemoveAt(index);
		}
		else
		{
			this.m_SolList[index] = solInfo.GetSoldierInfo();
		}
		this.ShowList();
	}

	/// <summary>
	/// A compose of the listed soldiers landed: the window goes once none is left.
	/// </summary>
	public void SendAutoSolCompose()
	{
		if (this.m_SolList.Count == 0)
		{
			this.Close();
			return;
		}
		this.ShowList();
	}

	private void ShowList()
	{
		this.m_nlbSol.Clear();
		for (int i = 0; i < this.m_SolList.Count; i++)
		{
			this.m_nlbSol.Add(SolRecruitSuccessDlg.MakeSolRow(this.m_nlbSol, this.m_SolList[i]));
		}
		this.m_nlbSol.RepositionItems();
	}
}
