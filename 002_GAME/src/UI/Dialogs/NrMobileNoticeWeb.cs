using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// Kept by the UI for its callers.
/// </summary>
public class NrMobileNoticeWeb
{
	private string m_OnGameQuestion0;

	private string m_OnGameQuestion1;

	private int m_OnGameQuestion2;

	public void OnGameQuestion(string onGameQuestion0, string onGameQuestion1, int onGameQuestion2)
	{
		this.m_OnGameQuestion0 = onGameQuestion0;
		this.m_OnGameQuestion1 = onGameQuestion1;
		this.m_OnGameQuestion2 = onGameQuestion2;
	}

	public void OnPolicyView()
	{
	}
}
