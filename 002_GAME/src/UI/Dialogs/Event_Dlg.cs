using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Event_Dlg : Form
{
	private int m__EventInfo_1;

	private GAME.eBUNNING_EVENT m_GetUIListItemContainer;

	private UIListItemContainer m_UIListItemContainer;

	public eEVENT_TYPE m_eCurrentTapIndex;

	public void Refresh_EventInfo()
	{
	}

	public void Refresh_EventInfo(int _EventInfo)
	{
		this.m__EventInfo_1 = _EventInfo;
	}

	public void CurrentEventReq()
	{
	}

	public UIListItemContainer GetUIListItemContainer(GAME.eBUNNING_EVENT uIListItemContainer)
	{
		this.m_GetUIListItemContainer = uIListItemContainer;
		return this.m_UIListItemContainer;
	}

	public void ScheduleEventReq()
	{
	}
}
