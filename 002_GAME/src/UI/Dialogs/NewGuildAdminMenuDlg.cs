using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NewGuildAdminMenuDlg : Form
{
	private string m_GuildMessage;

	private string m_GuildNotice;

	public void RefreshGuildMessage(string guildMessage)
	{
		this.m_GuildMessage = guildMessage;
	}

	public void RefreshGuildNotice(string guildNotice)
	{
		this.m_GuildNotice = guildNotice;
	}

	public void SetLoadGuildMark()
	{
	}
}
