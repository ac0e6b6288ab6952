/*
 * SetStoryChatLikeList, called after SetComponent, clears the rows each time, so a shorter array
 * leaves no old rows behind.
 */
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Who liked a story: one row per like, and how many.
/// </summary>
public class StoryChatLikeListDlg : Form
{
	private NewListBox m_nlbLike;

	private Label m_lbLikeNum;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_StoryChatLikeList", G_ID.STORYCHATLIST_DLG, false);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_nlbLike = base.GetControl("NLB_Like") as NewListBox;
		this.m_lbLikeNum = base.GetControl("LB_LikeNum") as Label;
	}

	public void SetStoryChatLikeList(StoryChatLike_Info[] likes)
	{
		this.m_nlbLike.Clear();
		for (int i = 0; i < likes.Length; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbLike.ColumnNum, true);
			// Each row shows only its 1-based position, so three likes give the rows 1, 2 and 3.
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbLike.Add(item);
		}
		this.m_nlbLike.RepositionItems();
		this.m_lbLikeNum.Text = likes.Length.ToString();
	}
}
