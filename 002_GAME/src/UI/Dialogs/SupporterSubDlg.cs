using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SupporterSubDlg : Form
{
	private PROTOCOL.WORLD.WS_SUPPORTER_ADD_ACK m_SUPPORTER_ADD_ACK;

	public void SetSUPPORTER_ADD_ACK(PROTOCOL.WORLD.WS_SUPPORTER_ADD_ACK sUPPORTER_ADD_ACK)
	{
		this.m_SUPPORTER_ADD_ACK = sUPPORTER_ADD_ACK;
	}
}
