/*
 * Runs the colosseum main dialog. It loads its layout, binds labels, textures and buttons in
 * SetComponent, and fills the reward count, point, grade and daily play count from
 * NewColosseumManager. ReceiveNewColosseumInfo later fills the season, the upgrade-battle result
 * icons, the win count and the notice box from a server ack, and asks for batch data when the last
 * batch slot is not loaded. The match button checks the deck in the last batch slot, then the play
 * count, then the grade, and then sends one of two requests. SetComponent must run before
 * ReceiveNewColosseumInfo, because the ack handler writes into fields that SetComponent assigns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using TsBundle;

public class NewColosseumMainDlg : Form
{
    /// <summary>
    /// Created by SetBurningEffect only when the effect control exists; the controller's finalizer
    /// destroys the effect object it instantiated.
    /// </summary>
    private EffectController m_BurningEffectController = null;

    // 라벨
    private Label m_lbSeason = null;
    /// <summary>
    /// m_lbSeason and m_lbBattleCount are filled only by ReceiveNewColosseumInfo; the other labels
    /// are filled from manager state at the end of SetComponent.
    /// </summary>
    private Label m_lbBattleCount = null;
    private Label m_lbGradeName = null; // 등급 텍스트
    private Label m_lbPoint = null;
    private Label m_lbCoin = null;
    private Label m_lbDailyCount = null;

    // 텍스쳐
    private DrawTexture m_dtGradeIcon = null; // 등급 아이콘
    private DrawTexture m_dtBG = null; // 바닥 이미지
    /// <summary>
    /// Hidden in SetComponent and shown only by SetUpgradeBattle when the upgrade battle type is
    /// non-zero.
    /// </summary>
    private Label m_lbGradeText = null; // 승급전 텍스트

    // 상단 승급전 연승 ui
    private DrawTexture[] m_dtUpgradeBattleResult = new DrawTexture[3];

    // 버튼
    private Button m_btGradeInfoBig = null; // 승급전 버튼(승급전 텍스트 출력되었을 때)
    private Button m_btGradeInfoSmall = null; // 승급전 버튼(승급전 텍스트 대기일 때)
    private Button m_btBattleFormation = null; // 전열 구성 버튼
    private Button m_btBattleMatch = null; // 전투 개시 버튼
    private Button m_btRewardInfo = null; // 보상 정보 버튼
    private Button m_btRecord = null; // 전투 기록 버튼
    private Button m_btRank = null; // 순위 버튼

    // 알림 표시
    private Box m_boxNoti = null;

    public NewColosseumMainDlg()
    {
    }

    /// <summary>
    /// Passes this form by ref so the layout loader can build its controls; SetComponent then looks
    /// them up by name.
    /// </summary>
    public override void InitializeComponent()
    {
        base.Scale = true;
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/dlg_NewColosseum_main", G_ID.GENCO_MAIN, false, true);
    }

    /// <summary>
    /// Every control must be fetched before the Set* calls at the end, because those calls write
    /// straight into the fields assigned here.
    /// </summary>
    public override void SetComponent()
    {
        base.SetScreenCenter();
        base.ShowBlackBG(1.0f);

        if (null != base.BLACK_BG)
        {
            base.BLACK_BG.SetValueChangedDelegate(null);
        }

        m_lbBattleCount = GetControl<Label>("LB_Battlecount");
        m_lbGradeName = GetControl<Label>("LB_League");
        m_lbPoint = GetControl<Label>("LB_matchpoint");
        m_lbCoin = GetControl<Label>("LB_Coincount");
        m_lbDailyCount = GetControl<Label>("LB_Dailycount");

        m_dtGradeIcon = GetControl<DrawTexture>("DT_LeagueIcon");
        m_dtBG = GetControl<DrawTexture>("DT_Innerbg");
        m_dtBG.SetTextureFromBundle("UI/PvP/PvP_BG");

        m_lbGradeText = GetControl<Label>("LB_GradeText");
        m_lbGradeText.Hide(true);
        // Builds two-digit names, so i = 0 gives "DT_Result01" and i = 2 gives "DT_Result03"; the
        // icons stay hidden until SetUpgradeBattle shows them.
        for (int i = 0; i < 3; i++)
        {
            string Control = string.Format("DT_Result{0:D2}", (i + 1));
            m_dtUpgradeBattleResult[i] = GetControl<DrawTexture>(Control);
            m_dtUpgradeBattleResult[i].Hide(true);
        }

        // Both grade info buttons share one handler, so either one opens the same grade info form.
        m_btGradeInfoBig = GetControl<Button>("BT_Gradeinfo");
        m_btGradeInfoBig.AddValueChangedDelegate(OnClickGradeInfo);
        m_btGradeInfoSmall = GetControl<Button>("BT_Gradeinfo02");
        m_btGradeInfoSmall.AddValueChangedDelegate(OnClickGradeInfo);

        m_btBattleFormation = GetControl<Button>("Button_form");
        m_btBattleFormation.AddValueChangedDelegate(OnClickSolGridSave);

        m_btBattleMatch = GetControl<Button>("Button_OK");
        m_btBattleMatch.AddValueChangedDelegate(OnClickMatch);

        m_btRewardInfo = GetControl<Button>("Button_Info");
        m_btRewardInfo.AddValueChangedDelegate(OnClickRewardInfo);

        m_boxNoti = GetControl("Box_Notice1") as Box;
        // Stays hidden until SetLastWeekRewardState applies the flag from the server ack.
        m_boxNoti.Visible = false;

        m_btRecord = GetControl<Button>("Button_AIBattle");
        m_btRecord.AddValueChangedDelegate(OnClickRecord);

        m_btRank = GetControl<Button>("Button_rank");
        m_btRank.AddValueChangedDelegate(OnClickRank);

        m_lbSeason = GetControl<Label>("Label_RankMatch01");

        // These read only local manager state; the season, win count and upgrade icons wait for
        // ReceiveNewColosseumInfo.
        SetRewardCount();
        SetBurningEffect();
        SetPoint();
        SetCurrentGrade();
        SetDailyCount();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Returns true only when no battle slot and no wait slot holds a positive ID. Negative IDs,
    /// which GetDeckState reads as help char kinds, count as empty here. When char info is missing
    /// it returns false, and OnClickMatch moves on to GetDeckState, which returns the MAX state for
    /// that case.
    /// </summary>
    private bool IsEmptyDeck(byte ui8SlotIndex)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (true == AvaliableManager.IsNullptr(MyInfo))
        {
            return false;
        }

        PROTOCOL.GAME.NEWCOLOSSEUM_BATCH_DATA BatchData = MyInfo.GetNewColosseumBatchData(ui8SlotIndex);

        for (byte i = 0; i < 3; i++)
        {
            if (0 < BatchData.i64BattleSolID[i])
            {
                return false;
            }
        }

        // Scans all ten wait slots, unlike GetDeckState, which checks only as many as the
        // wait-count constant gives.
        for (byte i = 0; i < 10; i++)
        {
            if (0 < BatchData.i64WaitSolID[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks the three battle slots and then the wait slots in order, and the first slot that
    /// fails decides the result. In a slot, 0 means empty, a negative value is a help char kind
    /// stored negated, and a positive value is a sol ID that must belong to the player. Returns MAX
    /// when char or person info is missing.
    /// </summary>
    private eNEWCOLOSSEUM_DECK_STATE GetDeckState(byte ui8SlotIndex)
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (true == AvaliableManager.IsNullptr(MyInfo))
        {
            return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_STATE_MAX;
        }

        NrPersonInfoUser PersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

        if (true == AvaliableManager.IsNullptr(PersonInfo))
        {
            return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_STATE_MAX;
        }

        NrSoldierList SoldierList = PersonInfo.GetSoldierList();
        NkReadySolList ReadySolList = MyInfo.GetReadySolList();

        List<NkSoldierInfo> MySolList = new List<NkSoldierInfo>();

        // Merging both lists lets a positive ID pass whether it sits in the soldier list or in the
        // ready list.
        MySolList.AddRange(SoldierList.m_kSolInfo);
        MySolList.AddRange(ReadySolList.GetList().Values);

        int iGmBatchCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_MAX_GM_BATCH_COUNT);
        // A -1 for the help-entry limit fails the whole deck as help-not-valid before any slot is
        // read.
        if(-1 == iGmBatchCount)
        {
            return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
        }

        int GmBatchCount = 0;

        PROTOCOL.GAME.NEWCOLOSSEUM_BATCH_DATA BatchData = MyInfo.GetNewColosseumBatchData(ui8SlotIndex);

        for (byte i = 0; i < 3; i++)
        {
            // Any empty battle slot ends the check as battle shortage, even when the wait slots
            // are also empty.
            if (0 == BatchData.i64BattleSolID[i])
            {
                return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE;
            }

            // The stored value is negated to get the kind, so -12 is checked as char kind 12.
            if(0 > BatchData.i64BattleSolID[i])
            {
                // 지원글갯수 초과
                if (false == MyInfo.IsNewColosseumGmHelpCharKind((int)(-BatchData.i64BattleSolID[i])))
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }

                // Only help entries in battle slots count against the limit. For example, with a
                // limit of 1, the second negative battle slot makes the count 2, which is greater
                // than 1, so the deck is not valid.
                GmBatchCount++;

                if(iGmBatchCount < GmBatchCount)
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }
            }
            else
            {
                //솔저아이디 검사 무슨 병사가 선택 되었는지
                NkSoldierInfo soldierInfo = MySolList.Find(Lhs => { return Lhs.GetSolID() == BatchData.i64BattleSolID[i]; });
                if (null == soldierInfo)
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }

                // A sol the player owns is still rejected when the manager lists its char kind as
                // limited.
                bool bIsLimint = NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(soldierInfo.GetCharKind());
                if (bIsLimint)
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
            }
        }

        // Only the first ui8ConstMaxWaitSoldier wait slots are checked. Help entries here are
        // checked for kind but are not added to GmBatchCount.
        byte ui8ConstMaxWaitSoldier = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_MAX_WAIT_SOLIDER_COUNT);

        for (byte i = 0; i < ui8ConstMaxWaitSoldier; i++)
        {
            if (0 == BatchData.i64WaitSolID[i])
            {
                return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE;
            }

            if (0 > BatchData.i64WaitSolID[i])
            {
                if (false == MyInfo.IsNewColosseumGmHelpCharKind((int)(-BatchData.i64WaitSolID[i])))
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }
            }
            else
            {
                NkSoldierInfo soldierInfo = MySolList.Find(Lhs => { return Lhs.GetSolID() == BatchData.i64WaitSolID[i]; });
                if (null == soldierInfo)
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }

                bool bIsLimint = NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(soldierInfo.GetCharKind());
                if (bIsLimint)
                {
                    return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
            }
        }

        // Reached only when every checked battle and wait slot passed.
        return eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_CLEAR;
    }

    /// <summary>
    /// Reads the slot from GetLastBatchIndex. Returns false when char info or batch data is
    /// missing, or when the data's slot index is byte.MaxValue. ReceiveNewColosseumInfo answers
    /// false by requesting batch data.
    /// </summary>
    private bool IsBatchReady()
    {
        NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (true == AvaliableManager.IsNullptr(MyInfo))
        {
            return false;
        }

        byte ui8SlotIndex = NrTSingleton<NewColosseumManager>.Instance.GetLastBatchIndex();
        PROTOCOL.GAME.NEWCOLOSSEUM_BATCH_DATA BatchData = MyInfo.GetNewColosseumBatchData(ui8SlotIndex);

        if (true == AvaliableManager.IsNullptr(BatchData))
        {
            return false;
        }

        if (byte.MaxValue == BatchData.ui8SlotIndex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns default(T), which is null for reference types, when no control has the name or when
    /// its type does not match T. Otherwise it casts through object, so the cast only needs
    /// IsSameType to pass.
    /// </summary>
    private T GetControl<T>(string strName)
    {
        T objNull = default(T);

        //저절로 값이 할당되게 재정의한다.
        IUIObject obj = GetControl(strName);
        if (AvaliableManager.IsNullptr(obj) == true)
        {
            return objNull;
        }

        if (AvaliableManager.IsSameType<T>(obj) == true)
        {
            objNull = (T)(object)obj;
            return objNull;
        }

        //형이 맞지 않는경우..
        return objNull;
    }

    /// <summary>
    /// Public so that code outside this form can switch the notice box as well as the info ack.
    /// </summary>
    public void SetLastWeekRewardState(bool bIsCanGetReward)
    {
        m_boxNoti.Visible = bIsCanGetReward;
    }

    /// <summary>
    /// Leaves the label unchanged when the max reward constant is -1. Otherwise it puts the current
    /// and max counts into the "count1" and "count2" parameters of the interface text.
    /// </summary>
    private void SetRewardCount()
    {
        sbyte ui8RewardCount = NrTSingleton<NewColosseumManager>.Instance.GetItemRewardCount();

        int iMaxRewardCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_MAX_ITEM_REWARD_COUNT);
        if (-1 == iMaxRewardCount)
        {
            return;
        }

        string strRewardCount = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strRewardCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3235"), "count1", ui8RewardCount, "count2", iMaxRewardCount);

        m_lbCoin.SetText(strRewardCount);
    }

    /// <summary>
    /// Writes the manager's point value into the "point" parameter of the interface text.
    /// </summary>
    private void SetPoint()
    {
        int iPoint = NrTSingleton<NewColosseumManager>.Instance.GetNewColosseumPoint();
        string strPoint = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strPoint, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("446"), "point", iPoint);
        m_lbPoint.SetText(strPoint);
    }

    private void SetDailyCount()
    {
        int iMaxPlayCount = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_DAILY_PLAY_COUNT);
        // Shows plays left rather than plays used; for example, a max of 5 with 2 plays gives "3"
        // for count1 and "5" for count2.
        int iCurPlayCount = iMaxPlayCount - NrTSingleton<NewColosseumManager>.Instance.GetPlayCount();

        string strCurrentDailyCount = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCurrentDailyCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4499"), "count1", iCurPlayCount, "count2", iMaxPlayCount);
        m_lbDailyCount.SetText(strCurrentDailyCount);
    }

    /// <summary>
    /// When the grade has no grade data, the icon and name keep what the layout loaded.
    /// </summary>
    private void SetCurrentGrade()
    {
        GAME.eNEWCOLOSSEUM_GRADE eCurNewColosseumGrade = NrTSingleton<NewColosseumManager>.Instance.GetNewColosseumGrade();
        NEWCOLOSSEUM_GRADE_DATA pGradeData = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade(eCurNewColosseumGrade);

        if (null == pGradeData)
        {
            return;
        }

        m_dtGradeIcon.SetTexture(pGradeData.GetGradeIconKey());
        string strGradeText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(pGradeData.GetGradeTextKey());
        m_lbGradeName.SetText(strGradeText);
    }

    /// <summary>
    /// Type 0 returns at once, so the three icons stay hidden. Otherwise all three icons are shown,
    /// type 1 picks the first text key, and any other non-zero type picks the second.
    /// </summary>
    private void SetUpgradeBattle(byte i8UpgradeBattleType, sbyte[] i8WinLose, int UpgradeBattleCount)
    {
        if (0 == i8UpgradeBattleType)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            m_dtUpgradeBattleResult[i].Hide(false);
        }

        string strText = (1 == i8UpgradeBattleType) ? "4367" : "4368";

        m_lbGradeText.Visible = true;
        m_lbGradeText.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(strText);

        // Copies up to three results from the end of i8WinLose backwards, so [a,b,c,d,e] becomes
        // [e,d,c]. With fewer than three results the rest stay 0, which later shows as a loss.
        sbyte[] ReverseWinLost = new sbyte[m_dtUpgradeBattleResult.Length];

        int index = 0;
        for(int i = i8WinLose.Length-1; i >= 0; --i)
        {
            if(index >= ReverseWinLost.Length)
            {
                break;
            }

            ReverseWinLost[index++] = i8WinLose[i];
        }

        // Puts the number of battles played against the three icons. A count of 2 gives a start of
        // 1, and a count of 3 or more is clamped to 0.
        int iStartIndex = m_dtUpgradeBattleResult.Length - UpgradeBattleCount;
        if(iStartIndex < 0)
        {
            iStartIndex = 0;
        }

        // Icon i gets entry start+i. With [e,d,c] and a count of 2, icon 0 shows d and icon 1
        // shows c, while icon 2 is visible but keeps its old texture. A value of 1 means a win,
        // and any other value means a loss.
        for (int i = 0; i < ReverseWinLost.Length && i < UpgradeBattleCount; ++i)
        {
            if (iStartIndex >= ReverseWinLost.Length)
            {
                break;
            }

            strText = (1 == ReverseWinLost[iStartIndex++]) ? "Win_I_Result_Win" : "Win_I_Result_Lose";

            m_dtUpgradeBattleResult[i].SetTexture(strText);
        }
    }

    /// <summary>
    /// Returns without change when the constant is -1. Otherwise it clamps the shown count to the
    /// max, so a max of 10 with 12 wins displays as 10 of 10.
    /// </summary>
    private void SetCurrentBattleCount(short i16BattleCount)
    {
        short ui16MaxWinPoint = (short)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_MAX_REEWARD_WIN_COUNT);
        if (-1 == ui16MaxWinPoint)
        {
            return;
        }

        if (ui16MaxWinPoint < i16BattleCount)
        {
            i16BattleCount = ui16MaxWinPoint;
        }

        string strCurrentBattleCount = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCurrentBattleCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4389"), "count1", i16BattleCount, "count2", ui16MaxWinPoint);

        m_lbBattleCount.SetText(strCurrentBattleCount);
    }

    /// <summary>
    /// Loads the grade info form only when it is not already open, so repeated clicks do not stack
    /// copies. The other OnClick handlers below use the same pattern.
    /// </summary>
    private void OnClickGradeInfo(IUIObject Obj)
    {
        NewColosseumGradeInfoDlg Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_GRADE_INFO_DLG) as NewColosseumGradeInfoDlg;
        if (null == Dlg)
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_GRADE_INFO_DLG);
        }
    }

    // 현재 로그인한 계정의 최종 배치 캐릭터를 조회해서 인원수 부족을 검사해야 한다.
    private void OnClickMatch(IUIObject Obj)
    {
        byte ui8BatchIndex = NrTSingleton<NewColosseumManager>.Instance.GetLastBatchIndex();
        // Checked before GetDeckState, so a deck with no positive ID, help entries included, gets
        // the empty-deck message.
        if (IsEmptyDeck(ui8BatchIndex))
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("695"));
            return;
        }

        eNEWCOLOSSEUM_DECK_STATE eDeckState = GetDeckState(ui8BatchIndex);
        if (eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_CLEAR != eDeckState)
        {
            // The MAX state has no case, so when char info is missing no message is shown, but the
            // match is still stopped.
            switch (eDeckState)
            {
                case eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1117"));
                    break;
                case eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1118"));
                    break;
                case eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID:
                case eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"));
                    break;
            };

            return;
        }

        // The message puts the daily play count constant into its "count" parameter.
        if (false == NrTSingleton<NewColosseumManager>.Instance.IsEnoughPlayCount())
        {
            string DisplayText = string.Empty;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref DisplayText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1111")
                                , "count", NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_DAILY_PLAY_COUNT));
            Main_UI_SystemMessage.ADDMessage(DisplayText);
            return;
        }

        NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        // Below the REAL_PLAY_GRADE constant, the client sends the mode-select check instead of a
        // match request and opens nothing itself.
        if(pMyCharInfo.NewColosseumGrade < NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_REAL_PLAY_GRADE))
        {
            Send_GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ();
            return;
        }

        NewColosseumMatchNotify Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG) as NewColosseumMatchNotify;
        // A match request, with isPVE set to true, is sent only when no match notify form exists.
        if(null == Dlg)
        {
            Send_GS_NEWCOLOSSEUM_MATCH_REQ(true);
        }
    }

    /// <summary>
    /// Opens the formation form when batch data is available. Otherwise it only asks the server for
    /// batch data, and that click does not open the form.
    /// </summary>
    private void OnClickSolGridSave(IUIObject Obj)
    {
        NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

        if(true == AvaliableManager.IsNullptr(pMyCharInfo))
        {
            return;
        }
        else
        {
            if (pMyCharInfo.IsAvalibleNewcolosseumBatchData())
            {
                NewColosseumSolGridSaveDlg Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG) as NewColosseumSolGridSaveDlg;
                if (null == Dlg)
                {
                    NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG);
                }
            }
            else
            {
                RequestBatchData();
            }
        }
    }

    /// <summary>
    /// Looks up and loads the form under G_ID.COLOSSEUM_REWARD_DLG.
    /// </summary>
    private void OnClickRecord(IUIObject Obj)
    {
        NewColosseumRecordDlg Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_REWARD_DLG) as NewColosseumRecordDlg;
        if (null == Dlg)
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COLOSSEUM_REWARD_DLG);
        }
    }

    private void OnClickRank(IUIObject Obj)
    {
        NewColosseumRankDlg Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_COLOSSEUM_RANK_DLG) as NewColosseumRankDlg;
        if (null == Dlg)
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_COLOSSEUM_RANK_DLG);
        }
    }

    private void OnClickRewardInfo(IUIObject Obj)
    {
        NewColosseumRewardInfoDlg Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOREWARDINFO_DLG) as NewColosseumRewardInfoDlg;
        if (null == Dlg)
        {
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOREWARDINFO_DLG);
        }
    }

    /// <summary>
    /// Does nothing when the effect control is missing. The offset is half the control size, with x
    /// positive and y negative, so a 200x100 control gives (100, -50, 0), and the effect is scaled
    /// 1.8 on x and y.
    /// </summary>
    private void SetBurningEffect()
    {
        DrawTexture EffectWindow = GetControl<DrawTexture>("DT_effect_burning");

        if (AvaliableManager.IsNullptr(EffectWindow) == false)
        {
            m_BurningEffectController = new EffectController(EffectWindow);

            Vector2 ParentSize = EffectWindow.GetSize();

            Vector3 Position = new Vector3(0.5f * ParentSize.x, -(0.5f * ParentSize.y), 0.0f);
            Vector3 Scale = new Vector3(1.8f, 1.8f, 1.0f);

            m_BurningEffectController.LoadEffect("Effect/Instant/fx_ui_coloseum_infinity", Position, Scale);
        }
    }

    /// <summary>
    /// Puts the season number, as a string, into the "count" text parameter. The upgrade battle
    /// count is wins plus losses, so 1 win and 1 loss fill two icons. Batch data is requested last,
    /// only when IsBatchReady fails.
    /// </summary>
    public void ReceiveNewColosseumInfo(PROTOCOL.GAME.GS_NEWCOLOSSEUM_INFO_ACK ACK)
    {
        string strSeaon = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strSeaon, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1208"), "count", ACK.i32Season.ToString());
        m_lbSeason.SetText(strSeaon);

        SetUpgradeBattle(ACK.i8UpgradeBattleType, ACK.i8WinLose, (ACK.i8UpgradeWinCount + ACK.i8UpgradeLoseCount));

        SetCurrentBattleCount(ACK.i16BattleWinCount);

        SetLastWeekRewardState(ACK.bIsCanGetReward);

        if (false == IsBatchReady())
        {
            RequestBatchData();
        }
    }

    private void Send_GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ()
    {
        // Sends the request with no fields set; this form does not handle the reply.
        PROTOCOL.GAME.GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ kSendPaket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ();
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_REQ, kSendPaket);
    }

    private void Send_GS_NEWCOLOSSEUM_MATCH_REQ(bool isPVE)
    {
        PROTOCOL.GAME.GS_NEWCOLOSSEUM_MATCH_REQ kSendPaket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_MATCH_REQ();
        kSendPaket.bIsPVE = isPVE;
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_REQ, kSendPaket);
    }

    /// <summary>
    /// Sends the batch data request; the reply is handled elsewhere.
    /// </summary>
    private void RequestBatchData()
    {
        PROTOCOL.GAME.GS_NEWCOLOSSEUM_BATCH_GET_REQ kSendPaket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_BATCH_GET_REQ();
        PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_BATCH_GET_REQ, kSendPaket);
    }

    /// <summary>
    /// Downloads an effect bundle and places an instance of it under a UI control. Position and
    /// scale are kept in fields from LoadEffect until the download callback uses them.
    /// </summary>
    private class EffectController
    {
        AutoSpriteControlBase m_ParentControl = null;

        GameObject m_Effect = null;

        Vector3 m_Position = Vector3.zero;
        Vector3 m_Scale = Vector3.zero;

        public EffectController(AutoSpriteControlBase Control)
        {
            // With a null control, m_ParentControl stays null and SetEffect instantiates the
            // effect without parenting or placing it.
            if (null == Control)
            {
                return;
            }

            m_ParentControl = Control;
        }

        ~EffectController()
        {
            if(null != m_Effect)
            {
                GameObject.Destroy(m_Effect);
            }
        }

        public void LoadEffect(string strPath, Vector3 Position, Vector3 Scale)
        {
            // Stored before the download starts because SetEffect applies them later, when the
            // bundle arrives.
            m_Position = Position;
            m_Scale = Scale;

            // The bundle name is the path plus the UIDataManager suffix, and Option.extAsset is
            // appended when the download item is made.
            string BundleName = string.Format("{0}{1}", strPath, NrTSingleton<UIDataManager>.Instance.AddFilePath);
            WWWItem wwwItem = Holder.TryGetOrCreateBundle(BundleName + Option.extAsset, NkBundleCallBack.UIBundleStackName);
            wwwItem.SetItemType(ItemType.GameObject);
            wwwItem.SetCallback(SetEffect, null);
            TsImmortal.bundleService.RequestDownloadCoroutine(wwwItem, DownGroup._64x32, true);
        }

        /// <summary>
        /// Instantiates the bundle's main asset and attaches it under the parent control, using the
        /// stored local position and scale. It then moves every child onto the UI camera layer, and
        /// runs the editor shader conversion only when the platform reports both mobile and editor.
        /// </summary>
        void SetEffect(WWWItem Item, object _param)
        {
            GameObject BundleItem = BundleItemToGameObject(Item);
            if (false == AvaliableManager.IsNullptr(BundleItem))
            {
                m_Effect = GameObject.Instantiate(BundleItem) as GameObject;

                if (!AvaliableManager.IsNullptr(m_ParentControl) && !AvaliableManager.IsNullptr(m_Effect))
                {
                    m_Effect.transform.parent = m_ParentControl.transform;
                    m_Effect.transform.localPosition = m_Position;
                    m_Effect.transform.localScale = m_Scale;

                    NkUtil.SetAllChildLayer(m_Effect, GUICamera.UILayer);

                    if (NrTSingleton<NrPlatform>.Instance.IsMobile && NrTSingleton<NrPlatform>.Instance.IsEditor)
                    {
                        NrTSingleton<NkClientLogic>.Instance.SetEditorShaderConvert(ref m_Effect);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the bundle's main asset as a GameObject, or null when the bundle, its main asset
        /// or the cast is missing.
        /// </summary>
        GameObject BundleItemToGameObject(WWWItem Item)
        {
            if(true == AvaliableManager.IsNullptr(this))
            {
                return null;
            }

            //의존성 에셋 불러오는 방식인 경우
            if (false == AvaliableManager.IsNullptr(Item.GetSafeBundle())
                && false == AvaliableManager.IsNullptr(Item.GetSafeBundle().mainAsset))
            {
                GameObject bundleObject = Item.GetSafeBundle().mainAsset as GameObject;
                if (false == AvaliableManager.IsNullptr(bundleObject))
                {
                    return bundleObject;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Result of GetDeckState; MAX is also returned when char or person info is missing, and
    /// OnClickMatch shows no message for it.
    /// </summary>
    private enum eNEWCOLOSSEUM_DECK_STATE
    {
        eNEWCOLOSSEUM_DECK_CLEAR = 0,
        eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE,
        eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE,
        eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID,
        eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID,
        eNEWCOLOSSEUM_DECK_STATE_MAX
    };
}
