/*
 * Keeps the player's period-event progress entries and claimed-reward records. Both are split into
 * one bucket per ePERIOD_EVENT_INIT_TYPE value and, inside each bucket, grouped by event type.
 * AddUserData inserts or replaces a progress entry keyed by event type and param type, while
 * AddRewardData appends claim records. Event classes read progress through GetUserData or
 * GetUserDataList and ask IsRewardGet whether a reward type was already claimed.
 * SetRewardDataSendDB only sends a request packet, and within this class only AddRewardData puts
 * records into the claim map.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;

public class CPeriodEventUserData
{
    /// <summary>
    /// Indexed by (int)ePERIOD_EVENT_INIT_TYPE, with MAX as the array length; each dictionary maps
    /// an event type to its progress entries, which AddUserData keeps unique by i32ParamType.
    /// </summary>
    private Dictionary<int, List<PERIOD_EVENT_USER_DATA>>[]            m_UserDataDic   = new Dictionary<int, List<PERIOD_EVENT_USER_DATA>>[(int)ePERIOD_EVENT_INIT_TYPE.MAX];
    /// <summary>
    /// Same layout as m_UserDataDic but holds claim records; several records can share an event
    /// type, and equal records are not merged.
    /// </summary>
    private Dictionary<int, List<PERIOD_EVENT_USER_REWARD_DATA>>[]     m_RewardDataDic = new Dictionary<int, List<PERIOD_EVENT_USER_REWARD_DATA>>[(int)ePERIOD_EVENT_INIT_TYPE.MAX];

    /// <summary>
    /// Fills every array slot with an empty dictionary, so later lookups never meet a null bucket.
    /// </summary>
    public CPeriodEventUserData()
    {
        for (int i = 0; i < (int)ePERIOD_EVENT_INIT_TYPE.MAX; i++)
            m_UserDataDic[i] = new Dictionary<int, List<PERIOD_EVENT_USER_DATA>>();

        for (int i = 0; i < (int)ePERIOD_EVENT_INIT_TYPE.MAX; i++)
            m_RewardDataDic[i] = new Dictionary<int, List<PERIOD_EVENT_USER_REWARD_DATA>>();
    }

    public void AddUserData(ePERIOD_EVENT_INIT_TYPE eInitType, PERIOD_EVENT_USER_DATA tData)
    {
        // Values at or past MAX would index beyond the arrays, so they are dropped without any
        // signal to the caller.
        if (eInitType >= ePERIOD_EVENT_INIT_TYPE.MAX)
            return;

        // A matching event and param type means replace: adding (event 5, param 0, value 3) after
        // (5, 0, 1) leaves one entry with value 3, not two.
        PERIOD_EVENT_USER_DATA tUserData = GetUserData(eInitType, tData.i32EventType, tData.i32ParamType);
        if (tUserData != null)
        {
            SetUserData(eInitType, tData);
        }
        else
        {
            if (m_UserDataDic[(int)eInitType].ContainsKey(tData.i32EventType))
            {
                m_UserDataDic[(int)eInitType][tData.i32EventType].Add(tData);
            }
            else
            {
                List<PERIOD_EVENT_USER_DATA> tList = new List<PERIOD_EVENT_USER_DATA>();
                tList.Add(tData);
                m_UserDataDic[(int)eInitType].Add(tData.i32EventType, tList);
            }
        }
    }

    /// <summary>
    /// Only reached from AddUserData after GetUserData found a match, so the event-type key is
    /// known to exist and the indexer cannot throw here.
    /// </summary>
    private void SetUserData(ePERIOD_EVENT_INIT_TYPE eInitType, PERIOD_EVENT_USER_DATA tData)
    {
        List<PERIOD_EVENT_USER_DATA> tUserDataList = m_UserDataDic[(int)eInitType][tData.i32EventType];

        for (int i = 0; i < tUserDataList.Count; ++i)
        {
            if (tUserDataList[i].i32ParamType == tData.i32ParamType)
            {
                // Replaces the stored reference in place, so the entry keeps its position in the
                // list.
                tUserDataList[i] = tData;
                break;
            }
        }
    }


    public void AddRewardData(ePERIOD_EVENT_INIT_TYPE eInitType, PERIOD_EVENT_USER_REWARD_DATA tData)
    {
        if (eInitType >= ePERIOD_EVENT_INIT_TYPE.MAX)
            return;

        // Appends without looking for an equal record, so claiming the same reward type twice
        // stores two records; IsRewardGet answers true either way.
        if (m_RewardDataDic[(int)eInitType].ContainsKey(tData.i32EventType))
        {
            m_RewardDataDic[(int)eInitType][tData.i32EventType].Add(tData);
        }
        else
        {
            List<PERIOD_EVENT_USER_REWARD_DATA> tList = new List<PERIOD_EVENT_USER_REWARD_DATA>();
            tList.Add(tData);
            m_RewardDataDic[(int)eInitType].Add(tData.i32EventType, tList);
        }
    }

    public List<PERIOD_EVENT_USER_DATA> GetUserDataList(ePERIOD_EVENT_INIT_TYPE eInitType, int i32EventType)
    {
        // When the event type exists, the live list from the dictionary is returned, so a caller
        // that modifies it changes the stored data; otherwise the result is a fresh empty list and
        // never null.
        List<PERIOD_EVENT_USER_DATA> tList = new List<PERIOD_EVENT_USER_DATA>();

        if (eInitType >= ePERIOD_EVENT_INIT_TYPE.MAX)
            return tList;

        if (m_UserDataDic[(int)eInitType].ContainsKey(i32EventType))
            tList = m_UserDataDic[(int)eInitType][i32EventType];

        return tList;
    }

    public PERIOD_EVENT_USER_DATA GetUserData(ePERIOD_EVENT_INIT_TYPE eInitType, int i32EventType, int i32ParamType)
    {
        // Linear search that returns the first entry with a matching param type, or null when the
        // bucket, the event type or the param type is absent.
        List<PERIOD_EVENT_USER_DATA> tUserDataList = GetUserDataList(eInitType, i32EventType);

        for (int i = 0; i < tUserDataList.Count; ++i)
        {
            if (tUserDataList[i].i32ParamType == i32ParamType)
            {
                return tUserDataList[i];
            }
        }

        return null;
    }

    public bool IsRewardGet(ePERIOD_EVENT_INIT_TYPE eInitType, int i32EventType, int i32RewardType)
    {
        bool bRet = false;

        if (eInitType >= ePERIOD_EVENT_INIT_TYPE.MAX)
            return bRet;

        // The result is true if any claim record under the event type has the requested reward
        // type; an out-of-range init type or an unknown event type gives false.
        if (m_RewardDataDic[(int)eInitType].ContainsKey(i32EventType))
        {
            List<PERIOD_EVENT_USER_REWARD_DATA> tList = m_RewardDataDic[(int)eInitType][i32EventType];
            for (int i = 0; i < tList.Count; ++i)
            {
                if (tList[i].i32RewardType == i32RewardType)
                    bRet = true;
            }
        }

        return bRet;
    }

    public void SetRewardDataSendDB(ePERIOD_EVENT_INIT_TYPE eInitType, PERIOD_EVENT_USER_REWARD_DATA tData)
    {
        // Only the init type and the record's event and reward types are sent; other fields of
        // tData are ignored, and the local maps are left unchanged.
        GS_PERIOD_EVENT_USER_REWARD_DATA_SET_REQ req = new GS_PERIOD_EVENT_USER_REWARD_DATA_SET_REQ();

        req.i32InitType = (int)eInitType;
        req.i32EventType = tData.i32EventType;
        req.i32RewardType = tData.i32RewardType;

        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PERIOD_EVENT_USER_REWARD_DATA_SET_REQ, req);
    }

    //=====================================================
    //이벤트 데이터 초기화 - DAILY
    //=====================================================
    public void InitDataMapDaily()
    {
        // Clears only the DAILY bucket of both maps; other init types keep their data.
        m_UserDataDic[(int)ePERIOD_EVENT_INIT_TYPE.DAILY].Clear();
        m_RewardDataDic[(int)ePERIOD_EVENT_INIT_TYPE.DAILY].Clear();
    }

    public void DeleteDataMap(ePERIOD_EVENT_INIT_TYPE eInitType, int i32EventType)
    {
        // Removes the event type from both maps together so progress and claim records stay in
        // step; removing a key that is absent does nothing.
        m_UserDataDic[(int)eInitType].Remove(i32EventType);            
        m_RewardDataDic[(int)eInitType].Remove(i32EventType);
    }
}
