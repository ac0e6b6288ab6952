using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolSkillUpdateDlg : Form
{
	private NkSoldierInfo m_Data0;

	private int m_Data1;

	private bool m_Data2;

	public void SetData(ref NkSoldierInfo data0, int data1, bool data2)
	{
		this.m_Data0 = data0;
		this.m_Data1 = data1;
		this.m_Data2 = data2;
	}

	public void SetSkillUpdateRefreshBtn()
	{
	}
}
