using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_ResultPlunderDlg : Form
{
	private GS_BATTLE_RESULT_SOLDIER m_SolData;

	private PROTOCOL.GAME.GS_INFIBATTLE_RESULT_ACK m_InfiBattleInfo_1;

	public void LinkData()
	{
	}

	public void AddSolData(GS_BATTLE_RESULT_SOLDIER solData)
	{
		this.m_SolData = solData;
	}

	public void ClearSolData()
	{
	}

	public void SetInfiBattleInfo()
	{
	}

	public void SetInfiBattleInfo(PROTOCOL.GAME.GS_INFIBATTLE_RESULT_ACK infiBattleInfo)
	{
		this.m_InfiBattleInfo_1 = infiBattleInfo;
	}

	public void ShowMode()
	{
	}
}
