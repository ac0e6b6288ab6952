using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ColosseumRankInfoDlg : Form
{
	private COLOSSEUM_RANKINFO m_RankInfo;

	private int m_TopRankGuild;

	private eCOLOSSEUMRANK_SHOWTYPE m_Info0;

	private int m_Info1;

	public void AddRankInfo(COLOSSEUM_RANKINFO rankInfo)
	{
		this.m_RankInfo = rankInfo;
	}

	public void SetTopRankGuild(int topRankGuild)
	{
		this.m_TopRankGuild = topRankGuild;
	}

	public void ShowInfo(eCOLOSSEUMRANK_SHOWTYPE info0, int info1)
	{
		this.m_Info0 = info0;
		this.m_Info1 = info1;
	}
}
