using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class TournamentMasterDlg : Form
{
	private bool m_Start;

	private GS_TOURNAMENT_PLAYER_STATE_NFY m_PlayerState;

	private GS_TOURNAMENT_MATCHLIST_INFO m_MatchList;

	public void SetStart(bool start)
	{
		this.m_Start = start;
	}

	public void ChangePlayerState(GS_TOURNAMENT_PLAYER_STATE_NFY changePlayerState)
	{
		this.m_PlayerState = changePlayerState;
	}

	public void SetMatchList(GS_TOURNAMENT_MATCHLIST_INFO matchList)
	{
		this.m_MatchList = matchList;
	}

	public void SetShowList()
	{
	}
}
