using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Normal_Attend_Dlg : Form
{
	private int m_itemToolTip0;

	private short m_itemToolTip1;

	private int m_AttendType;

	/// <summary>
	/// The kind of attendance the window shows (1: normal, 3: consecutive).
	/// </summary>
	public int AttendType
	{
		get
		{
			return this.m_AttendType;
		}
	}

	public void InitData(int attendType)
	{
		this.m_AttendType = attendType;
	}

	public void Init_Consecutively_Attend()
	{
	}

	public void InitSet()
	{
	}

	public void SetitemToolTip(int itemToolTip0, short itemToolTip1)
	{
		this.m_itemToolTip0 = itemToolTip0;
		this.m_itemToolTip1 = itemToolTip1;
	}
}
