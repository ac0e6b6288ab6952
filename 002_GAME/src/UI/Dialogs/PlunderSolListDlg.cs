using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PlunderSolListDlg : Form
{
	private int m_SolNum_1;

	private int m_SolNum0_2;

	private bool m_SolNum1_2;

	private long m_SolList;

	public bool m_bMyBatchMode;

	public void SetSolNum(int solNum)
	{
		this.m_SolNum_1 = solNum;
	}

	public void SetSolNum(int solNum0, bool solNum1)
	{
		this.m_SolNum0_2 = solNum0;
		this.m_SolNum1_2 = solNum1;
	}

	public void UpdateMilitaryList()
	{
	}

	public void UpdateSolList(long solList)
	{
		this.m_SolList = solList;
	}
}
