using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelLobbyUserListDlg : Form
{
	private bool m_WaitingLock;

	public void SetWaitingLock(bool waitingLock)
	{
		this.m_WaitingLock = waitingLock;
	}

	public void RefreshSolInfo()
	{
	}

	public void RefreshSolCount()
	{
	}

	public void CheckInjurySoldierList()
	{
	}

	public void RefreshPossibleLevel()
	{
	}
}
