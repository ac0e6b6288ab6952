using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ExpeditionCurrentStatusInfoDlg : Form
{
	private EXPEDITION_CURRENT_STATE_INFO[] m_Info;

	public void AddInfo(EXPEDITION_CURRENT_STATE_INFO[] info)
	{
		this.m_Info = info;
	}

	public void RefreshList()
	{
	}
}
