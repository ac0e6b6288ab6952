using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_MythRaidBattleInfo_DLG : Form
{
	private long m_DamageInfo;

	private string m_PartyBestDamge0;

	private int m_PartyBestDamge1;

	public void UpdateDamageInfo(long damageInfo)
	{
		this.m_DamageInfo = damageInfo;
	}

	public void UpdatePartyBestDamge(string partyBestDamge0, int partyBestDamge1)
	{
		this.m_PartyBestDamge0 = partyBestDamge0;
		this.m_PartyBestDamge1 = partyBestDamge1;
	}
}
