using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolComposeSuccessDlg : Form
{
	private byte m_Data0_4;

	private short m_Data1_4;

	private long m_Data2_4;

	private NkSoldierInfo m_Data3_4;

	private int m_Data0_6;

	private int m_Data1_6;

	private long m_Data2_6;

	private NkSoldierInfo m_Data3_6;

	private int m_Data4_6;

	private byte m_Data5_6;

	private NkSoldierInfo m_ExPlusEvolution0;

	private byte m_ExPlusEvolution1;

	private uint m_ExPlusEvolution2;

	public void SetData(byte data0, short data1, long data2, NkSoldierInfo data3)
	{
		this.m_Data0_4 = data0;
		this.m_Data1_4 = data1;
		this.m_Data2_4 = data2;
		this.m_Data3_4 = data3;
	}

	public void SetData(int data0, int data1, long data2, NkSoldierInfo data3, int data4, byte data5)
	{
		this.m_Data0_6 = data0;
		this.m_Data1_6 = data1;
		this.m_Data2_6 = data2;
		this.m_Data3_6 = data3;
		this.m_Data4_6 = data4;
		this.m_Data5_6 = data5;
	}

	public void InitExPlusEvolution(NkSoldierInfo exPlusEvolution0, byte exPlusEvolution1, uint exPlusEvolution2)
	{
		this.m_ExPlusEvolution0 = exPlusEvolution0;
		this.m_ExPlusEvolution1 = exPlusEvolution1;
		this.m_ExPlusEvolution2 = exPlusEvolution2;
	}
}
