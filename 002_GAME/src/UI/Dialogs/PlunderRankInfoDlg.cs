using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PlunderRankInfoDlg : Form
{
	private eRANK_SHOWTYPE m_Info;

	private PLUNDER_FRIEND_RANKINFO m_FriendRankInfo;

	private PLUNDER_RANKINFO m_RankInfo;

	private PLUNDER_RANKINFO m_TargetInfo_1;

	private string m_TargetInfo0_3;

	private int m_TargetInfo1_3;

	private long m_TargetInfo2_3;

	public void ShowInfo(eRANK_SHOWTYPE info)
	{
		this.m_Info = info;
	}

	public void AddFriendRankInfo(PLUNDER_FRIEND_RANKINFO friendRankInfo)
	{
		this.m_FriendRankInfo = friendRankInfo;
	}

	public void AddRankInfo(PLUNDER_RANKINFO rankInfo)
	{
		this.m_RankInfo = rankInfo;
	}

	public void SetTargetInfo(PLUNDER_RANKINFO targetInfo)
	{
		this.m_TargetInfo_1 = targetInfo;
	}

	public void SetTargetInfo(string targetInfo0, int targetInfo1, long targetInfo2)
	{
		this.m_TargetInfo0_3 = targetInfo0;
		this.m_TargetInfo1_3 = targetInfo1;
		this.m_TargetInfo2_3 = targetInfo2;
	}

	public void ShowTargetInfo()
	{
	}
}
