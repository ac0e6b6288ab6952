using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_ResultMineDlg : Form
{
	private MINE_REPORT_CONTRANK_USER_INFO m_ContributionRankInfo;

	private int m_ItemData0;

	private int m_ItemData1;

	private int m_ItemData2;

	private GS_BATTLE_RESULT_SOLDIER m_SolData;

	private GS_BATTLE_RESULT_MINE m_BasicData;

	private long m_MailID;

	public void AddContributionRankInfo(MINE_REPORT_CONTRANK_USER_INFO contributionRankInfo)
	{
		this.m_ContributionRankInfo = contributionRankInfo;
	}

	public void AddItemData(int itemData0, int itemData1, int itemData2)
	{
		this.m_ItemData0 = itemData0;
		this.m_ItemData1 = itemData1;
		this.m_ItemData2 = itemData2;
	}

	public void AddSolData(GS_BATTLE_RESULT_SOLDIER solData)
	{
		this.m_SolData = solData;
	}

	public void ClearData()
	{
	}

	public void SetBasicData(GS_BATTLE_RESULT_MINE basicData)
	{
		this.m_BasicData = basicData;
	}

	public void SetMailID(long mailID)
	{
		this.m_MailID = mailID;
	}
}
