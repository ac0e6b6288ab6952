using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolRecruitDlg : Form
{
	private bool m_RecruitButtonEnable;

	private GS_TICKET_SELL_INFO_ACK m_TicketSellInfo0;

	private NkDeserializePacket m_TicketSellInfo1;

	public void SetRecruitButtonEnable(bool recruitButtonEnable)
	{
		this.m_RecruitButtonEnable = recruitButtonEnable;
	}

	public void SetTicketList()
	{
	}

	public void SetTicketSellInfo(GS_TICKET_SELL_INFO_ACK ticketSellInfo0, NkDeserializePacket ticketSellInfo1)
	{
		this.m_TicketSellInfo0 = ticketSellInfo0;
		this.m_TicketSellInfo1 = ticketSellInfo1;
	}
}
