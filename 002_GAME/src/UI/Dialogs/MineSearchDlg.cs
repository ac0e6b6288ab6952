using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineSearchDlg : Form
{
	private int m_Grade0;

	private bool m_Grade1;

	public void SetGrade(int grade0, bool grade1)
	{
		this.m_Grade0 = grade0;
		this.m_Grade1 = grade1;
	}
}
