using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class Battle_Control_Dlg : Form
{
	private int m_AngerlyPoint;

	private int m_GuardianAngelEffectStart;

	private IUIObject m_OnClickRetreat;

	private int m_AngelAngerlyPointForce;

	private short m_DemigodPointGage0;

	private int m_DemigodPointGage1;

	public long Angelskill_Invoke_PersonID;

	public void UpdateBattleSkillData()
	{
	}

	public void SetAngerlyPoint(int angerlyPoint)
	{
		this.m_AngerlyPoint = angerlyPoint;
	}

	public void GuardianAngelEffectStart(int guardianAngelEffectStart)
	{
		this.m_GuardianAngelEffectStart = guardianAngelEffectStart;
	}

	public void OnClickRetreat(IUIObject onClickRetreat)
	{
		this.m_OnClickRetreat = onClickRetreat;
	}

	public void SetAngelAngerlyPointForce(int angelAngerlyPointForce)
	{
		this.m_AngelAngerlyPointForce = angelAngerlyPointForce;
	}

	public void SetDemigodPointGage(short demigodPointGage0, int demigodPointGage1)
	{
		this.m_DemigodPointGage0 = demigodPointGage0;
		this.m_DemigodPointGage1 = demigodPointGage1;
	}
}
