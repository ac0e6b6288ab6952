using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Agit_MerchantDlg : Form
{
	private AGIT_MERCHANT_SUB_INFO m_MerchantItem;

	public void RefreshInfo()
	{
	}

	public void AddMerchantItem(AGIT_MERCHANT_SUB_INFO merchantItem)
	{
		this.m_MerchantItem = merchantItem;
	}

	public void ClearMerchantItem()
	{
	}
}
