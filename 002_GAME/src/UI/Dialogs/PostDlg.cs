using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PostDlg : Form
{
	private int m_RecvList0;

	private int m_RecvList1;

	private GS_MAILBOX_INFO[] m_RecvList2;

	private PostDlg.eSEND_STATE m_SendState;

	public enum eSEND_STATE
	{
		eSEND_STATE_NEWGUILD
	}

	public void RequestNextRecvList()
	{
	}

	public void ItemSlotClear()
	{
	}

	public void OnCharNameVerified()
	{
	}

	public void SetRecvList(int recvList0, int recvList1, ref GS_MAILBOX_INFO[] recvList2)
	{
		this.m_RecvList0 = recvList0;
		this.m_RecvList1 = recvList1;
		this.m_RecvList2 = recvList2;
	}

	public void SetSendState(PostDlg.eSEND_STATE sendState)
	{
		this.m_SendState = sendState;
	}

	public void ShowGMCount()
	{
	}
}
