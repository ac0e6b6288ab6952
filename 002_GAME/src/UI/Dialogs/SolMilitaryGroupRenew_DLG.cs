using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class SolMilitaryGroupRenew_DLG : Form
{
	private NkSoldierInfo m_RefereshSelectSolInfo;

	private NkSoldierInfo m_SoldierUpdate;

	private NkSoldierInfo m_EquipItem;

	private NkSoldierInfo m_ShowSoldier;

	private NkSoldierInfo m_SelectedSolinfo;

	private NkSoldierInfo m_SkillInfo;

	private NkSoldierInfo m_SolInfo;

	private GAME.ITEM m_ArtifactAttach;

	private int m_LaderChangeInfo;

	private bool m_ShowReincarnation;

	public void RefreshSolList()
	{
	}

	public void RefereshSelectSolInfo(NkSoldierInfo refereshSelectSolInfo)
	{
		this.m_RefereshSelectSolInfo = refereshSelectSolInfo;
	}

	public void MakeSolListAndSort()
	{
	}

	public void CheckSkillUpSolNum()
	{
	}

	public void SetSoldierUpdate(NkSoldierInfo soldierUpdate)
	{
		this.m_SoldierUpdate = soldierUpdate;
	}

	public void RefreshEquipItem(NkSoldierInfo equipItem)
	{
		this.m_EquipItem = equipItem;
	}

	public void BackupReadySolListScrollData()
	{
	}

	public void ChangeShowSoldier(NkSoldierInfo changeShowSoldier)
	{
		this.m_ShowSoldier = changeShowSoldier;
	}

	public NkSoldierInfo GetSelectedSolinfo()
	{
		return this.m_SelectedSolinfo;
	}

	public void RefreshSkillInfo(NkSoldierInfo skillInfo)
	{
		this.m_SkillInfo = skillInfo;
	}

	public void RefreshSolInfo(NkSoldierInfo solInfo)
	{
		this.m_SolInfo = solInfo;
	}

	public void CheckSelectedSol()
	{
	}

	public void ReCheckRingOpen()
	{
	}

	public void RefreshBattleSolList()
	{
	}

	public void RefreshSelectedSoldier()
	{
	}

	public void RefreshSolWarehouse()
	{
	}

	public void RefreshSolWarehouseAdd()
	{
	}

	public void SetArtifactAttach(GAME.ITEM artifactAttach)
	{
		this.m_ArtifactAttach = artifactAttach;
	}

	public void SetCostumeButton()
	{
	}

	public void SetLaderChangeInfo(int laderChangeInfo)
	{
		this.m_LaderChangeInfo = laderChangeInfo;
	}

	public void SetSeletSolFightPower()
	{
	}

	public void SetShowReincarnation(bool showReincarnation)
	{
		this.m_ShowReincarnation = showReincarnation;
	}
}
