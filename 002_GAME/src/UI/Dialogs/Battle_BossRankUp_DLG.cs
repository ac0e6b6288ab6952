using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_BossRankUp_DLG : Form
{
	private int m_Data_1;

	private int m_Data0_2;

	private int m_Data1_2;

	public void SetData(int data)
	{
		this.m_Data_1 = data;
	}

	public void SetData(int data0, int data1)
	{
		this.m_Data0_2 = data0;
		this.m_Data1_2 = data1;
	}
}
