using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class EmoticonDlg : Form
{
	private CHAT_TYPE m_CharType;

	private int m__ParentWindowID;

	public void SetCharType(CHAT_TYPE charType)
	{
		this.m_CharType = charType;
	}

	public void Set_ParentWindowID(int _ParentWindowID)
	{
		this.m__ParentWindowID = _ParentWindowID;
	}
}
