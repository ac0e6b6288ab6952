using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// The story board: a tab per story type (the tab's index is the type), the stories of the shown
/// tab, the new-story counts per tab, and the picked story's comment and like counts.
/// </summary>
public class StoryChatDlg : Form
{
	private const int TYPE_FRIEND = 0;

	private const int TYPE_GUILD = 1;

	private const int TYPE_REPLAY = 3;

	private const int PAGE_SIZE = 4;

	public int m_nCurrentPage = 1;

	public int m_nCurrentTabInex;

	private Toolbar m_tbTab;

	private NewListBox m_nlbStoryChat;

	private Label m_lbFriendNotice;

	private Label m_lbGuildNotice;

	private Label m_lbReplayNotice;

	private Label m_lbCommentNum;

	private Label m_lbLikeNum;

	private Dictionary<int, StoryChat_Info[]> m_StoryChatLists = new Dictionary<int, StoryChat_Info[]>();

	private int m_nCommentNum;

	private int m_nLikeNum;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_StoryChat", G_ID.STORYCHAT_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_tbTab = base.GetControl("TB_Tab") as Toolbar;
		for (int i = 0; i < this.m_tbTab.Count; i++)
		{
			this.m_tbTab.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		this.m_nlbStoryChat = base.GetControl("NLB_StoryChat") as NewListBox;
		this.m_lbFriendNotice = base.GetControl("LB_FriendNotice") as Label;
		this.m_lbGuildNotice = base.GetControl("LB_GuildNotice") as Label;
		this.m_lbReplayNotice = base.GetControl("LB_ReplayNotice") as Label;
		this.m_lbCommentNum = base.GetControl("LB_CommentNum") as Label;
		this.m_lbLikeNum = base.GetControl("LB_LikeNum") as Label;
		this.SetTabNoticeCount(0, 0, 0, 0, 0, 0);
		this.ShowCounts();
		this.RequestStoryChatList();
	}

	/// <summary>
	/// A type's reply had no stories: its list is emptied.
	/// </summary>
	public void InitStoryChatList(int type)
	{
		this.SetStoryChatList(type, new StoryChat_Info[0]);
	}

	public void SetStoryChatList(int type, StoryChat_Info[] storyChats)
	{
		this.m_StoryChatLists[type] = storyChats;
		if (type == this.m_nCurrentTabInex)
		{
			this.ShowStoryChatList();
		}
	}

	public void SetBattleStoryChatList(StoryChat_Info[] storyChats)
	{
		this.SetStoryChatList(TYPE_REPLAY, storyChats);
	}

	/// <summary>
	/// A tab's count shows while its newest story is newer than the one last seen.
	/// </summary>
	public void SetTabNoticeCount(int friendCount, int friendChatID, int guildCount, int guildChatID, int replayCount, int replayChatID)
	{
		NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		string charName = (personInfo == null) ? string.Empty : personInfo.GetCharName();
		this.ShowNotice(this.m_lbFriendNotice, friendCount, friendChatID, charName + "NewStoryChatID");
		this.ShowNotice(this.m_lbGuildNotice, guildCount, guildChatID, charName + NrTSingleton<NewGuildManager>.Instance.GetGuildName());
		this.ShowNotice(this.m_lbReplayNotice, replayCount, replayChatID, "ReplayStoryChatID");
	}

	/// <summary>
	/// A comment on the picked story was added (true) or deleted (false).
	/// </summary>
	public void UpdateCommentNumText(bool bAdded)
	{
		this.m_nCommentNum = bAdded ? (this.m_nCommentNum + 1) : Mathf.Max(0, this.m_nCommentNum - 1);
		this.ShowCounts();
	}

	public void UpdateLikeNumText()
	{
		this.m_nLikeNum++;
		this.ShowCounts();
	}

	private void ShowNotice(Label label, int count, int chatID, string seenKey)
	{
		bool bNew = count > 0 && (!PlayerPrefs.HasKey(seenKey) || chatID > long.Parse(PlayerPrefs.GetString(seenKey)));
		label.Visible = bNew;
		label.Text = count.ToString();
	}

	private void ShowCounts()
	{
		this.m_lbCommentNum.Text = this.m_nCommentNum.ToString();
		this.m_lbLikeNum.Text = this.m_nLikeNum.ToString();
	}

	private void ShowStoryChatList()
	{
		this.m_nlbStoryChat.Clear();
		StoryChat_Info[] storyChats;
		if (this.m_StoryChatLists.TryGetValue(this.m_nCurrentTabInex, out storyChats))
		{
			for (int i = 0; i < storyChats.Length; i++)
			{
				NewListItem item = new NewListItem(this.m_nlbStoryChat.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickStoryChat));
				item.SetListItemData(0, storyChats[i].nStoryChatID.ToString());
				this.m_nlbStoryChat.Add(item);
			}
		}
		this.m_nlbStoryChat.RepositionItems();
	}

	/// <summary>
	/// Asks for the first page of the shown tab's stories.
	/// </summary>
	private void RequestStoryChatList()
	{
		this.m_nCurrentPage = 1;
		GS_STORYCHAT_GET_REQ req = new GS_STORYCHAT_GET_REQ();
		req.nPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		req.nType = (byte)this.m_nCurrentTabInex;
		req.nPage = this.m_nCurrentPage;
		req.nPageSize = PAGE_SIZE;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_STORYCHAT_GET_REQ, req);
	}

	private void OnClickTab(IUIObject obj)
	{
		this.m_nCurrentTabInex = ((UIPanelTab)obj).index;
		this.m_tbTab.SetSelectTabIndex(this.m_nCurrentTabInex);
		this.ShowStoryChatList();
		this.RequestStoryChatList();
	}

	/// <summary>
	/// Picking a story starts its comment and like counts over.
	/// </summary>
	private void OnClickStoryChat(IUIObject obj)
	{
		this.m_nCommentNum = 0;
		this.m_nLikeNum = 0;
		this.ShowCounts();
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.STORYCHATDETAIL_DLG);
	}
}
