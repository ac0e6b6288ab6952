/*
 * Holds the agit collection entries in memory and answers lookups by character code. Entries
 * arrive through Set_Value from the table parser, and Initialize starts a table load only when
 * nothing is stored yet. Lookups scan the list in order, so the first entry with a matching code
 * wins. The two Can checks pair a lookup with either the player's collection count against a guild
 * constant or the guild's agit level.
 */
using UnityEngine;
using System.Collections.Generic;
using TsLibs;
using PROTOCOL;
using GAME;

public class NrTable_AgitCollection_Manager : NrTSingleton<NrTable_AgitCollection_Manager>
{
	private SortedDictionary< eAGITCOLLECTION_TYPE, AGITCOLLECTION_INFO>		m_sdCollection;
	private List<AGITCOLLECTION_INFO> m_AgitCollection = new List<AGITCOLLECTION_INFO>();
	
	private NrTable_AgitCollection_Manager() {
		m_AgitCollection.Clear();
	}
	
	/// <summary>
	/// 초기화 함수
	/// </summary>
	public bool Initialize()
	{
		RealtimeLoadAgitCollection();

		return true;
	}

	public void Set_Value(AGITCOLLECTION_INFO value)
	{
		// A null value or a non-positive collect type is ignored, so it never appears in lookups.
		if (value == null || value.m_nCollectType <= 0) return;
		// A value that List.Contains already finds is not added a second time.
		if (m_AgitCollection.Contains(value)) return;

		m_AgitCollection.Add(value);
	}

	public sbyte GetCollectionType(sbyte nType)
	{
		return nType;
	}

	public bool IsCollection(string strCode)
	{
		// Linear scan using exact, case-sensitive string comparison; the first match returns.
		foreach (AGITCOLLECTION_INFO info in m_AgitCollection) {
			if (info.m_strCollectCharCode == strCode)
				return true;
		}

		return false;
	}

	public AGITCOLLECTION_INFO GetCollectionInfo(string strCode)
	{
		foreach (AGITCOLLECTION_INFO info in m_AgitCollection) {
			if (info.m_strCollectCharCode == strCode)
				return info;
		}

		return null;
	}
	
	public bool CanGetAgitCollectionCount(int nCharKind)
	{
		// No loaded character with this kind gives false.
		NrCharBase kBase = NrTSingleton<NkCharManager>.Instance.GetCharByCharKind(nCharKind);
	    if (kBase == null) return false;

		AGITCOLLECTION_INFO kCollectionInfo = NrTSingleton<NrTable_AgitCollection_Manager>.Instance.GetCollectionInfo(kBase.GetCharKindInfo().GetCode());
		if (kCollectionInfo == null) return false;

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null) return false;

		NEWGUILD_CONSTANT kCountInfo =  NewGuildConstant_Manager.GetInstance().GetData(GAME.eNEWGUILD_CONSTANT.NC_AGIT_COLLECTION_GIVE_COUNT);
		if (kCountInfo == null) return false;

		// True while the stored count is below the limit; e.g. with a limit of 3, a count of 2
		// gives true and a count of 3 gives false.
		long lMyCollection = kMyCharInfo.GetCharDetail((int)eCHAR_DETAIL.AC_COLLECTION);
		if (lMyCollection < kCountInfo.i64Value)
			return true;

		return false;
	}

	/// <summary>
	/// 아지트 레벨 보상이 있는가
	/// </summary>
	public bool CanGetAgitCollectionLevel(int nCharKind)
	{
		NrCharKindInfo kCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
		if (kCharKindInfo == null) return false;

		AGITCOLLECTION_INFO kCollectionInfo = NrTSingleton<NrTable_AgitCollection_Manager>.Instance.GetCollectionInfo(kCharKindInfo.GetCode());
		// True when the required agit level is at or below the guild's current level; e.g.
		// required 2 with the guild at 3 gives true.
		if (kCollectionInfo != null && (kCollectionInfo.m_nAgitLevel <= NrTSingleton<NewGuildManager>.Instance.GetAgitLevel()))
			return true;

		return false;
	}

	private void RealtimeLoadAgitCollection()
	{
		// A load happens only while the list is empty, so calling Initialize again after entries
		// are stored does nothing.
		if (m_AgitCollection.Count == 0)
		{
			Debug.LogError("realtime-RealtimeLoadAgitCollection");

			NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.AGIT_COLLECTION));
		}
	}
}
