using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolRecruitSuccessGroupDlg : Form
{
	private GAME.SOLDIER_INFO[] m_List0;

	private string m_List1;

	private long m_Data0;

	private bool m_Data1;

	public void SetList(GAME.SOLDIER_INFO[] list0, string list1)
	{
		this.m_List0 = list0;
		this.m_List1 = list1;
	}

	public void SendAutoSolCompose()
	{
	}

	public void UpdateData(long data0, bool data1)
	{
		this.m_Data0 = data0;
		this.m_Data1 = data1;
	}
}
