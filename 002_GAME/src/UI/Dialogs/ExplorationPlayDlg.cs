using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ExplorationPlayDlg : Form
{
	private int m_PlayEnd0;

	private int m_PlayEnd1;

	private long m_PlayEnd2;

	private GAME.ITEM m_PlayEnd3;

	public void PlayEnd(int playEnd0, int playEnd1, long playEnd2, GAME.ITEM playEnd3)
	{
		this.m_PlayEnd0 = playEnd0;
		this.m_PlayEnd1 = playEnd1;
		this.m_PlayEnd2 = playEnd2;
		this.m_PlayEnd3 = playEnd3;
	}
}
