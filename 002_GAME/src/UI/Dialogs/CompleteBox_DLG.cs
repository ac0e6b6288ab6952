using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class CompleteBox_DLG : Form
{
	private PROTOCOL.GAME.GS_ITEMEVOLUTION_ACK m_EvolutionResultData;

	private GS_ITEMEXCHANGE_ACK m_ExchangeResultData;

	public void SetEvolutionResultData(PROTOCOL.GAME.GS_ITEMEVOLUTION_ACK evolutionResultData)
	{
		this.m_EvolutionResultData = evolutionResultData;
	}

	public void SetExchangeResultData(GS_ITEMEXCHANGE_ACK exchangeResultData)
	{
		this.m_ExchangeResultData = exchangeResultData;
	}
}
