using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ReduceMainDlg : Form
{
	private GS_ENHANCEITEM_ACK m_SelectItemInfo;

	private bool m_Enable;

	public void InitRepairData()
	{
	}

	public void RefreshSelectItemInfo(GS_ENHANCEITEM_ACK selectItemInfo)
	{
		this.m_SelectItemInfo = selectItemInfo;
	}

	public void SetEnable(bool enable)
	{
		this.m_Enable = enable;
	}
}
