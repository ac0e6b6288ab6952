using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class System_Option_Dlg : Form
{
	private byte m_PushSetting0_3;

	private byte m_PushSetting1_3;

	private byte m_PushSetting2_3;

	private byte m_PushSetting0_4;

	private byte m_PushSetting1_4;

	private byte m_PushSetting2_4;

	private bool m_PushSetting3_4;

	private int m_Tab;

	public void SetPushSetting(byte pushSetting0, byte pushSetting1, byte pushSetting2)
	{
		this.m_PushSetting0_3 = pushSetting0;
		this.m_PushSetting1_3 = pushSetting1;
		this.m_PushSetting2_3 = pushSetting2;
	}

	public void SetPushSetting(byte pushSetting0, byte pushSetting1, byte pushSetting2, bool pushSetting3)
	{
		this.m_PushSetting0_4 = pushSetting0;
		this.m_PushSetting1_4 = pushSetting1;
		this.m_PushSetting2_4 = pushSetting2;
		this.m_PushSetting3_4 = pushSetting3;
	}

	public void CheckColosseumInvite()
	{
	}

	public void SetTab(int tab)
	{
		this.m_Tab = tab;
	}
}
