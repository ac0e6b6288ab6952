using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineGuildCurrentStatusInfoDlg : Form
{
	private long m_RemainderCountGiveTime;

	private MINE_GUILD_CURRENTSTATUS_INFO[] m_Info0;

	private byte m_Info1;

	private int m_Show0;

	private int m_Show1;

	public void Clear()
	{
	}

	public void RefreshList()
	{
	}

	public void SetRemainderCountGiveTime(long remainderCountGiveTime)
	{
		this.m_RemainderCountGiveTime = remainderCountGiveTime;
	}

	public void AddInfo(MINE_GUILD_CURRENTSTATUS_INFO[] info0, byte info1)
	{
		this.m_Info0 = info0;
		this.m_Info1 = info1;
	}

	public void SetJointCount()
	{
	}

	public void Show(int value0, int value1)
	{
		this.m_Show0 = value0;
		this.m_Show1 = value1;
	}
}
