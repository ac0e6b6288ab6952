using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class GuildWarListDlg : Form
{
	private GUILDWAR_MATCH_INFO m_Info;

	private short m_PageText0;

	private short m_PageText1;

	private byte m_TimeSate;

	public void AddInfo(GUILDWAR_MATCH_INFO info)
	{
		this.m_Info = info;
	}

	public void ClaerList()
	{
	}

	public void SetList()
	{
	}

	public void SetPageText(short pageText0, short pageText1)
	{
		this.m_PageText0 = pageText0;
		this.m_PageText1 = pageText1;
	}

	public void SetTimeSate(byte timeSate)
	{
		this.m_TimeSate = timeSate;
	}
}
