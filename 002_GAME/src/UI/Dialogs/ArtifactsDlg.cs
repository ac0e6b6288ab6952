using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class ArtifactsDlg : Form
{
	private bool m_Init;

	private NkSoldierInfo m_Sol;

	private GAME.ITEM m_UPGradeAddPercent;

	private bool m_HideChar;

	public bool bWaitLevelUP;

	public bool bWaitUPGrade;

	public void Init(bool value)
	{
		this.m_Init = value;
	}

	public void ShowSolWeaponEffect()
	{
	}

	public void HideSolWeaponEffect()
	{
	}

	public void SetSol(NkSoldierInfo sol)
	{
		this.m_Sol = sol;
	}

	public void SetUPGradeAddPercent(GAME.ITEM uPGradeAddPercent)
	{
		this.m_UPGradeAddPercent = uPGradeAddPercent;
	}

	public void ShowHideChar(bool hideChar)
	{
		this.m_HideChar = hideChar;
	}

	public void OnLevelUp()
	{
	}

	public void OnUPGrade()
	{
	}

	public void OnUpGradeFailed()
	{
	}
}
