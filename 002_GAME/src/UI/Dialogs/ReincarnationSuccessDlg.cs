using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ReincarnationSuccessDlg : Form
{
	private int m_Result0;

	private int m_Result1;

	public void SetResult(int result0, int result1)
	{
		this.m_Result0 = result0;
		this.m_Result1 = result1;
	}
}
