using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolRecruitSuccessDlg : Form
{
	private GAME.SOLDIER_INFO[] m_Image_1;

	private GAME.SOLDIER_INFO m_Image0_2;

	private NkSoldierInfo m_Image1_2;

	private int m_StartSoldierGetBundle0;

	private int m_StartSoldierGetBundle1;

	private int m_BundleIndex;

	private eBundleIndexType m_CheckBundleIndex;

	private bool m_NotifyByRemainSolPost;

	private int m_StartSoldierGetBundle_Myth;

	public enum eBundleIndexType
	{
		BI_DEMIGOD,
		MAX_BI
	}

	public bool bCloseCardOpenDlg;

	public void SetImage(GAME.SOLDIER_INFO[] image)
	{
		this.m_Image_1 = image;
	}

	public void SetImage(GAME.SOLDIER_INFO image0, NkSoldierInfo image1 = null)
	{
		this.m_Image0_2 = image0;
		this.m_Image1_2 = image1;
	}

	public void StartSoldierGetBundle(int startSoldierGetBundle0, int startSoldierGetBundle1)
	{
		this.m_StartSoldierGetBundle0 = startSoldierGetBundle0;
		this.m_StartSoldierGetBundle1 = startSoldierGetBundle1;
	}

	public eBundleIndexType CheckBundleIndex(int checkBundleIndex)
	{
		this.m_BundleIndex = checkBundleIndex;
		return this.m_CheckBundleIndex;
	}

	public void SetNotifyByRemainSolPost(bool notifyByRemainSolPost)
	{
		this.m_NotifyByRemainSolPost = notifyByRemainSolPost;
	}

	public void StartSoldierGetBundle_Myth(int startSoldierGetBundle_Myth)
	{
		this.m_StartSoldierGetBundle_Myth = startSoldierGetBundle_Myth;
	}
}
