using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PlunderSolNumDlg : Form
{
	private int m_RenewCompleteCombinationLabel0;

	private int m_RenewCompleteCombinationLabel1;

	private long m_SumFightPowerAlly00;

	private bool m_SumFightPowerAlly01;

	public static int _syncSolCombinationUniqueKey;

	public int GetSelectedSolCombinationUniqueKey()
	{
		return PlunderSolNumDlg._syncSolCombinationUniqueKey;
	}

	public void GuildBossBattleUserName()
	{
	}

	/// <summary>
	/// Height of the middle strip of this window that the batch window lays itself under.
	/// </summary>
	public float GetMiddleHeight()
	{
		return this.GetSizeY() / 2f;
	}

	public void RenewCompleteCombinationLabel(int renewCompleteCombinationLabel0, int renewCompleteCombinationLabel1)
	{
		this.m_RenewCompleteCombinationLabel0 = renewCompleteCombinationLabel0;
		this.m_RenewCompleteCombinationLabel1 = renewCompleteCombinationLabel1;
	}

	public void SetSumFightPowerAlly0(long sumFightPowerAlly00, bool sumFightPowerAlly01)
	{
		this.m_SumFightPowerAlly00 = sumFightPowerAlly00;
		this.m_SumFightPowerAlly01 = sumFightPowerAlly01;
	}
}
