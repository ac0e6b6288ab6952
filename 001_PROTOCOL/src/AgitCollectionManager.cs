/*
 * Holds agit collection entries in a list and reset entries in a dictionary, and answers
 * collection queries. It combines them with the guild's daily-reset counters, a guild constant,
 * the agit level and the player's VIP level. Initialize asks for both tables to be loaded only
 * while the list is still empty. Lookups by character code scan the list in insertion order and
 * return the first match.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using TsLibs;

public class AgitCollectionManager : NrTSingleton< AgitCollectionManager >
{
	private SortedDictionary<GAME.eAGITCOLLECTION_TYPE, AGIT_COLLECTION_DATA > m_sdCollection = null;
    
	private List< AGIT_COLLECTION_DATA > m_AgitCollection = new List<AGIT_COLLECTION_DATA>();
	private Dictionary<short, AGIT_COLLECTION_RESET_DATA > m_AgitCollectionReset = new Dictionary<short, AGIT_COLLECTION_RESET_DATA>();

    private AgitCollectionManager()
    {
        m_AgitCollection.Clear();
    }

    public bool Initialize()
    {
        RealtimeLoadAgitCollection();
        return true;
    }

    public void AddAgitCollectionInfoData( AGIT_COLLECTION_DATA data )
    {
        if (data == null) return;

        // Entries whose collect type is zero or negative are rejected.
        if (data.m_nCollectType <= 0) return;

        // List.Contains compares by reference unless the type defines its own equality, so a
        // separate object with the same values is still added.
        if (m_AgitCollection.Contains(data)) return;

        m_AgitCollection.Add( data );
    }

    public void AddResetInfoData(AGIT_COLLECTION_RESET_DATA data)
    {
        // The key is bCountIndex cast to short; the first entry for an index is kept, and later
        // ones with the same index are ignored.
        if (m_AgitCollectionReset.ContainsKey((short)data.bCountIndex)) return;

        m_AgitCollectionReset.Add((short)data.bCountIndex, data);
    }

    public AGIT_COLLECTION_RESET_DATA GetResetInfoData(short index)
    {
        // Returns null for an unknown index instead of throwing.
        if (m_AgitCollectionReset.ContainsKey(index) == false) return null;

        return m_AgitCollectionReset[index];
    }

    public SByte GetCollectionType( SByte nType )
    {
        // Returns the given type unchanged.
        return nType;
    }

    public bool IsCollection(string strCode )
    {
        foreach (AGIT_COLLECTION_DATA data in m_AgitCollection)
        {
            if (data.m_strCollectCharCode == strCode)
                return true;
        }
        return false;
    }


    public AGIT_COLLECTION_DATA GetCollectionInfo(string strCode )
    {
        foreach( AGIT_COLLECTION_DATA data in m_AgitCollection )
        {
            if (data.m_strCollectCharCode == strCode )
                return data;
        }
        return null;
    }

    public byte GetCollectionCount()
    {
        MEMBER_DAILYRESET_INFO resetInfo = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();
        // With no daily reset info, the count is 0.
        if( resetInfo == null ) return 0;

        return resetInfo.i32AgitCollectionCount;
    }

    public byte GetCollectionResetCount()
    {
        MEMBER_DAILYRESET_INFO resetInfo = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();
        if (resetInfo == null) return 0;

        return resetInfo.i32AgitCollectionResetCount;
    }

    public int CanGetAgitCollectionCount()
    {
        NEWGUILD_CONSTANT constant = NewGuildConstant_Manager.GetInstance().GetData( GAME.eNEWGUILD_CONSTANT.AGIT_COLLECT_MAXCOUNT );
        // If the max-count constant is missing, nothing can be collected.
        if (constant == default(NEWGUILD_CONSTANT)) return 0;

        
        // The result is the maximum minus collections already used, for example 10 - 3 = 7; it
        // goes negative if the used count exceeds the maximum.
        return (int)constant.i64Value - GetCollectionCount();
    }

    public bool CanGetAgitCollectionLevel( int nCharKind )
    {
        NrCharKindInfo kindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
        if (kindInfo == null) return false;

        AGIT_COLLECTION_DATA colInfo =  NrTSingleton<AgitCollectionManager>.Instance.GetCollectionInfo(kindInfo.GetCode());
        if (colInfo != null)
        {
            // True only when the required agit level is at most the guild's current level: a
            // requirement of 3 passes at level 3 and fails at level 2.
            if (colInfo.m_nAgitLevel <= NrTSingleton<NewGuildManager>.Instance.GetAgitLevel())
                return true;
        }

        return false;
    }


    private void RealtimeLoadAgitCollection()
    {
        // Loading is skipped once the list has entries; if the tables add nothing, every call
        // loads them again.
        if (m_AgitCollection.Count != 0) return;
        Debug.LogError("realtime-RealtimeLoadAgitCollection");

        NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.AGIT_COLLECTION));
        NrTSingleton<TableDataLoad>.Instance.LoadTableData(NrTSingleton<BaseTableDefineManager>.Instance.Create_TableBase(E_BASETABLE_TYPE.AGIT_COLLECTION_RESET));
    }

    public SByte GetAgitCollectMaxResetCount()
    {
        // The player's VIP level selects the maximum reset count, which is narrowed to SByte.
        byte maxCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel;
        return (SByte)NrTSingleton<NrTableVipManager>.Instance.GetAgitCollectResetCountByVipLevel(maxCount);
    }
}
