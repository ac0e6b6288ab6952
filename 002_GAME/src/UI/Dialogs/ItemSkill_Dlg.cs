using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemSkill_Dlg : Form
{
	private int m_Data0;

	private int m_Data1;

	public void RefrshData()
	{
	}

	public void UpdateData(int data0, int data1)
	{
		this.m_Data0 = data0;
		this.m_Data1 = data1;
	}
}
