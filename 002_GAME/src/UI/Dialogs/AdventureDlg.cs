using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class AdventureDlg : Form
{
	private static int m_AdventurePage;

	private bool m_VisibleTitle;

	public GAME.eADVENTURE_MODE AdventureMode;

	public void DrawAdventure()
	{
	}

	public void GetStarRewardInfo()
	{
	}

	public static void SetAdventurePage(int adventurePage)
	{
		AdventureDlg.m_AdventurePage = adventurePage;
	}

	public static void SetAdventureReapeatHardPage()
	{
	}

	private CQuest m_CurrentQuest;

	public static int GetAdventurePage()
	{
		return AdventureDlg.m_AdventurePage;
	}

	/// <summary>
	/// The quest the adventure page points at, as last given by SetCurrentQuest (null if none).
	/// </summary>
	public CQuest GetCurrentQuest()
	{
		return this.m_CurrentQuest;
	}

	public void SetCurrentQuest(CQuest quest)
	{
		this.m_CurrentQuest = quest;
	}

	public void RefreshBabelTowerHidden_State()
	{
	}

	public void SetAdventurePointShow()
	{
	}

	public void SetAdventureVipInfo()
	{
	}

	public void SetVisibleTitle(bool visible)
	{
		this.m_VisibleTitle = visible;
	}

	public void ShowNextPage()
	{
	}
}
