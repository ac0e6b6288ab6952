using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class NewGuildWarRewardInfoDlg : Form
{
	private bool m_RewardButtonEnable;

	private GUILDWAR_RANK_DATA m_GuildData;

	private short m_Page0;

	private short m_Page1;

	public void SetRewardButtonEnable(bool rewardButtonEnable)
	{
		this.m_RewardButtonEnable = rewardButtonEnable;
	}

	public void AddGuildData(GUILDWAR_RANK_DATA guildData)
	{
		this.m_GuildData = guildData;
	}

	public void ClearGuildData()
	{
	}

	public void RefreshRankInfo()
	{
	}

	public void SetPage(short page0, short page1)
	{
		this.m_Page0 = page0;
		this.m_Page1 = page1;
	}
}
