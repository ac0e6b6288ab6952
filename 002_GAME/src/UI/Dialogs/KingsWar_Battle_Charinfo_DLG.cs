using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class KingsWar_Battle_Charinfo_DLG : Form
{
	private BATTLE_KINGSWAR_CHARINFO m_Set;

	public void HiddenName()
	{
	}

	public void Set(BATTLE_KINGSWAR_CHARINFO value)
	{
		this.m_Set = value;
	}
}
