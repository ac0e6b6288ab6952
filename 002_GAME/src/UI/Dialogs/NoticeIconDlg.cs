using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NoticeIconDlg : Form
{
	private static GAME.ICON_TYPE m_Icon0;

	private static bool m_Icon1;

	public static void SetIcon(GAME.ICON_TYPE icon0, bool icon1)
	{
		NoticeIconDlg.m_Icon0 = icon0;
		NoticeIconDlg.m_Icon1 = icon1;
	}
}
