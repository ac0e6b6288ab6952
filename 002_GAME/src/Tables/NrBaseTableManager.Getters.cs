using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>Rows the callers ask for by kind or by their key.</summary>
public partial class NrBaseTableManager
{
	/// <summary>The row type a resource kind stands for.</summary>
	private static Type GetResourceType(NrTableData.eResourceType eType)
	{
		if (eType == NrTableData.eResourceType.cs_arenarank)
		{
			return typeof(ARENA_RANK_DATA);
		}
		// SOLDIER and SOLDIER_INFO are both the hero guide rows.
		return typeof(CHARKIND_SOLDIERINFO);
	}

	public ICollection GetResource_Col(NrTableData.eResourceType eType)
	{
		Dictionary<string, NrTableData> kTable = this.GetTable(GetResourceType(eType));
		return (kTable == null) ? null : kTable.Values;
	}

	public int GetResourceCount(NrTableData.eResourceType eType)
	{
		Dictionary<string, NrTableData> kTable = this.GetTable(GetResourceType(eType));
		return (kTable == null) ? 0 : kTable.Count;
	}

	public ARENA_RANK_DATA GetArenaRankInfo(string strGrade)
	{
		return this.GetResource<ARENA_RANK_DATA>(strGrade);
	}

	public TABLE_ARENA_POINT_DATA GetArenaPointInfo(string strWinCount)
	{
		return this.GetResource<TABLE_ARENA_POINT_DATA>(strWinCount);
	}

	public ECO GetEco(string strEcoUnique)
	{
		return this.GetResource<ECO>(strEcoUnique);
	}

	public MAP_INFO GetMapInfo(string strMapIndex)
	{
		return this.GetResource<MAP_INFO>(strMapIndex);
	}

	public ICollection GetGateInfo_Col()
	{
		return this.GetResource_Col<GATE_INFO>();
	}

	/// <summary>The i-th event dungeon slot of an NPC kind, or null.</summary>
	public EVENTDUNGEON_DATA GetEventDungeonData(int i32CharKind, int i32Index)
	{
		return this.GetResource<EVENTDUNGEON_DATA>(i32CharKind + "_" + i32Index);
	}

	public MYTHDEMIGOD_RAID_BANLIST_DATA GetMythDemiGodRaid_BanListData(string strWeekIndex)
	{
		return this.GetResource<MYTHDEMIGOD_RAID_BANLIST_DATA>(strWeekIndex);
	}

	public MYTHRAID_GUARDIANANGEL_INFO GetMythRaidGuardAngelInfo(short i16GuardianUnique)
	{
		return this.GetResource<MYTHRAID_GUARDIANANGEL_INFO>(i16GuardianUnique.ToString());
	}

	/// <summary>The Facebook invite rewards in table order; empty when the table gave none.</summary>
	public ICollection GetAllFacebookInviteRewardInfo()
	{
		ICollection kCol = this.GetResource_Col<FACEBOOK_INVITEREWARD_INFO>();
		return (kCol == null) ? new FACEBOOK_INVITEREWARD_INFO[0] : kCol;
	}
}
