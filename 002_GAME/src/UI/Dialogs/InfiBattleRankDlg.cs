using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The infinity battle ranking: the ranks the server sent, the top ranks of the last season with
/// the player's own old rank, and whether the season's reward was taken.
/// </summary>
public class InfiBattleRankDlg : Form
{
	private NewListBox m_nlbRank;

	private NewListBox m_nlbTopRank;

	private Label m_lbMyOldRank;

	private DrawTexture m_dtRewardTaken;

	private List<INFIBATTLE_RANK_INFO> m_kRankList = new List<INFIBATTLE_RANK_INFO>();

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "InfiBattle/DLG_InfiBattleRank", G_ID.INFIBATTLERANK_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRank = base.GetControl("NLB_Rank") as NewListBox;
		this.m_nlbTopRank = base.GetControl("NLB_TopRank") as NewListBox;
		this.m_lbMyOldRank = base.GetControl("LB_MyOldRank") as Label;
		this.m_dtRewardTaken = base.GetControl("DT_RewardTaken") as DrawTexture;
		this.SetRewardTexutre();
		base.SetScreenCenter();
	}

	public void InitRankInfo()
	{
		this.m_kRankList.Clear();
		this.m_nlbRank.Clear();
	}

	public void AddRankInfo(INFIBATTLE_RANK_INFO kInfo)
	{
		this.m_kRankList.Add(kInfo);
	}

	/// <summary>
	/// A row per rank added since InitRankInfo: rank, name, level and wins of battles.
	/// </summary>
	public void ShowRank(GS_INFIBATTLE_RANK_ACK kAck)
	{
		this.m_nlbRank.Clear();
		for (int i = 0; i < this.m_kRankList.Count; i++)
		{
			INFIBATTLE_RANK_INFO kInfo = this.m_kRankList[i];
			this.m_nlbRank.Add(this.MakeRankItem(this.m_nlbRank, kInfo.i32Rank, kInfo.strName, kInfo.i16Level, kInfo.i32BattleTotalCount, kInfo.i32BattleWinCount));
		}
		this.m_nlbRank.RepositionItems();
	}

	public void SetMyOldRankInfo(int i32Rank, string strName, int i32Level, int i32BattleCnt, int i32WinCnt)
	{
		this.m_lbMyOldRank.SetText(string.Format("{0} {1} {2} {3}/{4}", i32Rank, strName, i32Level, i32WinCnt, i32BattleCnt));
	}

	public void SetTopRankStart()
	{
		this.m_nlbTopRank.Clear();
	}

	/// <summary>
	/// The row at index; rows come in packet order.
	/// </summary>
	public void SetTopRank(int index, int i32Rank, string strName, int i32Level, int i32BattleCnt, int i32WinCnt)
	{
		this.m_nlbTopRank.InsertAdd(index, this.MakeRankItem(this.m_nlbTopRank, i32Rank, strName, i32Level, i32BattleCnt, i32WinCnt));
	}

	public void SetTopRankEnd()
	{
		this.m_nlbTopRank.RepositionItems();
		this.SetRewardTexutre();
	}

	/// <summary>
	/// The taken mark shows once the character's infinity battle reward was received.
	/// </summary>
	public void SetRewardTexutre()
	{
		this.m_dtRewardTaken.Visible = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleReward == 1;
	}

	private NewListItem MakeRankItem(NewListBox kList, int i32Rank, string strName, int i32Level, int i32BattleCnt, int i32WinCnt)
	{
		NewListItem item = new NewListItem(kList.ColumnNum, true, string.Empty);
		item.SetListItemData(0, i32Rank.ToString());
		item.SetListItemData(1, strName);
		item.SetListItemData(2, i32Level.ToString());
		item.SetListItemData(3, string.Format("{0}/{1}", i32WinCnt, i32BattleCnt));
		return item;
	}
}
