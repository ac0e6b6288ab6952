using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ActiveSkillReforgeMainDlg : Form
{
	private PROTOCOL.GAME.GS_ACTIVESKILL_REINFORCE_ACK m_Data;

	private long m_i64ItemSelectSolID;

	public long GetItemSelectSolID()
	{
		return this.m_i64ItemSelectSolID;
	}

	public void SetItemSelectSolID(long solID)
	{
		this.m_i64ItemSelectSolID = solID;
	}

	public void RefreshData()
	{
	}

	public void UpdateData(PROTOCOL.GAME.GS_ACTIVESKILL_REINFORCE_ACK data)
	{
		this.m_Data = data;
	}
}
