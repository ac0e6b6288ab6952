using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Myth_Evolution_Main_DLG : Form
{
	private SOLGUIDE_DATA m_MythSolInfo;

	private long m_GetSoldierInfo;

	private NkSoldierInfo m_SoldierInfo;

	private NkSoldierInfo m_BaseSol;

	public void AddMythSolInfo(SOLGUIDE_DATA mythSolInfo)
	{
		this.m_MythSolInfo = mythSolInfo;
	}

	public void ClearMythSolInfo()
	{
	}

	public void SetEvolution()
	{
	}

	public NkSoldierInfo GetSoldierInfo(long soldierInfo)
	{
		this.m_GetSoldierInfo = soldierInfo;
		return this.m_SoldierInfo;
	}

	public void SetBaseSol(NkSoldierInfo baseSol)
	{
		this.m_BaseSol = baseSol;
	}

	public void SetIMMORTALITY()
	{
	}

	public void SetLegend()
	{
	}
}
