using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelTower_ChatDlg : Form
{
	private string m_Msg0;

	private string m_Msg1;

	private string m_Msg2;

	public void RefreshChatInfo()
	{
	}

	public void PushMsg(string msg0, string msg1, string msg2)
	{
		this.m_Msg0 = msg0;
		this.m_Msg1 = msg1;
		this.m_Msg2 = msg2;
	}
}
