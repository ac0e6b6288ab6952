using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A story's comments: one row each, the comment and like counts, whether the story can still be
/// liked, and the id of the comment last written.
/// </summary>
public class StoryChatDetailDlg : Form
{
	private NewListBox m_nlbComment;

	private Label m_lbCommentNum;

	private Label m_lbLikeNum;

	private Label m_lbCanLike;

	private Label m_lbLastCommentID;

	private int m_nCommentNum;

	private int m_nLikeNum;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_StoryChatDetail", G_ID.STORYCHATDETAIL_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbComment = base.GetControl("NLB_Comment") as NewListBox;
		this.m_lbCommentNum = base.GetControl("LB_CommentNum") as Label;
		this.m_lbLikeNum = base.GetControl("LB_LikeNum") as Label;
		this.m_lbCanLike = base.GetControl("LB_CanLike") as Label;
		this.m_lbLastCommentID = base.GetControl("LB_LastCommentID") as Label;
		this.m_lbCanLike.Visible = false;
		this.ShowCounts();
	}

	/// <summary>
	/// The story's comments (none when null) and whether the own character may still like it.
	/// </summary>
	public void SetStoryCommentList(bool bCanLike, StoryComment_Info[] comments)
	{
		this.m_lbCanLike.Visible = bCanLike;
		this.m_nlbComment.Clear();
		int count = (comments == null) ? 0 : comments.Length;
		for (int i = 0; i < count; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbComment.ColumnNum, true);
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbComment.Add(item);
		}
		this.m_nlbComment.RepositionItems();
		this.m_nCommentNum = count;
		this.ShowCounts();
	}

	/// <summary>
	/// A comment was added (true) or deleted (false).
	/// </summary>
	public void UpdateCommentNumText(bool bAdded)
	{
		this.m_nCommentNum = bAdded ? (this.m_nCommentNum + 1) : Mathf.Max(0, this.m_nCommentNum - 1);
		this.ShowCounts();
	}

	/// <summary>
	/// The own comment was written under this id.
	/// </summary>
	public void SetCommentList(int lastCommentID)
	{
		this.m_lbLastCommentID.Text = lastCommentID.ToString();
	}

	/// <summary>
	/// The own like went through: one more, and no second one.
	/// </summary>
	public void UpdateLikeNumText()
	{
		this.m_nLikeNum++;
		this.m_lbCanLike.Visible = false;
		this.ShowCounts();
	}

	private void ShowCounts()
	{
		this.m_lbCommentNum.Text = this.m_nCommentNum.ToString();
		this.m_lbLikeNum.Text = this.m_nLikeNum.ToString();
	}
}
