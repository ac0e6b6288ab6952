using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ReforgeResultDlg : Form
{
	private GS_ENHANCEITEM_ACK m_Data;

	public void SetData(GS_ENHANCEITEM_ACK data)
	{
		this.m_Data = data;
	}
}
