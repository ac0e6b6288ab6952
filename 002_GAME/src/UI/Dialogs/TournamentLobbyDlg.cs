using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class TournamentLobbyDlg : Form
{
	private CHAT_TYPE m_GetChatLable;

	private ChatLabel m_ChatLable;

	private int m_CharUnqiue0;

	private int m_CharUnqiue1;

	private GS_TOURNAMENT_LOBBY_SET_ACK m_Data;

	private eTMLOBBY_STEP m_Step0;

	private int m_Step1;

	private string m_UserName0;

	private string m_UserName1;

	public int LobbyIndex;

	public bool m_bUpdate;

	public void SetSolList()
	{
	}

	public ChatLabel GetChatLable(CHAT_TYPE chatLable)
	{
		this.m_GetChatLable = chatLable;
		return this.m_ChatLable;
	}

	public void SetCharUnqiue(int charUnqiue0, int charUnqiue1)
	{
		this.m_CharUnqiue0 = charUnqiue0;
		this.m_CharUnqiue1 = charUnqiue1;
	}

	public void SetData(GS_TOURNAMENT_LOBBY_SET_ACK data)
	{
		this.m_Data = data;
	}

	public void SetStep(eTMLOBBY_STEP step0, int step1)
	{
		this.m_Step0 = step0;
		this.m_Step1 = step1;
	}

	public void SetUserName(string userName0, string userName1)
	{
		this.m_UserName0 = userName0;
		this.m_UserName1 = userName1;
	}
}
