using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class KingsWar_BattleWait_DLG : Form
{
	private GAME.GUILD_NAME_INFO m_List;

	private short m_CastleID;

	public void AddList(GAME.GUILD_NAME_INFO list)
	{
		this.m_List = list;
	}

	public void Clear()
	{
	}

	public void RepositionItems()
	{
	}

	public void SetCastleID(short castleID)
	{
		this.m_CastleID = castleID;
	}
}
