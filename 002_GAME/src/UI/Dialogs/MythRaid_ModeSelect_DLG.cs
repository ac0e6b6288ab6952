using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MythRaid_ModeSelect_DLG : Form
{
	private int m_OpenInfo;

	public void SetOpenInfo(int openInfo)
	{
		this.m_OpenInfo = openInfo;
	}
}
