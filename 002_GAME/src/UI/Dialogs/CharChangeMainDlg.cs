using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class CharChangeMainDlg : Form
{
	private bool m_EnableControl;

	private int m_ResultEffect;

	public void SetEnableControl(bool enableControl)
	{
		this.m_EnableControl = enableControl;
	}

	public void ShowResultEffect(int resultEffect)
	{
		this.m_ResultEffect = resultEffect;
	}
}
