using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class DirectionDLG : Form
{
	private DirectionDLG.eDIRECTIONTYPE m_Direction0;

	private int m_Direction1;

	public enum eDIRECTIONTYPE
	{
		eDIRECTION_BABEL,
		eDIRECTION_MYTHRAID,
		eDIRECTION_BATCHENTER
	}

	public enum eDIRECTION_BABEL
	{
		BABEL_TOWER,
		BABEL_ABYSS
	}

	public enum eDIRECTION_MYTHRAID
	{
		MAIN_MYTHRAID_DIRECT
	}

	public void ShowDirection(DirectionDLG.eDIRECTIONTYPE direction0, int direction1)
	{
		this.m_Direction0 = direction0;
		this.m_Direction1 = direction1;
	}
}
