/*
 * Shows a modal challenge list in five tabs (recommended, daily, weekly, monthly, progress), with
 * a reward badge on each tab and a progress counter for the selected type. SetComponent wires the
 * controls and opens the daily tab. SetToolBarData picks how the rows are built: the recommended
 * list, the progress list in dictionary order, or a sorted list kept in m_listChallengeData. The
 * list box reuses its rows, so rows past its reuse limit are added as empty placeholders. A scroll
 * delegate (ChangeChallengeInfo or ChangeRecommendChallengeInfo) rebuilds each row by its index
 * when it scrolls into view. AddItem and AddRecommandItem fill a row's numbered slots, and the
 * Click handlers read the challenge unique or reward info stored in each button's Data.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class Challenge_Renewal_DLG : UnityForms.Form
{
    /// <summary>
    /// Reward badges over the tabs; SetNotice maps them in order to the daily, weekly, monthly,
    /// continue and event types.
    /// </summary>
    private UnityForms.Box m_DT_Notice1;
    private UnityForms.Box m_DT_Notice2;
    private UnityForms.Box m_DT_Notice3;
    private UnityForms.Box m_DT_Notice4;
    private UnityForms.Box m_DT_Notice5;

    private UnityForms.Button m_BT_back;

    /// <summary>
    /// The list box uses reuse mode. Its scroll delegate must match m_eCurrentType, because the
    /// delegate rebuilds rows by index from the data source of the current tab.
    /// </summary>
    public UnityForms.NewListBox m_NLB_MissionList;
    private UnityForms.Toolbar m_TB_ToolBar;

    private UnityForms.Label m_LB_Count;
    /// <summary>
    /// Selected challenge type. Every row builder and click handler reads it to look up tables and
    /// user data, so it must be set before the list is filled.
    /// </summary>
    private ChallengeManager.TYPE m_eCurrentType;
    /// <summary>
    /// Sorted rows for the daily, weekly, monthly and event tabs, rebuilt by SetToolBarChangeData.
    /// GetSortChallengeListItem reads it by row index, so row N of the list box is entry N here.
    /// </summary>
    private List<ChallengeTable> m_listChallengeData = new List<ChallengeTable>();
    #region recommend challenge
    /// <summary>
    /// Recommended-challenge position, refreshed from user data each time
    /// GetRecommendChallengeListItem builds a row. OnRecommendListLoadComplete reads it to scroll
    /// to the current entry.
    /// </summary>
    private short m_i16RecommandUnique = 0;
    private short m_i16RecommandIndex = 0;
    private short m_i16RecommandCount = 0;
    #endregion recommend challenge

    /// <summary>
    /// Loads the dialog layout, dims the background behind it and hides the character on the
    /// artifacts form if that form exists. OnClose shows the character again, so the two calls stay
    /// paired.
    /// </summary>
    public override void InitializeComponent()
    {
        UIBaseFileManager uiBaseFileManager = NrTSingleton<UIBaseFileManager>.Instance;
        UnityForms.Form form = this;
        form.TopMost = true;
        uiBaseFileManager.LoadFileAll(ref form, "QuestList/DLG_RenewalChallenge", G_ID.CHALLENGE_RENEWAL_DLG, true);

        ShowBlackBG(0.5f);

        ArtifactsDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (null != dlg)
        {
            dlg.ShowHideChar(false);
        }
    }

    /// <summary>
    /// Control lookups must run in this order. m_LB_Count has to exist before SetToolBarData calls
    /// SetNoticeText, and the notice boxes have to exist before InitNoticeData touches them.
    /// </summary>
    public override void SetComponent()
    {
        m_BT_back = GetControl("BT_back") as UnityForms.Button;
        m_BT_back.AddValueChangedDelegate(OnClickBack);

        m_NLB_MissionList = GetControl("NLB_MissionList") as UnityForms.NewListBox;
        // Reserve off and ReUse on make the list box keep a limited pool of live rows and ask the
        // scroll delegate to refill them. This is why the builders below check
        // IsReUseListItemsExcced.
        m_NLB_MissionList.Reserve = false;
        m_NLB_MissionList.ReUse = true;

        // Initial delegate only; SetToolBarData replaces it for any type other than recommended,
        // so the daily tab opened below ends up with ChangeChallengeInfo.
        m_NLB_MissionList.SetReUseScrollDelegate(ChangeRecommendChallengeInfo);

        m_LB_Count = GetControl("LB_Count") as UnityForms.Label;

        m_TB_ToolBar = GetControl("ToolBar_ToolBar1") as UnityForms.Toolbar;

        // The five labels fill tabs 0 to 4 in order, so the toolbar must have at least five tabs.
        // ClickToolbar turns tab index i into type i + 2.
        string[] strBookName =
		{
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1635"),		// 추천 !
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("426"),		// 일일
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3772"),      // 주간
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("431"),		// 월간
			NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("433"),		// 진행도
		};
        // Each tab gets its label and the same click handler. The handler tells tabs apart only by
        // panel index.
        for (int i = 0; i < strBookName.Length; ++i)
        {
            m_TB_ToolBar.Control_Tab[i].Text = strBookName[i];

            UIPanelTab panel = m_TB_ToolBar.Control_Tab[i];
            panel.ButtonClick += ClickToolbar;
        }
        /*
        Defaultally Daily challenge Display
        */
        ChallengeManager.TYPE nInitType = ChallengeManager.TYPE.CHALLENGE_DAILY;
        // Sets m_eCurrentType, selects the matching tab, fills the count label and builds the
        // first list before the badges below exist.
        SetToolBarData(nInitType);

        m_DT_Notice1 = GetControl("DT_Notice1") as UnityForms.Box;
        // Each badge gets a z one below the toolbar's, the same for all five, so their depth
        // follows the toolbar and not the depth set in the layout file.
        m_DT_Notice1.SetLocationZ(m_TB_ToolBar.GetLocation().z - 1);

        m_DT_Notice2 = GetControl("DT_Notice2") as UnityForms.Box;
        m_DT_Notice2.SetLocationZ(m_TB_ToolBar.GetLocation().z - 1);

        m_DT_Notice3 = GetControl("DT_Notice3") as UnityForms.Box;
        m_DT_Notice3.SetLocationZ(m_TB_ToolBar.GetLocation().z - 1);

        m_DT_Notice4 = GetControl("DT_Notice4") as UnityForms.Box;
        m_DT_Notice4.SetLocationZ(m_TB_ToolBar.GetLocation().z - 1);

        m_DT_Notice5 = GetControl("DT_Notice5") as UnityForms.Box;
        m_DT_Notice5.SetLocationZ(m_TB_ToolBar.GetLocation().z - 1);

        // Badge visibility is set only here and by outside calls to SetNotice; switching tabs does
        // not refresh it.
        InitNoticeData();

        SetScreenCenter();
    }

    /// <summary>
    /// Shows the artifacts character again, undoing the hide done in InitializeComponent, then runs
    /// the base close logic.
    /// </summary>
    public override void OnClose()
    {
        ArtifactsDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ARTIFACTS_DLG) as ArtifactsDlg;
        if (null != dlg)
        {
            dlg.ShowHideChar(true);
        }

        base.OnClose();
    }

    /// <summary>
    /// Tries type values 1 through 10. SetNotice changes a badge only for the five types it maps,
    /// so the other values do nothing.
    /// </summary>
    public void InitNoticeData()
    {
        for (int i = 1; i < 11; ++i)
        {
            SetNotice((ChallengeManager.TYPE)i);
        }
    }

    /// <summary>
    /// Tab clicks switch the list. A click on the tab that is already selected returns early, so
    /// the list is not rebuilt.
    /// </summary>
    void ClickToolbar(IUIObject obj)
    {
        UIPanelTab panel = (UIPanelTab)obj;

        if (panel.panel.index == panel.panelManager.CurrentPanel.index)
            return;

        // Clears here because SetToolBarData does not clear the list on its path for types outside
        // 1 to 6.
        m_NLB_MissionList.Clear();

        // Tab index to type is offset by 2; for example, tab 1 gives type value 3. This is the
        // reverse of the type - 2 mapping in SetToolBarData.
        SetToolBarData((ChallengeManager.TYPE)(panel.panel.index + 2));
    }

    /// <summary>
    /// Closes the dialog; a null sender is ignored.
    /// </summary>
    void OnClickBack(IUIObject obj)
    {
        if (null == obj)
            return;

        Close();
    }

    /// <summary>
    /// Public entry point that other forms (and ClickChallengeMove) use to open a given tab after
    /// loading this form.
    /// </summary>
    public void ChangeTab(ChallengeManager.TYPE type)
    {
        SetToolBarData(type);
    }

    /// <summary>
    /// Shows a type's badge when the user's reward data for that type has a positive pending-reward
    /// count, and hides it when the count is zero or below. If the character, challenge info or
    /// reward data is missing, it returns and the badge keeps its visibility.
    /// </summary>
    public void SetNotice(ChallengeManager.TYPE nType)
    {
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        RewardData rewradData = userData.GetRewardData((byte)nType);
        if (null == rewradData)
            return;

        // Both branches test the same five types, so any other type value changes no badge.
        if (rewradData.i16ChallengeGetRewardCount > 0)
        {
            if (nType == ChallengeManager.TYPE.CHALLENGE_DAILY)
            {
                m_DT_Notice1.Visible = true;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_WEEKLY)
            {
                m_DT_Notice2.Visible = true;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_MONTHLY)
            {
                m_DT_Notice3.Visible = true;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_CONTINUE)
            {
                m_DT_Notice4.Visible = true;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_EVENT)
            {
                m_DT_Notice5.Visible = true;
            }
        }
        else
        {
            if (nType == ChallengeManager.TYPE.CHALLENGE_DAILY)
            {
                m_DT_Notice1.Visible = false;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_WEEKLY)
            {
                m_DT_Notice2.Visible = false;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_MONTHLY)
            {
                m_DT_Notice3.Visible = false;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_CONTINUE)
            {
                m_DT_Notice4.Visible = false;
            }
            else if (nType == ChallengeManager.TYPE.CHALLENGE_EVENT)
            {
                m_DT_Notice5.Visible = false;
            }
        }
    }

    /// <summary>
    /// Fills the counter label from interface text "603" by putting values into its count1 and
    /// count2 placeholders. count1 is the type's i16ChallengeRewardCount and count2 is the number
    /// of challenges of that type from ChallengeManager.
    /// </summary>
    public void SetNoticeText(ChallengeManager.TYPE nType)
    {
        short nTypeMax = NrTSingleton<ChallengeManager>.Instance.GetChallengeTypeCount(nType);

        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        RewardData rewradData = userData.GetRewardData((byte)nType);
        string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603");
        // Missing reward data gives count1 = 0 and count2 = 0, even when the type has challenges.
        if (null == rewradData)
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, strText, "count1", "0", "count2", "0");
        else
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, strText, "count1", rewradData.i16ChallengeRewardCount.ToString(), "count2", nTypeMax.ToString());

        m_LB_Count.SetText(strText);
    }

    /// <summary>
    /// Sets the delegate for every non-recommended tab. ChangeChallengeInfo then picks sorted or
    /// dictionary-order rows by type.
    /// </summary>
    void SetReuseCallback()
    {
        m_NLB_MissionList.SetReUseScrollDelegate(ChangeChallengeInfo);
    }

    /// <summary>
    /// Central tab switch: updates the stored type and tab selection, refreshes the counter, sets
    /// the reuse delegate and builds the rows for the type.
    /// </summary>
    public void SetToolBarData(ChallengeManager.TYPE type)
    {
        if (m_eCurrentType != type)
        {
            m_eCurrentType = type;

            // Only type values 2 to 10 have a tab. Any other value changes m_eCurrentType but
            // leaves the toolbar selection as it was.
            if (((int)type > 1) && ((int)type < 11))
            {
                m_TB_ToolBar.SetSelectTabIndex((int)type - 2);
            }
        }
        // Runs even when the type is unchanged, so calling ChangeTab again with the same type
        // still refreshes the counter and rebuilds the list.
        SetNoticeText(type);

        // Recommended rows come from their own list and delegate and skip all the logic below.
        if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
        {
            m_NLB_MissionList.SetReUseScrollDelegate(ChangeRecommendChallengeInfo);
            SetRecommandToolBarData();
            return;
        }

        // Sets ChangeChallengeInfo before the range check, so out-of-range types still switch the
        // delegate while leaving the current rows in place.
        SetReuseCallback();

        // Types outside 1 to 6 end here with no rows built.
        if (1 > (int)m_eCurrentType || 6 < (int)m_eCurrentType)
            return;
        // Types 1 to 6 other than the progress type go through the sorted builder. That builder
        // itself returns early for the Google type and leaves the list uncleared.
        if (m_eCurrentType != ChallengeManager.TYPE.CHALLENGE_CONTINUE)
        {
            SetToolBarChangeData();
            return;
        }

        #region continue challenge
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        Dictionary<short, ChallengeTable> challengeList = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(type);
        if (challengeList == null)
            return;

        // Progress rows follow dictionary order with hidden entries left out. GetChallengeListItem
        // and ChangeChallengeInfo index the same filtered sequence.
        m_NLB_MissionList.Clear();
        short cnt = 0;
        foreach (ChallengeTable data in challengeList.Values)
        {
            if (IsLimitChallengeInfo(data)) continue;

            NewListItem item = null;
            // Same placeholder rule as in SetToolBarChangeData. Hidden entries are skipped above,
            // so cnt counts only entries that pass IsLimitChallengeInfo, as GetChallengeListItem
            // does.
            if (true == m_NLB_MissionList.IsReUseListItemsExcced())
            {
                item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
            }
            else
            {
                item = GetChallengeListItem(cnt);
            }
            cnt++;
            if (item == null) continue;

            if (IsLimitChallengeInfo(data)) continue;

            // The row's Data holds the challenge unique. For placeholder rows, this is the only
            // thing set until the scroll delegate fills them.
            item.Data = (object)data.m_nUnique;
            m_NLB_MissionList.Add(item);
        }
        m_NLB_MissionList.RepositionItems();
        #endregion
    }

    /// <summary>
    /// Picks the reward tier to show for a multi-tier challenge: the first tier whose condition
    /// count is above the user's ui8GetReward, or the last tier if none is. For example, conditions
    /// [1, 3, 5] with ui8GetReward 3 give index 2, and ui8GetReward 7 gives index 2 as the last
    /// tier. With no user record the result is 0.
    /// </summary>
    public void GetContinueChallengeReward(ChallengeTable table, ref byte nIndex)
    {
        nIndex = 0;

        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        PROTOCOL.Challenge_Data userChallengeData = userData.GetUserChallengeInfo(table.m_nType, table.m_nUnique);
        if (userChallengeData != null)
        {
            // nIndex is written on each pass before the break check, so when the loop finishes
            // without a break it holds the last index. An empty reward list leaves it at 0.
            for (int i = 0; i < table.m_kRewardInfo.Count; ++i)
            {
                if (userChallengeData.ui8GetReward < table.m_kRewardInfo[i].m_nConditionCount)
                {
                    nIndex = (byte)i;
                    break;
                }

                nIndex = (byte)i;
            }
        }
    }

    /// <summary>
    /// Fills one row: icon in slot 1, title in slot 2, condition text in slot 3, then the reward,
    /// button, replay and not-played slot groups. nIndex must be a valid index into
    /// table.m_kRewardInfo. bGetUseReward is set to true when the row can be claimed.
    /// </summary>
    public void AddItem(byte nIndex, bool bContinue, ChallengeTable table, UserChallengeInfo userData, ChallengeManager.TYPE type, ref NewListItem item, ref bool bGetUseReward)
    {
        item.SetListItemData(1, NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary(table.m_szIconKey), null);
        item.SetListItemData(2, NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_szTitleTextKey), null, null, null, true, SpriteText.Font_Effect.NONE);

        string strFirst = string.Empty;
        ChallengeManager.E_CHALLENGEREWARD eType = ChallengeManager.E_CHALLENGEREWARD.eNONE;
        // Text keys and condition counts come from the tier chosen by the caller, so a multi-tier
        // challenge shows the progress toward its current tier.
        string strCondition = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_kRewardInfo[nIndex].m_szConditionTextKey);

        PROTOCOL.Challenge_Data data = userData.GetUserChallengeInfo((byte)type, table.m_nUnique);

        // Only condition texts that contain a count placeholder get numbers. count is the target,
        // count1 is the progress and count2 is the target again.
        if (strCondition.Contains("count"))
        {
            // count1 is 0 with no user record and is capped at the target once progress passes it.
            // For example, a target of 10 with a value of 12 shows 10, and a value of 4 shows 4.
            if (data == null)
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", 0.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
            else if(table.m_kRewardInfo[nIndex].m_nConditionCount < data.i16ChallengeValue)
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
            else 
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", data.i16ChallengeValue.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
        }
        else
        {
            strFirst = strCondition;
        }
        // With no user record the row stays eNONE, so ChallengeGetReward shows the move button.
        if (data != null)
        {
            // Single-tier rule: ui8GetReward == 1 means the reward was already received.
            // Otherwise, reaching the target makes the row claimable. Both cases add the same
            // color prefix to the condition text.
            if (bContinue == false)
            {
				if (data.ui8GetReward == 1)
				{
					strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
					eType = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
				}					
				else if (data.i16ChallengeValue >= table.m_kRewardInfo[nIndex].m_nConditionCount)
				{
					strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
					eType = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
					bGetUseReward = true;
				}
			}
			else
			{
				// Tier rule: the row counts as received when ui8GetReward equals this tier's
				// condition count. It is claimable when ui8GetReward is below the progress value
				// and the progress value has reached the tier target.
				if (data.ui8GetReward == table.m_kRewardInfo[nIndex].m_nConditionCount)
				{
					strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
					eType = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
				}
				else if (data.ui8GetReward < data.i16ChallengeValue && data.i16ChallengeValue >= table.m_kRewardInfo[nIndex].m_nConditionCount)
				{
					strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
					eType = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
					bGetUseReward = true;
				}
			}
		}

        // Condition text is set after any color prefix has been added, so the prefix shows in slot
        // 3.
        item.SetListItemData(3, strFirst, null, null, null, true, SpriteText.Font_Effect.NONE);

		// Each of the five listed types runs the same four calls, with replay and not-played both
		// hidden. Any other type, such as Google, leaves slots 4 to 30 untouched by this method.
		if (type == ChallengeManager.TYPE.CHALLENGE_DAILY)
		{
			ChallengeReward(true, nIndex, table, ref item);
			ChallengeGetReward(eType, table.m_nUnique, ref item);
			ChallengeClearRePlay(eType, table, false, ref item);
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_WEEKLY)
		{
			ChallengeReward(true, nIndex, table, ref item);
			ChallengeGetReward(eType, table.m_nUnique, ref item);
			ChallengeClearRePlay(eType, table, false, ref item);
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_MONTHLY)
		{
			ChallengeReward(true, nIndex, table, ref item);
			ChallengeGetReward(eType, table.m_nUnique, ref item);
			ChallengeClearRePlay(eType, table, false, ref item);
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_CONTINUE)
		{
			ChallengeReward(true, nIndex, table, ref item);
			ChallengeGetReward(eType, table.m_nUnique, ref item);
			ChallengeClearRePlay(eType, table, false, ref item);
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_EVENT)
		{
			ChallengeReward(true, nIndex, table, ref item);
			ChallengeGetReward(eType, table.m_nUnique, ref item);
			ChallengeClearRePlay(eType, table, false, ref item);
			ChallengeNotPlay(false, ref item);
		}
	}

    /// <summary>
    /// Sets the reward slots for one tier. With bShow false, slots 4 and 9 to 22 are hidden. With
    /// bShow true, the single-reward layout (slot 4 group) or the combined item-plus-AP layout
    /// (slots 10 to 21) is chosen.
    /// </summary>
    public void ChallengeReward(bool bShow, byte nIndex, ChallengeTable table, ref NewListItem item)
    {
        // Hide-only path, used by AddRecommandItem once a reward has been received.
        if (bShow == false)
        {
            item.SetListItemData(4, false);

            item.SetListItemData(9, false);
            item.SetListItemData(10, false);
            item.SetListItemData(11, false);
            item.SetListItemData(12, false);
            item.SetListItemData(13, false);

            item.SetListItemData(14, false);
            item.SetListItemData(15, false);

            item.SetListItemData(16, false);

            item.SetListItemData(17, false);
            item.SetListItemData(18, false);
            item.SetListItemData(19, false);
            item.SetListItemData(20, false);
            item.SetListItemData(21, false);
            item.SetListItemData(22, false);
        }
        else
        {
            bool castingReward = false;
            // Returns with the slots as they were when the tier index is out of range. For
            // example, with two tiers and nIndex 2, 2 < 3 is true, so it returns.
            if (table.m_kRewardInfo.Count < nIndex + 1)
                return;

			// The combined layout applies only when AP, item unique and item count are all
			// positive. Otherwise the single layout shows either the item or the AP.
			if (table.m_kRewardInfo[nIndex].m_nAP > 0 && table.m_kRewardInfo[nIndex].m_nItemUnique > 0 && table.m_kRewardInfo[nIndex].m_nItemNum > 0)
				castingReward = true;

            string strFirst = string.Empty;

            // Single layout shows slot 4. An item has priority over AP, and a tier with neither
            // hides both the item and the AP slots.
            if (castingReward == false)
            {
                item.SetListItemData(4, true);

                // Slot 9 shows the item and slot 16 is the tooltip button. The tooltip button
                // carries the RewardInfo object that ClickToolTipItem casts from Data.
                if (table.m_kRewardInfo[nIndex].m_nItemUnique > 0 && table.m_kRewardInfo[nIndex].m_nItemNum > 0)
                {
                    item.SetListItemData(9, true);

                    GAME.ITEM data = new GAME.ITEM();
                    data.m_nItemUnique = table.m_kRewardInfo[nIndex].m_nItemUnique;
                    data.m_nItemNum = table.m_kRewardInfo[nIndex].m_nItemNum;

                    item.SetListItemData(9, data, null);

                    item.SetListItemData(14, false);
                    item.SetListItemData(15, false);

                    item.SetListItemData(16, true);
                    item.SetListItemData(16, string.Empty, table.m_kRewardInfo[nIndex],
                        ClickToolTipItem, null, true, SpriteText.Font_Effect.NONE);
                }
                else if (table.m_kRewardInfo[nIndex].m_nAP > 0)
                {
                    item.SetListItemData(9, false);

                    item.SetListItemData(14, true);
                    item.SetListItemData(15, true);

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"),
                        "exppoint", table.m_kRewardInfo[nIndex].m_nAP);
                    item.SetListItemData(15, strFirst, null, null, null, true, SpriteText.Font_Effect.NONE);
                }
                else
                {
                    item.SetListItemData(9, false);

                    item.SetListItemData(14, false);
                    item.SetListItemData(15, false);
                }

                // Formats the item name and count into strFirst, which no slot in this branch
                // receives.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
                    "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(table.m_kRewardInfo[nIndex].m_nItemUnique),
                    "count", table.m_kRewardInfo[nIndex].m_nItemNum);

                item.SetListItemData(10, false);
                item.SetListItemData(11, false);
                item.SetListItemData(12, false);
                item.SetListItemData(13, false);

                item.SetListItemData(17, false);
                item.SetListItemData(18, false);
                item.SetListItemData(19, false);
                item.SetListItemData(20, false);
                item.SetListItemData(21, false);
                item.SetListItemData(22, false);
            }
            else
            {
                // Combined layout: the single-layout slots 4, 9 and 14 to 16 plus slot 22 are
                // hidden, and frame slots 10 to 13 are shown.
                item.SetListItemData(4, false);

                item.SetListItemData(9, false);
                item.SetListItemData(10, true);
                item.SetListItemData(11, true);
                item.SetListItemData(12, true);
                item.SetListItemData(13, true);

                item.SetListItemData(14, false);
                item.SetListItemData(15, false);
                item.SetListItemData(16, false);

                item.SetListItemData(22, false);

                // castingReward already needs a positive item unique, item count and AP, so this
                // check and the AP check below both pass on this path.
                if (table.m_kRewardInfo[nIndex].m_nItemUnique > 0 && table.m_kRewardInfo[nIndex].m_nItemNum > 0)
                {
                    item.SetListItemData(17, true);
                    GAME.ITEM data = new GAME.ITEM();
                    data.m_nItemUnique = table.m_kRewardInfo[nIndex].m_nItemUnique;
                    data.m_nItemNum = table.m_kRewardInfo[nIndex].m_nItemNum;

                    item.SetListItemData(17, data, null);

                    item.SetListItemData(19, true);

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"),
                        "exppoint", table.m_kRewardInfo[nIndex].m_nItemNum);
                    item.SetListItemData(19, strFirst, null, null, null, true, SpriteText.Font_Effect.NONE);

                    item.SetListItemData(21, true);
                    item.SetListItemData(21, string.Empty, table.m_kRewardInfo[nIndex],
                        ClickToolTipItem, null, true, SpriteText.Font_Effect.NONE);
                }

                // Slot 18 holds the AP icon, loaded by image key below, and slot 20 holds the
                // formatted AP text.
                item.SetListItemData(18, true);

                if (table.m_kRewardInfo[nIndex].m_nAP > 0)
                {
                    UIBaseInfoLoader info = NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_ExpItem");

                    item.SetListItemData(18, info, null);

                    item.SetListItemData(20, true);

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"),
                        "exppoint", table.m_kRewardInfo[nIndex].m_nAP);
                    item.SetListItemData(20, strFirst, null, null, null, true, SpriteText.Font_Effect.NONE);
                }
            }
        }
    }

    /// <summary>
    /// Sets the action slots from the reward state. eNONE shows the move button in slot 7.
    /// eRECEIVERREWARD shows the received mark in slot 6. eREWARD shows the claim button in slot 8
    /// with slot 23. Each button's Data holds the challenge unique.
    /// </summary>
    public void ChallengeGetReward(ChallengeManager.E_CHALLENGEREWARD eType, short i16Unique, ref NewListItem item)
    {
        bool bShow = false;
        if (eType == ChallengeManager.E_CHALLENGEREWARD.eREWARD)
            bShow = true;
        else if (eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
            bShow = true;

        // eNONE covers both rows with no user record and rows not yet complete, so both get the
        // move button that ClickChallengeMove handles.
        if (bShow == false)
        {
            item.SetListItemData(6, false);

            item.SetListItemData(7, true);
            item.SetListItemData(7, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("109"), i16Unique,
                ClickChallengeMove, null, true, SpriteText.Font_Effect.NONE);

            item.SetListItemData(8, false);
            item.SetListItemData(23, false);
        }
        else
        {
            item.SetListItemData(7, false);

            // Received and claimable are separate: only claimable rows get the claim button, wired
            // to ClickChallengeGetReward.
            if (eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
            {
                item.SetListItemData(6, true);

                item.SetListItemData(8, false);
                item.SetListItemData(23, false);
            }
            else
            {
                item.SetListItemData(6, false);

                item.SetListItemData(8, true);
                item.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("493"), i16Unique,
                    ClickChallengeGetReward, null, true, SpriteText.Font_Effect.NONE);
                item.SetListItemData(23, true);
            }
        }
    }

    /// <summary>
    /// Slots 24 and 25 show the replay button and its label only when bShow is true, the table
    /// allows replay and the reward was received. AddItem passes false, so only recommended rows
    /// can show it.
    /// </summary>
    public void ChallengeClearRePlay(ChallengeManager.E_CHALLENGEREWARD eType, ChallengeTable table, bool bShow, ref NewListItem item)
    {
        if (bShow == false)
        {
            item.SetListItemData(24, false);
            item.SetListItemData(25, false);
        }
        else
        {
            // Either a non-replayable table or any state other than received hides both slots.
            if (table.m_bReplay == false || eType != ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
            {
                item.SetListItemData(24, false);
                item.SetListItemData(25, false);
            }
            else
            {
                item.SetListItemData(24, true);
                item.SetListItemData(24, string.Empty, table.m_nUnique, ClickChallengeRePlay,
                    null, true, SpriteText.Font_Effect.NONE);

                item.SetListItemData(25, true);
                item.SetListItemData(25, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("289"), null,
                    null, null, true, SpriteText.Font_Effect.NONE);
            }
        }
    }

    /// <summary>
    /// Slots 26 to 30 show the not-played state. Slot 30 gets its text set but is not hidden on the
    /// false path.
    /// </summary>
    public void ChallengeNotPlay(bool bShow, ref NewListItem item)
    {
        if (bShow == false)
        {
            item.SetListItemData(26, false);
            item.SetListItemData(27, false);
            item.SetListItemData(28, false);

            item.SetListItemData(29, false);

            item.SetListItemData(30, false);
        }
        else
        {
            item.SetListItemData(26, true);
            item.SetListItemData(27, true);
            item.SetListItemData(28, true);

            item.SetListItemData(29, true);

            item.SetListItemData(30, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7381"), null,
                    null, null, true, SpriteText.Font_Effect.NONE);
        }
    }

    /// <summary>
    /// Move button handler: runs the challenge's open-UI action, then opens this dialog on the
    /// daily or weekly tab, or closes this dialog for any other target.
    /// </summary>
    public void ClickChallengeMove(IUIObject obj)
    {
        // A false result from ShowDownLoadUI stops the action before the button is read.
        if (false == NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0, 0))
            return;
        
        UIButton obj2 = (obj as UIButton);
       
        if (obj2 == null)
        {
            return;
        }

        // Data holds a short because ChallengeGetReward stored table.m_nUnique there. The table is
        // looked up under the current tab's type.
        short i16_Unique = (short)obj2.Data;
        ChallengeTable challengeTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable((byte)m_eCurrentType, i16_Unique);
        NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi(challengeTable.m_szOpenUI, challengeTable.m_nUnique);

        // Adds an "e" prefix to the table's open-UI string and compares it with the enum value
        // names. For example, an open-UI value "Daily" becomes "eDaily" and takes the first
        // branch.
        string strType = string.Format("e{0}", challengeTable.m_szOpenUI);
        // The daily and weekly branches act only when this form is not shown. When it is shown,
        // neither branch does anything and the dialog stays open.
        if (strType == GAME.eChallenge_OpenUi.eDaily.ToString())
        {
            if (!NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.CHALLENGE_RENEWAL_DLG))
            {
                Challenge_Renewal_DLG pkForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
                if (pkForm != null)
                {
                    pkForm.ChangeTab(ChallengeManager.TYPE.CHALLENGE_DAILY);
                }
            }
        }
        else if (strType == GAME.eChallenge_OpenUi.eWeekly.ToString())
        {
            if (!NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.CHALLENGE_RENEWAL_DLG))
            {
                Challenge_Renewal_DLG pkForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
                if (pkForm != null)
                {
                    pkForm.ChangeTab(ChallengeManager.TYPE.CHALLENGE_WEEKLY);
                }
            }
        }
        else
        {
            // Any other open-UI target closes this dialog so the target UI can take over.
            Close();
        }
    }

    /// <summary>
    /// Claim button handler: looks up the user's record for the current type and row unique and
    /// sends a reward request with the unique and the current progress value. The rows are not
    /// changed here.
    /// </summary>
    public void ClickChallengeGetReward(IUIObject obj)
    {
        UIButton obj2 = (obj as UIButton);
        if (obj2 == null)
        {
            return;
        }

        short i16_Unique = (short)obj2.Data;

        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        Challenge_Data data = userData.GetUserChallengeInfo((byte)m_eCurrentType, i16_Unique);
        if (data == null)
        {
            return;
        }

        GS_CHALLENGE_RENEW_REWARD_REQ kNetPacket = new GS_CHALLENGE_RENEW_REWARD_REQ();
        kNetPacket.i16ChallengeUnique = data.i16ChallengeUnique;
        kNetPacket.i16ChallengeVaule = data.i16ChallengeValue;
        // 2614 is the packet id passed with the request object; the handler changes no local state
        // after sending.
        PROTOCOL.SendPacket.GetInstance().SendObject(2614, kNetPacket);
    }

    /// <summary>
    /// Replay button handler: runs the challenge's open-UI action again, using the unique stored in
    /// slot 24's Data and the current type.
    /// </summary>
    public void ClickChallengeRePlay(IUIObject obj)
    {
        UIButton obj2 = (obj as UIButton);
        if (obj2 == null)
        {
            return;
        }

        short i16_Unique = (short)obj2.Data;
        ChallengeTable challengeTable = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable((byte)m_eCurrentType, i16_Unique);
        NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi(challengeTable.m_szOpenUI, challengeTable.m_nUnique);
    }

    /// <summary>
    /// Opens the item tooltip for a reward button whose Data holds a ChallengeTable.RewardInfo
    /// (slots 16 and 21). It builds a fresh item from the reward's unique and count.
    /// </summary>
    public void ClickToolTipItem(IUIObject obj)
    {
        UIButton obj2 = (obj as UIButton);
        if (obj2 == null)
        {
            return;
        }

        // A button whose Data is not a RewardInfo makes this explicit cast throw.
        ChallengeTable.RewardInfo data = (ChallengeTable.RewardInfo)obj2.Data;
        if (data != null)
        {
            ItemTooltipDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
            GAME.ITEM item = new GAME.ITEM();
            item.Init();
            item.m_nItemUnique = data.m_nItemUnique;
            item.m_nItemNum = data.m_nItemNum;
            // This form's window id is passed as the tooltip's owner.
            dlg.Set_Tooltip((G_ID)WindowID, item, null, false);
        }
    }

    /// <summary>
    /// Scroll-to handler for the non-recommended tabs: jumps to the index returned by
    /// GetRewardChallengeIndex and does nothing when that index is -1.
    /// </summary>
    public void OnChallengeListLoadComplete(IUIObject obj)
    {
        if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND) return;

        int index = GetRewardChallengeIndex(m_eCurrentType);
        if (index < 0) return;
        m_NLB_MissionList.ReuseScrollImmediate(index);
    }

	/// <summary>
	/// Reuse-scroll callback for non-recommended tabs: rebuilds the row at the given index and
	/// writes it into the list box.
	/// </summary>
	private void ChangeChallengeInfo(IUIObject obj, int index)
	{
		if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND) return;

		NewListItem item = null;
		// The progress and Google types read rows from the filtered dictionary order. The other
		// types read the sorted m_listChallengeData, matching how SetToolBarData built them.
		if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND || m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_CONTINUE || m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_GOOGLE)
			item = GetChallengeListItem((short)index);
		else
			item = GetSortChallengeListItem((short)index);

		if (item == null) return;

		m_NLB_MissionList.UpdateContents(index, item);
	}

	/// <summary>
	/// Builds the row for the index-th visible challenge of the current type, counting only entries
	/// that pass IsLimitChallengeInfo. For example, with entries [shown, hidden, shown], index 1
	/// gives the third entry. Returns null when the index is past the end or user data is missing.
	/// </summary>
	private NewListItem GetChallengeListItem(short index)
    {
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return null;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return null;

        Dictionary<short, ChallengeTable> challnege = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(m_eCurrentType);
        if (challnege == null)
            return null;
        
        int iChallengeIndex = 0;
        ChallengeTable challengeTable = null;
        // iChallengeIndex advances only on visible entries, so it counts list rows and not
        // dictionary positions.
        foreach (ChallengeTable data in challnege.Values)
        {
            if (data == null)
            {
                continue;
            }
            if (true == IsLimitChallengeInfo(data))
            {
                continue;
            }
            if (iChallengeIndex == index)
            {
                challengeTable = data;
                break;
            }
            iChallengeIndex++;
        }

        if (challengeTable == null)
            return null;

        if (IsLimitChallengeInfo(challengeTable))
            return null;

        byte nGetRewardIndex = 0;
        bool bContinue = false;

        // Multi-tier tables and the two uniques named here use the tier rules, with the tier from
        // GetContinueChallengeReward. All other tables use tier 0 with the single-reward rules.
        if (1 < challengeTable.m_kRewardInfo.Count)
        {
            GetContinueChallengeReward(challengeTable, ref nGetRewardIndex);
            bContinue = true;
        }
        else if (challengeTable.m_nUnique == 6000 || challengeTable.m_nUnique == 3600)  // 장비 강화 연속 챌린지 모험가 정의
        {
            GetContinueChallengeReward(challengeTable, ref nGetRewardIndex);
            bContinue = true;
        }
        else
            nGetRewardIndex = 0;

        // A new row is built on each call; the list box's UpdateContents takes it in place of the
        // reused row.
        NewListItem item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
        bool bReward = false;
        AddItem(nGetRewardIndex, bContinue, challengeTable, userData, m_eCurrentType, ref item, ref bReward);
        item.Data = (object)challengeTable.m_nUnique;

        return item;
    }

    /// <summary>
    /// Builds the row for the given position of m_listChallengeData, so SetToolBarChangeData must
    /// have filled the list for the current type first. Tier selection matches
    /// GetChallengeListItem.
    /// </summary>
    private NewListItem GetSortChallengeListItem(short index)
    {
        // Rejects positions past the end; for example, Count 3 with index 3 gives 3 < 4 and
        // returns null.
        if (m_listChallengeData.Count == 0 || m_listChallengeData.Count < index + 1)
        {
            return null;
        }
        ChallengeTable challengeTable = m_listChallengeData[index];
        if (null == challengeTable)
        {
            return null;
        }
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return null;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return null;

        if (IsLimitChallengeInfo(challengeTable))
            return null;

        byte nGetRewardIndex = 0;
        bool bContinue = false;

        if (1 < challengeTable.m_kRewardInfo.Count)
        {
            GetContinueChallengeReward(challengeTable, ref nGetRewardIndex);
            bContinue = true;
        }
        else if (challengeTable.m_nUnique == 6000 || challengeTable.m_nUnique == 3600)  // 장비 강화 연속 챌린지 모험가 정의
        {
            GetContinueChallengeReward(challengeTable, ref nGetRewardIndex);
            bContinue = true;
        }
        else
            nGetRewardIndex = 0;

        NewListItem item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
        bool bReward = false;
        AddItem(nGetRewardIndex, bContinue, challengeTable, userData, m_eCurrentType, ref item, ref bReward);
        item.Data = (object)challengeTable.m_nUnique;

        return item;
    }

    /// <summary>
    /// 리스트 아이템 인덱스
    /// 입력으로 들어오는 숫자는 ChallengeInfo의 리스트 인덱스가 아님.
    /// 레벨에 따라서 수락 불가능한 것이 불필요하게 표시되는 것을 막기 위해
    /// 수정코딩했으니 참고할 것.
    /// </summary>
    private int GetChallengeDataIndexByListBoxIndex(ChallengeManager.TYPE tabType, int iListBoxIndex)
    {
        // 인덱스를 검색하는 Dictionary
        Dictionary<short, ChallengeTable> challengeList = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(tabType);
        // 0 is returned both here and when no entry matches, so the result cannot tell "not found"
        // apart from position 0.
        if (challengeList == null)
        {
            return 0;
        }
        // 반환할 리스트 인덱스
        int iListBoxIndexReturn = 0;
        // 리스트 인덱스를 검색하는 값
        int iListBoxIndexSearcher = -1;
        // Maps a visible row index to a position among the non-null dictionary entries, hiding
        // only by level and the sealed unique. For example, [ok, level too high, ok] with row 1
        // gives position 2.
        foreach (ChallengeTable data in challengeList.Values)
        {
            if (data == null)
            {
                continue;
            }
            // The searcher counts every non-null entry, hidden or not, so it tracks the raw
            // position while the return counter tracks visible rows.
            iListBoxIndexSearcher++;
            if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < data.m_nLevel)
            {
                // 무시
                continue;
            }
            if (5000 == data.m_nUnique)
            {
                // 로컬라이징 깨먹은 별 의미없는 챌린지, 봉인.
                continue;
            }
            if (iListBoxIndex == iListBoxIndexReturn)
            {
                return iListBoxIndexSearcher;
            }
            iListBoxIndexReturn++;
        }
        return 0;
    }


    /// <summary>
    /// 목록으로 보이면 안되는 챌린지 정보인지
    /// </summary>
    private bool IsLimitChallengeInfo(ChallengeTable data)
    {
        if (data == null)
        {
            return true;
        }
        if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < data.m_nLevel)
        {  // 챌린지 오픈 기준보다 레벨이 낮음..
            return true;
        }
        if (5000 == data.m_nUnique)
        {  // 로컬라이징 깨먹은 별 의미없는 챌린지, 봉인.
            return true;
        }
        if (6000 == data.m_nUnique && true == NrTSingleton<NewGuildManager>.Instance.IsNewbieGuild())
        {  // 뉴비 길드원이므로 장비 강화 챌린지가 보이지 않게 함.
            return true;
        }
        // Entries with type 0 are also hidden. IsLimitChallengeInfo is used both as a per-row
        // check and as the RemoveAll predicate in SetToolBarChangeData.
        if (0 == data.m_nType)
        {
            return true;
        }
        return false;
    }





    /// <summary>
    /// 추천 챌린지 리스트 구성 완료
    /// </summary>
    public void OnRecommendListLoadComplete(IUIObject obj)
    {
        if (m_eCurrentType != ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
        {
            return;
        }
        // The recommend fields are set only while rows are built, so there is no scroll until at
        // least one row has been built. Index 0 needs no scroll.
        if (0 < m_i16RecommandCount && 0 < m_i16RecommandIndex)
        {
            m_NLB_MissionList.ReuseScrollImmediate(m_i16RecommandIndex);
        }
    }

    /// <summary>
    /// recommend challenge list
    /// </summary>
    private void SetRecommandToolBarData()
    {
        // Rebuilds the recommended tab from the manager's recommend list. Built rows and
        // placeholders carry the challenge unique in Data. An entry whose builder returns null is
        // left out.
        List<ChallengeTable> recommandChallenge = NrTSingleton<ChallengeManager>.Instance.GetRecommendChallenge();
        if (recommandChallenge == null)
            return;

        m_NLB_MissionList.Clear();

        for (int i = 0; i < recommandChallenge.Count; ++i)
        {
            NewListItem item = null;
            // Past the reuse limit, an empty placeholder is added. ChangeRecommendChallengeInfo
            // fills it by the same index once it scrolls into view.
            if (true == m_NLB_MissionList.IsReUseListItemsExcced())
            {
                item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
            }
            else
            {
                item = GetRecommendChallengeListItem(i);
            }
            if (item == null)
            {
                continue;
            }
            // Data is set again here with the unique the builder already stored, so placeholders
            // get it as well.
            item.Data = (object)recommandChallenge[i].m_nUnique;
            m_NLB_MissionList.Add(item);
        }

        m_NLB_MissionList.RepositionItems();
    }

    /// <summary>
    /// recommend challenge list view change
    /// </summary>
    private void ChangeRecommendChallengeInfo(IUIObject obj, int index)
    {
        // Ignores callbacks that arrive after a switch away from the recommended tab.
        if (m_eCurrentType != ChallengeManager.TYPE.CHALLENGE_RECOMMEND) return;

        NewListItem item = GetRecommendChallengeListItem(index);
        if (item == null) return;

        m_NLB_MissionList.UpdateContents(index, item);
    }

    /// <summary>
    /// Builds one recommended row. Rows after the user's current recommend position are built
    /// without reward state, and rows at or before it with reward state. For example, with a
    /// recommend index of 2, rows 0 to 2 show progress and claim state and row 3 onward show as not
    /// played.
    /// </summary>
    private NewListItem GetRecommendChallengeListItem(int iListItemIndex)
    {
        List<ChallengeTable> listChallengeData = NrTSingleton<ChallengeManager>.Instance.GetRecommendChallenge();
        if (listChallengeData == null)
            return null;
        if (listChallengeData.Count <= iListItemIndex)
        {
            return null;
        }
        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
        {
            return null;
        }
        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
        {
            return null;
        }
        // A challenge above the player's achievement level returns null.
        if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < listChallengeData[iListItemIndex].m_nLevel)
        {  // 챌린지 오픈 기준보다 레벨이 낮음..
            return null;
        }

        byte nGetRewardIndex = 0;
        NewListItem item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);

        // 현재 추천 챌린지에 있는 index 가져오기
        userData.GetRecommandChallengeUnique(ref m_i16RecommandUnique, ref m_i16RecommandIndex);
        // Each build refreshes the shared recommend fields as a side effect;
        // OnRecommendListLoadComplete relies on these values.
        m_i16RecommandCount = (short)listChallengeData.Count;
        if (m_i16RecommandIndex < iListItemIndex)
        {
            AddRecommandItem(nGetRewardIndex, false, listChallengeData[iListItemIndex], userData, m_i16RecommandUnique, false, ref item);
        }
        else
        {
            AddRecommandItem(nGetRewardIndex, false, listChallengeData[iListItemIndex], userData, m_i16RecommandUnique, true, ref item);
        }
        item.Data = (object)listChallengeData[iListItemIndex].m_nUnique;

        return item;
    }

    /// <summary>
    /// Fills a recommended row. The condition text follows the same count rules as AddItem, but the
    /// user record is always looked up under type 1. bReward decides whether the reward state is
    /// shown at all.
    /// </summary>
    public void AddRecommandItem(byte nIndex, bool bContinue, ChallengeTable table, UserChallengeInfo userData, short RecommandUnique, bool bReward, ref NewListItem item)
    {
        item.SetListItemData(1, NrTSingleton<UnityForms.UIImageInfoManager>.Instance.FindUIImageDictionary(table.m_szIconKey), null);
        item.SetListItemData(2, NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_szTitleTextKey), null, null, null, true, SpriteText.Font_Effect.NONE);

        string strFirst = string.Empty;
        ChallengeManager.E_CHALLENGEREWARD eType = ChallengeManager.E_CHALLENGEREWARD.eNONE;
        string strCondition = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_kRewardInfo[nIndex].m_szConditionTextKey);

        PROTOCOL.Challenge_Data data = userData.GetUserChallengeInfo(1, table.m_nUnique);

        if (strCondition.Contains("count"))
        {
            if (data == null)
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", 0.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
            else if (table.m_kRewardInfo[nIndex].m_nConditionCount < data.i16ChallengeValue)
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
            else
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFirst, strCondition, "count", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString(), "count1", data.i16ChallengeValue.ToString(), "count2", table.m_kRewardInfo[nIndex].m_nConditionCount.ToString());
        }
        else
        {
            strFirst = strCondition;
        }

        // Only rows at or before the current recommend position get a received or claimable state.
        // Unlike AddItem, a claimable row here does not report back through a flag.
        if (data != null)
        {
            if (bReward == true)
            {
                if (data.ui8GetReward == 1)
                {
                    strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
                    eType = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
                }
                else if (data.i16ChallengeValue >= table.m_kRewardInfo[nIndex].m_nConditionCount)
                {
                    strFirst = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + strFirst;
                    eType = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
                }
            }
        }

        item.SetListItemData(3, strFirst, null, null, null, true, SpriteText.Font_Effect.NONE);

        // Later rows are forced to eNONE after the text is set, so any color prefix already added
        // stays but the buttons show the move state.
        if (bReward == false)
        {
            eType = ChallengeManager.E_CHALLENGEREWARD.eNONE;
        }

        ChallengeGetReward(eType, table.m_nUnique, ref item);
        ChallengeClearRePlay(eType, table, true, ref item);

        // Received rows hide the reward slots and the not-played overlay. Other rows show the
        // reward, plus the not-played overlay unless the row is the current recommended challenge.
        if (eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
        {
            ChallengeReward(false, nIndex, table, ref item);
            ChallengeNotPlay(false, ref item);
        }
        else
        {
            ChallengeReward(true, nIndex, table, ref item);
            if (RecommandUnique != table.m_nUnique)
            {
                ChallengeNotPlay(true, ref item);
            }
            else
            {
                ChallengeNotPlay(false, ref item);
            }
        }
    }

    /// <summary>
    /// Returns the dictionary position of the first entry whose user record has ui8GetReward 0 and
    /// progress at or above its tier target, or -1 if there is none or the data is missing. The
    /// position counts null and hidden entries too.
    /// </summary>
    public int GetRewardChallengeIndex(ChallengeManager.TYPE ChallengeType)
    {
        int index = -1;

        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return index;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return index;

        Dictionary<short, ChallengeTable> challengeList = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(ChallengeType);
        if (challengeList == null)
            return index;

        // key
        int nIndex = -1;
        foreach (ChallengeTable data in challengeList.Values)
        {
            // The position is incremented before any skip, so it matches dictionary order and not
            // the visible-row order.
            nIndex++;
            if (data == null)
            {
                continue;
            }
            if (data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1)
            {
                continue;
            }
            PROTOCOL.Challenge_Data userChallengeData = userData.GetUserChallengeInfo((byte)ChallengeType, data.m_nUnique);
            if (userChallengeData == null)
            {
                continue;
            }
            // Any non-zero ui8GetReward skips the entry, including multi-tier ones partway through
            // their tiers.
            if (userChallengeData.ui8GetReward != 0)
            {
                continue;
            }

            byte nIndex2 = 0;

            // Multi-tier tables compare against their current tier; single-tier ones use tier 0.
            if (1 < data.m_kRewardInfo.Count)
            {
                GetContinueChallengeReward(data, ref nIndex2);
            }

            if (userChallengeData.i16ChallengeValue < data.m_kRewardInfo[nIndex2].m_nConditionCount)
            {
                continue;
            }

            return nIndex;
        }

        return index;
    }

    /// <summary>
    /// Builds m_listChallengeData in three passes and then fills the list box from it. The passes
    /// add claimable entries first, then entries still in progress or with no user record, then
    /// entries already received.
    /// </summary>
    private void SetToolBarChangeData()
    {
        // The recommended, progress and Google types have their own builders, so this returns
        // before touching the list.
        if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND || m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_CONTINUE || m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_GOOGLE) return;

        NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (null == charinfo)
            return;

        UserChallengeInfo userData = charinfo.GetUserChallengeInfo();
        if (null == userData)
            return;

        Dictionary<short, ChallengeTable> challengeList = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(m_eCurrentType);
        if (challengeList == null)
            return;

        // With no user records for the type at all, the single loop below adds every entry with
        // reward info in dictionary order.
        Dictionary<short, PROTOCOL.Challenge_Data> userInfo = userData.GetUserChallengeInfoType((byte)m_eCurrentType);
        m_listChallengeData.Clear();

        byte nIndex = 0;
        if (userInfo == null)
        {
            foreach (ChallengeTable data in challengeList.Values)
            {
                if (data == null)
                {
                    continue;
                }
                if (data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1)
                {
                    continue;
                }

                m_listChallengeData.Add(data);
            }
        }
        else
        {
            // Pass 1, claimable: a record exists, ui8GetReward is 0 and progress has reached tier
            // 0's target. nIndex stays 0, so only the first tier is checked in these passes.
            foreach (ChallengeTable data in challengeList.Values)
            {
                if (data == null)
                {
                    continue;
                }
                if (data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1)
                {
                    continue;
                }
                Challenge_Data userChallengeData = userData.GetUserChallengeInfo((byte)m_eCurrentType, data.m_nUnique);
                if (userChallengeData == null)
                {
                    continue;
                }
                if (userChallengeData.ui8GetReward != 0)
                {
                    continue;
                }

                if (userChallengeData.i16ChallengeValue >= data.m_kRewardInfo[nIndex].m_nConditionCount)
                {
                    m_listChallengeData.Add(data);
                }
            }

            // Pass 2, open: either there is no user record, or the record has ui8GetReward 0 and
            // progress below target. The two cases are disjoint from pass 1, so no entry is added
            // twice. For example, A claimable, B without a record and C received give the order A,
            // B, C.
            foreach (ChallengeTable data in challengeList.Values)
            {
                if (data == null)
                {
                    continue;
                }
                if (data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1)
                {
                    continue;
                }

                Challenge_Data userChallengeData = userData.GetUserChallengeInfo((byte)m_eCurrentType, data.m_nUnique);
                if (userChallengeData == null)
                {
                    m_listChallengeData.Add(data);
                    continue;
                }

                if (userChallengeData.ui8GetReward != 0)
                {
                    continue;
                }

                if (userChallengeData.i16ChallengeValue < data.m_kRewardInfo[nIndex].m_nConditionCount)
                {
                    m_listChallengeData.Add(data);
                }
            }

            // Pass 3, received: any positive ui8GetReward. Together the three passes cover each
            // entry with reward info once.
            foreach (ChallengeTable data in challengeList.Values)
            {
                if (data == null)
                {
                    continue;
                }
                if (data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1)
                {
                    continue;
                }

                Challenge_Data userChallengeData = userData.GetUserChallengeInfo((byte)m_eCurrentType, data.m_nUnique);
                if (userChallengeData != null && userChallengeData.ui8GetReward > 0)
                {
                    m_listChallengeData.Add(data);
                }
            }
        }

        // Hidden entries are removed before the rows are built, so row N matches
        // m_listChallengeData[N] for GetSortChallengeListItem.
        m_listChallengeData.RemoveAll(IsLimitChallengeInfo);

        m_NLB_MissionList.Clear();
        short cnt = 0;
        // cnt advances for each entry, including ones whose row comes back null, so the index
        // passed to GetSortChallengeListItem stays aligned with the list position.
        foreach (ChallengeTable data in m_listChallengeData)
        {
            NewListItem item = null;
            if (true == m_NLB_MissionList.IsReUseListItemsExcced())
            {
                item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
            }
            else
            {
                // Rows within the reuse limit are built fully now; later ones are placeholders
                // filled by ChangeChallengeInfo through the same index.
                item = GetSortChallengeListItem(cnt);
            }
            cnt++;
            if (item == null) continue;

            // Entries hidden by IsLimitChallengeInfo were removed from m_listChallengeData above,
            // so list box rows line up with its positions.
            if (IsLimitChallengeInfo(data)) continue;

            item.Data = (object)data.m_nUnique;
            m_NLB_MissionList.Add(item);
        }
        m_NLB_MissionList.RepositionItems();
    }
}
