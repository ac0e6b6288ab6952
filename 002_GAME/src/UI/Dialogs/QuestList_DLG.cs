using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The quest list: the groups with a quest on the go, each opened up to its quests and their state.
/// </summary>
public class QuestList_DLG : Form
{
	private NewListBox m_nlbQuest;

	private List<CQuestGroup> m_OnGoing = new List<CQuestGroup>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_QuestList", G_ID.QUESTLIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbQuest = (base.GetControl("NLB_Quest") as NewListBox);
		this.SetOnGoing();
		this.ShowOnGoing();
		base.SetScreenCenter();
	}

	/// <summary>
	/// Reads which quest groups have a current quest.
	/// </summary>
	public void SetOnGoing()
	{
		this.m_OnGoing.Clear();
		NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
		foreach (int nGroupUnique in kQuestManager.GetCurrentQuestGroups())
		{
			CQuestGroup kGroup = kQuestManager.GetQuestGroupByGroupUnique(nGroupUnique);
			if (kGroup != null && !this.m_OnGoing.Contains(kGroup))
			{
				this.m_OnGoing.Add(kGroup);
			}
		}
	}

	/// <summary>
	/// One row per group on the go.
	/// </summary>
	public void ShowOnGoing()
	{
		this.m_nlbQuest.Clear();
		foreach (CQuestGroup kGroup in this.m_OnGoing)
		{
			this.AddRow(kGroup.GetGroupTitle(), string.Empty);
		}
		this.m_nlbQuest.RepositionItems();
	}

	/// <summary>
	/// Opens every group on the go: its quests follow it with their state.
	/// </summary>
	public void ExpandTree()
	{
		NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
		this.m_nlbQuest.Clear();
		foreach (CQuestGroup kGroup in this.m_OnGoing)
		{
			this.AddRow(kGroup.GetGroupTitle(), string.Empty);
			foreach (CQuest kQuest in kGroup.m_kQuestList)
			{
				this.AddRow("  " + NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(kQuest.GetQuestCommon().strTextKey), kQuestManager.GetQuestState(kQuest.GetQuestUnique()).ToString());
			}
		}
		this.m_nlbQuest.RepositionItems();
	}

	private void AddRow(string strTitle, string strState)
	{
		NewListItem item = new NewListItem(2, true, string.Empty);
		item.SetListItemData(0, strTitle);
		item.SetListItemData(1, strState);
		this.m_nlbQuest.Add(item);
	}
}
