using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_Colossum_CharinfoDlg : Form
{
	private string m_Set0;

	private string m_Set1;

	public void Set(string value0, string value1)
	{
		this.m_Set0 = value0;
		this.m_Set1 = value1;
	}

	public void SetStartCountEffect()
	{
	}
}
