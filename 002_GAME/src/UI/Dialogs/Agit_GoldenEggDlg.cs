using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Agit_GoldenEggDlg : Form
{
	private int m_Info0;

	private int m_Info1;

	public void SetInfo(int info0, int info1)
	{
		this.m_Info0 = info0;
		this.m_Info1 = info1;
	}
}
