using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class PlunderTargetInfoDlg : Form
{

	private string m_TargetInfo0_3;

	private int m_TargetInfo1_3;

	private long m_TargetInfo2_3;

	private bool m_TargetInfoInfiBattle0;

	private string m_TargetInfoInfiBattle1;

	private short m_TargetInfoInfiBattle2;

	private int m_TargetInfoInfiBattle3;

	private int m_TargetInfoInfiBattle4;

	public void SetTargetInfo(string targetInfo0, int targetInfo1, long targetInfo2)
	{
		this.m_TargetInfo0_3 = targetInfo0;
		this.m_TargetInfo1_3 = targetInfo1;
		this.m_TargetInfo2_3 = targetInfo2;
	}

	public void SetTargetInfoInfiBattle(bool targetInfoInfiBattle0, string targetInfoInfiBattle1, short targetInfoInfiBattle2, int targetInfoInfiBattle3, int targetInfoInfiBattle4)
	{
		this.m_TargetInfoInfiBattle0 = targetInfoInfiBattle0;
		this.m_TargetInfoInfiBattle1 = targetInfoInfiBattle1;
		this.m_TargetInfoInfiBattle2 = targetInfoInfiBattle2;
		this.m_TargetInfoInfiBattle3 = targetInfoInfiBattle3;
		this.m_TargetInfoInfiBattle4 = targetInfoInfiBattle4;
	}
}
