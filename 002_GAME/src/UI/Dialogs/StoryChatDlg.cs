using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class StoryChatDlg : Form
{
	private bool m_CommentNumText;

	private int m_StoryChatList;

	private StoryChat_Info[] m_BattleStoryChatList;

	private int m_StoryChatList0;

	private StoryChat_Info[] m_StoryChatList1;

	private int m_TabNoticeCount0;

	private int m_TabNoticeCount1;

	private int m_TabNoticeCount2;

	private int m_TabNoticeCount3;

	private int m_TabNoticeCount4;

	private int m_TabNoticeCount5;

	public int m_nCurrentPage;

	public int m_nCurrentTabInex;

	public void UpdateCommentNumText(bool commentNumText)
	{
		this.m_CommentNumText = commentNumText;
	}

	public void InitStoryChatList(int storyChatList)
	{
		this.m_StoryChatList = storyChatList;
	}

	public void SetBattleStoryChatList(StoryChat_Info[] battleStoryChatList)
	{
		this.m_BattleStoryChatList = battleStoryChatList;
	}

	public void SetStoryChatList(int storyChatList0, StoryChat_Info[] storyChatList1)
	{
		this.m_StoryChatList0 = storyChatList0;
		this.m_StoryChatList1 = storyChatList1;
	}

	public void SetTabNoticeCount(int tabNoticeCount0, int tabNoticeCount1, int tabNoticeCount2, int tabNoticeCount3, int tabNoticeCount4, int tabNoticeCount5)
	{
		this.m_TabNoticeCount0 = tabNoticeCount0;
		this.m_TabNoticeCount1 = tabNoticeCount1;
		this.m_TabNoticeCount2 = tabNoticeCount2;
		this.m_TabNoticeCount3 = tabNoticeCount3;
		this.m_TabNoticeCount4 = tabNoticeCount4;
		this.m_TabNoticeCount5 = tabNoticeCount5;
	}

	public void UpdateLikeNumText()
	{
	}
}
