using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ItemSkillResult_Dlg : Form
{
	private GS_ENHANCEITEM_ACK m_Data;

	private GS_JEWELRY_SKILLREINFORCE_ACK m_JewelrySkillReinforceData;

	public void SetData(GS_ENHANCEITEM_ACK data)
	{
		this.m_Data = data;
	}

	public void SetJewelrySkillReinforceData(GS_JEWELRY_SKILLREINFORCE_ACK jewelrySkillReinforceData)
	{
		this.m_JewelrySkillReinforceData = jewelrySkillReinforceData;
	}
}
