using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_ResultDlg_Content : Form
{
	private GS_NEWBOUNTYHUNT_REWARD_NFY m_NewBountyReward;

	public void SetNewBountyReward(GS_NEWBOUNTYHUNT_REWARD_NFY newBountyReward)
	{
		this.m_NewBountyReward = newBountyReward;
	}
}
