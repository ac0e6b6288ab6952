using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemTooltipDlg_Second : Form
{
	private int m_ItemSocket_Select0;

	private bool m_ItemSocket_Select1;

	public void SetItemSocket_Select(int itemSocket_Select0, bool itemSocket_Select1)
	{
		this.m_ItemSocket_Select0 = itemSocket_Select0;
		this.m_ItemSocket_Select1 = itemSocket_Select1;
	}
}
