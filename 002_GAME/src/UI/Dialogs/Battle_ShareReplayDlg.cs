using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_ShareReplayDlg : Form
{
	private int m_ReplayInfo0;

	private long m_ReplayInfo1;

	public void SetReplayInfo(int replayInfo0, long replayInfo1)
	{
		this.m_ReplayInfo0 = replayInfo0;
		this.m_ReplayInfo1 = replayInfo1;
	}
}
