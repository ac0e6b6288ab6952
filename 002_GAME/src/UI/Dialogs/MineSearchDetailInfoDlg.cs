using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineSearchDetailInfoDlg : Form
{
	private IUIObject m_OnBtnClickStart;

	private PROTOCOL.GAME.MINE_INFO m_MineIninfo0;

	private long m_MineIninfo1;

	private string m_MineIninfo2;

	private PROTOCOL.GAME.MINE_MILITARY_USER_SOLINFO[] m_MineIninfo3;

	private eMineSearchDetailInfo_Mode m_MineIninfo4;

	public void OnBtnClickStart(IUIObject onBtnClickStart)
	{
		this.m_OnBtnClickStart = onBtnClickStart;
	}

	public void RollBackBattlePos()
	{
	}

	public void SetMineIninfo(PROTOCOL.GAME.MINE_INFO mineIninfo0, long mineIninfo1, string mineIninfo2, PROTOCOL.GAME.MINE_MILITARY_USER_SOLINFO[] mineIninfo3, eMineSearchDetailInfo_Mode mineIninfo4)
	{
		this.m_MineIninfo0 = mineIninfo0;
		this.m_MineIninfo1 = mineIninfo1;
		this.m_MineIninfo2 = mineIninfo2;
		this.m_MineIninfo3 = mineIninfo3;
		this.m_MineIninfo4 = mineIninfo4;
	}
}
