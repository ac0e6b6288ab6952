using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemBoxContinue_Dlg : Form
{
	private GAME.ITEM m_ItemData0;

	private ItemBoxContinue_Dlg.SHOW_TYPE m_ItemData1;

	private GS_BOX_USE_ACK m_Data;

	public enum SHOW_TYPE
	{
		ITEM_TICKET,
		ITEM_INSTANTEXCHANGE,
		ITEM_ITEMGACHA,
		ITEM_LEGEND
	}

	public void SetItemData(GAME.ITEM itemData0, ItemBoxContinue_Dlg.SHOW_TYPE itemData1)
	{
		this.m_ItemData0 = itemData0;
		this.m_ItemData1 = itemData1;
	}

	public void RefreshData(GS_BOX_USE_ACK data)
	{
		this.m_Data = data;
	}
}
