using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class New_Attend_Dlg : Form
{
	private int m_DailyEventDay;

	private int m_itemToolTip0;

	private short m_itemToolTip1;

	public void CheckDailyEventDay(int checkDailyEventDay)
	{
		this.m_DailyEventDay = checkDailyEventDay;
	}

	public void DailyEventDay_View()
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
