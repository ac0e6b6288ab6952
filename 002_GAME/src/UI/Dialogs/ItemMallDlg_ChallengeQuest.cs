using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemMallDlg_ChallengeQuest : Form
{
	private ItemMallDlg.eMODE m_ShowMode0;

	private bool m_ShowMode1;

	public short _ChallengeQuestUnique;

	public void InitDummyUI()
	{
	}

	public void SetShowMode(ItemMallDlg.eMODE showMode0, bool showMode1)
	{
		this.m_ShowMode0 = showMode0;
		this.m_ShowMode1 = showMode1;
	}
}
