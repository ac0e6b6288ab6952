using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ColosseumBattleRecordDlg : Form
{
	private COLOSSEUM_RECORDINFO m_RecordInfo;

	public void AddRecordInfo(COLOSSEUM_RECORDINFO recordInfo)
	{
		this.m_RecordInfo = recordInfo;
	}
}
