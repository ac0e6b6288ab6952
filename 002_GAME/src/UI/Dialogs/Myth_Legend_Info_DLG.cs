using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Myth_Legend_Info_DLG : Form
{
	private int m_SetCharKind;

	private GAME.SOLDIER_INFO m_ElementSolSuccess_1;

	private GAME.SOLDIER_INFO m_ElementSolSuccess0_2;

	private bool m_ElementSolSuccess1_2;

	private NkSoldierInfo m__KnightsMythLegend;

	public void InitSetCharKind(int setCharKind)
	{
		this.m_SetCharKind = setCharKind;
	}

	public void ElementSolSuccess(GAME.SOLDIER_INFO elementSolSuccess)
	{
		this.m_ElementSolSuccess_1 = elementSolSuccess;
	}

	public void ElementSolSuccess(GAME.SOLDIER_INFO elementSolSuccess0, bool elementSolSuccess1)
	{
		this.m_ElementSolSuccess0_2 = elementSolSuccess0;
		this.m_ElementSolSuccess1_2 = elementSolSuccess1;
	}

	public void Set_KnightsMythLegend(NkSoldierInfo _KnightsMythLegend)
	{
		this.m__KnightsMythLegend = _KnightsMythLegend;
	}
}
