using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class DLG_AppMemory : Form
{
	private float m_BattleSpeed;

	public void SetBattleSpeed(float battleSpeed)
	{
		this.m_BattleSpeed = battleSpeed;
	}
}
