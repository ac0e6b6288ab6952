/*
 * SetSoloRank and SetPartyRank write the same two fields, so whichever ran last is what ShowRank
 * draws. Neither of them draws anything, so ShowRank has to be called after them.
 */
using PROTOCOL;
using UnityForms;

/// <summary>
/// The myth raid lobby's ranking: the solo or the party ranking page the server sent last, a row
/// per rank with name and damage.
/// </summary>
public class MythRaid_Lobby_DLG : Form
{
	private NewListBox m_nlbRank;

	private Label m_lbPage;

	private int m_nPage;

	/// <summary>
	/// Starts empty, so ShowRank before any page arrives shows no rows.
	/// </summary>
	private MYTHRAID_RANK_INFO[] m_kRankInfo = new MYTHRAID_RANK_INFO[0];

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "MythRaid/DLG_MythRaid_Lobby", G_ID.MYTHRAID_LOBBY_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRank = base.GetControl("NLB_Rank") as NewListBox;
		this.m_lbPage = base.GetControl("LB_Page") as Label;
	}

	public void SetSoloRank(int nPage, MYTHRAID_RANK_INFO[] kRankInfo)
	{
		this.m_nPage = nPage;
		this.m_kRankInfo = kRankInfo;
	}

	public void SetPartyRank(int nPage, MYTHRAID_RANK_INFO[] kRankInfo)
	{
		this.m_nPage = nPage;
		this.m_kRankInfo = kRankInfo;
	}

	public void ShowRank()
	{
		// The page is shown exactly as the server gave it.
		this.m_lbPage.SetText(this.m_nPage.ToString());
		this.m_nlbRank.Clear();
		for (int i = 0; i < this.m_kRankInfo.Length; i++)
		{
			NewListItem item = new NewListItem(this.m_nlbRank.ColumnNum, true, string.Empty);
			item.SetListItemData(0, this.m_kRankInfo[i].i32Rank.ToString());
			item.SetListItemData(1, this.m_kRankInfo[i].strName);
			item.SetListItemData(2, this.m_kRankInfo[i].i64Damage.ToString());
			this.m_nlbRank.Add(item);
		}
		this.m_nlbRank.RepositionItems();
	}
}
