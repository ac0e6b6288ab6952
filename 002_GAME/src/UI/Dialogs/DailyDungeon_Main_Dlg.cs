using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class DailyDungeon_Main_Dlg : Form
{
	private bool m_IsRewardCheck;

	private bool m_RewardCheck;

	private sbyte m_BasicData0;

	private bool m_BasicData1;

	public bool IsRewardCheck(bool isRewardCheck)
	{
		this.m_IsRewardCheck = isRewardCheck;
		return this.m_RewardCheck;
	}

	public void SetBG()
	{
	}

	public void SetBasicData(sbyte basicData0, bool basicData1)
	{
		this.m_BasicData0 = basicData0;
		this.m_BasicData1 = basicData1;
	}
}
