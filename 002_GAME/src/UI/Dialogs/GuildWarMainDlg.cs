using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class GuildWarMainDlg : Form
{
	private GS_GUILDWAR_INFO_ACK m_Info;

	public void SetApplyButton()
	{
	}

	public void SetInfo(GS_GUILDWAR_INFO_ACK info)
	{
		this.m_Info = info;
	}
}
