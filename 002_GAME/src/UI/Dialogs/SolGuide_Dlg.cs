using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolGuide_Dlg : Form
{
	private SOLGUIDE_DATA m_SolGuideInfo;

	private int m_GetSolGuideData;

	private SolSlotData m_SolGuideData;

	private byte m_GuideGuiSet;

	public enum AWAKEN_ELEMENT
	{
		MYTH,
		LEGEND,
		IMMORTALITY,
		SOLGUIDE,
		ALCHEMY_SOLDIER,
		ALCHEMY_DEMIGOD
	}

	public void AddSolGuideInfo(SOLGUIDE_DATA solGuideInfo)
	{
		this.m_SolGuideInfo = solGuideInfo;
	}

	public void ClearSolGuideInfo()
	{
	}

	public SolSlotData GetSolGuideData(int solGuideData)
	{
		this.m_GetSolGuideData = solGuideData;
		return this.m_SolGuideData;
	}

	public void SetGuideGuiSet(byte guideGuiSet)
	{
		this.m_GuideGuiSet = guideGuiSet;
	}
}
