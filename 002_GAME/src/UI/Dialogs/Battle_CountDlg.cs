using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_CountDlg : Form
{
	private long m_ChangeTurnTime;

	private bool m_SwapTurn0;

	private long m_SwapTurn1;

	public void SetChangeTurnTime(long changeTurnTime)
	{
		this.m_ChangeTurnTime = changeTurnTime;
	}

	public void SwapTurn(bool swapTurn0, long swapTurn1)
	{
		this.m_SwapTurn0 = swapTurn0;
		this.m_SwapTurn1 = swapTurn1;
	}
}
