using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Myth_Evolution_Success_DLG : Form
{
	private NkSoldierInfo m_LoadMyth_Evolurion0;

	private byte m_LoadMyth_Evolurion1;

	private byte m_LoadMyth_Evolurion2;

	public void LoadMyth_Evolurion(NkSoldierInfo loadMyth_Evolurion0, byte loadMyth_Evolurion1, byte loadMyth_Evolurion2)
	{
		this.m_LoadMyth_Evolurion0 = loadMyth_Evolurion0;
		this.m_LoadMyth_Evolurion1 = loadMyth_Evolurion1;
		this.m_LoadMyth_Evolurion2 = loadMyth_Evolurion2;
	}
}
