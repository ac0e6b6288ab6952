/*
 * Collects rank data, friend rank data and a target entry through its Add and Set methods, and
 * draws them only when ShowInfo or ShowTargetInfo is called. ShowInfo rebuilds the list from one
 * of the two stored collections, chosen by the show type. InitData empties only the friends'
 * collection; the overall rank list is not emptied anywhere in this class.
 */
using PROTOCOL;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The battle ranking: the overall rank list or the friends' list (rank, name, level, match point),
/// and the target found around the own rank.
/// </summary>
public class PlunderRankInfoDlg : Form
{
	private NewListBox m_nlbRank;

	private Label m_lbTarget;

	/// <summary>
	/// Grows with each AddRankInfo call; InitData leaves it as it is.
	/// </summary>
	private List<PLUNDER_RANKINFO> m_RankInfo = new List<PLUNDER_RANKINFO>();

	private List<PLUNDER_FRIEND_RANKINFO> m_FriendRankInfo = new List<PLUNDER_FRIEND_RANKINFO>();

	private PLUNDER_RANKINFO m_TargetInfo;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderRankInfo", G_ID.PLUNDER_RANKINFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRank = (base.GetControl("NLB_Rank") as NewListBox);
		this.m_lbTarget = (base.GetControl("LB_Target") as Label);
		base.SetScreenCenter();
	}

	/// <summary>
	/// Empties the friends' list before a new one arrives.
	/// </summary>
	public override void InitData()
	{
		this.m_FriendRankInfo.Clear();
	}

	public void AddRankInfo(PLUNDER_RANKINFO kRankInfo)
	{
		this.m_RankInfo.Add(kRankInfo);
	}

	public void AddFriendRankInfo(PLUNDER_FRIEND_RANKINFO kFriendRankInfo)
	{
		this.m_FriendRankInfo.Add(kFriendRankInfo);
	}

	public void SetTargetInfo(PLUNDER_RANKINFO kTargetInfo)
	{
		this.m_TargetInfo = kTargetInfo;
	}

	public void ShowInfo(eRANK_SHOWTYPE eShowType)
	{
		this.m_nlbRank.Clear();
		// Any show type other than RANK_SHOW_DONBATRANK draws the friends' list.
		if (eShowType == eRANK_SHOWTYPE.RANK_SHOW_DONBATRANK)
		{
			foreach (PLUNDER_RANKINFO kInfo in this.m_RankInfo)
			{
				this.AddRow(kInfo.i32Rank.ToString(), kInfo.szCharName, kInfo.iCharLevel, kInfo.i64MatchPoint);
			}
		}
		else
		{
			for (int i = 0; i < this.m_FriendRankInfo.Count; i++)
			{
				PLUNDER_FRIEND_RANKINFO kInfo = this.m_FriendRankInfo[i];
				// Friends get no rank from the data: the rank is their position in arrival order
				// plus one, while overall rows use the server's i32Rank.
				this.AddRow((i + 1).ToString(), kInfo.szCharName, kInfo.iCharLevel, kInfo.i64MatchPoint);
			}
		}
		this.m_nlbRank.RepositionItems();
	}

	public void ShowTargetInfo()
	{
		// With no target set, the label is cleared instead of formatted.
		if (this.m_TargetInfo == null)
		{
			this.m_lbTarget.Text = string.Empty;
			return;
		}
		this.m_lbTarget.Text = string.Format("{0} {1} {2} {3}", this.m_TargetInfo.i32Rank, TKString.NEWString(this.m_TargetInfo.szCharName), this.m_TargetInfo.iCharLevel, this.m_TargetInfo.i64MatchPoint);
	}

	private void AddRow(string strRank, char[] szCharName, short iCharLevel, long i64MatchPoint)
	{
		NewListItem item = new NewListItem(4, true, string.Empty);
		item.SetListItemData(0, strRank);
		// Names arrive as char arrays and are turned into strings here.
		item.SetListItemData(1, TKString.NEWString(szCharName));
		item.SetListItemData(2, iCharLevel.ToString());
		item.SetListItemData(3, i64MatchPoint.ToString());
		this.m_nlbRank.Add(item);
	}
}
