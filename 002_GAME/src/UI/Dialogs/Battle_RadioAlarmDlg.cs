using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_RadioAlarmDlg : Form
{
	private eBATTLE_RADIO_ALARM m_GetAlarmTextKey;

	private string m_AlarmTextKey;

	public string GetAlarmTextKey(eBATTLE_RADIO_ALARM alarmTextKey)
	{
		this.m_GetAlarmTextKey = alarmTextKey;
		return this.m_AlarmTextKey;
	}
}
