/*
 * Drives the mission window: each toolbar tab is a mission mode, and each page lists that mode's
 * missions across two list boxes with state, progress gauge and action buttons. InitData,
 * InitRewardData or InitUserMissionData choose the mode, page and player progress record, then
 * call InitUiReward for tab badges and ShowData to rebuild the page; tab clicks and arrow buttons
 * change the mode or page and redraw. ShowData classifies rows against progress and SetMissionData
 * lays them out through ListItemLayerShow. Weekly mode pages by weekday and shows a seven-step
 * reward gauge. SetComponent must run first, as it binds every control.
 */
using UnityEngine;
using UnityForms;
using System.Collections.Generic;
using System;

/// <summary>
/// 
/// 미션창 ( 신버전 )
/// 20150318 변경
/// 
/// </summary>
public class MissionDlg : Form
{
    /// <summary>
    /// Five is used both as the number of notice badges and as the number of toolbar tabs that
    /// SetComponent labels or hides, and mode indices 0 to 4 are looped over with it.
    /// </summary>
    private const int MAX_NOTICE = 5;
    /// <summary>
    /// Rows of a page whose index is below this go to m_NLBMissionList01 and the rest to
    /// m_NLBMissionList02; a seven-row page puts rows 0-3 in the first list and rows 4-6 in the
    /// second.
    /// </summary>
    private const int MAX_SLOT_COUNT = 4;       // 리스트 하나에 들어가는 개수

    private DrawTexture m_DTImageBG;    // 배경 이미지

    private Button m_BTLeftPage;        // << 버튼
    private Button m_BTRightPage;       // >> 버튼
    private Label m_LBPage;             // PageText

    /// <summary>
    /// The tab panel index is cast straight to GAME.eMISSIONMODE in OnClickMode, and
    /// SetSelectTabIndex is called with the mode cast to int, so tab positions and mode values are
    /// tied together.
    /// </summary>
    private Toolbar m_TBToolBar;          // 상단 탭텝

    private NewListBox m_NLBMissionList01;           // Mission List
    private NewListBox m_NLBMissionList02;           // Mission List 의 윗쪽
    private Label m_LBWait;             // Level / Week Mission 대기 상태 띄울려고

    /// <summary>
    /// The mission type passed to MissionManager and the character info is always this value plus
    /// one, so mode 0 reads type 1 data. SetComponent starts it at levelMode.
    /// </summary>
    private GAME.eMISSIONMODE m_eMode;   // 현재 탭에 대한 모드

    /// <summary>
    /// Indexed by visible tab order rather than by mode in InitUiReward, so a badge lands on the
    /// slot of its tab even when earlier modes are closed.
    /// </summary>
    private DrawTexture[] m_DTNotice = new DrawTexture[MAX_NOTICE]; //
    /// <summary>
    /// In weekly mode the page is a weekday from 1 to 7, with a stored weekday of 0 read as 7; in
    /// other modes it runs from 1 to m_i8TotalPage.
    /// </summary>
    private byte m_i8CurrentPage;   // 현재 보여질 페이지
    /// <summary>
    /// Recomputed by ShowData from MissionManager only outside weekly mode; weekly paging never
    /// reads it.
    /// </summary>
    private byte m_i8TotalPage;     // 현재 모드에 대해 최대로 몇개의 페이지가 있는지

    private Label m_LBRenewalInfo;      // 갱신일 정보띄우기

    /// <summary>
    /// Parent object created in SetComponent that groups the weekly gauge, reward icons and
    /// counter, so one SetActive call shows or hides them all.
    /// </summary>
    public GameObject m_goWeekRewardMission;

    /// <summary>
    /// Holds the weekly reward strip: seven reward icons, each with a cleared mark and a dim
    /// overlay, plus the progress gauge and its count label; SetComponent fills every slot.
    /// </summary>
    [System.Serializable]
    public class UI_WeekReward
    {
        /// <summary>
        /// Reward icons, filled in reward table order by SetWeekRewardUI, each with a tooltip
        /// handler.
        /// </summary>
        public DrawTexture[]    img = new DrawTexture[7];
        /// <summary>
        /// Cleared marks; UpdateWeekRewardUI shows the first completeCount / 8 of them.
        /// </summary>
        public DrawTexture[]    clear = new DrawTexture[7];
        /// <summary>
        /// Dim overlays; UpdateWeekRewardUI hides them on the cleared rewards plus the next one and
        /// shows them on the rest.
        /// </summary>
        public DrawTexture[]    alpha = new DrawTexture[7];
        
        public DrawTexture      Gauge;

        public Label            Num;
        /// <summary>
        /// Full gauge height, read once in SetComponent before any resize; both gauge updates scale
        /// this value, so reading it after a resize would shrink the gauge for good.
        /// </summary>
        public float            GaugeSizeY;
    }

    public UI_WeekReward ui_WeekReward = new UI_WeekReward();

    /// <summary>
    /// Progress record for the mode on screen; ShowData compares its mission unique with each row,
    /// and ClickMissionReward checks it before sending a reward request.
    /// </summary>
    CMissionData m_UserMissionData = null;
    
    // 미션 상태
    public enum eMISSION_SET
    {
        eMISSION_NOTPROGRESS = 0,           // 미진행
        eMISSION_ING = 1,                   // 진행중
        eMISSION_COMPLETION = 2,            // 달성완료 ( 보상받기 안눌렀음 )
        eMISSION_GETREWARD = 3,             // 보상 받기 완료

        /// <summary>
        /// The OLD values are only chosen by ShowData for weekly pages other than today's, and
        /// SetMissionData draws them with column group 6 (level label or reward button).
        /// </summary>
        eMISSION_OLD_NOTPROGRESS = 10,      // 과거 레벨미션 미진행 ( 주간용 ) ** 모바일은 사실상 안씀 라이플미션 제외
        eMISSION_OLD_ING = 11,              // 과거 레벨미션 진행중( 주간용 ) ** 모바일은 사실상 안씀
        eMISSION_OLD_COMPLETION = 12,       // 과거 레벨미션 달성 보상 못 받음
        eMISSION_OLD_GETREWARD = 13,        // 과거 레벨미션 보상 받은 상태
    }

    /// <summary>
    /// Names the column groups that ListItemLayerShow switches together; each value stands for a
    /// fixed set of list item columns.
    /// </summary>
    public enum eNEWLISTITEMLAYER
    {
        eITEM_1 = 1,
        eITEM_2 = 2,
        eITEM_3 = 3,
        eITEM_4 = 4,
        eITEM_5 = 5,
        eITEM_6 = 6,
    }

