using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Agit_MainDlg : Form
{
	private NewGuildInventory m_Inven;

	private GS_NEWGUILD_ITEM_LOG_ACK_SUB m_InvenLogData;

	private NEWGUILD_FUND_USE_INFO m_FundUseInfo;

	private int m__PosType0;

	private int m__PosType1;

	private int m_BlinkValueStart;

	public void RefreshInfo()
	{
	}

	public NewGuildInventory GetInven()
	{
		return this.m_Inven;
	}

	public void AddInvenLogData(GS_NEWGUILD_ITEM_LOG_ACK_SUB invenLogData)
	{
		this.m_InvenLogData = invenLogData;
	}

	public void SetList()
	{
	}

	public void AddFundUseInfo(NEWGUILD_FUND_USE_INFO fundUseInfo)
	{
		this.m_FundUseInfo = fundUseInfo;
	}

	public void ClearFundUseInfo()
	{
	}

	public void ClearGuildInvenLog()
	{
	}

	public void RefreshInfoGold()
	{
	}

	public void RefreshInven()
	{
	}

	public void Refresh_PosType(int _PosType0, int _PosType1)
	{
		this.m__PosType0 = _PosType0;
		this.m__PosType1 = _PosType1;
	}

	public void SetBlinkValueStart(int blinkValueStart)
	{
		this.m_BlinkValueStart = blinkValueStart;
	}

	public void SetContributeRewardList()
	{
	}
}
