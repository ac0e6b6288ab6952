using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class BonusItemInfoDlg : Form
{
	private Action<object> m_ActiveRewardEffect0;

	private GS_NEWEXPLORATION_TREASURE_ACK m_ActiveRewardEffect1;

	private bool m_OkButtonEnable;

	public void ActiveRewardEffect(Action<object> activeRewardEffect0, GS_NEWEXPLORATION_TREASURE_ACK activeRewardEffect1)
	{
		this.m_ActiveRewardEffect0 = activeRewardEffect0;
		this.m_ActiveRewardEffect1 = activeRewardEffect1;
	}

	public void SetOkButtonEnable(bool okButtonEnable)
	{
		this.m_OkButtonEnable = okButtonEnable;
	}
}
