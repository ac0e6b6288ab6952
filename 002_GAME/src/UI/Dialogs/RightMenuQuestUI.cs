using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The quest bar at the right edge: the quests on the go; touching one walks to its NPC (one touch
/// until the quest state changes).
/// </summary>
public class RightMenuQuestUI : Form
{
	private NewListBox m_nlbQuest;

	private bool m_bClickTouch;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "QuestList/DLG_RightMenuQuest", G_ID.RIGHTMENU_QUEST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbQuest = (base.GetControl("NLB_Quest") as NewListBox);
		this.RePosition();
	}

	/// <summary>
	/// One row per current quest: the quest of each group that is running now.
	/// </summary>
	public void QuestUpdate()
	{
		NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
		this.m_nlbQuest.Clear();
		List<int> kGroups = kQuestManager.GetCurrentQuestGroups();
		foreach (int nGroupUnique in kGroups)
		{
			CQuestGroup kGroup = kQuestManager.GetQuestGroupByGroupUnique(nGroupUnique);
			if (kGroup == null)
			{
				continue;
			}
			CQuest kQuest = kGroup.m_kQuestList.Find((CQuest x) => kQuestManager.GetQuestState(x.GetQuestUnique()) == QUEST_CONST.eQUESTSTATE.Excute);
			if (kQuest == null)
			{
				continue;
			}
			NewListItem item = new NewListItem(1, true, string.Empty, new EZValueChangedDelegate(this.OnClickQuest));
			item.Data = kQuest;
			item.SetListItemData(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(kQuest.GetQuestCommon().strTextKey));
			this.m_nlbQuest.Add(item);
		}
		this.m_nlbQuest.RepositionItems();
	}

	public void InitClickTouch()
	{
		this.m_bClickTouch = false;
	}

	public void RePosition()
	{
		base.SetLocation(GUICamera.width - base.GetSizeX(), base.GetLocationY());
	}

	private void OnClickQuest(IUIObject obj)
	{
		CQuest kQuest = obj.Data as CQuest;
		if (this.m_bClickTouch || kQuest == null)
		{
			return;
		}
		this.m_bClickTouch = true;
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(kQuest.GetQuestCommon().i32QuestCharKind);
	}
}
