using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolMilitarySelectDlg : Form
{
	private SolMilitarySelectDlg.LoadType m_LoadType;

	private NkSoldierInfo m_KnightsElement0;

	private byte m_KnightsElement1;

	private eALCHEMY_TYPE m_AlchemyElement0;

	private NkSoldierInfo m_AlchemyElement1;

	private int m_AlchemyElement2;

	private byte m_AlchemyElement3;

	private int m_AlchemyElement4;

	private bool m_AlchemyElement5;

	private int m_CloseByParent;

	private NkSoldierInfo m__KnightsSolSelect;

	public enum LoadType
	{
		SOLMILITARYGROUP_LEADERCHANGE,
		ALCHEMY_ELEMENT,
		KNIGHTS,
		DEMIGOD_KNIGHTS
	}

	public enum eSOL_SORT_TYPE
	{
		SOL_SORT_BY_KNIGHTS
	}

	public int SolSortType;

	public void Refresh()
	{
	}

	public void SetFocus()
	{
	}

	public void SetLoadType(SolMilitarySelectDlg.LoadType loadType)
	{
		this.m_LoadType = loadType;
	}

	public void SetSortList()
	{
	}

	public void SetKnightsElement(NkSoldierInfo knightsElement0, byte knightsElement1)
	{
		this.m_KnightsElement0 = knightsElement0;
		this.m_KnightsElement1 = knightsElement1;
	}

	public void SetAlchemyElement(eALCHEMY_TYPE alchemyElement0, NkSoldierInfo alchemyElement1, int alchemyElement2, byte alchemyElement3, int alchemyElement4, bool alchemyElement5)
	{
		this.m_AlchemyElement0 = alchemyElement0;
		this.m_AlchemyElement1 = alchemyElement1;
		this.m_AlchemyElement2 = alchemyElement2;
		this.m_AlchemyElement3 = alchemyElement3;
		this.m_AlchemyElement4 = alchemyElement4;
		this.m_AlchemyElement5 = alchemyElement5;
	}

	public void CloseByParent(int closeByParent)
	{
		this.m_CloseByParent = closeByParent;
	}

	public void Refresh_KnightsSolSelect(NkSoldierInfo _KnightsSolSelect)
	{
		this.m__KnightsSolSelect = _KnightsSolSelect;
	}
}
