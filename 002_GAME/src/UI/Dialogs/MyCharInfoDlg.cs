using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MyCharInfoDlg : Form
{
	private GAME.eBUNNING_EVENT m_MainMenuIconShow0;

	private bool m_MainMenuIconShow1;

	private MyCharInfoDlg.eMYCHARINFO_LAYER m_ShowLayer0;

	private bool m_ShowLayer1;

	private short m_SpecialRecruit_MarkUpdate;

	public enum eMYCHARINFO_LAYER
	{
		PACKAGE
	}

	public void SetCurrentNoticeUpdate()
	{
	}

	public void SetAchieveMentData()
	{
	}

	public void SetQuestMenuIcon()
	{
	}

	public void SetMainMenuIconShow(GAME.eBUNNING_EVENT mainMenuIconShow0, bool mainMenuIconShow1)
	{
		this.m_MainMenuIconShow0 = mainMenuIconShow0;
		this.m_MainMenuIconShow1 = mainMenuIconShow1;
	}

	public void SetShowLayer(MyCharInfoDlg.eMYCHARINFO_LAYER showLayer0, bool showLayer1)
	{
		this.m_ShowLayer0 = showLayer0;
		this.m_ShowLayer1 = showLayer1;
	}

	public void SetSpecialRecruit_MarkUpdate(short specialRecruit_MarkUpdate)
	{
		this.m_SpecialRecruit_MarkUpdate = specialRecruit_MarkUpdate;
	}

	public void SetUserPortrait()
	{
	}
}
