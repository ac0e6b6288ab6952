using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ChannelMove_DLG : Form
{
	private CHANNEL_STATE_INFO[] m_ChannelInfo0;

	private int m_ChannelInfo1;

	public void SetChannelInfo(CHANNEL_STATE_INFO[] channelInfo0, int channelInfo1)
	{
		this.m_ChannelInfo0 = channelInfo0;
		this.m_ChannelInfo1 = channelInfo1;
	}
}
