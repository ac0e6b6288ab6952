using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MythRaidLobbyUserListDlg : Form
{
	private bool m_WaitingLock;

	private long m_GuardianInfo0;

	private short m_GuardianInfo1;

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

	public void SetGuardianInfo(long guardianInfo0, short guardianInfo1)
	{
		this.m_GuardianInfo0 = guardianInfo0;
		this.m_GuardianInfo1 = guardianInfo1;
	}
}
