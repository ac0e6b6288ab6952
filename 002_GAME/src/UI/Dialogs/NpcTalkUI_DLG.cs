using UnityForms;

/// <summary>
/// Talk with an NPC: its name, line and menu entries (choosing one opens what the NPC's menu
/// object opens). After a quest was completed, Next offers the NPC's next waiting quest; otherwise
/// Next ends the talk.
/// </summary>
public class NpcTalkUI_DLG : Form
{
	public int NPCCharUnique;

	private Label m_lbNpcName;

	private Label m_lbTalkText;

	private ListBox m_lbMenu;

	private int m_nCharKind;

	private bool m_bQuestComplete;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NpcTalk/DLG_NpcTalk", G_ID.NPC_TALK_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbNpcName = (base.GetControl("LB_NpcName") as Label);
		this.m_lbTalkText = (base.GetControl("LB_TalkText") as Label);
		this.m_lbMenu = (base.GetControl("LB_Menu") as ListBox);
		this.m_lbMenu.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickMenu));
		Button button = base.GetControl("BT_Next") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.BtnClickNext));
	}

	public void Clear()
	{
		this.m_nCharKind = 0;
		this.NPCCharUnique = 0;
		this.m_bQuestComplete = false;
		this.m_lbNpcName.Text = string.Empty;
		this.m_lbTalkText.Text = string.Empty;
		this.m_lbMenu.Clear();
	}

	public void SetTalkText(string strText)
	{
		this.m_lbTalkText.Text = strText;
	}

	/// <summary>
	/// The NPC talked to: its kind and, for an NPC standing on the map, its character unique. Its
	/// menu entries are listed (icon, text).
	/// </summary>
	public void SetNpcID(int i32CharKind, int i32CharUnique)
	{
		this.m_nCharKind = i32CharKind;
		this.NPCCharUnique = i32CharUnique;
		this.m_lbNpcName.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind);
		this.m_lbMenu.Clear();
		CNpcUI kNpcUI = NrTSingleton<CNpcUIManager>.Instance.GetNpcUI(i32CharKind);
		if (kNpcUI == null)
		{
			return;
		}
		for (int i = 0; i < CNpcUI.MAX_MENU; i++)
		{
			NPC_UI kMenu = kNpcUI.m_kMenu[i];
			if (kMenu == null || kMenu.byMenuType == NPC_UI.E_NPC_UI_TYPE.E_NPC_UI_TYPE_NONE)
			{
				continue;
			}
			NPC_TALK_QUEST_STATE kState = new NPC_TALK_QUEST_STATE();
			kState.eNpcUIType = kMenu.byMenuType;
			kState.strTitle = kMenu.strMenu;
			kState.strIconPath = kMenu.strIconPath;
			kState.bMenuNum = i;
			ListItem kItem = new ListItem();
			kItem.Key = kState;
			kItem.SetColumnGUIContent(0, string.Empty, kState.strIconPath);
			kItem.SetColumnStr(1, kState.strTitle);
			this.m_lbMenu.Add(kItem);
		}
	}

	/// <summary>
	/// A menu entry was chosen: the NPC's menu object opens its screen.
	/// </summary>
	private void ClickMenu(IUIObject obj)
	{
		ListItem kItem = (this.m_lbMenu.SelectedItem == null) ? null : (this.m_lbMenu.SelectedItem.Data as ListItem);
		NPC_TALK_QUEST_STATE kState = (kItem == null) ? null : (kItem.Key as NPC_TALK_QUEST_STATE);
		CNpcUI kNpcUI = NrTSingleton<CNpcUIManager>.Instance.GetNpcUI(this.m_nCharKind);
		if (kState != null && kNpcUI != null)
		{
			kNpcUI.OpenUI(kState.bMenuNum);
		}
	}

	public void SetStep(E_NPC_TALK_STEP eStep)
	{
		this.m_bQuestComplete = (eStep == E_NPC_TALK_STEP.E_NPC_TALK_STEP_COMPETE);
	}

	public void BtnClickNext(IUIObject obj)
	{
		CQuest kQuest = (!this.m_bQuestComplete) ? null : this.GetPendingQuest();
		this.m_bQuestComplete = false;
		if (kQuest == null)
		{
			this.Close();
			return;
		}
		this.SetTalkText(NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(kQuest.GetQuestCommon().strTextKey));
	}

	/// <summary>
	/// A quest this NPC gives that waits to be taken, or null.
	/// </summary>
	private CQuest GetPendingQuest()
	{
		NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
		foreach (CQuestGroup kGroup in kQuestManager.GetHashQuestGroup().Values)
		{
			foreach (CQuest kQuest in kGroup.m_kQuestList)
			{
				if (kQuest.GetQuestCommon().i32QuestCharKind == this.m_nCharKind && kQuestManager.GetQuestState(kQuest.GetQuestUnique()) == QUEST_CONST.eQUESTSTATE.Pending)
				{
					return kQuest;
				}
			}
		}
		return null;
	}
}
