/*
 * Shows the new colosseum ranking: it requests a page of ranks from NewColosseumManager, and
 * Set_GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK merges each reply into m_RankInfoList, draws it into
 * m_nlbRankList and fills in the player's own grade, rank, points and win rate. Changing the week
 * tab or the sort clears both and asks again from rank 0. Scrolling past either end pages forward
 * or back, keeping at most 30 ranks. m_bIsListLoadingEnd stays false while a page request is
 * pending. The practice button sends a battle request against the selected row's person after the
 * player's last deck passes IsEmptyDeck and GetDeckState.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
public class NewColosseumRankDlg : Form
{
    /// <summary>
    /// Result of GetDeckState, in the order the checks run; only eNEWCOLOSSEUM_DECK_CLEAR lets a
    /// practice request go out. eNEWCOLOSSEUM_DECK_STATE_MAX is returned when character data is
    /// missing, and OnClickPractice's default case then returns silently.
    /// </summary>
    private enum eNEWCOLOSSEUM_DECK_STATE
    {
        eNEWCOLOSSEUM_DECK_CLEAR,
        eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE,
        eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE,
        eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID,
        eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID,
        eNEWCOLOSSEUM_DECK_STATE_MAX
    }
    /// <summary>
    /// Sort drop-down keys; None is the value OnClickSortType ignores, and My asks the server for
    /// the range around the player's own rank.
    /// </summary>
    private enum eSORT_TYPE
    {
        None,
        All,
        My
    }
    /// <summary>
    /// Numeric values match the toolbar panel indexes (0 and 1), since OnClickRankTab casts the
    /// panel index straight to this enum.
    /// </summary>
    private enum eRANK_TAB
    {
        CURWEEK,
        LASTWEEK
    }
    private NewColosseumRankDlg.eRANK_TAB m_eCurRankTab;
    private Toolbar m_tgRankTab;
    private DropDownList m_ddlSort;
    private DrawTexture m_dtUserGrade;
    private Label m_lbMyInfoTitle;
    private Label m_lbLastWeekExplanation;
    private Label m_lbCurrentExplanation;
    private Label m_lbCategoryGuildName;
    private Label m_lbWinningRate;
    private Label m_lbGuildName;
    private Label m_lbUserName;
    private Label m_lbPoint;
    private Label m_lbRank;
    private Button m_btRewardInfo;
    private Button m_btPractice;
    private NewListBox m_nlbRankList;
    /// <summary>
    /// Earliest Time.realtimeSinceStartup at which RankInfoScrollCallBack may act again; it limits
    /// paging to one check every half second.
    /// </summary>
    private float m_scrollTime;
    private NewColosseumRankDlg.eSORT_TYPE m_CurrentSortType = NewColosseumRankDlg.eSORT_TYPE.All;
    /// <summary>
    /// Set false when a scroll page request is sent and back to true by the reply; while false,
    /// further paging and practice clicks are ignored.
    /// </summary>
    private bool m_bIsListLoadingEnd = true;
    /// <summary>
    /// Cached rank entries, kept sorted by ascending i32Rank with no duplicate ranks and trimmed to
    /// 30 entries; entry j is drawn in list row j.
    /// </summary>
    private List<NEWCOLOSSEUM_RANK_LIST_INFO> m_RankInfoList = new List<NEWCOLOSSEUM_RANK_LIST_INFO>();
    /// <summary>
    /// SetComponent finds controls by name, so the layout loaded here must contain every control
    /// name it asks for.
    /// </summary>
    public override void InitializeComponent()
    {
        base.Scale = true;
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewColosseum/DLG_NewColosseum_Rank", G_ID.NEW_COLOSSEUM_RANK_DLG, false, true);
    }
    public override void SetComponent()
    {
        base.SetScreenCenter();
        base.ShowBlackBG(1f);
        // Clears the delegate on the dimmed background, so clicking it does nothing.
        if (null != base.BLACK_BG)
        {
            base.BLACK_BG.SetValueChangedDelegate(null);
        }
        this.m_tgRankTab = (base.GetControl("ToolBar_ToolBar") as Toolbar);
        ((UIRadioBtn)this.m_tgRankTab.Control_Tab[0]).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4303");
        this.m_tgRankTab.Control_Tab[0].AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRankTab));
        ((UIRadioBtn)this.m_tgRankTab.Control_Tab[1]).Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("840");
        this.m_tgRankTab.Control_Tab[1].AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRankTab));
        // Starts on the current-week tab, matching the default m_eCurRankTab value of CURWEEK.
        this.m_tgRankTab.SetSelectTabIndex(0);
        this.m_dtUserGrade = (base.GetControl("DT_UserGrade") as DrawTexture);
        this.m_lbMyInfoTitle = (base.GetControl("LB_MyInfoTitle") as Label);
        this.m_lbLastWeekExplanation = (base.GetControl("LB_Notice03") as Label);
        this.m_lbCurrentExplanation = (base.GetControl("LB_Notice02") as Label);
        this.m_lbCategoryGuildName = (base.GetControl("LB_ServerName01") as Label);
        this.m_lbCategoryGuildName.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("17");
        this.m_lbWinningRate = (base.GetControl("LB_Winning_Streak02") as Label);
        this.m_lbGuildName = (base.GetControl("LB_ServerName02") as Label);
        this.m_lbUserName = (base.GetControl("LB_UserName02") as Label);
        this.m_lbPoint = (base.GetControl("LB_Point02") as Label);
        this.m_lbRank = (base.GetControl("LB_Rank02") as Label);
        this.m_lbWinningRate.SetText(string.Empty);
        this.m_lbGuildName.SetText(string.Empty);
        this.m_lbUserName.SetText(string.Empty);
        this.m_lbPoint.SetText(string.Empty);
        this.m_lbRank.SetText(string.Empty);
        this.m_btRewardInfo = (base.GetControl("Btn_RewardInfo") as Button);
        this.m_btRewardInfo.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRewardInfo));
        this.m_btPractice = (base.GetControl("Btn_Practice") as Button);
        this.m_btPractice.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPractice));
        // Disabled until a row is clicked, because the button's Data holds no target person before
        // that.
        this.m_btPractice.SetEnabled(false);
        this.m_nlbRankList = (base.GetControl("NLB_NewColosseumRankList") as NewListBox);
        // Delegate.Combine keeps any scroll handlers already on the list box and adds the paging
        // callback.
        this.m_nlbRankList.SlidePosChangeDelegate = (EZValueChangedDelegate)Delegate.Combine(this.m_nlbRankList.SlidePosChangeDelegate, new EZValueChangedDelegate(this.RankInfoScrollCallBack));
        this.m_nlbRankList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickRankData));
        this.m_nlbRankList.Reserve = false;
        this.m_ddlSort = (base.GetControl("DDL_01") as DropDownList);
        // Each drop-down item carries its eSORT_TYPE as data, which OnClickSortType reads back
        // from the selected item's Key.
        this.m_ddlSort.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2100"), NewColosseumRankDlg.eSORT_TYPE.All);
        this.m_ddlSort.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("406"), NewColosseumRankDlg.eSORT_TYPE.My);
        // Selecting the first item (All) keeps the drop-down in step with the initial
        // m_CurrentSortType.
        this.m_ddlSort.SetFirstItem();
        this.m_ddlSort.RepositionItems();
        this.m_ddlSort.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSortType));
        this.SetComment(0);
        // Initial request: start rank 0, current week, not centred on the player; the reply
        // arrives in Set_GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK.
        NrTSingleton<NewColosseumManager>.Instance.Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(0, false, false, false);
    }
    /// <summary>
    /// Builds the texture key of the top-three badge: rank 1 gives "Win_I_Rank03", rank 2
    /// "Win_I_Rank02", rank 3 "Win_I_Rank01", so the suffix counts down as rank rises. Any other
    /// rank, zero and negatives included, gives an empty key.
    /// </summary>
    private string GetTopUserImageKey(int i32Rank)
    {
        string result = string.Empty;
        if (3 >= i32Rank && 0 < i32Rank)
        {
            result = string.Format("Win_I_Rank{0:D2}", 4 - i32Rank);
        }
        return result;
    }
    /// <summary>
    /// Returns true only when none of the slot's 3 battle IDs and 10 wait IDs is positive. Negative
    /// IDs (help soldiers) do not count as filled, so a deck holding only those is treated as
    /// empty. Missing character info returns false, so the caller goes on to GetDeckState.
    /// </summary>
    private bool IsEmptyDeck(byte ui8SlotIndex)
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (AvaliableManager.IsNullptr<NrMyCharInfo>(myCharInfo))
        {
            return false;
        }
        NEWCOLOSSEUM_BATCH_DATA newColosseumBatchData = myCharInfo.GetNewColosseumBatchData(ui8SlotIndex);
        for (byte i = 0; i < 3; i += 1)
        {
            if (0L < newColosseumBatchData.i64BattleSolID[(int)i])
            {
                return false;
            }
        }
        for (byte j = 0; j < 10; j += 1)
        {
            if (0L < newColosseumBatchData.i64WaitSolID[(int)j])
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Checks the deck in a fixed order and returns the first problem found. Each of the 3 battle
    /// slots must be non-zero. A negative ID means a help character of kind -ID, which must be
    /// valid and may be used at most helpSolLimit times. A positive ID must match one of the
    /// player's own soldiers whose kind is not limited. The wait slots follow the same rules,
    /// except that help characters there do not count toward the limit.
    /// </summary>
    private NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE GetDeckState(byte ui8SlotIndex)
    {
        NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (AvaliableManager.IsNullptr<NrMyCharInfo>(myCharInfo))
        {
            return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_STATE_MAX;
        }
        NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (AvaliableManager.IsNullptr<NrPersonInfoUser>(charPersonInfo))
        {
            return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_STATE_MAX;
        }
        NrSoldierList soldierList = charPersonInfo.GetSoldierList();
        NkReadySolList readySolList = myCharInfo.GetReadySolList();
        // Pool of the player's own soldiers, from both the person's soldier list and the ready
        // list, searched by soldier ID below.
        List<NkSoldierInfo> list = new List<NkSoldierInfo>();
        list.AddRange(soldierList.m_kSolInfo);
        list.AddRange(readySolList.GetList().Values);
        int helpSolLimit = NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_HELP_SOL_NUM);
        // A limit of -1 rejects the deck at once, before any slot is examined.
        if (helpSolLimit == -1)
        {
            return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
        }
        int helpSolCount = 0;
        NEWCOLOSSEUM_BATCH_DATA BatchData = myCharInfo.GetNewColosseumBatchData(ui8SlotIndex);
        for (byte i = 0; i < 3; i += 1)
        {
            if (BatchData.i64BattleSolID[(int)i] == 0L)
            {
                return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE;
            }
            if (0L > BatchData.i64BattleSolID[(int)i])
            {
                if (!myCharInfo.IsNewColosseumGmHelpCharKind((int)(-BatchData.i64BattleSolID[(int)i])))
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }
                // Only battle-slot help characters are counted. Example: with a limit of 1 and
                // battle IDs {-5, -7, 100}, the second help character makes the count 2, which
                // exceeds 1, so the deck is rejected before slot 3 is checked.
                helpSolCount++;
                if (helpSolLimit < helpSolCount)
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }
            }
            else
            {
                NkSoldierInfo nkSoldierInfo = list.Find((NkSoldierInfo Lhs) => Lhs.GetSolID() == BatchData.i64BattleSolID[(int)i]);
                if (nkSoldierInfo == null)
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
                bool isLimitSoldier = NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(nkSoldierInfo.GetCharKind());
                if (isLimitSoldier)
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
            }
        }
        // The number of wait slots checked comes from the manager's constant, truncated to a byte,
        // not from the 10 slots that IsEmptyDeck scans.
        byte waitSolCount = (byte)NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(GAME.eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_WAIT_SOL_NUM);
        for (byte j = 0; j < waitSolCount; j += 1)
        {
            if (BatchData.i64WaitSolID[(int)j] == 0L)
            {
                return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE;
            }
            if (0L > BatchData.i64WaitSolID[(int)j])
            {
                if (!myCharInfo.IsNewColosseumGmHelpCharKind((int)(-BatchData.i64WaitSolID[(int)j])))
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID;
                }
            }
            else
            {
                NkSoldierInfo nkSoldierInfo2 = list.Find((NkSoldierInfo Lhs) => Lhs.GetSolID() == BatchData.i64WaitSolID[(int)j]);
                if (nkSoldierInfo2 == null)
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
                bool isLimitSoldier2 = NrTSingleton<NewColosseumManager>.Instance.IsLimitSoldier(nkSoldierInfo2.GetCharKind());
                if (isLimitSoldier2)
                {
                    return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID;
                }
            }
        }
        return NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_CLEAR;
    }
    /// <summary>
    /// Fills the player's own summary row. If there is no person info or no grade data for i8Grade,
    /// it returns before any label changes, so the previous values stay on screen.
    /// </summary>
    private void SetUserInfo(sbyte i8Grade, int i32Rank, int i32Point, int i32BattleCount, int i32WinCount)
    {
        NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (AvaliableManager.IsNullptr<NrPersonInfoUser>(charPersonInfo))
        {
            return;
        }
        string text = string.Empty;
        NEWCOLOSSEUM_GRADE_DATA gradeDataByGrade = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)i8Grade);
        if (gradeDataByGrade == null)
        {
            return;
        }
        this.m_dtUserGrade.SetTexture(gradeDataByGrade.GetGradeIconKey());
        // Rank 0 has no number, so a fixed text is shown instead of the formatted rank.
        if (i32Rank == 0)
        {
            this.m_lbRank.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2225");
        }
        else
        {
            // ReplaceParam writes into text the interface string with the named parameter replaced
            // by the value; text is reused for each label below.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"),
                "count",
                i32Rank
            });
            this.m_lbRank.SetText(text);
        }
        // The colour index chosen here is prefixed to the guild name text, depending on whether
        // NewGuildManager reports a guild war.
        string idx = (!NrTSingleton<NewGuildManager>.Instance.IsGuildWar()) ? "1107" : "1401";
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4326"),
            "servername",
            NrTSingleton<NewGuildManager>.Instance.GetGuildName()
        });
        this.m_lbGuildName.Text = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor(idx), text);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4232"),
            "username",
            charPersonInfo.GetCharName()
        });
        this.m_lbUserName.SetText(text);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
            "userpoint",
            i32Point
        });
        this.m_lbPoint.SetText(text);
        if (i32BattleCount > 0)
        {
            this.m_lbWinningRate.Hide(false);
            double winRate = 0.0;
            // Win rate is rounded down to two decimals by scaling to 1/100 of a percent,
            // truncating, then scaling back. Example: 7 wins in 9 battles gives 7777.7…, truncated
            // to 7777, shown as 77.77.
            winRate = (i32BattleCount == 0) ? 0.0 : (double)i32WinCount / (double)i32BattleCount * 10000.0;
            winRate = Math.Truncate(winRate) * 0.01;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
                "Count",
                winRate
            });
            this.m_lbWinningRate.SetText(text);
        }
        else
        {
            // With no battles the win-rate label is hidden, not shown as zero.
            this.m_lbWinningRate.Hide(true);
        }
    }
    /// <summary>
    /// Builds a new row for RankInfo. The element indexes used are 0 name, 1 points, 3 rank, 4 win
    /// rate, 5 top-three badge, 9 grade icon and 11 guild name; UpdateRankDataItem writes the same
    /// indexes when a row is reused.
    /// </summary>
    private NewListItem GetRankDataItem(int i32ColumnNum, NEWCOLOSSEUM_RANK_LIST_INFO RankInfo)
    {
        NewListItem newListItem = new NewListItem(i32ColumnNum, true, string.Empty);
        string text = string.Empty;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1435"),
            "charname",
            TKString.NEWString(RankInfo.szCharName)
        });
        newListItem.SetListItemData(0, text, null, null, null, true, SpriteText.Font_Effect.NONE);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
            "userpoint",
            RankInfo.i32Point
        });
        newListItem.SetListItemData(1, text, null, null, null, true, SpriteText.Font_Effect.NONE);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"),
            "count",
            RankInfo.i32Rank
        });
        newListItem.SetListItemData(3, text, null, null, null, true, SpriteText.Font_Effect.NONE);
        double winRate = 0.0;
        int battleCount = (int)(RankInfo.i16WinCount + RankInfo.i16LoesCount);
        // A player with no wins or losses gets column 4 hidden instead of a rate.
        if (battleCount != 0)
        {
            winRate = (battleCount == 0) ? 0.0 : (double)RankInfo.i16WinCount / (double)battleCount * 10000.0;
            winRate = Math.Truncate(winRate) * 0.01;
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
            {
                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
                "Count",
                winRate.ToString()
            });
            newListItem.SetListItemData(4, true);
            newListItem.SetListItemData(4, text, null, null, null, true, SpriteText.Font_Effect.NONE);
        }
        else
        {
            newListItem.SetListItemData(4, false);
        }
        // Ranks outside 1–3 get an empty texture key from GetTopUserImageKey.
        newListItem.SetListItemData(5, this.GetTopUserImageKey(RankInfo.i32Rank), null, null, null, true, SpriteText.Font_Effect.NONE);
        NEWCOLOSSEUM_GRADE_DATA gradeDataByGrade = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)RankInfo.i8Grade);
        if (!AvaliableManager.IsNullptr<NEWCOLOSSEUM_GRADE_DATA>(gradeDataByGrade))
        {
            newListItem.SetListItemData(9, gradeDataByGrade.GetGradeIconKey(), null, null, null, true, SpriteText.Font_Effect.NONE);
        }
        string idx = (!RankInfo.bIsGuildWar) ? "1107" : "1401";
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4326"),
            "servername",
            TKString.NEWString(RankInfo.szGuildName)
        });
        text = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor(idx), text);
        newListItem.SetListItemData(11, text, null, null, null, true, SpriteText.Font_Effect.NONE);
        // A negative person ID is replaced by 0, both in the row's Data and in the cached entry
        // itself, since RankInfo is the object held in m_RankInfoList. OnClickRankData copies this
        // Data to the practice button.
        RankInfo.i64PersonID = ((0L <= RankInfo.i64PersonID) ? RankInfo.i64PersonID : 0L);
        newListItem.Data = RankInfo.i64PersonID;
        return newListItem;
    }
    /// <summary>
    /// Rewrites an existing row in place with RankInfo's values, so a page change does not rebuild
    /// the list items. Unlike GetRankDataItem, the win-rate label is always shown, reading 0 when
    /// there are no battles. If no grade data is found, dtGrade keeps the texture the row already
    /// had.
    /// </summary>
    private void UpdateRankDataItem(int i32Index, NEWCOLOSSEUM_RANK_LIST_INFO RankInfo)
    {
        UIListItemContainer item = this.m_nlbRankList.GetItem(i32Index);
        Label lbGuildName = AvaliableManager.GetObject<Label>(item.GetElement(11));
        Label lbCharName = AvaliableManager.GetObject<Label>(item.GetElement(0));
        Label lbWinningRate = AvaliableManager.GetObject<Label>(item.GetElement(4));
        Label lbPoint = AvaliableManager.GetObject<Label>(item.GetElement(1));
        Label lbRank = AvaliableManager.GetObject<Label>(item.GetElement(3));
        DrawTexture dtTopRank = AvaliableManager.GetObject<DrawTexture>(this.m_nlbRankList.GetItem(i32Index).GetElement(5));
        DrawTexture dtGrade = AvaliableManager.GetObject<DrawTexture>(this.m_nlbRankList.GetItem(i32Index).GetElement(9));
        string text = string.Empty;
        string idx = (!RankInfo.bIsGuildWar) ? "1107" : "1401";
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4326"),
            "servername",
            TKString.NEWString(RankInfo.szGuildName)
        });
        lbGuildName.Text = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor(idx), text);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1435"),
            "charname",
            TKString.NEWString(RankInfo.szCharName)
        });
        lbCharName.SetText(text);
        double winRate = 0.0;
        int battleCount = (int)(RankInfo.i16WinCount + RankInfo.i16LoesCount);
        winRate = (battleCount == 0) ? 0.0 : (double)RankInfo.i16WinCount / (double)battleCount * 10000.0;
        winRate = Math.Truncate(winRate) * 0.01;
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("672"),
            "Count",
            winRate.ToString()
        });
        lbWinningRate.Hide(false);
        lbWinningRate.SetText(text);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4209"),
            "userpoint",
            RankInfo.i32Point
        });
        lbPoint.SetText(text);
        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text, new object[]
        {
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4263"),
            "count",
            RankInfo.i32Rank
        });
        lbRank.SetText(text);
        dtTopRank.SetTexture(this.GetTopUserImageKey(RankInfo.i32Rank));
        NEWCOLOSSEUM_GRADE_DATA gradeDataByGrade = NrTSingleton<NewColosseumManager>.Instance.GetGradeDataByGrade((GAME.eNEWCOLOSSEUM_GRADE)RankInfo.i8Grade);
        if (!AvaliableManager.IsNullptr<NEWCOLOSSEUM_GRADE_DATA>(gradeDataByGrade))
        {
            dtGrade.SetTexture(gradeDataByGrade.GetGradeIconKey());
        }
        RankInfo.i64PersonID = ((0L <= RankInfo.i64PersonID) ? RankInfo.i64PersonID : 0L);
        item.Data = RankInfo.i64PersonID;
    }
    /// <summary>
    /// Tab 0 shows the current-week note and tab 1 the last-week note; any other index hides both.
    /// </summary>
    private void SetComment(int tabIndex)
    {
        this.m_lbCurrentExplanation.Visible = (tabIndex == 0);
        this.m_lbLastWeekExplanation.Visible = (tabIndex == 1);
    }
    private void OnClickSortType(IUIObject Obj)
    {
        DropDownList objectFromObj = AvaliableManager.GetObject<DropDownList>(Obj);
        if (AvaliableManager.IsNullptr<DropDownList>(objectFromObj))
        {
            return;
        }
        ListItem listItem = AvaliableManager.GetObject<ListItem>(objectFromObj.GetSelectItemData());
        if (AvaliableManager.IsNullptr<ListItem>(listItem))
        {
            return;
        }
        // The drop-down item's key holds the eSORT_TYPE that was added in SetComponent.
        NewColosseumRankDlg.eSORT_TYPE sortType = AvaliableManager.GetObject<NewColosseumRankDlg.eSORT_TYPE>(listItem.Key);
        if (sortType == NewColosseumRankDlg.eSORT_TYPE.None)
        {
            return;
        }
        this.m_CurrentSortType = sortType;
        // The list box and the cache are both cleared so the reply starts a fresh window instead
        // of merging with ranks from the other sort.
        this.m_nlbRankList.Clear();
        this.m_RankInfoList.Clear();
        NrTSingleton<NewColosseumManager>.Instance.Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(0, this.m_eCurRankTab == NewColosseumRankDlg.eRANK_TAB.LASTWEEK, this.m_CurrentSortType == NewColosseumRankDlg.eSORT_TYPE.My, false);
    }
    private void OnClickRankTab(IUIObject Obj)
    {
        UIPanelTab uIPanelTab = Obj as UIPanelTab;
        if (null == uIPanelTab || null == uIPanelTab.panel)
        {
            return;
        }
        // Clicking the tab that is already current does nothing, so no request is sent again.
        if (uIPanelTab.panel.index == uIPanelTab.panelManager.CurrentPanel.index)
        {
            return;
        }
        this.m_nlbRankList.Clear();
        this.m_RankInfoList.Clear();
        this.SetComment(uIPanelTab.panel.index);
        this.m_eCurRankTab = (NewColosseumRankDlg.eRANK_TAB)uIPanelTab.panel.index;
        // The title of the player's info area switches text by tab. The sort type is not reset, so
        // the new request keeps the current All/My choice.
        string idx = (this.m_eCurRankTab != NewColosseumRankDlg.eRANK_TAB.CURWEEK) ? "4356" : "3246";
        this.m_lbMyInfoTitle.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(idx);
        // Like the sort change, a tab change starts again from rank 0; replies for the other tab
        // are then dropped by the tab check in the ACK handler.
        NrTSingleton<NewColosseumManager>.Instance.Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(0, this.m_eCurRankTab == NewColosseumRankDlg.eRANK_TAB.LASTWEEK, this.m_CurrentSortType == NewColosseumRankDlg.eSORT_TYPE.My, false);
    }
    private void OnClickRewardInfo(IUIObject Obj)
    {
        NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOREWARDINFO_DLG);
    }
    private void OnClickRankData(IUIObject Obj)
    {
        // Clicks that land on no item, or on an item without Data, leave the practice button as it
        // was.
        if (AvaliableManager.IsNullptr(this.m_nlbRankList.SelectedItem))
        {
            return;
        }
        if (AvaliableManager.IsNullptr(this.m_nlbRankList.SelectedItem.Data))
        {
            return;
        }
        // The row's Data is the person ID set in GetRankDataItem or UpdateRankDataItem.
        this.m_btPractice.Data = AvaliableManager.GetObject<long>(this.m_nlbRankList.SelectedItem.Data);
        this.m_btPractice.SetEnabled(true);
    }
    private void OnClickPractice(IUIObject Obj)
    {
        // Ignored while a page request is pending, since the rows and their person IDs are about
        // to change.
        if (!this.m_bIsListLoadingEnd)
        {
            return;
        }
        if (AvaliableManager.IsNullptr(this.m_btPractice.Data))
        {
            return;
        }
        NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
        if (AvaliableManager.IsNullptr<NrPersonInfoUser>(charPersonInfo))
        {
            return;
        }
        long targetPersonID = AvaliableManager.GetObject<long>(this.m_btPractice.Data);
        // Choosing your own row shows a message instead of sending a request.
        if (charPersonInfo.GetPersonID() == targetPersonID)
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1083"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
            return;
        }
        // The deck checked is the one at the manager's last batch index; an empty deck gets its
        // own message before the detailed check runs.
        byte lastBatchIndex = NrTSingleton<NewColosseumManager>.Instance.GetLastBatchIndex();
        if (this.IsEmptyDeck(lastBatchIndex))
        {
            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("695"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
            return;
        }
        NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE deckState = this.GetDeckState(lastBatchIndex);
        if (deckState != NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_CLEAR)
        {
            switch (deckState)
            {
                case NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_BATTLE_SOL_SHORTAGE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1117"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
                    return;
                case NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_WAIT_SOL_SHORTAGE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1118"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
                    return;
                case NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_HLEP_SOL_NOT_VALID:
                case NewColosseumRankDlg.eNEWCOLOSSEUM_DECK_STATE.eNEWCOLOSSEUM_DECK_MY_SOL_NOT_VALID:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("603"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MESSAGE);
                    return;
                // eNEWCOLOSSEUM_DECK_STATE_MAX (missing character data) falls here and returns
                // without a message.
                default:
                    return;
            }
        }
        GS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ gS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ = new GS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ();
        gS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ.i64TargetPersonID = targetPersonID;
        SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ, gS_NEWCOLOSSEUM_PRACTICE_BATTLE_AI_REQ);
    }
    /// <summary>
    /// Pages the list when the scroll position goes past either end. Past the bottom (above 1) it
    /// asks for ranks after the last cached one; past the top (below 0) it asks for the nine ranks
    /// before the first. Example: with ranks 11–40 cached, scrolling down asks from 41 and
    /// scrolling up asks from 2.
    /// </summary>
    private void RankInfoScrollCallBack(IUIObject Obj)
    {
        if (0 >= this.m_RankInfoList.Count)
        {
            return;
        }
        if (this.m_scrollTime > Time.realtimeSinceStartup)
        {
            return;
        }
        this.m_scrollTime = Time.realtimeSinceStartup + 0.5f;
        float scrollPos = this.m_nlbRankList.scrollPos;
        // When the list box's MaxNum - 1 is greater than its Count, the sign of scrollPos is
        // flipped before the two ends are tested.
        if (this.m_nlbRankList.MaxNum - 1 > this.m_nlbRankList.Count)
        {
            scrollPos *= -1f;
        }
        int startRank = 0;
        if (1f < scrollPos)
        {
            startRank = this.m_RankInfoList[this.m_RankInfoList.Count - 1].i32Rank + 1;
        }
        else
        {
            // A position from 0 to 1 is inside the list, and a window already starting at rank 1
            // has nothing above it, so neither sends a request.
            if (0f <= scrollPos)
            {
                return;
            }
            if (this.m_RankInfoList[0].i32Rank == 1)
            {
                return;
            }
            startRank = this.m_RankInfoList[0].i32Rank - 9;
        }
        // This check comes after the throttle time is updated, so a blocked attempt still starts a
        // new half-second wait.
        if (!this.m_bIsListLoadingEnd)
        {
            return;
        }
        // Keeps the start rank at 1 or more, e.g. a first cached rank of 5 gives 5 - 9 = -4, which
        // becomes 1.
        startRank = ((1 <= startRank) ? startRank : 1);
        // Paging always passes false for the My flag, so later pages are requested by rank even
        // when the list was opened around the player.
        NrTSingleton<NewColosseumManager>.Instance.Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(startRank, this.m_eCurRankTab == NewColosseumRankDlg.eRANK_TAB.LASTWEEK, false, false);
        this.m_bIsListLoadingEnd = false;
    }
    /// <summary>
    /// Handles a rank list reply. It merges listRank into the cache without duplicate ranks, sorts
    /// by rank, trims to 30 entries and redraws by reusing existing rows, adding new ones only past
    /// the current row count. It then scrolls so the view stays near the rows the player was
    /// looking at.
    /// </summary>
    public void Set_GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK(GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK ACK, List<NEWCOLOSSEUM_RANK_LIST_INFO> listRank)
    {
        // The loading flag is cleared before the tab check, so a reply for the other tab still
        // unblocks paging.
        this.m_bIsListLoadingEnd = true;
        NewColosseumRankDlg.eRANK_TAB eRANK_TAB = (!ACK.bisLastWeek) ? NewColosseumRankDlg.eRANK_TAB.CURWEEK : NewColosseumRankDlg.eRANK_TAB.LASTWEEK;
        if (this.m_eCurRankTab != eRANK_TAB)
        {
            // Replies for a week other than the selected tab are dropped, including their
            // own-player figures.
            return;
        }
        this.SetUserInfo((sbyte)ACK.i8MyGrade, ACK.i32MyRank, ACK.i32MyPoint, (int)(ACK.i16MyWinCount + ACK.i16MyLoseCount), (int)ACK.i16MyWinCount);
        // An empty page still updates the player's summary but leaves the list and cache as they
        // are.
        if (listRank.Count == 0)
        {
            return;
        }
        bool isNextPage = true;
        // The reply is treated as the page before the cache only when its first rank is lower than
        // the cached first rank; an empty cache counts as next page.
        if (this.m_RankInfoList.Count != 0 && this.m_RankInfoList[0].i32Rank > listRank[0].i32Rank)
        {
            isNextPage = false;
        }
        int addedCount = 0;
        for (int i = 0; i < listRank.Count; i++)
        {
            // Entries are matched by rank, so a rank already cached keeps its old data and is not
            // counted in addedCount.
            if (this.m_RankInfoList.Find((NEWCOLOSSEUM_RANK_LIST_INFO Lhs) => Lhs.i32Rank == listRank[i].i32Rank) == null)
            {
                addedCount++;
                this.m_RankInfoList.Add(listRank[i]);
            }
        }
        this.m_RankInfoList.Sort((NEWCOLOSSEUM_RANK_LIST_INFO Lhs, NEWCOLOSSEUM_RANK_LIST_INFO Rhs) => Lhs.i32Rank.CompareTo(Rhs.i32Rank));
        int maxCount = 30;
        if (this.m_RankInfoList.Count > maxCount)
        {
            int removeCount = 0;
            int removeIndex = 0;
            // Trimming drops the end farthest from the new data. Example: cached ranks 1–30 plus
            // next page 31–40 give 40 entries, and the first 10 are removed, leaving 11–40; for a
            // previous page everything after index 30 is removed instead.
            removeIndex = ((!isNextPage) ? maxCount : 0);
            removeCount = this.m_RankInfoList.Count - maxCount;
            this.m_RankInfoList.RemoveRange(removeIndex, removeCount);
        }
        for (int j = 0; j < this.m_RankInfoList.Count; j++)
        {
            if (j < this.m_nlbRankList.Count)
            {
                this.UpdateRankDataItem(j, this.m_RankInfoList[j]);
            }
            else
            {
                NewListItem newListItem = this.GetRankDataItem(this.m_nlbRankList.ColumnNum, this.m_RankInfoList[j]);
                this.m_nlbRankList.Add(newListItem);
            }
        }
        this.m_nlbRankList.RepositionItems();
        // The rows may now show other players, so the selection from OnClickRankData no longer
        // applies and a new row must be clicked.
        this.m_btPractice.SetEnabled(false);
        int i32Index = 0;
        if (!isNextPage)
        {
            // For a previous page the view goes just below the newly added rows, e.g. 9 added
            // ranks put it on index 11.
            i32Index = addedCount + 2;
        }
        else
        {
            i32Index = -1;
            if (this.m_RankInfoList.Count == maxCount)
            {
                // For a full next-page window the view goes to where the old last rows now sit.
                // Example: 10 ranks added give 30 - 13 = 17, which is rank 28 in the 11–40 window.
                i32Index = this.m_RankInfoList.Count - (3 + addedCount);
            }
        }
        // Scrolling happens only when the list box has an item at i32Index, which also decides the
        // case of -1 used when the window is not full.
        if (null != this.m_nlbRankList.GetItem(i32Index))
        {
            this.m_nlbRankList.ScrollToItem(i32Index, 0f);
        }
    }
}
