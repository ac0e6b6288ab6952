using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ChangeNameDlg : Form
{
	private int m_NameAck;

	public void ChangeNameAck(int changeNameAck)
	{
		this.m_NameAck = changeNameAck;
	}
}
