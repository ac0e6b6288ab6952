using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NewGuildMainDlg : Form
{
	private bool m_IsDeclareWarTarget;

	private string m_DeclareWarInfo0;

	private string m_DeclareWarInfo1;

	public void SetButton()
	{
	}

	public void SetIsDeclareWarTarget(bool isDeclareWarTarget)
	{
		this.m_IsDeclareWarTarget = isDeclareWarTarget;
	}

	public void Send_GS_DECLAREWAR_LIST_REQ()
	{
	}

	public void ClearDeclareWarList()
	{
	}

	public void SetDeclareWarInfo(string declareWarInfo0, string declareWarInfo1)
	{
		this.m_DeclareWarInfo0 = declareWarInfo0;
		this.m_DeclareWarInfo1 = declareWarInfo1;
	}

	public void SetDeclareWarInfoEnd()
	{
	}
}
