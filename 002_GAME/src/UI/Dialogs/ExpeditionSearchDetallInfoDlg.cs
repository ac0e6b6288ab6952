using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ExpeditionSearchDetallInfoDlg : Form
{
	private PROTOCOL.GAME.GS_EXPEDITION_DETAILINFO_ACK m_ExpeditionInfo0;

	private eExpeditionSearchDetailInfo_Mode m_ExpeditionInfo1;

	private byte m_ExpeditionSearchData0;

	private short m_ExpeditionSearchData1;

	private int m_ExpeditionSearchData2;

	private short m_ExpeditionSearchData3;

	private int m_ExpeditionSearchData4;

	public void SetExpeditionInfo(PROTOCOL.GAME.GS_EXPEDITION_DETAILINFO_ACK expeditionInfo0, eExpeditionSearchDetailInfo_Mode expeditionInfo1)
	{
		this.m_ExpeditionInfo0 = expeditionInfo0;
		this.m_ExpeditionInfo1 = expeditionInfo1;
	}

	public void SetExpeditionSearchData(byte expeditionSearchData0, short expeditionSearchData1, int expeditionSearchData2, short expeditionSearchData3, int expeditionSearchData4)
	{
		this.m_ExpeditionSearchData0 = expeditionSearchData0;
		this.m_ExpeditionSearchData1 = expeditionSearchData1;
		this.m_ExpeditionSearchData2 = expeditionSearchData2;
		this.m_ExpeditionSearchData3 = expeditionSearchData3;
		this.m_ExpeditionSearchData4 = expeditionSearchData4;
	}
}
