using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class StoryChatDetailDlg : Form
{
	private bool m_StoryCommentList0;

	private PROTOCOL.GAME.StoryComment_Info[] m_StoryCommentList1;

	private bool m_CommentNumText;

	private int m_CommentList;

	public void SetStoryCommentList(bool storyCommentList0, PROTOCOL.GAME.StoryComment_Info[] storyCommentList1)
	{
		this.m_StoryCommentList0 = storyCommentList0;
		this.m_StoryCommentList1 = storyCommentList1;
	}

	public void UpdateCommentNumText(bool commentNumText)
	{
		this.m_CommentNumText = commentNumText;
	}

	public void SetCommentList(int commentList)
	{
		this.m_CommentList = commentList;
	}

	public void UpdateLikeNumText()
	{
	}
}
