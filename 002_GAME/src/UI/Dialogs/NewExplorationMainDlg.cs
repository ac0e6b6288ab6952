using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NewExplorationMainDlg : Form
{
	private byte m_PlayRecord0;

	private byte m_PlayRecord1;

	private long m_PlayRecord2;

	private int m_RankInfo0;

	private int m_RankInfo1;

	private bool m_RankInfo2;

	public void SetInfo()
	{
	}

	public void SetFloorList()
	{
	}

	public void DegmiGodNature_ContentsLimitCheck()
	{
	}

	public void SetPlayRecord(byte playRecord0, byte playRecord1, long playRecord2)
	{
		this.m_PlayRecord0 = playRecord0;
		this.m_PlayRecord1 = playRecord1;
		this.m_PlayRecord2 = playRecord2;
	}

	public void SetRankInfo(int rankInfo0, int rankInfo1, bool rankInfo2)
	{
		this.m_RankInfo0 = rankInfo0;
		this.m_RankInfo1 = rankInfo1;
		this.m_RankInfo2 = rankInfo2;
	}

	public void SetTreasureAllGetBnt()
	{
	}
}
