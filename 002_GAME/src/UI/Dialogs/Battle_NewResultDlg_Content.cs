using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_NewResultDlg_Content : Form
{
	private int m_LinkData_1;

	private GS_BATTLE_RESULT_ITEM m_ItemData;

	private GS_BATTLE_NEWRESULT_SOLDIER m_SolData;

	private GS_BABELABYSS_RESULT_NFY m_BabelAbyssData;

	private GS_BABELABYSS_CLEAR_REWARD_NFY m_BabelAbyssReward;

	private GS_BATTLE_NEWRESULT_NFY m_BasicData;

	private GS_NEWBOUNTYHUNT_REWARD_NFY m_NewBountyReward;

	private int m_SRewardDlg;

	public bool m_bWin;

	public bool RankEffectSet;

	public void LinkData()
	{
	}

	public void LinkData(int linkData)
	{
		this.m_LinkData_1 = linkData;
	}

	public void _LinkBasicData()
	{
	}

	public void AddItemData(GS_BATTLE_RESULT_ITEM itemData)
	{
		this.m_ItemData = itemData;
	}

	public void AddSolData(GS_BATTLE_NEWRESULT_SOLDIER solData)
	{
		this.m_SolData = solData;
	}

	public void ClearItemData()
	{
	}

	public void ClearSolData()
	{
	}

	public void ResizeDlg()
	{
	}

	public void SetBabelAbyssData(GS_BABELABYSS_RESULT_NFY babelAbyssData)
	{
		this.m_BabelAbyssData = babelAbyssData;
	}

	public void SetBabelAbyssReward(GS_BABELABYSS_CLEAR_REWARD_NFY babelAbyssReward)
	{
		this.m_BabelAbyssReward = babelAbyssReward;
	}

	public void SetBasicData(GS_BATTLE_NEWRESULT_NFY basicData)
	{
		this.m_BasicData = basicData;
	}

	public void SetNewBountyReward(GS_NEWBOUNTYHUNT_REWARD_NFY newBountyReward)
	{
		this.m_NewBountyReward = newBountyReward;
	}

	public void ShowSRewardDlg(int sRewardDlg)
	{
		this.m_SRewardDlg = sRewardDlg;
	}
}
