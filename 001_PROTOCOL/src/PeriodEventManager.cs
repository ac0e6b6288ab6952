/*
 * Singleton holding the event design tables and the set of event objects now running, keyed by
 * event type byte. The tables are period event definitions, rank control rows, and reward rows
 * grouped by event type. Each table has a Clear_ and an Add_ method; definition and rank rows
 * reject duplicate keys, while reward rows are appended freely. Set_CurrentPeriodEvent builds the
 * matching CPeriodEvent subclass from server info and registers it once per type. Both it and
 * Del_CurrentPeriodEvent refresh the event dialog, the character info dialog and the lobby notice.
 * The DAU counter is kept separately and reset together with the running events.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

public class PeriodEventManager : NrTSingleton<PeriodEventManager>
{
    /// <summary>
    /// Written only by Set_PeriodEventDau, and only for the DAU event type;
    /// Clear_CurrentPeriodEvent resets it to 0.
    /// </summary>
    private int m_i32Dau = 0; // Dau 누적값
    private List<PERIOD_EVENT_DATA> m_ListPeriodEventData = new List<PERIOD_EVENT_DATA>();  // 기획 DB 데이터

    private List<RANK_CONTROL_DATA> m_ListRankControlData = new List<RANK_CONTROL_DATA>();  // 기획 DB 데이터

    private Dictionary<byte, List<PERIOD_EVENT_REWARD_DATA>> m_dicPeriodEventRewardData = new Dictionary<byte, List<PERIOD_EVENT_REWARD_DATA>>(); // 기획 DB 데이터

    /// <summary>
    /// Holds at most one event object per type byte; Set_CurrentPeriodEvent keeps the first one
    /// registered.
    /// </summary>
    private Dictionary<byte, CPeriodEvent> m_dicCurrentPeriodEvent = new Dictionary<byte, CPeriodEvent>(); // 현재 진행중인 이벤트

    /// <summary>
    /// Private, so code outside the class cannot construct an instance directly.
    /// </summary>
    private PeriodEventManager() { }

    public void Clear_RankControlData()
    {
        m_ListRankControlData.Clear();
    }

    public void Add_RankControlData(RANK_CONTROL_DATA _pData)
    {
        if (_pData == null)
            return;

        // Rows whose m_i32RankUnique is already stored are dropped, so the first row for a key
        // wins.
        if (IsRankControlData(_pData.m_i32RankUnique))
            return;

        m_ListRankControlData.Add(_pData);

    }

    public bool IsRankControlData(int nType)
    {
        foreach (var data in m_ListRankControlData)
        {
            if (data == null) continue;

            if (data.m_i32RankUnique == nType)

                return true;
        }
        return false;
    }

    public RANK_CONTROL_DATA Get_RankControlData(int _i8Type)
    {
        // Linear scan that returns the first row with a matching m_i32RankUnique, or null when
        // none matches.
        for (int i = 0; i < m_ListRankControlData.Count; ++i)
        {
            if (m_ListRankControlData[i].m_i32RankUnique != _i8Type)
                continue;

            return m_ListRankControlData[i];
        }

        return null;
    }


    public void Clear_PeriodEventData()
    {
        m_ListPeriodEventData.Clear();
    }

    public void Add_PeriodEventData(PERIOD_EVENT_DATA _pData)
    {
        if (_pData == null)
            return;

        // The first definition for an m_i8Type is kept, and later rows with the same type are
        // ignored.
        if (IsPeriodEventData(_pData.m_i8Type))
            return;

        m_ListPeriodEventData.Add(_pData);
    }

    public bool IsPeriodEventData(byte nType)
    {
        foreach (var data in m_ListPeriodEventData)
        {
            if (data == null) continue;

            if (data.m_i8Type == nType)

                return true;
        }
        return false;
    }


    public PERIOD_EVENT_DATA Get_PeriodEventData(byte _i8Type)
    {
        for (int i = 0; i < m_ListPeriodEventData.Count; ++i)
        {
            if (m_ListPeriodEventData[i].m_i8Type != _i8Type)
                continue;

            return m_ListPeriodEventData[i];
        }

        return null;
    }

    public void Clear_PeriodEventRewardData()
    {
        m_dicPeriodEventRewardData.Clear();
    }

    public void Add_PeriodEvenRewardData(PERIOD_EVENT_REWARD_DATA _pData)
    {
        if (_pData == null)
            return;

        // Reward rows are grouped by event type in arrival order; rows with equal m_i8index are
        // all kept, and the index lookup below returns the first of them.
        if (m_dicPeriodEventRewardData.ContainsKey(_pData.m_i8Type))
        {
            m_dicPeriodEventRewardData[_pData.m_i8Type].Add(_pData);
        }
        else
        {
            List<PERIOD_EVENT_REWARD_DATA> listData = new List<PERIOD_EVENT_REWARD_DATA>();
            listData.Add(_pData);
            m_dicPeriodEventRewardData.Add(_pData.m_i8Type, listData);
        }
    }

    public List<PERIOD_EVENT_REWARD_DATA> Get_PeriodEventRewardData(byte _i8Type)
    {
        // Returns the stored list itself, or null for an unknown type, unlike
        // CPeriodEventUserData.GetUserDataList, which returns an empty list.
        if (m_dicPeriodEventRewardData.ContainsKey(_i8Type) == false)
            return null;

        return m_dicPeriodEventRewardData[_i8Type];
    }

    /// <summary>
    /// Event classes use this to find the threshold row for one reward: type 2 with index 3 returns
    /// the first row in type 2's list whose m_i8index is 3, or null.
    /// </summary>
    public PERIOD_EVENT_REWARD_DATA Get_PeriodEventRewardData(byte _i8Type, byte _i8Index)
    {
        if (m_dicPeriodEventRewardData.ContainsKey(_i8Type) == false)
            return null;

        for (int i = 0; i < m_dicPeriodEventRewardData[_i8Type].Count; ++i)
        {
            if (m_dicPeriodEventRewardData[_i8Type][i].m_i8index == _i8Index)
            {
                return m_dicPeriodEventRewardData[_i8Type][i];
            }
        }

        return null;
    }

    public void Clear_CurrentPeriodEvent()
    {
        m_dicCurrentPeriodEvent.Clear();
        //PeriodEvent가 꼬이는 현상 방지를 위해
        //Clear_CurrentPeriodEvent 함수에서 m_i32Dau도 초기화해준다.
        m_i32Dau = 0;
    }

    public void Set_CurrentPeriodEvent(PERIOD_EVENT_INFO _pInfo)
    {
        // While the content-limit check reports period events as limited, nothing is registered
        // and no notice refresh runs.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsPeriodEventLimit())
            return;

        // A type that is already running keeps its existing object, and the new info is not
        // applied to it.
        if (m_dicCurrentPeriodEvent.ContainsKey(_pInfo.i8Type))
            return;

        // A type without a class in Get_PeriodEventClassByType gives null and is skipped.
        CPeriodEvent pPeriodEvent = Get_PeriodEventClassByType(_pInfo.i8Type);
        if (pPeriodEvent == null)
            return;

        // The info is set before the object is stored, so anything reading the dictionary sees a
        // configured event.
        pPeriodEvent.SetEventInfo(_pInfo);

        m_dicCurrentPeriodEvent.Add(_pInfo.i8Type, pPeriodEvent);

        Update_PeriodEventNotice();
    }

    public void Del_CurrentPeriodEvent(byte _i8Type)
    {
        // Unknown types return early, so no dialog refresh happens for them.
        if (Is_CurrentPeriodEvent(_i8Type) == false)
            return;

        m_dicCurrentPeriodEvent.Remove(_i8Type);

        Update_PeriodEventNotice();
    }

    public CPeriodEvent Get_CurrentPeriodEvent(byte _i8Type)
    {
        if (m_dicCurrentPeriodEvent.ContainsKey(_i8Type))
            return m_dicCurrentPeriodEvent[_i8Type];

        return null;
    }

    public bool Is_CurrentPeriodEvent(byte _i8Type)
    {
        return m_dicCurrentPeriodEvent.ContainsKey(_i8Type);
    }

    public int Get_CurrentPeriodEventCount()
    {
        return m_dicCurrentPeriodEvent.Count;
    }

    /// <summary>
    /// Refreshes each UI that shows event state; the two dialogs are updated only if they are
    /// currently loaded, while the lobby notice is always updated.
    /// </summary>
    void Update_PeriodEventNotice()
    {
        NewEventMain_DLG _NewEventMain_DLG = (NewEventMain_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG);
        if (_NewEventMain_DLG != null)
            _NewEventMain_DLG.Init_EventList();

        MyCharInfoDlg pDlg = (MyCharInfoDlg)FormsManager.Instance.GetForm(G_ID.MYCHARINFO_DLG);
        if (pDlg != null)
        {
            pDlg.SetCurrentNoticeUpdate();
        }

        NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
    }

    private CPeriodEvent Get_PeriodEventClassByType(byte _i8Type)
    {
        PERIOD_EVENT_TYPE eType = (PERIOD_EVENT_TYPE)_i8Type;

        // Each call builds a new object, so every registered type owns its own instance; any other
        // type byte falls through to null.
        switch (eType)
        {
            case PERIOD_EVENT_TYPE.PERIOD_CHANGE: return new CPeriodEvent_PeriodChange();       // 기간별 상품 이벤트
            case PERIOD_EVENT_TYPE.DAILY_CHANGE: return new CPeriodEvent_DailyChange();         // 일일 특가 상품 이벤트
            case PERIOD_EVENT_TYPE.SPECIAL_PRICE_PACKAGE: return new CPeriodEvent_SpecialPricePackage(); // 할인 패키지
            case PERIOD_EVENT_TYPE.BABEL_TOWER: return new PeriodEvent_BabelTower();        // 바벨탑. 위상차원 이벤트
            case PERIOD_EVENT_TYPE.DAU: return new CPeriodEvent_Dau();                        // 모두 과금상자
            case PERIOD_EVENT_TYPE.CHALLENGE: return new CPeriodEvent_Challenge();             //  요일 챌린지
        }

        return null;
    }

    public int Get_periodEventDau()
    {
        return m_i32Dau;
    }

    public void Set_PeriodEventDau(byte i8EventType, int i32Dau)
    {
        // Values sent for any other event type are ignored.
        if (i8EventType == (byte)PERIOD_EVENT_TYPE.DAU)
            m_i32Dau = i32Dau;

    }

}
