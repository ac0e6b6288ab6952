/*
 * Drives a three-tab dialog for the kings war rewards: appointing a guild member to a rank,
 * showing the respect buff list, and handing out awards to guild members. SetComponent binds every
 * control, opens the appoint tab, builds the first lists and fills the per-tab NPC talk queues;
 * Update then rotates the NPC line every few seconds and rebuilds the buff list while the respect
 * tab is open. The appoint flow runs from the rank dropdown and member list into a confirm box and
 * a request sent through KingsWarManager. The award flow keeps the server's award records in
 * m_listAward and m_dicAwardCount, builds the member list from NewGuildManager, limits the
 * checkboxes to the seats left for the chosen award type, and sends the checked members in one
 * packet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.LOGIN;


public class Kingswar_Control_DLG : UnityForms.Form
{
    #region Field ( UI Control )
    UnityForms.Toolbar m_Toolbar_Title;
    #endregion

    #region Field ( UI Data )
    /// <summary>
    /// The value order must match the toolbar tab order, because OnClickTitleTab(IUIObject) casts
    /// the clicked panel index straight to this enum (tab 0 is APPOINT, 1 RESPECT, 2 AWARD).
    /// </summary>
    public enum SHOWTYPE
    {
        APPOINT,
        RESPECT,
        AWARD,
        MAX
    }

    /// <summary>
    /// Groups the appoint tab's controls so SetComponent can bind them once and the handlers can
    /// reach them by name; being a struct it is held by value in m_tAppointTabInfo.
    /// </summary>
    struct tAppointTabInfo
    {
        public UnityForms.DropDownList DropDown_TitleList;
        public UnityForms.Label LB_UserText;
        public UnityForms.Button Btn_Gift; 
        public UnityForms.NewListBox NLB_KingsGift;
        public UnityForms.TextField TextField_UserText;
        public UnityForms.Button Btn_SolTitle;
        public UnityForms.DrawTexture DT_SolTitleArrowDescending;
        public UnityForms.DrawTexture DT_SolTitleArrowAscending;
    };

    struct tRespectTabInfo
    {
        public UnityForms.Button BT_BuffOK;
        public UnityForms.NewListBox NLB_kingswar_BuffList;
    };

    /// <summary>
    /// Seconds between NPC talk lines; Update compares it against Time.realtimeSinceStartup, so the
    /// rotation keeps running while game time is scaled or paused.
    /// </summary>
    private const float NPC_TALK_TICK = 3.0f; 
    /// <summary>
    /// Seconds between rebuilds of the respect buff list, which keeps the shown remaining buff time
    /// counting down.
    /// </summary>
    private const float RESPECT_UI_UPDATE_TICK = 0.7f; 

    private const int LIST_CHECKBOX_NUM = 8;

    UnityForms.Label m_Lable_NpcTitle;

    UnityForms.Label m_Lable_Title;


    UnityForms.Button m_BT_Help;


    /// <summary>
    /// Tab that is currently shown; it selects which NPC talk queue SetNPCTalk reads and gates the
    /// respect refresh in Update.
    /// </summary>
    SHOWTYPE m_eShowType;

    tRespectTabInfo m_tRespectTabInfo;
    tAppointTabInfo m_tAppointTabInfo;

    /// <summary>
    /// Holds the dropdown item Key (a rank m_i32Idx), not a rank number; it is passed both to
    /// GetAppointRankNameByIdx and to the appoint request.
    /// </summary>
    int m_i32SelectedRankID;

    /// <summary>
    /// Zero means the talk timer has not started; OnClickTitleTab sets it, and Update restarts it
    /// after each line is shown.
    /// </summary>
    float m_fStartNPCTalkTime;
    /// <summary>
    /// One queue of talk lines per tab, used as a ring: SetNPCTalk dequeues the front line and
    /// enqueues it again at the back.
    /// </summary>
    Dictionary<SHOWTYPE, Queue<string>> m_dicNpcTalk;

    int m_i32SelectedBuffID;

    /// <summary>
    /// Zero until the respect tab is first opened, so Update does not refresh the buff list before
    /// then.
    /// </summary>
    float m_fStartRespectUIUpdateTick;
    #endregion


    /// <summary>
    /// Sort direction of the appoint member list; false (the default) sorts by i32RankID ascending.
    /// </summary>
    bool m_bDescendingOrder;
    

    #region Field - Award ( UI Control )
    // 지급 타입 드랍다운 리스트.
    public UnityForms.DropDownList m_ddlistAwardType;
    // 유저 선택 리스트
    public UnityForms.NewListBox m_nlbAwardMember;
    // 지급 버튼
    public UnityForms.Button m_btAward;
    // 오름, 내림 차순
    public UnityForms.DrawTexture m_dtAwardTitle_ASC;
    public UnityForms.DrawTexture m_dtAwardTitle_DESC;
    // 정렬 버튼
    public UnityForms.Button m_btAwardTitleSort;
    #endregion

    #region Field - Award ( UI Data )
    //유저 목록
    List<NewGuildMember> m_listMember;
    // 서버로부터 받은 수여 정보.
    Dictionary<long, PROTOCOL.KINGSWAR_REWARD_AWARD_INFO> m_listAward;
    // 오름차순(True) / 내림차순 (False)
    bool m_isAwardListASC;
    // 현재 선택된 지급 타입
    KINGSWAR_AWARD_DATA m_selectedAward;
    // 지급 타입별 지급 수 (index, 지급 수)
    Dictionary<int, int> m_dicAwardCount;
    // Check 수
    int m_AwardCheckCount;
    #endregion

    #region Override

    /// <summary>
    /// Only creates the collections and sets defaults; the controls are bound later in
    /// SetComponent, so no handler may run before that.
    /// </summary>
    public Kingswar_Control_DLG()
    {
        m_listMember = new List<NewGuildMember>();
        m_listAward = new Dictionary<long, PROTOCOL.KINGSWAR_REWARD_AWARD_INFO>();
        m_isAwardListASC = true;

        m_dicAwardCount = new Dictionary<int, int>();

        m_tRespectTabInfo = new tRespectTabInfo();
        m_tAppointTabInfo = new tAppointTabInfo();

        // Same starting value that AppointRankDropDownUpdate sets again whenever the dropdown is
        // rebuilt.
        m_i32SelectedRankID = 2;

        m_dicNpcTalk = new Dictionary<SHOWTYPE, Queue<string>>();
    }

    /// <summary>
    /// UI Component Setting the function provided
    /// </summary>
    public override void InitializeComponent()
    {
        UnityForms.Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "KingsWar/DLG_KingswarControl", G_ID.KINGSWAR_CONTROL, false);
    }

    //UI Component with the number of the UI Component setting the function provided
    public override void SetComponent()
    {
        m_Toolbar_Title = GetControl("ToolBar_01") as UnityForms.Toolbar;
        string[] buttonTextKeyList = { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3936"), 
                                     NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3937"),
                                     NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5147") };
        // Loops over the three texts, so the toolbar is expected to have at least three tabs; each
        // tab also gets OnClickTitleTab as its click handler.
        for (int i = 0; i < buttonTextKeyList.Length; i++)
        {
            ((UIRadioBtn)m_Toolbar_Title.Control_Tab[i]).Text = buttonTextKeyList[i];
            m_Toolbar_Title.Control_Tab[i].ButtonClick += OnClickTitleTab;
        }

        m_Lable_Title = GetControl("LB_Title") as UnityForms.Label;
        m_Lable_Title.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3886") );

        m_Lable_NpcTitle = GetControl("LB_Talk") as UnityForms.Label;
        m_Lable_NpcTitle.SetText( NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3934") );

        UnityForms.DrawTexture DT_MainBG = GetControl("DT_MainBG") as UnityForms.DrawTexture;
        DT_MainBG.SetTextureFromBundle("ui/kingswar/KingsWar_RewardBG");

        #region Respect
        m_tRespectTabInfo.BT_BuffOK = GetControl("Btn_EventStart") as UnityForms.Button;
        m_tRespectTabInfo.BT_BuffOK.Hide(true);

        m_tRespectTabInfo.NLB_kingswar_BuffList = GetControl("NLB_kingswar_BuffList") as UnityForms.NewListBox;
        m_tRespectTabInfo.NLB_kingswar_BuffList.AddValueChangedDelegate(OnClickBuffList);
        #endregion Respect

        #region Appoint
        m_tAppointTabInfo.DropDown_TitleList = GetControl("DDL_Sort01") as UnityForms.DropDownList;
        m_tAppointTabInfo.DropDown_TitleList.AddValueChangedDelegate(OnClickAppointRank);

        m_tAppointTabInfo.LB_UserText = GetControl("LB_UserName") as UnityForms.Label;

        m_tAppointTabInfo.Btn_Gift = GetControl("Btn_Gift") as UnityForms.Button;
        m_tAppointTabInfo.NLB_KingsGift = GetControl("NLB_KingsGift") as UnityForms.NewListBox;
        m_tAppointTabInfo.NLB_KingsGift.AddValueChangedDelegate(OnClickAppointUser);
        m_tAppointTabInfo.TextField_UserText = GetControl("TextField_usertext") as UnityForms.TextField;
        m_tAppointTabInfo.Btn_Gift.Click += OnClickAppoint;

        m_tAppointTabInfo.DT_SolTitleArrowDescending = GetControl("DT_SolTitleArrow2") as UnityForms.DrawTexture;
        m_tAppointTabInfo.DT_SolTitleArrowAscending = GetControl("DT_SolTitleArrow") as UnityForms.DrawTexture;
        m_tAppointTabInfo.Btn_SolTitle = GetControl("Btn_SolTitle") as UnityForms.Button;
        m_tAppointTabInfo.Btn_SolTitle.Click += OnClickAppointSort;
        #endregion Appoint

        #region Award
        SetComponent_Award();
        #endregion Award

        // Opens the appoint tab before the NPC talk queues are filled, so SetNPCTalk finds no
        // queue and shows nothing; the first line appears on the next NPC_TALK_TICK in Update.
        m_eShowType = SHOWTYPE.APPOINT;
        OnClickTitleTab(m_eShowType);

        m_tAppointTabInfo.TextField_UserText.AddFocusDelegate(OnTextFieldFocus);
        m_tAppointTabInfo.TextField_UserText.SetText(string.Empty);

        // Builds the rank dropdown, starts the member portrait requests and fills the buff list
        // once; the award lists are set up separately by SetComponent_Award above.
        UpdateUIInfo();

        // The appoint tab gets two lines, so its label alternates between them; the respect and
        // award tabs each have one line, which is shown again on every tick.
        AddNPCTalk(SHOWTYPE.APPOINT, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3975"));
        AddNPCTalk(SHOWTYPE.APPOINT, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3976"));
        AddNPCTalk(SHOWTYPE.RESPECT, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3978"));
        AddNPCTalk(SHOWTYPE.AWARD, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5145"));

        m_BT_Help = GetControl("BT_Help01") as UnityForms.Button;
        m_BT_Help.AddValueChangedDelegate(OnClickHelp);

        ShowBlackBG(0.5f);
        SetScreenCenter();
    }

    /// <summary>
    /// Two independent timers: the NPC line rotates every 3 seconds on any tab, and the buff list
    /// is rebuilt every 0.7 seconds only while the respect tab is open.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (0.0f < m_fStartNPCTalkTime)
        {
            float fElapseTime = Time.realtimeSinceStartup - m_fStartNPCTalkTime;
            if (NPC_TALK_TICK <= fElapseTime)
            {
                m_fStartNPCTalkTime = Time.realtimeSinceStartup;
                SetNPCTalk();
            }
        }

        if ((0.0f < m_fStartRespectUIUpdateTick) && (m_eShowType == SHOWTYPE.RESPECT))
        {
            if ((Time.realtimeSinceStartup - m_fStartRespectUIUpdateTick) >= RESPECT_UI_UPDATE_TICK)
            {
                m_fStartRespectUIUpdateTick = Time.realtimeSinceStartup;
                RespectInfoUpdate();
            }
        }
    }
    #endregion

    /// <summary>
    /// Public refresh of the appoint and respect data; the award lists are redrawn through
    /// SetAwardDropDownList and ResetAwardUIList instead.
    /// </summary>
    public void UpdateUIInfo()
    {
        AppointRankDropDownUpdate();
        AppointRankUserListUpdate();
        RespectInfoUpdate();
    }

    /// <summary>
    /// Rebuilds the rank dropdown from KingsWarManager and resets the selected rank; each item's
    /// Key is the rank index that OnClickAppointRank later reads back.
    /// </summary>
    private void AppointRankDropDownUpdate()
    {
        m_i32SelectedRankID = 2;
        m_tAppointTabInfo.DropDown_TitleList.Visible = false;
        m_tAppointTabInfo.DropDown_TitleList.SetViewArea(0);
        m_tAppointTabInfo.DropDown_TitleList.Clear();

        List<KingsWar_Appoint_Rank_Data> listRank = NrTSingleton<KingsWarManager>.Instance.GetAppointRankList();

        string strTemp = string.Empty;
        // Only the first and last entries are skipped, so with five ranks the indices 1, 2 and 3
        // are shown.
        for (int i = 0; i < listRank.Count; i++)
        {
            // 상위 10 인, 스태프 DropdownList 표시 제외
            if (i == 0 || (listRank.Count - 1) == i)
                continue;

            UnityForms.ListItem item = new UnityForms.ListItem();

            // Item text is the rank name, the number of users now holding that rank, and the
            // rank's user limit, for example "name 2 / 5".
            strTemp = string.Format( "{0} {1} / {2}", NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByIdx( listRank[i].m_i32Idx ), 
                                                            NrTSingleton<KingsWarManager>.Instance.GetAppointRankUserCount( listRank[i].m_i32Rank ), 
                                                            listRank[i].m_i32UserCountMax );

            item.SetColumnStr(0, strTemp);
            item.Key = listRank[i].m_i32Idx;

            m_tAppointTabInfo.DropDown_TitleList.Add(item);
        }
        
        m_tAppointTabInfo.DropDown_TitleList.RepositionItems();
        m_tAppointTabInfo.DropDown_TitleList.SetFirstItem();
    }

    /// <summary>
    /// Copies the appointed users out of KingsWarManager, sorts them by i32RankID and requests a
    /// portrait for each one; rows are not added here but in ReqWebUserImageCallback, one row per
    /// callback.
    /// </summary>
    private void AppointRankUserListUpdate()
    {
        // List Clear
        m_tAppointTabInfo.NLB_KingsGift.Clear();
        m_tAppointTabInfo.NLB_KingsGift.Reserve = false;

        Dictionary<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO> dicAppointRank = NrTSingleton<KingsWarManager>.Instance.GetAppointRankUserList();
        // Sorting a list copy leaves the manager's dictionary untouched.
        List<KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO>> listUser = new List<KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO>>(dicAppointRank);
        if (m_bDescendingOrder == true)
        {
            // Comparing Dest against Temp reverses the order, so higher i32RankID values come
            // first.
            listUser.Sort((KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO> Temp, KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO> Dest) =>
            {
                return Dest.Value.i32RankID.CompareTo(Temp.Value.i32RankID);
            });
        }
        else
        {
            listUser.Sort((KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO> Temp, KeyValuePair<long, PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO> Dest) =>
            {
                return Temp.Value.i32RankID.CompareTo(Dest.Value.i32RankID);
            });
        }

        for (int i = 0; i < listUser.Count; i++)
        {
            string strPortraitURL = NrTSingleton<NkCharManager>.Instance.GetUserPortraitURL(listUser[i].Value.i64PersonID);
            // Passes the user's info as the callback parameter so the callback can build that
            // user's row once the image request finishes.
            Teldetec.Memory.WebFileCache.RequestImageWebFile(strPortraitURL, ReqWebUserImageCallback, listUser[i].Value);
        }
    }

    /// <summary>
    /// Layer numbers 1 to 3 line up with the APPOINT, RESPECT and AWARD tabs; each tab's dropdown
    /// is toggled along with its layer.
    /// </summary>
    private void SetAppointInfoActive(bool bActive)
    {
        SetShowLayer(1, bActive);
        m_tAppointTabInfo.DropDown_TitleList.SetVisible(bActive); 
    }

    private void SetRespectInfoActive(bool bActive)
    {
        SetShowLayer(2, bActive);
    }

    private void SetAwardInfoActive(bool bActive)
    {
        SetShowLayer(3, bActive);
        m_ddlistAwardType.SetVisible(bActive);
    }

    /// <summary>
    /// Formats a duration in seconds as localized day, hour and minute parts, leaving out leading
    /// zero parts. For 90061 seconds: day = 1, hour = 90061 / 3600 % 24 = 1, min = 1501 % 60 = 1,
    /// and all three parts are joined with spaces. Seconds are dropped, so any value under 60 gives
    /// an empty string.
    /// </summary>
    public static string GetTimeString(long sec)
    {
        long day = sec / 60 / 60 / 24;
        long hour = sec / 60 / 60 % 24;
        long min = sec / 60 % 60;

        string strResult = string.Empty;
        string strTempt = string.Empty;
        bool isCnt = false;

        if (day > 0)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5271"), "day", day);
            isCnt = true;
        }

        // Once a larger unit has been written, every smaller unit is written too, even when it is
        // zero: 86400 seconds gives the day, hour and minute parts.
        if (isCnt || hour > 0)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTempt, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5272"), "hour", hour);

            if (isCnt)
                strResult += " ";

            strResult += strTempt;
            isCnt = true;
        }

        if (isCnt || min > 0)
        {
            // strTempt is reused from the hour step; ReplaceParam writes it again through the ref
            // before it is appended.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTempt, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5273"), "min", min);

            if (isCnt)
                strResult += " ";

            strResult += strTempt;
        }

        return strResult;
    }


    /// <summary>
    /// Clears and rebuilds the whole buff list on each call, which Update does every 0.7 seconds
    /// while the respect tab is open, so the remaining time text stays current.
    /// </summary>
    private void RespectInfoUpdate()
    {   
        m_tRespectTabInfo.NLB_kingswar_BuffList.Clear();

        List<KingsWar_KingBuff_Data> listKingBuffData = NrTSingleton<KingsWarManager>.Instance.GetKingBuffDataList();
        for (int i = 0; i < listKingBuffData.Count; i++)
        {
            UnityForms.NewListItem item = new UnityForms.NewListItem((ushort)m_tRespectTabInfo.NLB_kingswar_BuffList.ColumnNum, true, string.Empty);

            item.SetListItemData(2, listKingBuffData[i].m_strBundlePath, true);
            item.SetListItemData(3, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(listKingBuffData[i].m_strTitleKey));

            // The respect info is looked up for the single buff respect type, so every row reads
            // the same start time and type.
            PROTOCOL.KINGSWAR_REWARD_RESPECT_INFO kingsInfo = NrTSingleton<KingsWarManager>.Instance.GetRespectInfo(GAME.eKINGSWAR_REWARD_RESPECT_TYPE.KINGSWAR_REWARD_RESPECT_TYPE_BUFF);
            string strTemp = string.Empty;
            string strResult = string.Empty;
            // A start time above zero counts as an active buff: the row then shows the time left
            // instead of the buff's full duration.
            bool isBuff = kingsInfo.i64StartTime > 0;

            if (isBuff)
            {
                System.TimeSpan remainTime = NrTSingleton<KingsWarManager>.Instance.GetRespectRemainTime(GAME.eKINGSWAR_REWARD_RESPECT_TYPE.KINGSWAR_REWARD_RESPECT_TYPE_BUFF);

                strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1763");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, strTemp, "timestring", GetTimeString((long)remainTime.TotalSeconds));
            }
            else
            {
                strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3991");
                // m_i32BuffTime is in minutes and GetTimeString takes seconds, so 90 becomes 5400
                // seconds and is shown as 1 hour 30 minutes.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, strTemp, "count", GetTimeString(listKingBuffData[i].m_i32BuffTime * 60));
            }
            item.SetListItemData(6, strResult);
           
            item.SetListItemData(7, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(listKingBuffData[i].m_strExplainKey));

            strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3979");
            // strResult is reused after column 6 has already received its text; the count is 1
            // when i8Type is 0 and 0 otherwise.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, strTemp, "count", kingsInfo.i8Type != 0 ? 0 : 1);
            item.SetListItemData(8, strResult);
            item.SetListItemData(8, false);
           
            // OnClickBuffList casts this value back to int to store the selected buff.
            item.Data = listKingBuffData[i].m_eType;

            m_tRespectTabInfo.NLB_kingswar_BuffList.Add(item);
        }
        m_tRespectTabInfo.NLB_kingswar_BuffList.RepositionItems();
    }

    /// <summary>
    /// Builds one member row when a portrait request finishes, using the downloaded texture or, if
    /// there is none, the leader portrait from GetAppointRankUserPortraitInfo.
    /// </summary>
    void ReqWebUserImageCallback(Texture2D texture2D, object _param)
    {
        // The callback can arrive after the dialog or its list is gone, so it returns without
        // touching them.
        if (this == null ||
            m_tAppointTabInfo.NLB_KingsGift == null)
        {
            return;
        }

        PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO appointRankInfo = (PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO)_param;
        if (appointRankInfo == null)
        {
            return;
        }

        UnityForms.NewListItem item = new UnityForms.NewListItem((ushort)m_tAppointTabInfo.NLB_KingsGift.ColumnNum, true, string.Empty);
        if (texture2D != null)
        {
            item.SetListItemData(3, texture2D);
        }
        else
        {
            item.SetListItemData(3, GetAppointRankUserPortraitInfo(appointRankInfo.i64PersonID));
        }
        item.SetListItemData(5, TKString.NEWString(appointRankInfo.szGuildName));
        item.SetListItemData(4, TKString.NEWString(appointRankInfo.szCharName));
        item.SetListItemData(2, NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByPersonID(appointRankInfo.i64PersonID));
        // The row keeps the full appoint info so OnClickAppointUser can read the name back when
        // the row is selected.
        item.Data = appointRankInfo;
        m_tAppointTabInfo.NLB_KingsGift.Add(item);

        // Repositions after each single add, since rows arrive one callback at a time.
        m_tAppointTabInfo.NLB_KingsGift.RepositionItems();
    }

    /// <summary>
    /// Builds a portrait description from the member's leader character kind and costume, with
    /// grade, level, combat and injury display switched off.
    /// </summary>
    NkListSolInfo GetAppointRankUserPortraitInfo(long i64PersonID)
    {
        PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO appointRankInfo = NrTSingleton<KingsWarManager>.Instance.GetAppointRankInfoByPersonID(i64PersonID);
        NrCharKindInfo kindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(appointRankInfo.i32LeaderCharKind);

        NkListSolInfo list = new NkListSolInfo();
        // When the character kind is unknown, SolCharKind keeps its default value and only the
        // costume path is set.
        if (kindInfo != null)
        {
            list.SolCharKind = kindInfo.GetCharKind();
        }
        list.SolGrade = -1;
        list.SolInjuryStatus = false;
        list.ShowCombat = false;
        list.ShowGrade = false;
        list.ShowLevel = false;
        list.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath((int)appointRankInfo.i64LeaderCostumeUnique);

        return list;
    }

    /// <summary>
    /// Switches the visible layers for the chosen tab, restarts the NPC talk timer and shows that
    /// tab's first talk line at once.
    /// </summary>
    private void OnClickTitleTab(SHOWTYPE eType)
    {
        m_fStartNPCTalkTime = Time.realtimeSinceStartup;
        switch (eType)
        {
            case SHOWTYPE.APPOINT:
                {
                    SetRespectInfoActive(false);
                    SetAppointInfoActive(true);
                    SetAwardInfoActive(false);
                }
                break;
            case SHOWTYPE.RESPECT:
                {
                    SetRespectInfoActive(true);
                    SetAppointInfoActive(false);
                    SetAwardInfoActive(false);

                    // Starts the respect refresh timer, which stays above zero afterwards; Update
                    // also checks m_eShowType, so refreshing stops when another tab is chosen.
                    m_fStartRespectUIUpdateTick = Time.realtimeSinceStartup;

                    // Switching to the respect tab drops any name typed for an appointment.
                    m_tAppointTabInfo.TextField_UserText.Text = string.Empty;
                }
                break;
            case SHOWTYPE.AWARD:
                {
                    SetRespectInfoActive(false);
                    SetAppointInfoActive(false);
                    SetAwardInfoActive(true);
                }
                break;
        }

        SetNPCTalk();
    }

    /// <summary>
    /// Toolbar click handler; a click on the tab that is already open does nothing.
    /// </summary>
    void OnClickTitleTab( IUIObject obj )
    {
        UIPanelTab tab = (UIPanelTab)obj;
        if (tab.panel.index == tab.panelManager.CurrentPanel.index)
        {
            return;
        }

        // Casting the panel index to SHOWTYPE relies on the tab order matching the enum order.
        m_eShowType = (SHOWTYPE)tab.panel.index;
        OnClickTitleTab(m_eShowType);
    }

    /// <summary>
    /// Stores the selected buff's id from the row data; rows without data leave the previous
    /// selection in place.
    /// </summary>
    private void OnClickBuffList(IUIObject obj)
    {
        UIListItemContainer item = m_tRespectTabInfo.NLB_kingswar_BuffList.GetSelectItem();
        if (item != null &&
             item.Data != null)
        {
            m_i32SelectedBuffID = (int)item.Data;
        }	
    }

    /// <summary>
    /// Checks that a target name was entered, then asks for confirmation with the name and the
    /// selected rank title; the request itself is sent from OnClickAppointOK only if the player
    /// answers yes.
    /// </summary>
    private void OnClickAppoint(IUIObject obj)
    {
        // An empty name shows a system message and stops before any box is opened.
        if( string.IsNullOrEmpty( m_tAppointTabInfo.TextField_UserText.Text ) )
		{
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("51"), SYSTEM_MESSAGE_TYPE.OK_MESSAGE);
			return;
		}
		

		MsgBoxUI msgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

		if (msgBoxUI != null)
		{
			string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("390");
			string strResult = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, strTemp, "targetname", m_tAppointTabInfo.TextField_UserText.Text, 
                                                                                 "title", NrTSingleton<KingsWarManager>.Instance.GetAppointRankNameByIdx(m_i32SelectedRankID));

			// 예를 클릭하면 바로 호출
			msgBoxUI.SetMsg(new YesDelegate(OnClickAppointOK), null,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3936"),
				strResult,
				eMsgType.YES_NO,
                2);
			msgBoxUI.Show();
		}
    }

    /// <summary>
    /// Sends the appoint request for the selected rank and the typed name, then clears the field
    /// and shows LB_UserText again, which the focus and list-selection handlers hide.
    /// </summary>
    private void OnClickAppointOK(object obj)
    {
        NrTSingleton<KingsWarManager>.Instance.Send_GS_KINGSWAR_REWARD_APPOINT_RANK_SET_REQ(m_i32SelectedRankID, m_tAppointTabInfo.TextField_UserText.Text);
        m_tAppointTabInfo.LB_UserText.Visible = true;
        m_tAppointTabInfo.TextField_UserText.Text = string.Empty;
    }

    /// <summary>
    /// Reads the Key of the chosen dropdown item, which AppointRankDropDownUpdate set to the rank
    /// index.
    /// </summary>
    private void OnClickAppointRank(IUIObject obj)
    {
        UnityForms.ListItem temp = m_tAppointTabInfo.DropDown_TitleList.SelectedItem.Data as UnityForms.ListItem;

        m_i32SelectedRankID = (int)temp.Key;
    }

    /// <summary>
    /// Flips the sort direction, shows the arrow for it and rebuilds the member list, which issues
    /// a new portrait request for every user.
    /// </summary>
    private void OnClickAppointSort(IUIObject obj)
    {
        m_bDescendingOrder = !m_bDescendingOrder;

        m_tAppointTabInfo.DT_SolTitleArrowDescending.Visible = m_bDescendingOrder;
        m_tAppointTabInfo.DT_SolTitleArrowAscending.Visible = !m_bDescendingOrder;


        AppointRankUserListUpdate();
    }

    /// <summary>
    /// Copies the selected member's character name into the text field so OnClickAppoint can use
    /// it.
    /// </summary>
    private void OnClickAppointUser(IUIObject obj)
    {
        // Starts from a fresh info object so the name conversion below has an object to read even
        // when no row with data is selected.
        PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO appointRankInfo = new PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO();

        UIListItemContainer item = m_tAppointTabInfo.NLB_KingsGift.GetSelectItem();
        if (item != null &&
             item.Data != null)
        {
            appointRankInfo = (PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO)item.Data;
        }

        m_tAppointTabInfo.LB_UserText.Visible = false;
        m_tAppointTabInfo.TextField_UserText.Text = TKString.NEWString(appointRankInfo.szCharName);
    }

    private void OnTextFieldFocus(IKeyFocusable obj)
    {
        m_tAppointTabInfo.LB_UserText.Visible = false;
    }


    /// <summary>
    /// Appends the line to the tab's queue, creating the queue on first use.
    /// </summary>
    private void AddNPCTalk(SHOWTYPE eType, string strMsg)
    {
        if (m_dicNpcTalk.ContainsKey(eType))
        {
            m_dicNpcTalk[eType].Enqueue(strMsg);
        }
        else
        {
            Queue<string> queue = new Queue<string>();
            queue.Enqueue(strMsg);
            m_dicNpcTalk.Add(eType, queue);
        }
    }

    /// <summary>
    /// Takes the front line off the tab's queue, or returns an empty string when the tab has no
    /// queue; the caller must put the line back to keep the rotation.
    /// </summary>
    private string GetNPCTalk(SHOWTYPE eType)
    {
        string result = string.Empty;
        if (m_dicNpcTalk.ContainsKey(eType))
        {
            result = m_dicNpcTalk[eType].Dequeue();
        }

        return result;
    }

    /// <summary>
    /// Shows the current tab's next line only when its queue exists and is not empty.
    /// </summary>
    private void SetNPCTalk()
    {
        if (m_dicNpcTalk.ContainsKey(m_eShowType) == true &&
           0 < m_dicNpcTalk[m_eShowType].Count)
        {
            string strMsg = GetNPCTalk(m_eShowType);
            m_Lable_NpcTitle.SetText(strMsg);

            // Re-enqueueing the shown line keeps the queue size unchanged, so with two lines they
            // alternate on each tick.
            AddNPCTalk(m_eShowType, strMsg);
        }
    }

    /// <summary>
    /// Opens the kings war guide page in the browser; a platform flag chooses the alternate guide
    /// address.
    /// </summary>
    public void OnClickHelp(IUIObject obj)
    {
        string kingsWarGuideURL = "http://guide.example/kingswar/guide";
        if (NrTSingleton<NrPlatform>.Instance.IsKakao == true)
        {
            kingsWarGuideURL = "http://guide-partner.example/kingswar/guide";
        }
        NrTSingleton<NrPlatform>.Instance.OpenURL(kingsWarGuideURL);
    }



    #region Ver.Award

    /// <summary>
    /// Binds the award tab's controls, asks the server for the current award list and builds the
    /// award type dropdown from whatever counts are stored at this point.
    /// </summary>
    public void SetComponent_Award()
    {
        m_ddlistAwardType = GetControl("DDL_Sort011") as UnityForms.DropDownList;
        m_ddlistAwardType.AddValueChangedDelegate(OnClickAwardTypeSelect);

        m_nlbAwardMember = GetControl("NLB_KingsGift1") as UnityForms.NewListBox;

        m_btAward = GetControl("Btn_Gift1") as UnityForms.Button;
        m_btAward.AddValueChangedDelegate(OnClickAwardGive);


        m_dtAwardTitle_ASC = GetControl("DT_SolTitleArrow21") as UnityForms.DrawTexture;
        m_dtAwardTitle_DESC = GetControl("DT_SolTitleArrow1") as UnityForms.DrawTexture;

        m_btAwardTitleSort = GetControl("Btn_SolTitle1") as UnityForms.Button;
        m_btAwardTitleSort.Click += OnClickAwardSort;


        // 지급리스트 요청
        PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_LIST_GET_REQ packet = new PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_LIST_GET_REQ();
        // The request is only sent here; the reply data reaches the dialog through ClearAwardList
        // and AddAwardInfo.
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_REWARD_AWARD_LIST_GET_REQ, packet);

        // 지급타입 DropDownList 초기화
        SetAwardDropDownList();

        // 멤버리스트 체크 리셋
        SetAwardMemberListCheckBox(false);
    }

    /// <summary>
    /// [ver.Award] 수여 리스트 뿌리기
    /// </summary>
    public void SetAwardDropDownList()
    {
        // Keeps the previously selected index so the same award type stays selected after the
        // rebuild; an index of 0 or no selection falls back to the first item.
        int idx = -1;
        if (m_ddlistAwardType.SelectedItem != null)
            idx = m_ddlistAwardType.SelectedItem.GetIndex();
        m_ddlistAwardType.SetViewArea(0);
        m_ddlistAwardType.Clear();
        m_selectedAward = null;

        Dictionary<int, KINGSWAR_AWARD_DATA> dicAwardData = NrTSingleton<KingsWarManager>.Instance.AwardDataList();
        string strTemp = string.Empty;

        foreach (KINGSWAR_AWARD_DATA cvt in dicAwardData.Values)
        {
            KINGSWAR_AWARD_DATA temp = cvt as KINGSWAR_AWARD_DATA;

            int count = 0;
            if (m_dicAwardCount.ContainsKey(temp.i32Index))
                count = m_dicAwardCount[temp.i32Index];

            // Item text is the award type name, the number of members already awarded that type
            // from m_dicAwardCount, and the type's user limit, such as "name 2 / 5".
            strTemp = string.Format("{0} {1} / {2}", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(temp.TextKey), count, temp.i32UserCountLimit);

            UnityForms.ListItem item = new UnityForms.ListItem();
            item.SetColumnStr(0, strTemp);
            item.Key = temp.i32Index;
            m_ddlistAwardType.Add(item);
        }

        if (idx > 0)
        {
            m_ddlistAwardType.SetIndex(idx);
        }
        else
        {
            m_ddlistAwardType.SetFirstItem();
        }
        m_ddlistAwardType.RepositionItems();

        // Reads the selected item back after the rebuild so m_selectedAward matches what the
        // dropdown now shows.
        UnityForms.ListItem temp2 = m_ddlistAwardType.SelectedItem.Data as UnityForms.ListItem;
        int idx2 = (int)temp2.Key;
        m_selectedAward = NrTSingleton<KingsWarManager>.Instance.GetAwardData(idx2);
    }
    
    /// <summary>
    /// [ver.Award] 서버로 부터 받은 수여 리스트 비우기
    /// </summary>
    public void ClearAwardList()
    {
        m_listAward.Clear();
        m_dicAwardCount.Clear();
    }

    /// <summary>
    /// [ver.Award] 지급 타입 인포 추가
    /// </summary>
    /// <param name="info"> 지급 타입 인포 </param>
    public void AddAwardInfo(PROTOCOL.KINGSWAR_REWARD_AWARD_INFO info)
    {
		// A second record for a person already stored is ignored, so each person is counted at
		// most once.
		if (m_listAward.ContainsKey(info.i64PersonID) == true)
			return;


        m_listAward.Add(info.i64PersonID, info);

        // 지급 카운트 갱신
        if (m_dicAwardCount.ContainsKey(info.bAwardType))
        {
            // Counts awards per type: two records with bAwardType 3 give m_dicAwardCount[3] = 2.
            m_dicAwardCount[info.bAwardType]++;
        }
        else
        {
            m_dicAwardCount.Add(info.bAwardType, 1);
        }
    }

    /// <summary>
    /// [ver.Award] 길드 멤버 리스트
    /// </summary>
    /// <param name="isRevarse"> 오름, 내림 </param>
    public void SetAward_GuildMemberList(bool isRevarse = false)
    {
        // Rebuilds m_listMember from NewGuildManager, skipping null entries, then orders it.
        m_listMember.Clear();
        NewGuildMember mInfo = null;

        for (int i = 0; i < NrTSingleton<NewGuildManager>.Instance.GetMemberCount(); i++)
        {
            mInfo = NrTSingleton<NewGuildManager>.Instance.GetMemberInfoFromIndex(i);
            if (mInfo == null)
                continue;
			
            m_listMember.Add(mInfo);
        }

        // Higher rank first, because b is compared with a; within the same rank, lower
        // contribution comes first, so 100 sorts before 200.
        m_listMember.Sort((NewGuildMember a, NewGuildMember b) =>
        {
            int i32Temp = b.GetRank().CompareTo(a.GetRank());
            if (i32Temp != 0)
                return i32Temp;

            return a.GetContribute().CompareTo(b.GetContribute());
        });

        // Reversing the finished list turns the whole order around, both the rank and the
        // contribution order.
        if (isRevarse)
        {
            m_listMember.Reverse();
        }
    }

    /// <summary>
    /// Redraws the member list in the current sort direction: ascending means the list is not
    /// reversed.
    /// </summary>
    public void ResetAwardUIList()
    {
        AwardUIList(!m_isAwardListASC);
    }

    /// <summary>
    /// [ver.Award] 길드 멤버 리스트 뿌리기
    /// </summary>
    /// <param name="isReverse"> 오름, 내림 </param>
    public void AwardUIList(bool isReverse = false)
    {
        SetAward_GuildMemberList(isReverse);

        // 본인 뺄 것
        NrPersonInfoUser charInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        // With no player info, the method returns before clearing, so the previous rows stay on
        // screen.
        if (null == charInfo)
            return;
        long charID = charInfo.GetPersonID();

        m_nlbAwardMember.Clear();
        m_AwardCheckCount = 0;
        foreach (NewGuildMember item in m_listMember)
        {
            // 본인은 넘어가
            if( item.GetPersonID() == charID )
                continue;
            
            UnityForms.NewListItem listItem = GetListItem(item);
            m_nlbAwardMember.Add(listItem);
        }

        m_nlbAwardMember.RepositionItems();
    }

    /// <summary>
    /// Builds one award row showing name, rank text and portrait; members found in m_listAward also
    /// show their award type name and a disabled checkbox.
    /// </summary>
    public UnityForms.NewListItem GetListItem(NewGuildMember member)
    {
        UnityForms.NewListItem listItem = new UnityForms.NewListItem((ushort)m_nlbAwardMember.ColumnNum, true, string.Empty);

        // The member is stored on the row so UpdateAwardMemberInfo and OnClickAwardGive can read
        // it back.
        listItem.Data = member;
        listItem.SetListItemData(4, member.GetCharName());
        listItem.SetListItemData(2, member.GetRankText());

        NkListSolInfo listInfo = new NkListSolInfo();
        listInfo.SolCharKind = member.GetFaceCharKind();
        listInfo.SolGrade = -1;
        listInfo.SolLevel = member.GetLevel();
        listInfo.SolCostumePortraitPath = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumePortraitPath(member.GetCostumeUnique());
        listItem.SetListItemData(3, listInfo);

        // 이미 수여된 유저는 체크박스만 비활성화
        if (m_listAward.ContainsKey(member.GetPersonID()))
        {
            PROTOCOL.KINGSWAR_REWARD_AWARD_INFO awardInfo = m_listAward[member.GetPersonID()];
            if (awardInfo != null)
            {
                KINGSWAR_AWARD_DATA adata = NrTSingleton<KingsWarManager>.Instance.GetAwardData(awardInfo.bAwardType);
                if (adata != null)
                {
                    listItem.SetListItemData(7, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(adata.TextKey));
                }
            }

            // Disables the checkbox in column 8 for members already awarded.
            listItem.SetListItemEnable(8, false);
        }
        // Attaches the member and OnCheckBoxAwardMember to the checkbox, so the handler can read
        // the member from the checkbox itself.
        listItem.SetListItemData(8, 0, member, OnCheckBoxAwardMember, null);

        return listItem;
    }
    
    /// <summary>
    /// [ver.Award] 지급 후, 변경되어진 멤버 정보만 갱신 - 길드원 리스트 직급 변경 받고, 리스트를 갱신할 때 사용
    /// </summary>
    /// <param name="i64MemberPersonID"></param>
    public void UpdateAwardMemberInfo(long i64MemberPersonID)
    {
        int idx = -1;
        NewGuildMember member = null;

        // 리스트에서 IDX 잡고!
        for (int i = 0; i < m_nlbAwardMember.Count; i++ )
        {
            IUIListObject temp = m_nlbAwardMember.GetItem(i);
            if (temp != null)
            {
                NewGuildMember tempMember = (NewGuildMember)((IEZDragDrop)temp).Data;
                if (tempMember == null)
                    continue;

                // The scan does not stop at a match, so if a person appeared twice, the last row
                // would be replaced.
                if (tempMember.GetPersonID() == i64MemberPersonID)
                {
                    idx = i;
                    member = tempMember;
                }

            }

        }
        if (member == null || idx < 0)
            return;

        // 해당 정보 새로 뿌리기
        UnityForms.NewListItem newList = GetListItem(member);
        if (newList != null)
        {
            // Replaces the row in place at the found index instead of rebuilding the entire list.
            m_nlbAwardMember.RemoveAdd(idx, newList);
        }

        m_nlbAwardMember.RepositionItems();
    }

    /// <summary>
    /// [ver.Award] 전체 체크
    /// </summary>
    /// <param name="isCheck"></param>
    public void SetAwardMemberListCheckBox(bool isCheck)
    {
        for (int i = 0; i < m_nlbAwardMember.Count; i++)
        {
            UIListItemContainer item = m_nlbAwardMember.GetItem(i);

            UnityForms.CheckBox ckBox = item.GetElement(8) as UnityForms.CheckBox;
            if (ckBox != null)
                ckBox.SetCheckState(isCheck == true ? 1 : 0);
        }
    }

    /// <summary>
    /// [ver.Award] 지급 타입 선택
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAwardTypeSelect(IUIObject obj)
    {
        // Updates the chosen award type; m_AwardCheckCount is not reset, so checks made under the
        // previous type still count toward the new limit.
        UnityForms.ListItem temp = m_ddlistAwardType.SelectedItem.Data as UnityForms.ListItem;
        int idx = (int)temp.Key;
        m_selectedAward = NrTSingleton<KingsWarManager>.Instance.GetAwardData(idx);
    }

    /// <summary>
    /// [ver.Award] 정렬 버튼
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAwardSort(IUIObject obj)
    {
        m_isAwardListASC = !m_isAwardListASC;

        m_dtAwardTitle_ASC.Visible = m_isAwardListASC;
        m_dtAwardTitle_DESC.Visible = !m_isAwardListASC;

        AwardUIList(!m_isAwardListASC);
    }


    #region Ver.Award2 교황 수여 개선

    /// <summary>
    /// [ver.Award] 지급 버튼
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAwardGive(IUIObject obj)
    {
        // Returns unless a list row is selected and an award type is chosen.
        if (m_nlbAwardMember.SelectedItem == null || m_selectedAward == null)
            return;

        PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_SET_REQ packet = new PROTOCOL.GAME.GS_KINGSWAR_REWARD_AWARD_SET_REQ();

        // The award index is narrowed to a byte for the packet field.
        packet.i8AwardIndex = (byte)m_selectedAward.i32Index;

        int reqCount = 0;
        // Member List 전체의 체크 Flag 확인
        for (int i = 0; i < m_nlbAwardMember.Count; i++)
        {
            UIListItemContainer item = m_nlbAwardMember.GetItem(i);

            UnityForms.CheckBox ckBox = item.GetElement(8) as UnityForms.CheckBox;
            if (ckBox != null && ckBox.IsChecked())
            {
                NewGuildMember mInfo = item.Data as NewGuildMember;
                if (mInfo == null)
                    continue;

                // 이미 수여된 플레이어는 넘어간다
                if (m_listAward.ContainsKey(mInfo.GetPersonID()))
                    continue;



                // reqCount is both the next free slot in the packet array and the number of
                // members to send.
                packet.i64MemberPersonID[reqCount] = mInfo.GetPersonID(); 
                reqCount++;
            }
		}

        // 잘못된 지급 - 체크된인원 0명인경우
        if (reqCount == 0)
            return;

        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_KINGSWAR_REWARD_AWARD_SET_REQ, packet);
    }

    /// <summary>
    /// [ver.Award] 체크하면 선택 갯수 체크
    /// </summary>
    /// <param name="obj"></param>
    private void OnCheckBoxAwardMember(IUIObject obj)
    {
        // 지급할 타입이 없으면 넘어가
        if (m_selectedAward == null)
            return;

        // The checkbox carries the member that GetListItem attached to it.
        NewGuildMember info = ((IEZDragDrop)obj).Data as NewGuildMember;
        if (info == null)
            return;

        UnityForms.CheckBox ckBox = obj as UnityForms.CheckBox;
        if (ckBox == null)
            return;
        // 이미 수여된 유저인 경우 체크 Reset
        if (m_listAward.ContainsKey(info.GetPersonID()))
        {
            // Removing the handler while resetting the box stops SetCheckState from calling this
            // handler again and changing the count.
            ckBox.RemoveValueChangedDelegate(OnCheckBoxAwardMember);
            ckBox.SetCheckState(0);
            ckBox.AddValueChangedDelegate(OnCheckBoxAwardMember);
            return;
        }

        if (ckBox.IsChecked())
        {
            m_AwardCheckCount++;

            // 이미 지급된 유저를 빼고, 내가 지급해야할 갯수
            int awardedCount = 0;
            if (m_dicAwardCount.ContainsKey(m_selectedAward.i32Index))
                awardedCount = m_dicAwardCount[m_selectedAward.i32Index];
            // Example: limit 5 with 3 already awarded leaves 2; a third check makes the count 3,
            // which is above 2, so the box is unchecked and the count drops back to 2.
            int leftCount = m_selectedAward.i32UserCountLimit - awardedCount;
            if (m_AwardCheckCount > leftCount)  // 선택 가능 갯수 넘어갔다!
            {
                // 체크된 박스 IsChecked() 를 보기 때문에 ValueChange EventHandler가 발생되지 않도록 순서 잘 지키자!
                ckBox.RemoveValueChangedDelegate(OnCheckBoxAwardMember);
                ckBox.SetCheckState(0);
                ckBox.AddValueChangedDelegate(OnCheckBoxAwardMember);
                m_AwardCheckCount--;
            }
        }
        else
        {
            // Unchecking a box frees one seat for another member.
            m_AwardCheckCount--;
        }

    }   
    #endregion
    #endregion







}
