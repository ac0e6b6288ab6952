using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineWaitMiltaryInfoDlg : Form
{
	private int m_WaitGuildInfo;

	public void GuildImageSetting()
	{
	}

	public void SetWaitGuildInfo(int waitGuildInfo)
	{
		this.m_WaitGuildInfo = waitGuildInfo;
	}
}
