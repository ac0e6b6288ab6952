using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_Colosseum_WaitDlg : Form
{
	private float m_RemainTime;

	public void SetRemainTime(float remainTime)
	{
		this.m_RemainTime = remainTime;
	}
}
