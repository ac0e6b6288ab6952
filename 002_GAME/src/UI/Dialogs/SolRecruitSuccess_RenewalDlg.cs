using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolRecruitSuccess_RenewalDlg : Form
{
	private GAME.SOLDIER_INFO[] m_List_1;

	private GAME.SOLDIER_INFO m_List0_2;

	private int m_List1_2;

	public void SetList(GAME.SOLDIER_INFO[] list)
	{
		this.m_List_1 = list;
	}

	public void SetList(GAME.SOLDIER_INFO list0, int list1)
	{
		this.m_List0_2 = list0;
		this.m_List1_2 = list1;
	}
}
