using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class MythRaid_GuardianSelect_DLG : Form
{
	private short m_InsertUserGuardianData0;

	private string m_InsertUserGuardianData1;

	public void InsertUserGuardianData(short insertUserGuardianData0, string insertUserGuardianData1)
	{
		this.m_InsertUserGuardianData0 = insertUserGuardianData0;
		this.m_InsertUserGuardianData1 = insertUserGuardianData1;
	}
}
