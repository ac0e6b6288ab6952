using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ChallengePopupDlg : Form
{
	private short m_PopupInfo0;

	private short m_PopupInfo1;

	public void SetPopupInfo(short popupInfo0, short popupInfo1)
	{
		this.m_PopupInfo0 = popupInfo0;
		this.m_PopupInfo1 = popupInfo1;
	}
}
