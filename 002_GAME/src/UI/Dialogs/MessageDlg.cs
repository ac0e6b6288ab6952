using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MessageDlg : Form
{
	private string m_Message0;

	private string m_Message1;

	public void AddMessage(string message0, string message1)
	{
		this.m_Message0 = message0;
		this.m_Message1 = message1;
	}
}
