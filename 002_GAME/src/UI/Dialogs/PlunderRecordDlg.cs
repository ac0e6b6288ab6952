using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PlunderRecordDlg : Form
{
	private INFIBATTLE_RECORDINFO m_InfiBattleRecordInfo;

	private PLUNDER_RECORDINFO m_PlunderRecordInfo;

	public void AddInfiBattleRecordInfo(INFIBATTLE_RECORDINFO infiBattleRecordInfo)
	{
		this.m_InfiBattleRecordInfo = infiBattleRecordInfo;
	}

	public void AddPlunderRecordInfo(PLUNDER_RECORDINFO plunderRecordInfo)
	{
		this.m_PlunderRecordInfo = plunderRecordInfo;
	}

	public void SetInfiBattleInfo()
	{
	}
}
