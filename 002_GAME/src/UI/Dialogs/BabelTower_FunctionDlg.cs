using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelTower_FunctionDlg : Form
{
	private bool m__ChatNew;

	public void Set_ChatNew(bool _ChatNew)
	{
		this.m__ChatNew = _ChatNew;
	}

	public void CheckInjurySoldier()
	{
	}
}
