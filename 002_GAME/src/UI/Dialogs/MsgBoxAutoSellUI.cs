using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MsgBoxAutoSellUI : Form
{
	private bool m_LoadData0;

	private bool m_LoadData1;

	private bool m_LoadData2;

	private MsgBoxAutoSellUI.eMODE m_LoadData3;

	private bool m_LoadData4;

	public enum eMODE
	{
		BABEL_TOWER,
		ADVENTURE
	}

	public void SetLoadData(bool loadData0, bool loadData1, bool loadData2, MsgBoxAutoSellUI.eMODE loadData3, bool loadData4)
	{
		this.m_LoadData0 = loadData0;
		this.m_LoadData1 = loadData1;
		this.m_LoadData2 = loadData2;
		this.m_LoadData3 = loadData3;
		this.m_LoadData4 = loadData4;
	}
}
