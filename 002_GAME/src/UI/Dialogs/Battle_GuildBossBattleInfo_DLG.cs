using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_GuildBossBattleInfo_DLG : Form
{
	private int m_UpperRankerInfo0;

	private int m_UpperRankerInfo1;

	private long m_UpperRankerInfo2;

	public void UpdateUpperRankerInfo(int upperRankerInfo0, int upperRankerInfo1, long upperRankerInfo2)
	{
		this.m_UpperRankerInfo0 = upperRankerInfo0;
		this.m_UpperRankerInfo1 = upperRankerInfo1;
		this.m_UpperRankerInfo2 = upperRankerInfo2;
	}
}
