using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MythRaid_Lobby_DLG : Form
{
	private int m_PartyRank0;

	private MYTHRAID_RANK_INFO[] m_PartyRank1;

	private int m_SoloRank0;

	private MYTHRAID_RANK_INFO[] m_SoloRank1;

	public void SetPartyRank(int partyRank0, MYTHRAID_RANK_INFO[] partyRank1)
	{
		this.m_PartyRank0 = partyRank0;
		this.m_PartyRank1 = partyRank1;
	}

	public void SetSoloRank(int soloRank0, MYTHRAID_RANK_INFO[] soloRank1)
	{
		this.m_SoloRank0 = soloRank0;
		this.m_SoloRank1 = soloRank1;
	}

	public void ShowRank()
	{
	}
}
