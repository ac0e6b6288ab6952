using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelTowerMainDlg : Form
{
	private int m_List;

	public short FloorType;

	public void ShowList(int list)
	{
		this.m_List = list;
	}

	public void UpdateBabelTowerHidden_State()
	{
	}

	public void UpdateVipBonus()
	{
	}
}
