using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class InfiBattleRankDlg : Form
{
	private INFIBATTLE_RANK_INFO m_RankInfo;

	private int m_MyOldRankInfo0;

	private string m_MyOldRankInfo1;

	private int m_MyOldRankInfo2;

	private int m_MyOldRankInfo3;

	private int m_MyOldRankInfo4;

	private int m_TopRank0;

	private int m_TopRank1;

	private string m_TopRank2;

	private int m_TopRank3;

	private int m_TopRank4;

	private int m_TopRank5;

	private GS_INFIBATTLE_RANK_ACK m_Rank;

	public void AddRankInfo(INFIBATTLE_RANK_INFO rankInfo)
	{
		this.m_RankInfo = rankInfo;
	}

	public void InitRankInfo()
	{
	}

	public void SetMyOldRankInfo(int myOldRankInfo0, string myOldRankInfo1, int myOldRankInfo2, int myOldRankInfo3, int myOldRankInfo4)
	{
		this.m_MyOldRankInfo0 = myOldRankInfo0;
		this.m_MyOldRankInfo1 = myOldRankInfo1;
		this.m_MyOldRankInfo2 = myOldRankInfo2;
		this.m_MyOldRankInfo3 = myOldRankInfo3;
		this.m_MyOldRankInfo4 = myOldRankInfo4;
	}

	public void SetRewardTexutre()
	{
	}

	public void SetTopRank(int topRank0, int topRank1, string topRank2, int topRank3, int topRank4, int topRank5)
	{
		this.m_TopRank0 = topRank0;
		this.m_TopRank1 = topRank1;
		this.m_TopRank2 = topRank2;
		this.m_TopRank3 = topRank3;
		this.m_TopRank4 = topRank4;
		this.m_TopRank5 = topRank5;
	}

	public void SetTopRankEnd()
	{
	}

	public void SetTopRankStart()
	{
	}

	public void ShowRank(GS_INFIBATTLE_RANK_ACK rank)
	{
		this.m_Rank = rank;
	}
}
