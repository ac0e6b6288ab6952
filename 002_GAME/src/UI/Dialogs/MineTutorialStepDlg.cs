using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineTutorialStepDlg : Form
{
	private long m_Step;

	public void SetStep(long step)
	{
		this.m_Step = step;
	}
}
