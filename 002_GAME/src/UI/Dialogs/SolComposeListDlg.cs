using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolComposeListDlg : Form
{
	private NkSoldierInfo m_SoldierInfo0;

	private bool m_SoldierInfo1;

	public void RefreshSoldierInfo(NkSoldierInfo soldierInfo0, bool soldierInfo1)
	{
		this.m_SoldierInfo0 = soldierInfo0;
		this.m_SoldierInfo1 = soldierInfo1;
	}
}