    public MissionDlg()
    {

    }
    /// <summary>
    /// Loads the dialog layout and registers it under G_ID.MISSION_DLG, then centers it over a
    /// black backdrop; controls are bound afterwards in SetComponent.
    /// </summary>
    public override void InitializeComponent()
    {
        UIBaseFileManager cFileManager = NrTSingleton<UIBaseFileManager>.Instance;
        Form form = this;
        Scale = true;
        form.AlwaysUpdate = true;
        cFileManager.LoadFileAll(ref form, "QuestList/DLG_NewMissionMain", G_ID.MISSION_DLG, false, true);

        SetScreenCenter();
        ShowBlackBG(1.0f);
    }
    /// <summary>
    /// Binds controls by name, labels tabs and wires handlers; InitData and ShowData use the fields
    /// set here without null checks, so this must finish first. It ends by defaulting the mode to
    /// levelMode.
    /// </summary>
    public override void SetComponent()
    {
        m_DTImageBG = GetControl("DT_ImageBG") as DrawTexture;

        m_BTLeftPage = GetControl("BTN_LeftPage") as Button;
        m_BTRightPage = GetControl("BTN_RightPage") as Button;
        m_LBPage = GetControl("LB_Page") as Label;

        m_TBToolBar = GetControl("ToolBar13") as Toolbar;

        m_LBWait = GetControl("LB_Wait") as Label;

        for (int i = 0; i < MAX_NOTICE; i++)
        {
            // Each notice control name comes from a UIDataManager format string filled with the
            // 1-based index; all badges start hidden.
            m_DTNotice[i] = GetControl(NrTSingleton<UIDataManager>.Instance.GetString("Box_Notice_0", (i + 1).ToString())) as DrawTexture;
            m_DTNotice[i].Visible = false;
        }

        // 미션
        m_NLBMissionList01 = GetControl("NLB_NewMissionList01") as NewListBox;
        m_NLBMissionList02 = GetControl("NLB_NewMissionList02") as NewListBox;


        // Touch scrolling is off on both lists; pages are changed only through the arrow buttons.
        m_NLBMissionList01.touchScroll = false;
        m_NLBMissionList02.touchScroll = false;

        m_NLBMissionList01.Reserve = false;
        m_NLBMissionList02.Reserve = false;

        // The arrow handlers only change m_i8CurrentPage and call ShowData.
        m_BTLeftPage.AddValueChangedDelegate(On_ClickLeftArr);
        m_BTRightPage.AddValueChangedDelegate(On_ClickRightArr);

        // The general and level tabs are always labelled; each later tab takes the next free slot
        // only when its mode is not content-limited and MissionManager reports type mode+1 open.
        int iTabIndex = 0;
        m_TBToolBar.Control_Tab[iTabIndex].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5205");      // 일반 미션
        m_TBToolBar.Control_Tab[iTabIndex].ButtonClick += new EZValueChangedDelegate(OnClickMode);
        iTabIndex++;

        m_TBToolBar.Control_Tab[iTabIndex].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5206");      // 레벨별 미션
        m_TBToolBar.Control_Tab[iTabIndex].ButtonClick += new EZValueChangedDelegate(OnClickMode);
        iTabIndex++;

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.weeklyMode) == false
            && NrTSingleton<MissionManager>.Instance.GetMissionOpen((byte)GAME.eMISSIONMODE.weeklyMode + 1))
        {
            m_TBToolBar.Control_Tab[iTabIndex].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5317");
            m_TBToolBar.Control_Tab[iTabIndex].ButtonClick += new EZValueChangedDelegate(OnClickMode);
            iTabIndex++;
        }

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.eventMode) == false
            && NrTSingleton<MissionManager>.Instance.GetMissionOpen((byte)GAME.eMISSIONMODE.eventMode + 1))
        {
            m_TBToolBar.Control_Tab[iTabIndex].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5369");      // 이벤트
            m_TBToolBar.Control_Tab[iTabIndex].ButtonClick += new EZValueChangedDelegate(OnClickMode);
            iTabIndex++;
        }

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.eventOnOff) == false
            && NrTSingleton<MissionManager>.Instance.GetMissionOpen((byte)GAME.eMISSIONMODE.eventOnOff + 1))
        {
            m_TBToolBar.Control_Tab[iTabIndex].Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5370");      // 기대한다
            m_TBToolBar.Control_Tab[iTabIndex].ButtonClick += new EZValueChangedDelegate(OnClickMode);
            iTabIndex++;
        }

        // Leftover slots are hidden; if weekly and both event modes are closed, iTabIndex stays 2
        // and tabs 2, 3 and 4 are hidden.
        if (iTabIndex < MAX_NOTICE)
        {
            for (int i = iTabIndex; i < MAX_NOTICE; i++)
            {
                m_TBToolBar.Control_Tab[i].Visible = false;
            }
        }

        // 갱신일 정보
        m_LBRenewalInfo = GetControl("LB_Renewal_Info") as Label;

        // Week reward controls are reparented under this object, placed at the interactive panel's
        // local origin, so their layout positions stay the same while one SetActive toggles them.
        m_goWeekRewardMission = new GameObject("WeekRewardMission");
        m_goWeekRewardMission.transform.parent = InteractivePanel.transform;
        m_goWeekRewardMission.transform.localPosition = Vector3.zero;

        GetControl("DT_Gauge_Bg").transform.parent = m_goWeekRewardMission.transform;

        ui_WeekReward.Gauge = (GetControl("DT_Gauge") as DrawTexture);
        ui_WeekReward.Gauge.transform.parent = m_goWeekRewardMission.transform;
        // Captured before SetWeekRewardUI resizes the gauge below.
        ui_WeekReward.GaugeSizeY = ui_WeekReward.Gauge.GetSize().y;

        GetControl("DT_Reward_Bg_01").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_02").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_03").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_04").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_05").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_06").transform.parent = m_goWeekRewardMission.transform;
        GetControl("DT_Reward_Bg_07").transform.parent = m_goWeekRewardMission.transform;

        // Control names use a 0 prefix with indices 1 to 7; slot 2 reads DT_Reward_03,
        // DT_Reward_Clear_03 and DT_Disable_03.
        for (int i = 0; i < 7; i++)
        {
            ui_WeekReward.img[i] = GetControl(string.Format("DT_Reward_0{0}", i + 1)) as DrawTexture;
            ui_WeekReward.img[i].transform.parent = m_goWeekRewardMission.transform;

            ui_WeekReward.clear[i] = GetControl(string.Format("DT_Reward_Clear_0{0}", i + 1)) as DrawTexture;
            ui_WeekReward.clear[i].transform.parent = m_goWeekRewardMission.transform;
            ui_WeekReward.clear[i].Visible = false;

            ui_WeekReward.alpha[i] = GetControl(string.Format("DT_Disable_0{0}", i + 1)) as DrawTexture;
            ui_WeekReward.alpha[i].transform.parent = m_goWeekRewardMission.transform;
        }

        ui_WeekReward.Num = GetControl("LB_Progress_Final") as Label;
        ui_WeekReward.Num.transform.parent = m_goWeekRewardMission.transform;

        GetControl("DT_Progress_Final_Bg").transform.parent = m_goWeekRewardMission.transform;

        // Fills the icons and an initial gauge once; later redraws go through UpdateWeekRewardUI,
        // which refreshes gauge, marks, overlays and label.
        SetWeekRewardUI();

        // Stays hidden until ShowData shows weekly mode on today's page.
        m_goWeekRewardMission.SetActive(false);

        // The background texture is optional; if the load returns null the control keeps its
        // layout texture.
        Texture2D imgBG = CResources.Load("mobile/texture/loading/loading_BG_mobile") as Texture2D;
        if (imgBG != null)
        {
            m_DTImageBG.SetTexture2D(imgBG);
        }

        // Default only; the Init methods replace it with the mode they pick.
        m_eMode = GAME.eMISSIONMODE.levelMode;
    }

    /// <summary>
    /// 앞에거
    /// </summary>
    /// <param name="a_cObject"></param>
    public void On_ClickLeftArr(IUIObject a_cObject)
    {
        // Weekly paging walks backward, wraps from 1 to 7 and stops at page 4; from page 2 it goes
        // 2, 1, 7, 6, 5, 4 and then stays on 4.
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            if (m_i8CurrentPage != 4)
                --m_i8CurrentPage;

            if (m_i8CurrentPage == 0)
                m_i8CurrentPage = 7;
        }
        else
        {
            // The first test is covered by the second; the page never drops below 1.
            if (m_i8CurrentPage > 0 && m_i8CurrentPage > 1)
                --m_i8CurrentPage;
        }

        // ShowData also resets arrow visibility, so the arrow at a limit disappears.
        ShowData();
    }
    /// <summary>
    /// 뒤에거
    /// </summary>
    /// <param name="a_cObject"></param>
    public void On_ClickRightArr(IUIObject a_cObject)
    {
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            // Today's weekday is the forward limit, with 0 read as 7 as everywhere else in this
            // class.
            byte i8WeekDay = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;
            if (i8WeekDay == 0)
                i8WeekDay = 7;              

            // Moves forward until today's page and wraps from 8 to 1; with today 2 and page 6 it
            // goes 6, 7, 1, 2 and then stays.
            if (m_i8CurrentPage != i8WeekDay)
                ++m_i8CurrentPage;

            if (m_i8CurrentPage == 8)
                m_i8CurrentPage = 1;
        }
        else
        {
            // Non-weekly pages stop at m_i8TotalPage as last computed by ShowData.
            if (m_i8CurrentPage > 0 && m_i8CurrentPage < m_i8TotalPage)
                ++m_i8CurrentPage;
        }

        ShowData();
    }

    /// <summary>
    /// 모드 변경 (탭이 변경될 때마다 )
    /// </summary>
    /// <param name="obj"></param>
    public virtual void OnClickMode(IUIObject obj)
    {
        // obj is expected to be a UIPanelTab; the cast result is used with no null check.
        UIPanelTab cSelecttTab = obj as UIPanelTab;

        // Clicking the tab already selected does nothing, so its page and record are kept.
        if (cSelecttTab.panel.index == cSelecttTab.panelManager.CurrentPanel.index) return;

        // The panel index becomes the mode, so the tab at each index must belong to the mode with
        // that value.
        m_eMode = (GAME.eMISSIONMODE)cSelecttTab.panel.index;
        // InitData resets the page, loads this mode's progress record and redraws.
        InitData(false);

        // When weekly missions are content-limited the week reward group is left as it was.
        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.weeklyMode) == false)
            m_goWeekRewardMission.SetActive(m_eMode == GAME.eMISSIONMODE.weeklyMode ? true : false);
    }


    /// <summary>
    /// Fills one list row for a mission in the given state. Column 2 (condition text) and column 6
    /// (reward item with tooltip) are set for every state; the switch then picks gauge, count text
    /// and button groups. userMissionData is only read when MissionTextCheck passes in the ING,
    /// COMPLETION and GETREWARD families, so it may be null for not-started rows.
    /// </summary>
    public void SetMissionData(eMISSION_SET eMission, TableData_MissionData TableData, ref NewListItem item, CMissionData userMissionData)
    {
        item.SetListItemData(2, NrTSingleton<MissionManager>.Instance.MissionConditionText(TableData));

        // The reward shown is the table row's reward item unique and count, passed to the row as
        // both data and display item.
        GAME.ITEM sReward = new GAME.ITEM();
        sReward.m_nItemUnique = TableData.i32Mission_RewardUnique;
        sReward.m_nItemNum = TableData.i16Mission_RewardNum;

        item.SetListItemData(6, sReward, sReward, new EZValueChangedDelegate(OnItemToolTip));

        switch(eMission)
        {
            // Not started: only the waiting group (layer 1) is visible, with gauge and count
            // hidden.
            case eMISSION_SET.eMISSION_NOTPROGRESS:
            {
                item.SetListItemData(4, false);             // eImg
                item.SetListItemData(5, false);             // eValue

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, true);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, false);
            }
            break;

            // Past weekly mission never started: layer 6 is shown, then narrowed below so only the
            // level label remains.
            case eMISSION_SET.eMISSION_OLD_NOTPROGRESS:
            {
                item.SetListItemData(4, false);             // eImg
                item.SetListItemData(5, false);             // eValue

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, true);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, true);

                // Layer 1 just showed columns 7-10; columns 7-9 are hidden again here, leaving
                // column 10 from that group.
                item.SetListItemData(7, false);       // eLBNotProgress
                item.SetListItemData(8, false);       // eImgWrokingBox1
                item.SetListItemData(9, false);       // eImgWrokingBox2

                // Overrides layer 6 so column 19 stays visible and column 18 is hidden.
                item.SetListItemData(18, false);            // BTMissionReward
                item.SetListItemData(19, true);            // eLBlevel
            }
            break;

            case eMISSION_SET.eMISSION_ING:
            {
                // The gauge and count are drawn only while the value is below the target; if the
                // value has already reached it in this state, columns 4 and 5 are left as set
                // earlier.
                if (NrTSingleton<MissionManager>.Instance.MissionTextCheck(TableData) == true)
                {
                    if (userMissionData.GetMissionValue() < TableData.i16MissionParam)
                    {
                        // The gauge width scales to 220 at full progress; value 3 of target 10
                        // gives 220 * 0.3 = 66.
                        item.SetListItemData(4, "Win_T_PartyEXP", 220.0f * ((float)userMissionData.GetMissionValue() / (float)TableData.i16MissionParam));

                        string strProgressCount = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", userMissionData.GetMissionValue(), "count2", TableData.i16MissionParam);
                        item.SetListItemData(5, strProgressCount);
                    }
                }
                else
                {
                    item.SetListItemData(4, false);             // eImg
                    item.SetListItemData(5, false);             // eValue
                }

                // A positive soul-gem cost swaps the move-only group (layer 2) for layer 5, which
                // holds a move button and a complete-now button.
                bool bSoulJam = (TableData.i16Complete_Souljam > 0) ? true : false;

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, !bSoulJam);

                // Columns 11 and 15 both carry the table row and the same move handler, so
                // whichever group is visible behaves the same.
                item.SetListItemData(11, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1860"), TableData, new EZValueChangedDelegate(ClickMissionMove));       // 미션 이동 버튼

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, bSoulJam);

                item.SetListItemData(15, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1860"), TableData, new EZValueChangedDelegate(ClickMissionMove));       // 미션 이동 버튼

                string strMessage = string.Empty;
                // The complete button caption gets the soul-gem cost filled in as "count".
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5327"), "count", TableData.i16Complete_Souljam);
               
                item.SetListItemData(16, strMessage, TableData, new EZValueChangedDelegate(ClickMissionComplite));  // 완료하기 버튼
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, false);
            }
            break;

            // Same gauge and count logic as ING, followed by the past-mission layout used for
            // OLD_NOTPROGRESS.
            case eMISSION_SET.eMISSION_OLD_ING:
            {
                if (NrTSingleton<MissionManager>.Instance.MissionTextCheck(TableData) == true)
                {
                    if (userMissionData.GetMissionValue() < TableData.i16MissionParam)
                    {
                        item.SetListItemData(4, "Win_T_PartyEXP", 220.0f * ((float)userMissionData.GetMissionValue() / (float)TableData.i16MissionParam));

                        string strProgressCount = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", userMissionData.GetMissionValue(), "count2", TableData.i16MissionParam);
                        item.SetListItemData(5, strProgressCount);
                    }
                }
                else
                {
                    item.SetListItemData(4, false);             // eImg
                    item.SetListItemData(5, false);             // eValue
                }

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, true);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, true);

                item.SetListItemData(7, false);       // eLBNotProgress
                item.SetListItemData(8, false);       // eImgWrokingBox1
                item.SetListItemData(9, false);       // eImgWrokingBox2

                item.SetListItemData(18, false);            // BTMissionReward
                item.SetListItemData(19, true);            // eLBlevel
            }
            break;

            case eMISSION_SET.eMISSION_COMPLETION:
            {
                // Completed: the gauge is set to full width 220, while the count text still shows
                // the real value over the target.
                item.SetListItemData(4, "Win_T_PartyEXP", 220);

                string strProgressCount = string.Empty;
                if (NrTSingleton<MissionManager>.Instance.MissionTextCheck(TableData) == true)
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", userMissionData.GetMissionValue(), "count2", TableData.i16MissionParam);
                    item.SetListItemData(5, strProgressCount);
                }
                else
                {
                    item.SetListItemData(5, false);             // eValue
                }

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, true);

                // The reward button carries the table row, which ClickMissionReward reads back
                // from Data.
                item.SetListItemData(12, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1917"), TableData, new EZValueChangedDelegate(ClickMissionReward));       // 보상 받기 버튼 ( 무장미션 보상받기 )

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, false);
            }
            break;
        
            // Past weekly mission completed but unclaimed: layer 6 with column 18 (reward button)
            // shown and column 19 (level label) hidden.
            case eMISSION_SET.eMISSION_OLD_COMPLETION:
            {
                item.SetListItemData(4, "Win_T_PartyEXP", 220);

                string strProgressCount = string.Empty;
                if (NrTSingleton<MissionManager>.Instance.MissionTextCheck(TableData) == true)
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", userMissionData.GetMissionValue(), "count2", TableData.i16MissionParam);
                    item.SetListItemData(5, strProgressCount);
                }
                else
                {
                    item.SetListItemData(5, false);             // eValue
                }

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, true);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, true);

                item.SetListItemData(7, false);       // eLBNotProgress
                item.SetListItemData(8, false);       // eImgWrokingBox1
                item.SetListItemData(9, false);       // eImgWrokingBox2

                item.SetListItemData(18, true);            // BTMissionReward
                item.SetListItemData(19, false);            // eLBlevel
            }
            break;

            // Claimed missions in both families share one layout: full gauge and the received
            // group (layer 4).
            case eMISSION_SET.eMISSION_GETREWARD:
            case eMISSION_SET.eMISSION_OLD_GETREWARD:
            {
                item.SetListItemData(4, "Win_T_PartyEXP", 220);

                string strProgressCount = string.Empty;
                if (NrTSingleton<MissionManager>.Instance.MissionTextCheck(TableData) == true)
                {
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strProgressCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", userMissionData.GetMissionValue(), "count2", TableData.i16MissionParam);
                    item.SetListItemData(5, strProgressCount);
                }
                else
                {
                    item.SetListItemData(5, false);             // eValue
                }

                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_1, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_2, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_3, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_4, true);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_5, false);
                ListItemLayerShow(item, eNEWLISTITEMLAYER.eITEM_6, false);
            }
            break;
        }
    }

    /// <summary>
    /// Maps a layer to its columns and sets their visibility; columns of other layers are not
    /// touched, and SetMissionData sets all six layers in each of its cases.
    /// </summary>
    public void ListItemLayerShow(NewListItem item, eNEWLISTITEMLAYER eLayer, bool bShow)
    {
        if (eLayer == eNEWLISTITEMLAYER.eITEM_1)
        {
            item.SetListItemData(7, bShow);
            item.SetListItemData(8, bShow);

            // Column 8 gets its text only when shown; hiding it leaves whatever text it had.
            if (bShow)
                item.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5134"));

            item.SetListItemData(9, bShow);
            item.SetListItemData(10, bShow);
        }
        else if (eLayer == eNEWLISTITEMLAYER.eITEM_2)
        {
            item.SetListItemData(11, bShow);       // 이동 버튼
        }
        else if (eLayer == eNEWLISTITEMLAYER.eITEM_3)
        {
            item.SetListItemData(12, bShow);
        }
        else if (eLayer == eNEWLISTITEMLAYER.eITEM_4)
        {
            item.SetListItemData(13, bShow);       // 수령완료
            item.SetListItemData(14, bShow);
        }
        else if (eLayer == eNEWLISTITEMLAYER.eITEM_5)
        {
            item.SetListItemData(15, bShow);   // 이동 버튼
            item.SetListItemData(16, bShow);   // 완료하기 버튼
            item.SetListItemData(17, bShow);
        }
        else if (eLayer == eNEWLISTITEMLAYER.eITEM_6)
        {
            item.SetListItemData(18, bShow);
            item.SetListItemData(19, bShow);
        }
    }

    /// <summary>
    /// Row move button handler: reads the table row from the button's Data and asks MissionManager
    /// to open the UI linked to that mission unique.
    /// </summary>
    public void ClickMissionMove(IUIObject obj)
    {
        if (obj == null || obj.Data == null) return;
        TableData_MissionData cTableMissionData = obj.Data as TableData_MissionData;

        if (cTableMissionData == null) return;

        // Logged at error level on every click.
        TsLog.LogError(" Click : {0} ", cTableMissionData.i32MissionUnique);

        // 미션 링크 이동
        NrTSingleton<MissionManager>.Instance.GetMissionOpenUi(cTableMissionData.i32MissionUnique);
    }

    /// <summary>
    /// Complete-now handler: compares the held count of item 70002 with the mission's soul-gem cost
    /// and opens an OK/Cancel box. If short, OK goes to MsgBoxShopEvent; otherwise OK goes to
    /// MsgBoxOKEvent with the table row as its argument. Nothing is sent until the player confirms.
    /// </summary>
    public void ClickMissionComplite(IUIObject obj)
    {
        if (obj == null || obj.Data == null) return;
        TableData_MissionData cTableMissionData = obj.Data as TableData_MissionData;

        if (cTableMissionData == null) return;

        TsLog.LogError(" Click : {0} ", cTableMissionData.i32MissionUnique);

        int soul = NkUserInventory.GetInstance().Get_First_ItemCnt(70002);                  // 클라에 혼 아이템 가지고 있는 수량 

        // The box is loaded before the branch; if it fails to load, neither prompt appears and the
        // click ends here.
        MsgBoxUI cMsgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        // Holding exactly the cost is enough: equal counts take the confirm branch.
        if (soul < cTableMissionData.i16Complete_Souljam)
        {
            if (cMsgBoxUI != null)
            {
                string strMessage = string.Empty;

                cMsgBoxUI.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2522"));      // 상점이동 버튼
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5161"), "item", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(70002));
                cMsgBoxUI.SetMsg(MsgBoxShopEvent, null, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("556"), strMessage, eMsgType.MB_OK_CANCEL);
            }
        }

        else
        {
            if (cMsgBoxUI != null)
            {
                string strMessage = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5328"), "count", cTableMissionData.i16Complete_Souljam);
                cMsgBoxUI.SetMsg(MsgBoxOKEvent, (System.Object)cTableMissionData, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("556"), strMessage, eMsgType.MB_OK_CANCEL);
            }
        }
    }

    /// <summary>
    /// OK on the shortage box requests the time-limited item mall list; obj is not read.
    /// </summary>
    void MsgBoxShopEvent(System.Object obj)
    {
        // 상점 이동
        NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(GAME.eITEMMALL_TYPE.TIME_LIMITED, true, 0);
    }

    /// <summary>
    /// Receives the table row passed to SetMsg and sends the complete request carrying only its
    /// mission unique; the dialog itself is not redrawn here.
    /// </summary>
    void MsgBoxOKEvent(System.Object obj)
    {
        TableData_MissionData cTableMissionData = obj as TableData_MissionData;

        if (cTableMissionData == null) return;

        // 완료 패킷 전송
        PROTOCOL.GAME.GS_MISSION_COMPLETE_REQ cMsg = new PROTOCOL.GAME.GS_MISSION_COMPLETE_REQ();
        cMsg.i32MissionUnique = cTableMissionData.i32MissionUnique;
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MISSION_COMPLETE_REQ, cMsg);
    }

    /// <summary>
    /// Validates the button's row, then sends the reward request only if the current progress
    /// record says that unique's reward is claimable. Diagnostic chat messages appear only in the
    /// test service area.
    /// </summary>
    public void ClickMissionReward(IUIObject obj)
    {
        if (obj == null || obj.Data == null)
        {
            if (NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea() == SERVICE.eSERVICE_AREA.SERVICE_KOREA_TEST)
            {
                string strSystemMessage = string.Format("Obj Error");
                Main_UI_SystemMessage.ADDMessage(strSystemMessage, SYSTEM_MESSAGE_TYPE.CHATTING_MSG);
            }

            return;
        }

        TableData_MissionData cTableMissionData = obj.Data as TableData_MissionData;

        if (cTableMissionData == null)
        {
            if (NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea() == SERVICE.eSERVICE_AREA.SERVICE_KOREA_TEST)
            {
                string strSystemMessage = string.Format("TableData_MissionData Error");
                Main_UI_SystemMessage.ADDMessage(strSystemMessage, SYSTEM_MESSAGE_TYPE.CHATTING_MSG);
            }

            return;
        }

        // The packet carries the row's mission group as its type and the mission unique.
        if (m_UserMissionData.GetMissionReward(cTableMissionData.i32MissionUnique))
        {
            PROTOCOL.GAME.GS_MISSION_REWARD_GET_REQ cMsg = new PROTOCOL.GAME.GS_MISSION_REWARD_GET_REQ();
            cMsg.i8MissionType = cTableMissionData.i8MissionGroup;
            cMsg.i32MissionUnique = cTableMissionData.i32MissionUnique;
            PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MISSION_REWARD_GET_REQ, cMsg);
        }
        else
        {
            TsLog.LogError(" Error Get Reward : {0} ", cTableMissionData.i32MissionUnique);

            if (NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea() == SERVICE.eSERVICE_AREA.SERVICE_KOREA_TEST)
            {
                // The mode is printed plus one so it matches the mission type numbering used in
                // requests.
                string strSystemMessage = string.Format("{0} , {1} , {2} Error", m_eMode + 1, m_i8CurrentPage, cTableMissionData.i32MissionUnique);
                Main_UI_SystemMessage.ADDMessage(strSystemMessage, SYSTEM_MESSAGE_TYPE.CHATTING_MSG);
            }
        }
    }

    /// <summary>
    /// Shows a tooltip for a row's reward item; items with a unique of 0 or less are ignored.
    /// </summary>
    private void OnItemToolTip(IUIObject a_oObject)
    {
        ItemTexture cItemObject = a_oObject as ItemTexture;

        if (cItemObject != null)
        {
            GAME.ITEM kItem = cItemObject.Data as GAME.ITEM;

            if (kItem != null && kItem.m_nItemUnique > 0)
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_TOOLTIP_DLG);      // 툴팁을 닫고 다시출력되게
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_TOOLTIP_DLG);
                ItemTooltipDlg cItemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
                // The tooltip is opened fresh and tied to this dialog's window id.
                cItemTooltipDlg.Set_Tooltip((G_ID)this.WindowID, kItem, null, false);
            }
        }
    }

    /// <summary>
    /// Same tooltip flow for the week reward icons, with the item built from the reward table row
    /// that SetWeekRewardUI stored on the icon.
    /// </summary>
    private void OnRewardItemToolTip(IUIObject obj)
    {
        TableData_MissionWeekReward cTableMissionWeekDataReward = obj.Data as TableData_MissionWeekReward;

        if (cTableMissionWeekDataReward == null) return;

        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_TOOLTIP_DLG);      // 툴팁을 닫고 다시출력되게
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_TOOLTIP_DLG);

        GAME.ITEM kItem = new GAME.ITEM();

        kItem.m_nItemUnique = cTableMissionWeekDataReward.i32Reward_Kind;
        kItem.m_nItemNum = cTableMissionWeekDataReward.i32Number;

        ItemTooltipDlg cItemTooltipDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
        cItemTooltipDlg.Set_Tooltip((G_ID)this.WindowID, kItem, null, false);
    }

    /// <summary>
    /// Recomputes the tab notice badges and, outside weekly mode, moves the page to the one holding
    /// the current progress mission.
    /// </summary>
    public void InitUiReward()
    {
        int i8TabOrder = 0;

        // i8TabOrder counts only open modes; with modes 0 and 1 open, mode 2 closed and mode 3
        // claimable, mode 3's badge goes to slot 2.
        for (int i = 0; i < MAX_NOTICE; ++i)
        {
            m_DTNotice[i].Visible = false;

            if (!MissionOpen((GAME.eMISSIONMODE)i)) continue;

            if (MissionGetReward((GAME.eMISSIONMODE)i))
            {
                m_DTNotice[i8TabOrder].Visible = true;
                // Pushed forward in Z so the badge draws over its tab.
                m_DTNotice[i8TabOrder].SetLocationZ(-0.4f);
            }
            ++i8TabOrder;
        }

        if (m_UserMissionData != null)
        {
            TableData_MissionData cTableData = NrTSingleton<MissionManager>.Instance.GetMissionTableData(m_UserMissionData.GetMissionUnique());

            // Weekly mode keeps its weekday page.
            if (cTableData != null && m_eMode != GAME.eMISSIONMODE.weeklyMode)
                m_i8CurrentPage = cTableData.i8PageGroup;
        }
    }

    /// <summary>
    /// 어떤 탭을 눌러 이미 선택된 탭이 아닐경우 이 함수로 처리 된다
    /// </summary>
    public void InitData(bool bReward = false)
    {
        // Starts at page 1; the steps below may replace it with today's weekday or the page group
        // of the progress mission.
        m_i8CurrentPage = 1;

        // Only when called with bReward from level mode: if the type 1 record sits on the
        // contents-open mission with reward check 1, the dialog switches to weekly mode and
        // selects that tab.
        if (bReward && m_eMode == GAME.eMISSIONMODE.levelMode
            && NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.weeklyMode) == false)
        {
            COMMON_CONSTANT_Manager kCOMMON_CONSTANT_Manager = COMMON_CONSTANT_Manager.GetInstance();

            if (kCOMMON_CONSTANT_Manager != null)
            {
                int nContentsOpenData = kCOMMON_CONSTANT_Manager.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_CONTENTS_OPEN);
                CMissionData cMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData(1);

                if (cMissionData != null && cMissionData.GetMissionUnique() == nContentsOpenData && cMissionData.GetMissionRewardCheck() == 1)
                {
                    m_eMode = GAME.eMISSIONMODE.weeklyMode;
                    m_TBToolBar.SetSelectTabIndex((int)m_eMode);
                }
            }
        }

        // 주간미션이면 오늘 미션 ..
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            // The weekly page is today's weekday, with 0 mapped to 7.
            m_i8CurrentPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;

            if (m_i8CurrentPage == 0)
                m_i8CurrentPage = 7;
        }

        // 유저 미션 데이터
        m_UserMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData((byte)(m_eMode + 1));

        // 유저 데이터에 다른 미션이 들어 있을 경우 ( 다른 탭에 미션이 있을 경우 )
        if (m_UserMissionData != null)
        {           
            // Outside weekly mode the page group of the record's mission becomes the page, the
            // same rule InitUiReward applies next.
            TableData_MissionData TableMissionData = NrTSingleton<MissionManager>.Instance.GetMissionTableData(m_UserMissionData.GetMissionUnique());

            if (TableMissionData != null && m_eMode != GAME.eMISSIONMODE.weeklyMode)
                m_i8CurrentPage = TableMissionData.i8PageGroup;
        }

        // Badges need the record loaded above, and ShowData needs both the mode and page settled,
        // so this order matters.
        InitUiReward();
        ShowData();
    }

    /// <summary>
    /// 정해진 기준에 따라 Notice를 표시한다.
    /// </summary>
    public void InitRewardData()
    {
        // Like InitData, but the weekly switch is checked from any mode, and the dialog then jumps
        // to the first open mode that has a claimable reward.
        m_i8CurrentPage = 1;

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType(GAME.eMISSIONMODE.weeklyMode) == false)
        {
            COMMON_CONSTANT_Manager kCOMMON_CONSTANT_Manager = COMMON_CONSTANT_Manager.GetInstance();

            if (kCOMMON_CONSTANT_Manager != null)
            {
                int nContentsOpenData = kCOMMON_CONSTANT_Manager.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_CONTENTS_OPEN);
                CMissionData cMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData(1);

                if (cMissionData != null && cMissionData.GetMissionUnique() == nContentsOpenData && cMissionData.GetMissionRewardCheck() == 1)
                {
                    m_eMode = GAME.eMISSIONMODE.weeklyMode;
                    m_TBToolBar.SetSelectTabIndex((int)m_eMode);
                }
            }
        }

        // 주간미션이면 오늘 미션 ..
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            m_i8CurrentPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;

            if (m_i8CurrentPage == 0)
                m_i8CurrentPage = 7;
        }

        // Cleared so the loop below can tell whether a claimable mode was found.
        m_UserMissionData = null;

        // Takes the record of the lowest-index open mode with a claimable reward; later matches
        // are ignored. The badge visibility reset here is redone by InitUiReward.
        for (int i = 0; i < MAX_NOTICE; ++i)
        {
            m_DTNotice[i].Visible = false;

            if (!MissionOpen((GAME.eMISSIONMODE)i)) continue;
            if (!MissionGetReward((GAME.eMISSIONMODE)i)) continue;

            if (m_UserMissionData == null)
                m_UserMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData((byte)(i + 1));
        }

        // With no claimable reward anywhere, the current mode's own record is loaded and the mode
        // stays.
        if (m_UserMissionData == null)
        {
            m_UserMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData((byte)(m_eMode + 1));
        }
        else
        {
            // Otherwise the mode follows the found record's type minus one, and weekly again opens
            // on today's page.
            m_eMode = (GAME.eMISSIONMODE)(m_UserMissionData.GetMissionType() - 1);
            m_TBToolBar.SetSelectTabIndex((int)m_eMode);

            if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
            {
                m_i8CurrentPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;

                if (m_i8CurrentPage == 0)
                    m_i8CurrentPage = 7;
            }
        }

        InitUiReward();
        ShowData();
    }

    /// <summary>
    /// UI 에서 선택한 유저 미션을 설정 할 수 있다.
    /// </summary>
    /// <param name="UserData"></param>
    public void InitUserMissionData(CMissionData UserData)
    {
        // A null record falls back to InitData with bReward false.
        if (UserData == null)
        {
            InitData();
            return;
        }

        m_i8CurrentPage = 1;

        m_UserMissionData = UserData;
        // Type 1 gives mode 0, type 2 gives mode 1, and so on.
        m_eMode =  (GAME.eMISSIONMODE)(m_UserMissionData.GetMissionType() - 1);        // 유저 미션의 타입에 맞게 UI 모드 설정
        m_TBToolBar.SetSelectTabIndex((int)m_eMode);

        // 주간미션이면 오늘 미션 ..
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            m_i8CurrentPage = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;

            if (m_i8CurrentPage == 0)
                m_i8CurrentPage = 7;
        }

        InitUiReward();
        ShowData();
    }

    /// <summary>
    /// 흔들리는 부분. 하드코딩, 언어 처리에서 어긋날 수 있음
    /// </summary>
    public void ShowData()
    {
        // bGradeMark marks a page that must show the wait message over the list; it also keeps
        // every row in its not-started state, since the progress checks below are skipped.
        bool bGradeMark = false;
        // The wait layer is re-shown at the end only if page data was loaded.
        SetShowLayer(1, false);             // 레벨 및 위크 미션의 대기 UI를 숨긴다.

        // Today's weekday with 0 mapped to 7; used for the arrows, row states and the week reward
        // group.
        byte i8WeekDay = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay;
        if (i8WeekDay == 0)
            i8WeekDay = 7;              

        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            // Arrows hide at the ends of the window from page 4 to today that the click handlers
            // walk.
            m_BTLeftPage.Visible = m_i8CurrentPage != 4 ? true : false;
            m_BTRightPage.Visible = m_i8CurrentPage != i8WeekDay ? true : false;

            COMMON_CONSTANT_Manager kCOMMON_CONSTANT_Manager = COMMON_CONSTANT_Manager.GetInstance();

            if (kCOMMON_CONSTANT_Manager != null)
            {
                int nContentsOpenData = kCOMMON_CONSTANT_Manager.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_CONTENTS_OPEN);
                CMissionData cMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData(1);

                if (cMissionData != null)
                {
                    // Weekly content waits while the type 1 record is before the contents-open
                    // mission or while its reward check is 0; both cases set the same text.
                    if (cMissionData.GetMissionUnique() < nContentsOpenData)
                    {
                        string strWait = string.Empty;
                        strWait = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5329");
                        m_LBWait.SetText(strWait);

                        bGradeMark = true;
                    }

                    if (cMissionData.GetMissionRewardCheck() == 0)
                    {
                        string strWait = string.Empty;
                        strWait = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5329");
                        m_LBWait.SetText(strWait);

                        bGradeMark = true;
                    }
                }
            }
        }
        else
        {
            // Page count comes from MissionManager for type mode+1.
            m_i8TotalPage = NrTSingleton<MissionManager>.Instance.GetMissionMaxPage((byte)(m_eMode + 1));

            // Left hides on page 1 and right on the last page; with a single page both are hidden.
            if (m_i8CurrentPage == 1)
            {
                m_BTLeftPage.Visible = false;
            }
            else
            {
                m_BTLeftPage.Visible = true;
            }

            if (m_i8CurrentPage == m_i8TotalPage)
            {
                m_BTRightPage.Visible = false;
            }
            else
            {
                m_BTRightPage.Visible = true;
            }

            // 리스트 
            COMMON_CONSTANT_Manager kCOMMON_CONSTANT_Manager = COMMON_CONSTANT_Manager.GetInstance();
            if (kCOMMON_CONSTANT_Manager != null)
            {
                int nLevel = 0;
                // Level mode needs the LEVELSET constant and other modes ITEM_MINLEVEL; below that
                // achievement level the wait text shows the required level.
                if (m_eMode == GAME.eMISSIONMODE.levelMode)
                    nLevel = kCOMMON_CONSTANT_Manager.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_LEVELSET);
                else
                    nLevel = kCOMMON_CONSTANT_Manager.GetValue(GAME.eCOMMON_CONSTANT.eCOMMON_ITEM_MINLEVEL);

                if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < nLevel)
                {
                    string message = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5212"), "Level", nLevel);
                    m_LBWait.SetText(message);

                    bGradeMark = true;
                }
            }
        }
        string strMessage = string.Empty;

        long i64EndTime = 0;
        // The event modes show an end date; if the end time is 0 or less, strMessage stays empty
        // and the renewal label is cleared. Other modes show a fixed text.
        if (m_eMode == GAME.eMISSIONMODE.eventMode)
        {
            i64EndTime = NrTSingleton<MissionManager>.Instance.GetMissionEndTime(3);

            if (i64EndTime > 0)
            {
                // GetDueDate turns the stored time into a DateTime whose year, month and day fill
                // the template.
                DateTime kEndDateTime = PROTOCOL.PublicMethod.GetDueDate(i64EndTime);
                string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5360");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strText, "year", kEndDateTime.Year, "month", kEndDateTime.Month, "day", kEndDateTime.Day);
            }
        }
        else if (m_eMode == GAME.eMISSIONMODE.eventOnOff)
        {
            i64EndTime = NrTSingleton<MissionManager>.Instance.GetMissionEndTime(4);

            if (i64EndTime > 0)
            {
                DateTime kEndDateTime = PROTOCOL.PublicMethod.GetDueDate(i64EndTime);
                string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5360");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strText, "year", kEndDateTime.Year, "month", kEndDateTime.Month, "day", kEndDateTime.Day);
            }
        }
        else
        { 
            strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5318"); 

        }

        m_LBRenewalInfo.SetText(strMessage);
        
        // 리스트 처리
        m_NLBMissionList01.Clear();
        m_NLBMissionList02.Clear();

        eMISSION_SET eMission = eMISSION_SET.eMISSION_NOTPROGRESS;

        // Fetched by type mode+1 and the current page; a null result leaves both lists empty and
        // skips the wait layer.
        List<TableData_MissionData> cMissionDataPage = NrTSingleton<MissionManager>.Instance.GetMissionDataPage((byte)(m_eMode + 1), m_i8CurrentPage);        // 몇번째 모드, 페이지 번호

        if (cMissionDataPage != null)
        {
            CMissionData userMissionData = null;
            for (int i = 0; i < cMissionDataPage.Count; i++)
            {
                userMissionData = null;
                eMission = eMISSION_SET.eMISSION_NOTPROGRESS;
                // Past weekly days look up each row's own record by mission unique: reward pending
                // gives OLD_COMPLETION, a non-zero reward check OLD_GETREWARD, otherwise OLD_ING;
                // no record leaves OLD_NOTPROGRESS.
                if (m_eMode == GAME.eMISSIONMODE.weeklyMode && m_i8CurrentPage != i8WeekDay)
                {
                    eMission = eMISSION_SET.eMISSION_OLD_NOTPROGRESS;

                    if (!bGradeMark)
                    {
                        CMissionData cMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUseData_Unique(cMissionDataPage[i].i32MissionUnique);
                        if (cMissionData != null)
                        {
                            if (cMissionData.GetMissionReward() == true)
                            {
                                eMission = eMISSION_SET.eMISSION_OLD_COMPLETION;
                            }
                            else if (cMissionData.GetMissionRewardCheck() != 0)
                            {
                                eMission = eMISSION_SET.eMISSION_OLD_GETREWARD;
                            }
                            else
                            {
                                eMission = eMISSION_SET.eMISSION_OLD_ING;
                            }

                            userMissionData = cMissionData;
                        }
                    }
                }
                else
                {
                    // Today's weekly page and other modes use the single progress record: smaller
                    // uniques count as rewarded, the equal one takes its state from the record,
                    // larger ones stay not started. With the record at 105, row 103 is GETREWARD,
                    // row 105 COMPLETION if its reward is pending, row 107 NOTPROGRESS. This
                    // relies on uniques increasing along the mission chain.
                    userMissionData = m_UserMissionData;

                    if (!bGradeMark && m_UserMissionData != null)
                    {
                        if (m_UserMissionData.GetMissionUnique() > cMissionDataPage[i].i32MissionUnique)
                        {
                            eMission = eMISSION_SET.eMISSION_GETREWARD;
                        }
                        else if (m_UserMissionData.GetMissionUnique() == cMissionDataPage[i].i32MissionUnique)
                        {
                            if (m_UserMissionData.GetMissionReward() == true)
                            {
                                eMission = eMISSION_SET.eMISSION_COMPLETION;
                            }
                            else if (m_UserMissionData.GetMissionRewardCheck() != 0)
                            {
                                eMission = eMISSION_SET.eMISSION_GETREWARD;
                            }
                            else
                            {
                                eMission = eMISSION_SET.eMISSION_ING;
                            }
                        }
                    }
                }

                // The first MAX_SLOT_COUNT rows go to the first list and the rest to the second.
                if (MAX_SLOT_COUNT > i)
                {
                    NewListItem item = new NewListItem(m_NLBMissionList01.ColumnNum, true, string.Empty);
                    SetMissionData(eMission, cMissionDataPage[i], ref item, userMissionData);
                    m_NLBMissionList01.Add(item);
                }
                else
                {
                    NewListItem item = new NewListItem(m_NLBMissionList02.ColumnNum, true, string.Empty);
                    SetMissionData(eMission, cMissionDataPage[i], ref item, userMissionData);
                    m_NLBMissionList02.Add(item);
                }
            }

            // Positions are recomputed once after all rows are added.
            m_NLBMissionList01.RepositionItems();
            m_NLBMissionList02.RepositionItems();

            // 보상 대기 Message 정책 결정 ( 결정됨 : 원래 해야 할 메시지가 있을 경우 그위에 대기 메시지를 적용하여 정책)
            SetShowLayer(1, bGradeMark);
            if (bGradeMark == true)
            {
                // Pushed forward so the wait layer covers the list beneath it.
                SetLayerZ(1, -0.6f);
            }
        }

        // Reset for reuse as the page label text.
        strMessage = string.Empty;

        // Page
        if (m_eMode == GAME.eMISSIONMODE.weeklyMode)
        {
            // 페이지에 따른 분류로 하드코딩 해 줌.
            m_LBPage.SetText(GetDayText());
            // The week reward group is shown only on today's page.
            m_goWeekRewardMission.SetActive(m_i8CurrentPage == i8WeekDay ? true : false);
        }
        else
        {
            // The page template gets the current and total page numbers.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("720"), "nowpagenum", m_i8CurrentPage, "maxpagenum", m_i8TotalPage);
            m_LBPage.SetText(strMessage);
        }
        
        // Refreshed on every redraw, even while the group is hidden.
        UpdateWeekRewardUI();
    }

    /// <summary>
    /// 현재 페이지에 맞게 요일을 텍스트로 전환
    /// </summary>
    /// <returns> 요일 텍스트 </returns>
    public string GetDayText()
    {
        // Pages 1 to 7 map to consecutive text ids; any other page leaves the id empty and passes
        // that to the text manager.
        string strTextID = string.Empty;
        
        switch (m_i8CurrentPage)
        {
            case 1: strTextID = "5319"; break;
            case 2: strTextID = "5320"; break;
            case 3: strTextID = "5321"; break;
            case 4: strTextID = "5322"; break;
            case 5: strTextID = "5323"; break;
            case 6: strTextID = "5324"; break;
            case 7: strTextID = "5325"; break;
        }

        return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strTextID);
    }

    public void SetWeekRewardUI()
    {
        // The slot index advances only when a texture is found, so a reward without a texture
        // takes no slot and later rewards move up.
        int i = 0;

        float fGuageValue = 0.0f;

        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
            fGuageValue = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDayCompleteCount;

        // Same gauge rule as UpdateWeekRewardUI; 56 is seven rewards at eight completions each, so
        // 28 completions give half height.
        ui_WeekReward.Gauge.SetSize(ui_WeekReward.Gauge.GetSize().x, ui_WeekReward.GaugeSizeY * (fGuageValue / 56.0f));

        List<TableData_MissionWeekReward> cMissionDataWeek = NrTSingleton<MissionManager>.Instance.GetWeekRewardTable();

        foreach (TableData_MissionWeekReward cValue in cMissionDataWeek)
        {
            UIBaseInfoLoader cUIBaseInfo = NrTSingleton<ItemManager>.Instance.GetItemTexture(cValue.i32Reward_Kind);

            if (cUIBaseInfo != null)
            {
                ui_WeekReward.img[i].SetTexture(cUIBaseInfo);
                ui_WeekReward.img[i].AddBoxCollider();
                // The reward row is stored on the icon for OnRewardItemToolTip to read.
                ui_WeekReward.img[i].Data = cValue;
                ui_WeekReward.img[i++].AddValueChangedDelegate(new EZValueChangedDelegate(OnRewardItemToolTip));
            }
        }
    }

    public void UpdateWeekRewardUI()
    {
        // This starting value is overwritten by both loops.
        int i = 1;
        int nCompleteCount = 0;

        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
            nCompleteCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDayCompleteCount;

        ui_WeekReward.Gauge.SetSize(ui_WeekReward.Gauge.GetSize().x, ui_WeekReward.GaugeSizeY * ((float)nCompleteCount / 56.0f));

        // Every 8 completions clears one reward; 20 completions give 2 cleared marks and hide the
        // overlays on the first 3 slots so the next reward looks active, while 56 or more clears
        // all 7.
        int ClearRewardOrder = nCompleteCount / 8;
        for (i = 0; i < 7; ++i)
        {
            ui_WeekReward.clear[i].Visible = (i + 1) <= ClearRewardOrder ? true : false;
        }

        ClearRewardOrder += 1;
        for (i = 0; i < 7; ++i)
        {
            ui_WeekReward.alpha[i].Visible = (i + 1) <= ClearRewardOrder ? false : true;
        }

        string strMessage = string.Empty;
        // The label shows the completion count over 56 using template 1984.
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1984"), "count1", nCompleteCount, "count2", 56);
        ui_WeekReward.Num.SetText(strMessage); 
    }

    /// <summary>
    /// GAME.eMISSIONMODE 타입에 해당하는 미션이 열렸는지 체크한다. (계정, 컨텐츠 제한)
    /// </summary>
    public bool MissionOpen(GAME.eMISSIONMODE eMission)
    {
        // The type passed to MissionManager is the mode plus one.
        byte bMode = (byte)(eMission + 1);      // 1, 2, 3, 4, 5

        byte i8Mode = 0;

        // Level mode is checked for content limits under randomMission's value; every other mode
        // is checked under its own value.
        if (eMission == GAME.eMISSIONMODE.levelMode || eMission == GAME.eMISSIONMODE.randomMission)
            i8Mode = (byte)GAME.eMISSIONMODE.randomMission;
        else
            i8Mode = (byte)eMission;
        // 미션리스트 중에서 해당 미션이 있는지 체크
        if (NrTSingleton<MissionManager>.Instance.GetMissionOpen(bMode) == false)
            return false;

        if (NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMissionType((GAME.eMISSIONMODE)i8Mode) == true)
            return false;

        return true;
    }

    /// <summary>
    /// GAME.eMISSIONMODE 타입에 해당하는 미션에 보상을 받을 수 있는 상태인지 체크한다.
    /// </summary>
    public bool MissionGetReward(GAME.eMISSIONMODE eMission)
    {
        // No record for type mode+1 means nothing to claim; otherwise the character info decides
        // from that record.
        byte bMode = (byte)(eMission + 1);      // 1, 2, 3, 4, 5

        CMissionData cMissionData = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionUserData(bMode);
        if (cMissionData == null)
            return false;

        if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMissionRewardCheck(cMissionData) == false)
            return false;

        return true;
    }
}
