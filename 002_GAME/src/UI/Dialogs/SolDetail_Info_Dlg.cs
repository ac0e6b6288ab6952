using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolDetail_Info_Dlg : Form
{
	private SolSlotData m_SolKind;

	private GAME.SOLDIER_INFO m_ElementSolSuccess_1;

	private GAME.SOLDIER_INFO m_ElementSolSuccess0_2;

	private bool m_ElementSolSuccess1_2;

	private long m_GetSelectToolBarRefresh;

	private int m_SelectSolKind;

	private SolDetail_Info_Dlg.eSOLTOOLBAR m_TabButtonHide;

	public enum eSOLTOOLBAR
	{
		eEIEMENTSOL
	}

	public void SetSolKind(SolSlotData solKind)
	{
		this.m_SolKind = solKind;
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

	public void GetSelectToolBarRefresh(long selectToolBarRefresh)
	{
		this.m_GetSelectToolBarRefresh = selectToolBarRefresh;
	}

	public void SetSelectSolKind(int selectSolKind)
	{
		this.m_SelectSolKind = selectSolKind;
	}

	public void SetTabButtonHide(SolDetail_Info_Dlg.eSOLTOOLBAR tabButtonHide)
	{
		this.m_TabButtonHide = tabButtonHide;
	}
}
