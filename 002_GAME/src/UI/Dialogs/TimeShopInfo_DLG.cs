using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class TimeShopInfo_DLG : Form
{
	private int m_setOpenType;

	public enum eTIMESHOP_LAYER
	{
		TAB_PAGE
	}

	public void setOpenType(int setOpenType)
	{
		this.m_setOpenType = setOpenType;
	}
}
