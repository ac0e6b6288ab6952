using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Agit_GoldenEggDramaDlg : Form
{
	private int m_EggType;

	private int m_Item;

	public void SetEggType(int eggType)
	{
		this.m_EggType = eggType;
	}

	public void SetItem(int item)
	{
		this.m_Item = item;
	}
}
