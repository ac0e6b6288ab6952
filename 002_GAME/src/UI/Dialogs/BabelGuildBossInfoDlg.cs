using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BabelGuildBossInfoDlg : Form
{
	private NEWGUILD_BOSS_PLAYER_INFO m_PlayerInfo;

	private short m_BossInfo0;

	private byte m_BossInfo1;

	private long m_BossInfo2;

	private byte m_BossInfo3;

	private long m_BossInfo4;

	public void AddPlayerInfo(NEWGUILD_BOSS_PLAYER_INFO playerInfo)
	{
		this.m_PlayerInfo = playerInfo;
	}

	public void InitInfo()
	{
	}

	public void SetBossInfo(short bossInfo0, byte bossInfo1, long bossInfo2, byte bossInfo3, long bossInfo4)
	{
		this.m_BossInfo0 = bossInfo0;
		this.m_BossInfo1 = bossInfo1;
		this.m_BossInfo2 = bossInfo2;
		this.m_BossInfo3 = bossInfo3;
		this.m_BossInfo4 = bossInfo4;
	}
}
