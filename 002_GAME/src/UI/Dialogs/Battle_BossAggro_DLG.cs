using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_BossAggro_DLG : Form
{
	private int m_BossImmuneCount;

	private long m_AdventSoldier0;

	private short m_AdventSoldier1;

	private GS_BATTLE_BOSS_AGGRO_NFY m_AggroSolInfo;

	public void SetBossImmuneCount(int bossImmuneCount)
	{
		this.m_BossImmuneCount = bossImmuneCount;
	}

	public void UpdateBossInfo()
	{
	}

	public void SetAdventSoldier(long adventSoldier0, short adventSoldier1)
	{
		this.m_AdventSoldier0 = adventSoldier0;
		this.m_AdventSoldier1 = adventSoldier1;
	}

	public void UpdateAggroSolInfo(GS_BATTLE_BOSS_AGGRO_NFY aggroSolInfo)
	{
		this.m_AggroSolInfo = aggroSolInfo;
	}
}
