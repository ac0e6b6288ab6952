using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MainMenuDlg : Form
{
	private string m_ItroMsg;

	private long m_TimeData0;

	private long m_TimeData1;

	public void Update_DailyChekcNotice()
	{
	}

	public void SetHP_AuthMessageBox()
	{
	}

	public void SetItroMsg(string itroMsg)
	{
		this.m_ItroMsg = itroMsg;
	}

	public void SetTimeData(long timeData0, long timeData1)
	{
		this.m_TimeData0 = timeData0;
		this.m_TimeData1 = timeData1;
	}

	public void ShowHideButton()
	{
	}

	public void Update_StoryChatNotice()
	{
	}
}
