using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolDetailinfoDlg : Form
{
	private NkSoldierInfo m_SolDetailData;

	private NkSoldierInfo m_Data;

	private int m_CostumeUnique0;

	private bool m_CostumeUnique1;

	public void RefreshSolDetailData(NkSoldierInfo solDetailData)
	{
		this.m_SolDetailData = solDetailData;
	}

	public void SetData(ref NkSoldierInfo data)
	{
		this.m_Data = data;
	}

	public void SetSolder()
	{
	}

	public void SetCostumeUnique(int costumeUnique0, bool costumeUnique1)
	{
		this.m_CostumeUnique0 = costumeUnique0;
		this.m_CostumeUnique1 = costumeUnique1;
	}

	public void SetFocus()
	{
	}

	public void Set_KnightComponent()
	{
	}
}
