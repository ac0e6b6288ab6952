using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelTowerOpenRoomListDlg : Form
{
	private BABELTOWER_OPENROOMLIST m_OpenRoominfo;

	public short FloorType;

	public void AddOpenRoominfo(BABELTOWER_OPENROOMLIST openRoominfo)
	{
		this.m_OpenRoominfo = openRoominfo;
	}

	public void InitOpemRoomList()
	{
	}

	public void ShowInfo()
	{
	}
}
