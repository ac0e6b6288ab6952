/*
 * Shows an event window: a list of regular events from NewEventManager followed by period events
 * from PeriodEventManager, and a content area for the selected row. Selecting a row sets
 * m_pCurEventInfo, and Init_EventInfo then counts its pages and fills the content area by show
 * type. Text and image pages are drawn here with prev/next paging, while challenge, event-info and
 * period-event views are separate forms loaded through FormsManager and placed over the inner
 * background. Those forms are kept in fields, hidden whenever the content changes and closed with
 * this form. Regular rows carry their list index as data and period rows carry the CPeriodEvent,
 * which is how Click_EventList tells them apart.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using UnityForms;

public class NewEventMain_DLG : Form
{
    /// <summary>
    /// Compared against i8ShowType: TEXT_ONLY and IMAGE_ONLY are paged inside this form,
    /// CHALLENGE_DLG and EVENT_DLG open separate forms.
    /// </summary>
    public enum eNEWEVENT_TYPE
    {
        TEXT_ONLY,
        IMAGE_ONLY,
        CHALLENGE_DLG,
        EVENT_DLG,
        MAX
    }

    /// <summary>
    /// Texture that Set_ContextInit puts on m_dtEventTexture to clear the previous picture before
    /// new content is drawn.
    /// </summary>
    private const string EMPTY_TEXTURE = "Com_I_Transparen";
    private PROTOCOL.NEW_EVENTINFO_DATA m_pCurEventInfo;
    private NewEventInfo_DLG m_dlgEventInfo;
    private NewEventChallenge_DLG m_dlgChallengeInfo;
    /// <summary>
    /// One-shot tab request set by Move_ChallegeTab; Set_EventContext passes it to the challenge
    /// form and then resets it, so later visits pass CHALLENGE_NONE.
    /// </summary>
    private ChallengeManager.TYPE m_eChallegeType;
    private CPeriodEventDlg m_dlgPeriodEvent;
    private NewListBox m_nlbEventList;
    private DrawTexture m_dtContextBG;
    private DrawTexture m_dtPageCount;
    private Label m_lbPageCount;
    private Button m_btnPagePrev;
    private Button m_btnPageNext;
    private Label m_lbEventExplain;
    private DrawTexture m_dtEventTexture;
    /// <summary>
    /// 1-based page shown for text and image events; Init_EventPageCount resets it to 1 for each
    /// newly shown event.
    /// </summary>
    private int m_nCurPage = 1;
    /// <summary>
    /// Number of visible pages, never below 1, so an event with no usable page still shows "1 / 1".
    /// </summary>
    private int m_nMaxPage = 1;
    /// <summary>
    /// Regular events in row order: row i of the list box has data i and shows this list's element
    /// i.
    /// </summary>
    private List<NEW_EVENTINFO_DATA> m_lstEventInfo = new List<NEW_EVENTINFO_DATA>();

    /// <summary>
    /// Loads the layout, turns off the closing animation, centres the form and dims the screen
    /// behind it at half opacity.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/Dlg_NeweventMain", G_ID.NEWEVENT_MAIN_DLG, false, true);

        base.bCloseAni = false;
        SetScreenCenter();
        ShowBlackBG(0.5f);
    }

    public override void SetComponent()
    {
        m_nlbEventList = GetControl("ListBox_NewEventList") as NewListBox;
        // Any change of the list selection runs Click_EventList, which swaps the content area.
        m_nlbEventList.AddValueChangedDelegate(new EZValueChangedDelegate(Click_EventList));

        m_dtContextBG = GetControl("DT_Inner") as DrawTexture;
        m_dtPageCount = GetControl("DT_pagecounting") as DrawTexture;
        m_lbPageCount = GetControl("LB_pagecounting") as Label;

        m_btnPagePrev = GetControl("BT_Prev") as Button;
        m_btnPagePrev.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_PagePrev));

        m_btnPageNext = GetControl("BT_Next") as Button;
        m_btnPageNext.AddValueChangedDelegate(new EZValueChangedDelegate(this.Click_PageNext));

        m_lbEventExplain = GetControl("LB_Contents") as Label;
        m_dtEventTexture = GetControl("DT_Texture") as DrawTexture;

        // The list is filled only when IsLimiteEvent is true; otherwise it stays empty,
        // m_pCurEventInfo stays null and the content methods return at once.
        if(true == NrTSingleton<ContentsLimitManager>.Instance.IsLimiteEvent())
        {
            Init_EventList();
        }
    }

    public override void OnClose()
    {
        // The child views are forms loaded through FormsManager on their own, so each one that was
        // loaded is closed here along with this form.
        if (null != m_dlgChallengeInfo)
        {
            m_dlgChallengeInfo.Close();
        }

        if (null != m_dlgEventInfo)
        {
            m_dlgEventInfo.Close();
        }

        if(null != m_dlgPeriodEvent)
        {
            m_dlgPeriodEvent.Close();
        }
    }

    public void Init_EventList()
    {
        // Regular rows are added before period rows, which keeps each regular row's index equal to
        // its index in m_lstEventInfo.
        Set_EventList();
        Add_PeriodEvent();
    }
    /// <summary>
    /// Refreshes the period-event rows. The regular rows are rebuilt from the same events, and the
    /// current event and a selected regular row are kept.
    /// </summary>
    public void Init_EventList2()
    {
        if (null != m_dlgPeriodEvent)
        {
            m_dlgPeriodEvent.SetInit();
        }

        // The selection is read before Clear removes it. Only int data is restored below, so a
        // selected period row is not selected again after the refresh.
        System.Object selData = (null != m_nlbEventList.SelectedItem) ? m_nlbEventList.SelectedItem.Data : null;
        m_nlbEventList.Clear();
        if (0 < m_lstEventInfo.Count)
        {
            Set_EventTitle();
            // Set_EventTitle has just selected row 0; this puts back the earlier regular row, for
            // example row 2 if it was selected before.
            if (selData is int)
            {
                m_nlbEventList.SelectedItem = m_nlbEventList.GetItem((int)selData);
            }
        }

        Add_PeriodEvent();
    }
    public void Set_EventList()
    {
        m_lstEventInfo.Clear();

        NEW_EVENTINFO_DATA data = null;
        // Event ids are 1-based, so loop index 0 asks the manager for id 1, up to id
        // Get_NewEventCount().
        for(int i = 0; i < NrTSingleton<NewEventManager>.Instance.Get_NewEventCount(); ++i)
        {
            data = NrTSingleton<NewEventManager>.Instance.Get_NewEventInfo((byte)(i + 1));

            if (null == data)
                continue;

            // An i8ListOnOff of 1 keeps the event out of the list.
            if (data.i8ListOnOff == 1)
                continue;

            m_lstEventInfo.Add(data);
        }

        // With no listed events, no title rows are built and m_pCurEventInfo keeps whatever it
        // held.
        if (0 == m_lstEventInfo.Count)
        {
            return;
        }

        // The first listed event is the one shown when the list is built.
        m_pCurEventInfo = m_lstEventInfo[0];

        Set_EventTitle();
        Init_EventInfo();
    }

    public void Set_EventTitle()
    {
        m_nlbEventList.Clear();

        for (int i = 0; i < m_lstEventInfo.Count; ++i)
        {
            NewListItem item = new NewListItem(m_nlbEventList.ColumnNum, true, string.Empty);

            // Column 0 holds the title text looked up by key and column 1 a reward marker flag.
            item.SetListItemData(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(m_lstEventInfo[i].i32TitleTextKey.ToString()));

            if (m_lstEventInfo[i].i16EventUnique == (short)NRDEFINE.TOTAL_EVENT_TYPE.CHALLENGE)
            {
                // For a challenge event the marker is set only while challenges are enabled;
                // otherwise column 1 is left unset on this row.
                if (true == NrTSingleton<ContentsLimitManager>.Instance.IsChallenge())
                {
                    if (true == GetChallengeBox())
                    {
                        item.SetListItemData(1, true);
                    }
                    else
                    {
                        item.SetListItemData(1, false);
                    }
                }
            }
            else if(m_lstEventInfo[i].i16EventUnique == (short)NRDEFINE.TOTAL_EVENT_TYPE.BURNING_EVENT)
            {
                // Burning-event rows are marked when any non-Babel burning event has a reward, and
                // Babel-tower rows when the Babel one does.
                if (true == GetEventReward())
                {
                    item.SetListItemData(1, true);
                }
                else
                {
                    item.SetListItemData(1, false);
                }
            }
            else if(m_lstEventInfo[i].i16EventUnique == (short)NRDEFINE.TOTAL_EVENT_TYPE.BABEL_TOWER)
            {
                if (true == GetEventBabelReward())
                {
                    item.SetListItemData(1, true);
                }
                else
                {
                    item.SetListItemData(1, false);
                }
            }
            else
            {
                item.SetListItemData(1, false);
            }

            // The index stored as row data is what Click_EventList and Init_EventList2 read back
            // to find the event.
            item.Data = (System.Object)i;

            m_nlbEventList.Add(item);
        }

        // Only marks row 0 (Click_EventList would show it): the reward handlers call this to
        // refresh the markers, and Set_EventList shows the first event itself.
        m_nlbEventList.SelectedItem = m_nlbEventList.GetItem(0);
        m_nlbEventList.RepositionItems();
    }

    public void Init_EventInfo()
    {
        if(null != m_dlgPeriodEvent)
        {
            m_dlgPeriodEvent.SetInit();
        }

        // 페이지 갯수 구하기
        Init_EventPageCount();
        // 이벤트 컨텍스트 뿌려주기 
        Set_EventContext();
    }

    private void Init_EventPageCount()
    {
        if (null == m_pCurEventInfo)
            return;
    
        // Only text and image events page inside this form; the other show types hide the page
        // counter and buttons.
        if (m_pCurEventInfo.i8ShowType == (int)eNEWEVENT_TYPE.TEXT_ONLY || m_pCurEventInfo.i8ShowType == (int)eNEWEVENT_TYPE.IMAGE_ONLY)
        {
            int nPageCount = 0;
            string strBuf = string.Empty;
             // Checks at most ten page slots. A slot counts when it is not switched off and has
             // content for the show type: a positive text key for TEXT_ONLY, a non-empty texture
             // key for IMAGE_ONLY, with "0" taken as empty. Text keys 12, 0 and 34 in the first
             // three slots with the rest switched off give 2 pages.
             for (int i = 0; i < 10; ++i)
            {
                if(m_pCurEventInfo.arrPageInfo[i].i8PageOnOff == 1)
                    continue;

                strBuf = TKString.NEWString(m_pCurEventInfo.arrPageInfo[i].szTexturekey);
                if (strBuf == "0")
                    strBuf = string.Empty;

                if (m_pCurEventInfo.i8ShowType == (int)eNEWEVENT_TYPE.TEXT_ONLY &&
                    m_pCurEventInfo.arrPageInfo[i].i32TextKey <= 0)
                    continue;
                else if (m_pCurEventInfo.i8ShowType == (int)eNEWEVENT_TYPE.IMAGE_ONLY && 
                    string.IsNullOrEmpty(strBuf))
                    continue;

                ++nPageCount;
            }

            m_nCurPage = 1;
            m_nMaxPage = (nPageCount > 0)? nPageCount : 1;

            m_lbPageCount.SetText(string.Format("{0} / {1}", m_nCurPage, m_nMaxPage));
            m_dtPageCount.Visible = true;
            m_btnPageNext.Visible = true;
            m_btnPagePrev.Visible = true;
        }
        else
        {
            m_lbPageCount.SetText(string.Empty);
            m_dtPageCount.Visible = false;
            m_btnPageNext.Visible = false;
            m_btnPagePrev.Visible = false;
        }
    }

    private void Set_EventContext()
    {
        if (null == m_pCurEventInfo)
            return;

        // Clears the label, the picture and all three child forms first, so only the view chosen
        // below is left visible.
        Set_ContextInit();

        // Turns the 1-based page into an array index and clamps it to the last page: page 1 gives
        // 0, page 3 with a maximum of 2 gives 1. The index is used on arrPageInfo directly.
        int nPage = (m_nCurPage <= 1)? 0: m_nCurPage - 1;
        if(m_nCurPage >= m_nMaxPage)
        {
            nPage = m_nMaxPage - 1;
        }

        switch (m_pCurEventInfo.i8ShowType)
        {
            case (int)eNEWEVENT_TYPE.TEXT_ONLY:
                {
                    string strTextKey = m_pCurEventInfo.arrPageInfo[nPage].i32TextKey.ToString();
                    m_lbEventExplain.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextKey));
                    m_lbPageCount.SetText(string.Format("{0} / {1}", m_nCurPage, m_nMaxPage));
                }
                break;
            case (int)eNEWEVENT_TYPE.IMAGE_ONLY:
                {
                    // Texture keys are read from the "ui/" bundle folder.
                    string strTextureKey = string.Format("ui/{0}", TKString.NEWString(m_pCurEventInfo.arrPageInfo[nPage].szTexturekey));
                    m_dtEventTexture.SetTextureFromBundle(strTextureKey);
                    m_lbPageCount.SetText(string.Format("{0} / {1}", m_nCurPage, m_nMaxPage));
                }
                break;
            case (int)eNEWEVENT_TYPE.CHALLENGE_DLG:
                {
                    // The challenge form is loaded again when none is held or FormsManager no
                    // longer reports it open, and is then kept in m_dlgChallengeInfo for reuse.
                    if (null == m_dlgChallengeInfo ||
                        false == NrTSingleton<FormsManager>.Instance.IsForm(G_ID.CHALLENGE_DLG))
                    {
                        NewEventChallenge_DLG kChallengeDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHALLENGE_DLG) as NewEventChallenge_DLG;

                        if (null != kChallengeDlg)
                        {
                            // Placed at the inner background's position shifted by 5 units on each
                            // axis and 2 less in z than this form; the same placement is used for
                            // the other child forms.
                            kChallengeDlg.SetLocation(m_dtContextBG.GetLocationX() - 5.0f,
                                                GetLocationY() + m_dtContextBG.GetLocationY() - 5.0f,
                                                GetLocationZ() - 2.0f);

                            m_dlgChallengeInfo = kChallengeDlg;
                        }
                    }

                    if (null != m_dlgChallengeInfo)
                    {
                        // Set_Init gets the tab requested by Move_ChallegeTab, or CHALLENGE_NONE
                        // when none was requested.
                        m_dlgChallengeInfo.Set_Init(m_eChallegeType);
                        m_dlgChallengeInfo.Show();
                    }

                    m_lbPageCount.SetText(string.Empty);

                    if (m_eChallegeType != ChallengeManager.TYPE.CHALLENGE_NONE)
                    {
                        m_eChallegeType = ChallengeManager.TYPE.CHALLENGE_NONE;
                    }                    
                }
                break;
            case (int)eNEWEVENT_TYPE.EVENT_DLG:
                {
                    // Same load-or-reuse rule as the challenge form, with the current event passed
                    // through Set_Info.
                    if (null == m_dlgEventInfo ||
                        false == NrTSingleton<FormsManager>.Instance.IsForm(G_ID.NEW_EVENTINFO_DLG))
                    {
                        NewEventInfo_DLG kInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_EVENTINFO_DLG) as NewEventInfo_DLG;

                        if (null != kInfoDlg)
                        {
                            kInfoDlg.SetLocation(m_dtContextBG.GetLocationX() - 5.0f,
                                                GetLocationY() + m_dtContextBG.GetLocationY() - 5.0f,
                                                GetLocationZ() - 2.0f);

                            m_dlgEventInfo = kInfoDlg;
                        }
                    }

                    if (null != m_dlgEventInfo)
                    {
                        m_dlgEventInfo.Set_Info(m_pCurEventInfo);
                        m_dlgEventInfo.Show();
                    }

                    m_lbPageCount.SetText(string.Empty);
                }
                break;
        }
    }

    private void Set_ContextInit()
    {
        // Shared reset used both before showing a regular event and before showing a period event.
        m_lbEventExplain.SetText(string.Empty);
        m_dtEventTexture.SetTexture(EMPTY_TEXTURE);

        if (null != m_dlgEventInfo)
        {
            m_dlgEventInfo.Hide();
        }

        if (null != m_dlgChallengeInfo)
        {
            m_dlgChallengeInfo.Hide();
        }

        if(null != m_dlgPeriodEvent)
        {
            m_dlgPeriodEvent.Hide();
        }
    }

    public void Move_ChallegeTab(ChallengeManager.TYPE _eType)
    {
        int iChallegeIndex = -1;

        // Finds the first listed event whose show type is CHALLENGE_DLG; with none the method
        // returns and the tab request is not stored.
        for(int i = 0; i < m_lstEventInfo.Count; ++i)
        {
            if(m_lstEventInfo[i].i8ShowType == (int)eNEWEVENT_TYPE.CHALLENGE_DLG)
            {
                iChallegeIndex = i;
                break;
            }
        }

        if (iChallegeIndex < 0 || iChallegeIndex >= m_lstEventInfo.Count)
            return;

        // Stored before Init_EventInfo, which passes it to the challenge form and clears it.
        m_eChallegeType = _eType;

        // The row index equals the list index because regular events fill the first rows in the
        // same order. The row is only marked: the event is shown once, below, with the tab.
        m_nlbEventList.SelectedItem = m_nlbEventList.GetItem(iChallegeIndex);
        m_pCurEventInfo = m_lstEventInfo[iChallegeIndex];
        Init_EventInfo();
    }

    #region UI_CALLBACK
    private void Click_PagePrev(IUIObject obj)
    {
        // Already on page 1, so nothing is redrawn.
        if (m_nCurPage <= 1)
            return;

        --m_nCurPage;

        // Redraws the content for the new page and updates the "current / max" label.
        Set_EventContext();
    }

    private void Click_PageNext(IUIObject obj)
    {
        // Stops at the last counted page.
        if (m_nCurPage >= m_nMaxPage)
            return;

        ++m_nCurPage;

        Set_EventContext();
    }

    private void Click_EventList(IUIObject obj)
    {
        // Rows with no data are ignored.
        if (null == m_nlbEventList.SelectedItem.Data)
            return;

        if (m_nlbEventList.SelectedItem.Data is int)
        {
            if(null != m_dlgPeriodEvent)
            {
                // A period-event view left open from a period row is hidden before a regular event
                // is shown.
                m_dlgPeriodEvent.Hide();
            }

            int nIndex = (int)m_nlbEventList.SelectedItem.Data;

            // Guards against a stale index if the list and m_lstEventInfo differ in length.
            if (nIndex < 0 || nIndex >= m_lstEventInfo.Count)
                return;

            m_pCurEventInfo = m_lstEventInfo[nIndex];

            Init_EventInfo();
        }
        else if(m_nlbEventList.SelectedItem.Data is CPeriodEvent)
        {
            // The period-event form is loaded once and then reused for every period row.
            if(null == m_dlgPeriodEvent)
            {
                m_dlgPeriodEvent = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PEREODEVENT_CHALLENGE_DLG) as CPeriodEventDlg;
            }

            if (null == m_dlgPeriodEvent)
                return;

            Set_ContextInit();

            m_dlgPeriodEvent.Show();

            // The row data is the same CPeriodEvent that Add_PeriodEvent stored on the row.
            CPeriodEvent pPeriodEvent = m_nlbEventList.SelectedItem.Data as CPeriodEvent;
            m_dlgPeriodEvent.SetEventInfo(pPeriodEvent);
            m_dlgPeriodEvent.SetLocation(m_dtContextBG.GetLocationX() - 5.0f,
                                               GetLocationY() + m_dtContextBG.GetLocationY() - 5.0f,
                                               GetLocationZ() - 2.0f);

            // Tells the server which player opened the period event's detail view.
            GS_PERIOD_EVENT_DETAIL_UPDATE_NFY req = new GS_PERIOD_EVENT_DETAIL_UPDATE_NFY();
            req.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
            req.i8EventType = 6;//Menu Call Event
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PERIOD_EVENT_DETAIL_UPDATE_NFY, req);
        }
    }
    #endregion

    // PeriodEvent
    #region PeriodEvent
    public void Load_PeriodEvent(CPeriodEvent pPeriodEvent)
    {
        // Same steps as selecting a period row in Click_EventList, but for a period event passed
        // in directly and without changing the list selection.
        if (null == m_dlgPeriodEvent)
        {
            m_dlgPeriodEvent = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PEREODEVENT_CHALLENGE_DLG) as CPeriodEventDlg;
        }

        if (null == m_dlgPeriodEvent)
            return;

        Set_ContextInit();

        m_dlgPeriodEvent.Show();
        m_dlgPeriodEvent.SetEventInfo(pPeriodEvent);
        m_dlgPeriodEvent.SetLocation(m_dtContextBG.GetLocationX() - 5.0f,
                                           GetLocationY() + m_dtContextBG.GetLocationY() - 5.0f,
                                           GetLocationZ() - 2.0f);

        GS_PERIOD_EVENT_DETAIL_UPDATE_NFY req = new GS_PERIOD_EVENT_DETAIL_UPDATE_NFY();
        req.i64PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
        req.i8EventType = 6;//Menu Call Event
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PERIOD_EVENT_DETAIL_UPDATE_NFY, req);
    }
    public void Add_PeriodEvent()
    {
        // When period events are limited, no period rows are added at all.
        if(NrTSingleton<ContentsLimitManager>.Instance.IsPeriodEventLimit())
        {
            return;
        }

        // One row for each period event type in the range from E_TYPE_RULE up to E_TYPE_MAX that
        // currently has an event.
        for (byte i = (byte)PERIOD_EVENT_TYPE.E_TYPE_RULE; i < (byte)PERIOD_EVENT_TYPE.E_TYPE_MAX; ++i)
        {
            CPeriodEvent pPeriodEvent = NrTSingleton<PeriodEventManager>.Instance.Get_CurrentPeriodEvent(i);
            if (null == pPeriodEvent)
                continue;
            // For the DAU type a request is sent each time the rows are built, including every
            // refresh through Init_EventList2.
            if(pPeriodEvent.GetEventType() == (byte)PERIOD_EVENT_TYPE.E_TYPE_DAU)
            {
                GS_PERIOD_EVENT_DAU_GET_REQ kReq = new GS_PERIOD_EVENT_DAU_GET_REQ();
                kReq.i8EventType = pPeriodEvent.GetEventType();
                SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_PERIOD_EVENT_DAU_GET_REQ, kReq);
            }
            NewListItem kListItem = new NewListItem(m_nlbEventList.ColumnNum, true, string.Empty);
            kListItem.SetListItemData(0, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pPeriodEvent.GetEventNameKey()));
            // Column 1 marks rows that have at least one reward available to claim.
            if (true == GetPeriodEventRewardCheck(pPeriodEvent))
            {
                kListItem.SetListItemData(1, true);
            }
            else
            {
                kListItem.SetListItemData(1, false);
            }

            // Storing the CPeriodEvent rather than an int is how Click_EventList routes this row
            // to the period-event view.
            kListItem.Data = pPeriodEvent;

            m_nlbEventList.Add(kListItem);
        }
    }
    #endregion
    // PeriodEvent End

    private bool GetChallengeBox()
    {
        NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charInfo)
            return false;

        UserChallengeInfo userChallenge = charInfo.GetUserChallengeInfo();
        if (null == userChallenge)
            return false;

        // True only when the player's challenge info reports a total reward count above 0; missing
        // character or challenge info gives false.
        if (userChallenge.GetTotalRewardCount() <= 0)
            return false;

        return true;
    }

    private bool GetEventReward()
    {
        bool RewardBox = false;

        // Checks every burning event except Babel and is true if any of them has a reward; the
        // loop goes on after a match, with the same result.
        for (int i = 0; i < (int)GAME.eBUNNING_EVENT.COUNT; ++i)
        {
            EVENT_INFO EventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfo(i);
            if (null == EventInfo)
                continue;

            if (EventInfo.m_nEventType == (int)NRDEFINE.BURNING_EVENT.BABEL)
                continue;

            if (NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.IsHaveReward((GAME.eBUNNING_EVENT)EventInfo.m_nEventType))
            {
                RewardBox = true;
            }
        }

        return RewardBox;
    }

    private bool GetEventBabelReward()
    {
        bool RewardBox = false;

        // Mirror of GetEventReward that looks only at the Babel burning event.
        for (int i = 0; i < (int)GAME.eBUNNING_EVENT.COUNT; ++i)
        {
            EVENT_INFO EventInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfo(i);
            if (null == EventInfo)
                continue;

            if (EventInfo.m_nEventType != (int)NRDEFINE.BURNING_EVENT.BABEL)
                continue;

            if (NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.IsHaveReward((GAME.eBUNNING_EVENT)EventInfo.m_nEventType))
            {
                RewardBox = true;
            }
        }

        return RewardBox;
    }

    private bool GetPeriodEventRewardCheck(CPeriodEvent PeriodEvent)
    {
        if (null == PeriodEvent)
            return false;

        NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (null == charInfo)
            return false;

        List<PERIOD_EVENT_REWARD_DATA> pRewardData = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(PeriodEvent.GetEventType());
        if (null == pRewardData)
            return false;

        bool bGetRewardAble = false;
        // Reward ids are checked as 1-based, 1 up to the reward list's count; three rewards are
        // checked as ids 1, 2 and 3, and any one available makes the result true.
        for (int i = 0; i < pRewardData.Count; i++)
        {
            ePERIOD_EVENT_REWARD_CHECK_TYPE eType = PeriodEvent.CheckRewardGet(i + 1, charInfo.GetPeriodEventUserData());
            if (eType  == ePERIOD_EVENT_REWARD_CHECK_TYPE.E_PERIOD_EVENT_REWARD_GET_AVAILABLE)
                bGetRewardAble = true;
        }

        return bGetRewardAble;
    }
}
