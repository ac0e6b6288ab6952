using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Item_Box_RareRandom_Dlg : Form
{
	private GAME.ITEM m__Item_Complete0;

	private int m__Item_Complete1;

	private int m__Item_Complete2;

	public void Set_Item_Complete(GAME.ITEM _Item_Complete0, int _Item_Complete1, int _Item_Complete2)
	{
		this.m__Item_Complete0 = _Item_Complete0;
		this.m__Item_Complete1 = _Item_Complete1;
		this.m__Item_Complete2 = _Item_Complete2;
	}
}
