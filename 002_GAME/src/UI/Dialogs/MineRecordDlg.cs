using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MineRecordDlg : Form
{
	private GS_MINE_BATTLE_RESULT_LIST_ACK m_List0;

	private NkDeserializePacket m_List1;

	public void Refresh_If_NonCompleteList()
	{
	}

	public void SetList(GS_MINE_BATTLE_RESULT_LIST_ACK list0, NkDeserializePacket list1)
	{
		this.m_List0 = list0;
		this.m_List1 = list1;
	}
}
