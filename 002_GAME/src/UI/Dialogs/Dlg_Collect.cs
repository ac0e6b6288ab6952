using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Dlg_Collect : Form
{
	private int m_CollectStart0;

	private int m_CollectStart1;

	private int m_CollectStart2;

	private bool m_CollectStart3;

	public void CollectStart(int collectStart0, int collectStart1, int collectStart2, bool collectStart3)
	{
		this.m_CollectStart0 = collectStart0;
		this.m_CollectStart1 = collectStart1;
		this.m_CollectStart2 = collectStart2;
		this.m_CollectStart3 = collectStart3;
	}
}
