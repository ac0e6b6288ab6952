using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class GetItemDlg : Form
{
	private int m_AttendItem0;

	private int m_AttendItem1;

	private float m_AttendItem2;

	private int m_Index;

	private int m_Item0;

	private int m_Item1;

	public void SetAttendItem(int attendItem0, int attendItem1, float attendItem2)
	{
		this.m_AttendItem0 = attendItem0;
		this.m_AttendItem1 = attendItem1;
		this.m_AttendItem2 = attendItem2;
	}

	public void SetIndex(int index)
	{
		this.m_Index = index;
	}

	public void SetItem(int item0, int item1)
	{
		this.m_Item0 = item0;
		this.m_Item1 = item1;
	}
}
