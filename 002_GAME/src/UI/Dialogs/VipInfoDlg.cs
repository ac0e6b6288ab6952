using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class VipInfoDlg : Form
{
	private byte m_Level0;

	private bool m_Level1;

	public void SetLevel(byte level0, bool level1)
	{
		this.m_Level0 = level0;
		this.m_Level1 = level1;
	}
}
