using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class GameHelpList_Dlg : Form
{
	private string m_ViewType;

	public void SetViewType(string viewType)
	{
		this.m_ViewType = viewType;
	}
}
