using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemComposeDlg : Form
{
	private int m_ActionCompose0;

	private int m_ActionCompose1;

	public int m_NowSelectItemCount;

	public void ActionCompose(int actionCompose0, int actionCompose1)
	{
		this.m_ActionCompose0 = actionCompose0;
		this.m_ActionCompose1 = actionCompose1;
	}
}
