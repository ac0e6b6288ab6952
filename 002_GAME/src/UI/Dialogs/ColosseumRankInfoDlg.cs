/*
 * Entries pile up through AddRankInfo until ShowInfo lays them out as a five-column list and
 * empties the buffer, so the next page starts from nothing. The page label joins the show type's
 * numeric value and the page number.
 */
using System.Collections.Generic;
using PROTOCOL;
using UnityForms;

/// <summary>
/// One page of the colosseum ranking (name, level, guild, match points), with the top guild's rank.
/// </summary>
public class ColosseumRankInfoDlg : Form
{
	private List<COLOSSEUM_RANKINFO> m_kRankInfo = new List<COLOSSEUM_RANKINFO>();

	private NewListBox m_nlbRank;

	private Label m_lbTopGuild;

	private Label m_lbPage;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Colosseum/DLG_ColosseumRankInfo", G_ID.COLOSSEUM_RANK_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRank = (base.GetControl("NLB_Rank") as NewListBox);
		this.m_lbTopGuild = (base.GetControl("LB_TopGuild") as Label);
		this.m_lbPage = (base.GetControl("LB_Page") as Label);
		base.SetScreenCenter();
	}

	public void SetTopRankGuild(int i32TopGuildRank)
	{
		this.m_lbTopGuild.Text = i32TopGuildRank.ToString();
	}

	/// <summary>
	/// Entries gather until ShowInfo lays out the page they belong to.
	/// </summary>
	public void AddRankInfo(COLOSSEUM_RANKINFO kRankInfo)
	{
		this.m_kRankInfo.Add(kRankInfo);
	}

	public void ShowInfo(eCOLOSSEUMRANK_SHOWTYPE eShowType, int i32Page)
	{
		// For example, a show type whose value is 1 on page 3 gives "1 3".
		this.m_lbPage.Text = string.Format("{0} {1}", (int)eShowType, i32Page);
		this.m_nlbRank.Clear();
		for (int i = 0; i < this.m_kRankInfo.Count; i++)
		{
			COLOSSEUM_RANKINFO kInfo = this.m_kRankInfo[i];
			NewListItem item = new NewListItem(5, true, string.Empty);
			// The first column is the entry's place in this batch, starting at 1, whatever page is
			// shown; the third entry added shows 3.
			item.SetListItemData(0, (i + 1).ToString());
			item.SetListItemData(1, TKString.NEWString(kInfo.szCharName));
			item.SetListItemData(2, kInfo.iCharLevel.ToString());
			item.SetListItemData(3, TKString.NEWString(kInfo.szGuildName));
			item.SetListItemData(4, kInfo.i64MatchPoint.ToString());
			this.m_nlbRank.Add(item);
		}
		this.m_nlbRank.RepositionItems();
		// Because the buffer is cleared after layout, a second ShowInfo with no AddRankInfo in
		// between shows an empty list.
		this.m_kRankInfo.Clear();
	}
}
