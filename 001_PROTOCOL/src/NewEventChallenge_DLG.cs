/*
 * Shows the player's challenge missions in a tabbed, scrolling list and lets the player claim
 * rewards, replay a mission or jump to the screen where it is played. Picking a tab or calling
 * Set_Init or ChangeTab goes through SetToolBarData, which updates the progress label and swaps
 * the list's reuse callbacks. For types 1 to 6 it then rebuilds the rows, from either the
 * recommended list or the dictionary of challenges for that type. Each row is filled in one pass:
 * icon, title and progress text first, then the reward, claim or move, replay and not-in-progress
 * slot groups. Because the list reuses rows, rows past its reuse limit start blank and are filled
 * by the scroll callbacks from the same row-building methods. Button clicks read the challenge
 * unique or reward data stored on the button and either open another screen or send a reward
 * request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public class NewEventChallenge_DLG : Form
{
	/// <summary>
	/// The zero value of the enum, so the first SetToolBarData call with any other type counts as a
	/// tab change and selects that tab.
	/// </summary>
	ChallengeManager.TYPE m_eCurrentType = new ChallengeManager.TYPE();
	
	Toolbar m_TB_ToolBar;
	NewListBox m_NLB_MissionList;
	Label m_LB_Count;
	
	/// <summary>
	/// Filled by GetRecommendChallengeListItem from the user's challenge info each time a
	/// recommended row is built. OnRecommendListLoadComplete reads them to scroll to the player's
	/// current recommended mission.
	/// </summary>
	short m_i16RecommendUnique = 0;
	short m_i16RecommendIndex = 0;
	/// <summary>
	/// Number of recommended challenges seen when a recommended row was last built. It stays 0
	/// until a row is built, and while it is 0 the recommend list does not auto-scroll.
	/// </summary>
	short m_i16RecommendCount = 0;

	//=========================================================================================
	// Init, Update, Close, Setting
	//=========================================================================================

	public NewEventChallenge_DLG()
	{
		
	}

	/// <summary>
	/// Loads the dialog layout into this form under the challenge dialog id. SetComponent looks up
	/// the controls it creates by name.
	/// </summary>
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Event/DLG_NeweventChallenge", G_ID.CHALLENGE_DLG, false, true);
	}
	
	/// <summary>
	/// Every other method uses the controls fetched here, so this must have run before Set_Init,
	/// ChangeTab or any click handler. A null result from GetControl for a missing name would fail
	/// on the next line.
	/// </summary>
	public override void SetComponent()
	{
		m_TB_ToolBar = GetControl( "TB_ToolBar1" ) as Toolbar;
		
		m_NLB_MissionList = GetControl("NLB_NeweventChallenge") as NewListBox;
		m_NLB_MissionList.Reserve = false;
		m_NLB_MissionList.ReUse = true;
		// These are the recommend-tab delegates. SetReuseCallback replaces them whenever
		// SetToolBarData runs, to match the tab being shown.
		m_NLB_MissionList.SetReUseScrollDelegate( new EZReUseScrollDelegate( ChangeRecommendChallengeInfo ) );
		m_NLB_MissionList.SetMakeCompleteDelegate( new EZValueChangedDelegate( OnRecommendListLoadComplete ) );
		
		m_LB_Count = GetControl("LB_Count") as Label;
		
		Init_ToolBarList();
	}

	/// <summary>
	/// Chooses the opening tab. If every recommended challenge is done it opens the continue tab,
	/// otherwise the recommend tab. Any type other than NONE overrides that choice.
	/// </summary>
	public void Set_Init(ChallengeManager.TYPE _eType)
	{
		ChallengeManager.TYPE ChallengeType = (NrTSingleton<ChallengeManager>.Instance.IsAllSuccessChallenge(ChallengeManager.TYPE.CHALLENGE_RECOMMEND) == true) ? ChallengeManager.TYPE.CHALLENGE_CONTINUE : ChallengeManager.TYPE.CHALLENGE_RECOMMEND;

		if (_eType != ChallengeManager.TYPE.NONE)
			ChallengeType = _eType;

		SetToolBarData(ChallengeType);
	}
	
	/// <summary>
	/// Labels the first six toolbar tabs and wires them all to ClickToolbar. ClickToolbar turns tab
	/// position i into challenge type i + 1, so the order of these text keys must match the order
	/// of the type values.
	/// </summary>
	void Init_ToolBarList()
	{
		string[] kList = { NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("834"),
						   NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1635"),
						   NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("426"),
						   NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3772"),
						   NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("431"),
						   NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("433") };
		

		// Assumes Control_Tab holds at least six tabs; fewer would throw when indexed.
		for (int i = 0; i < 6; ++i)
		{
			m_TB_ToolBar.Control_Tab[i].Text = kList[i];
			m_TB_ToolBar.Control_Tab[i].ButtonClick += new EZValueChangedDelegate(ClickToolbar);
		}
	}

	public void ChangeTab(ChallengeManager.TYPE type)
	{
		SetToolBarData(type);
	}

    /// <summary>
    /// Fills the progress label from text key 603. count1 is the player's claimed-reward count for
    /// the type and count2 is the number of challenges of that type. With no reward record both
    /// show 0. If the character or challenge info is missing it returns early and the label keeps
    /// its old text.
    /// </summary>
    void SetChallegeCount(ChallengeManager.TYPE nType)
    {
        short t_cCount = NrTSingleton<ChallengeManager>.Instance.GetChallengeTypeCount(nType);
             
        NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

        if (kMyCharinfo == null)
            return;

        UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

        if (kUserChallengeInfo == null)
            return;
        
        RewardData t_RewardData = kUserChallengeInfo.GetRewardData((byte)nType);

        string t_szCount = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("603");
        if (t_RewardData == null)
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_szCount, t_szCount, "count1", "0", "count2", "0");
        }
        else
        {
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_szCount, t_szCount, "count1", t_RewardData.i16ChallengeRewardCount.ToString(), "count2", t_cCount.ToString());
        }

        m_LB_Count.SetText(t_szCount);
    }

    /// <summary>
    /// The tab is only reselected when the type changes, but the count label and the reuse
    /// callbacks are refreshed on every call. Type values 1 to 10 map to tab index value - 1, for
    /// example type 3 selects tab index 2.
    /// </summary>
    public void SetToolBarData(ChallengeManager.TYPE type)
    {
        if (m_eCurrentType != type)
        {
            m_eCurrentType = type;
            if ((int)type > 0 && (int)type < 11)
                m_TB_ToolBar.SetSelectTabIndex((int)type - 1);
        }

        SetChallegeCount(type);
        SetReuseCallback();

        // Only types 1 to 6 rebuild the list; other values stop after the label and callbacks are
        // updated.
        if ((int)1 > (int)m_eCurrentType || (int)6 < (int)m_eCurrentType)
            return;

        if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
        {
            SetRecommandToolBarData();
            return;
        }

        NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

        if (kMyCharinfo == null)
            return;

        UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

        if (kUserChallengeInfo == null)
            return;

        Dictionary<short, ChallengeTable> t_currType = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(type);

        if (t_currType == null)
            return;
        
        // Rows are added in dictionary value order. t_mapIndex counts every value, including
        // entries that are filtered out, which is the position GetChallengeListItem expects.
        m_NLB_MissionList.Clear();

        short t_mapIndex = 0;
        foreach (ChallengeTable data in t_currType.Values)
        {
            NewListItem item = null;
            
            // Once the list's reuse limit is reached, blank rows are added as placeholders.
            // ChangeChallengeInfo fills them when they scroll into view.
            if(m_NLB_MissionList.IsReUseListItemsExcced() == true)
                item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
			else
				item = GetChallengeListItem(t_mapIndex);
			t_mapIndex++;

			if (item == null)
				continue;

			// Filtered entries are skipped after the row is built, so they use up a map position
			// but never become a visible row.
			if (IsLimitChallengeInfo(data) == true)
				continue;

			item.Data = data.m_nUnique;

			m_NLB_MissionList.Add(item);

		}

		m_NLB_MissionList.RepositionItems();
	}

	/// <summary>
	/// Rebuilds the list for the recommend tab in the order GetRecommendChallenge returns. Rows
	/// within the reuse limit are filled through GetRecommendChallengeListItem; the rest start
	/// blank and are filled by ChangeRecommendChallengeInfo.
	/// </summary>
	void SetRecommandToolBarData()
	{
		List<ChallengeTable> t_Recommend = NrTSingleton<ChallengeManager>.Instance.GetRecommendChallenge();

		if (t_Recommend == null)
			return;

		m_NLB_MissionList.Clear();

		for (int i = 0; i < t_Recommend.Count; ++i)
		{
			NewListItem item = null;
			if (m_NLB_MissionList.IsReUseListItemsExcced() == true)
				item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);
			else
				item = GetRecommendChallengeListItem(i);


			if (item == null)
				continue;

			m_NLB_MissionList.Data = t_Recommend[i].m_nUnique;

			m_NLB_MissionList.Add(item);
		}

		m_NLB_MissionList.RepositionItems();
	}

	/// <summary>
	/// Builds a full row for the recommended challenge at the given list position. It returns null
	/// when the position is out of range, the character or challenge info is missing, or the
	/// player's achievement level is below the challenge level.
	/// </summary>
	NewListItem GetRecommendChallengeListItem(int _nListItemIndex)
	{
		List<ChallengeTable> t_Recommend = NrTSingleton<ChallengeManager>.Instance.GetRecommendChallenge();

		if (t_Recommend == null)
			return null;

		if (t_Recommend.Count <= _nListItemIndex)
			return null;

		// 캐릭터 정보 겟!
		NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (kMyCharinfo == null)
			return null;

		UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

		if (kUserChallengeInfo == null)
			return null;

		if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < t_Recommend[_nListItemIndex].m_nLevel)
			return null;

		byte t_nRewardIndex = 0;

		NewListItem item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);

		// Refreshes the shared recommend fields on every row built. The unique goes to
		// AddRecommandItem to decide which rows show the not-in-progress overlay, and the index
		// drives the scroll in OnRecommendListLoadComplete.
		kUserChallengeInfo.GetRecommandChallengeUnique(ref m_i16RecommendUnique, ref m_i16RecommendIndex);

		m_i16RecommendCount = (short)t_Recommend.Count;
		if (m_i16RecommendCount < _nListItemIndex)
		{
			AddRecommandItem(t_nRewardIndex, false, t_Recommend[_nListItemIndex], kUserChallengeInfo, m_i16RecommendUnique, false, ref item);
		}
		else
		{
			AddRecommandItem(t_nRewardIndex, false, t_Recommend[_nListItemIndex], kUserChallengeInfo, m_i16RecommendUnique, true, ref item);
		}

		item.Data = t_Recommend[_nListItemIndex].m_nUnique;
		return item;
	}

	/// <summary>
	/// Fills a recommended row. Progress is always read from the first reward tier, and user data
	/// is looked up under type value 1 whatever tab is current. When _bReward is false, the row
	/// never shows a claim or received state.
	/// </summary>
	void AddRecommandItem(byte _nIndex, bool _bContinue, ChallengeTable _table, UserChallengeInfo _userData, short _i16RecommandUnique, bool _bReward, ref NewListItem _pItem)
	{
		_pItem.SetListItemData(1 , NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(_table.m_szIconKey) , null);
		_pItem.SetListItemData( 2, NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(_table.m_szTitleTextKey), null, null, null, true);

		// 완료 조건
		ChallengeManager.E_CHALLENGEREWARD eReward = ChallengeManager.E_CHALLENGEREWARD.eNONE;
		// Returns null when the player has no record for this challenge, which leads to the 0
		// progress text below.
		PROTOCOL.Challenge_Data t_data = _userData.GetUserChallengeInfo((byte)1 ,_table.m_nUnique);



		string t_Value = string.Empty;
		string t_Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(_table.m_kRewardInfo[(int)_nIndex].m_szConditionTextKey);
		// Only condition texts with a count placeholder get numbers. count1 is the player's value
		// capped at the goal: with a goal of 10, a value of 13 shows 10 and a value of 7 shows 7.
		if (t_Text.Contains("count") == true)
		{
			if (t_data == null)
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Value, t_Text,
																"count", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount,
																"count1", 0,
																"count2", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount);

			}
			else
			{
				if (_table.m_kRewardInfo[(int)_nIndex].m_nConditionCount < t_data.i16ChallengeValue)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Value, t_Text,
																"count", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount,
																"count1", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount,
																"count2", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount);
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Value, t_Text,
																"count", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount,
																"count1", t_data.i16ChallengeValue,
																"count2", _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount);
				}


			}
		}
		else
		{
			t_Value = t_Text;
		}



		if (t_data != null)
		{
			if (_bReward == true)
			{
				
				// With _bReward set, the colour prefix is added whenever a progress record exists,
				// not only when the goal is met.
				t_Value = string.Format("{0}{1}", NrTSingleton<CTextParser>.Instance.GetTextColor("1105") , t_Value);

				// Here a ui8GetReward of 1 means the reward was already taken. Otherwise a value
				// at or above the goal makes the row claimable.
				if (t_data.ui8GetReward == 1)
				{
					eReward = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
				}
				else if (t_data.i16ChallengeValue >= _table.m_kRewardInfo[(int)_nIndex].m_nConditionCount)
				{
					eReward = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
				}
			}
		}

		_pItem.SetListItemData(3, t_Value, null, null, null, true);// Count
		
		if (_bReward == false)
			eReward = ChallengeManager.E_CHALLENGEREWARD.eNONE;

		// 완료 / 이동
		ChallengeGetReward(eReward, _table.m_nUnique, ref _pItem);
		// 반복
		ChallengeClearRePlay(eReward, _table, true, ref _pItem);
        
		// 보상
		if (eReward == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
		{
			// Rows whose reward was already received hide both the reward slots and the
			// not-in-progress overlay.
			ChallengeReward(false, _nIndex, _table, ref _pItem);
			ChallengeNotPlay(false, ref _pItem);
		}
		else
		{
			ChallengeReward(true, _nIndex, _table, ref _pItem);
			// 진행상황
			if (_i16RecommandUnique != _table.m_nUnique)
			{
				ChallengeNotPlay(true, ref _pItem);
			}
			else
			{
				ChallengeNotPlay(false, ref _pItem);
			}
		}
	}

	/// <summary>
	/// Returns the row for the entry at position index among the non-null dictionary values, or
	/// null if that entry is filtered out. A filtered entry at that position makes the counter move
	/// past index, so the loop ends without a match.
	/// </summary>
	NewListItem GetChallengeListItem(short index)
	{
		// 캐릭터 정보 겟!
		NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (kMyCharinfo == null)
			return null;

		UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

		if (kUserChallengeInfo == null)
			return null;

		// 챌린지 정보 
		Dictionary<short, ChallengeTable> t_currType = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(m_eCurrentType);

		if (t_currType == null)
			return null;

		// 해당 index에 list Insert
		int t_mapIndex = 0;
		ChallengeTable challengeData = null;
		foreach (ChallengeTable data in t_currType.Values)
		{
			if ( data == null )
				continue;

			if (IsLimitChallengeInfo(data) == false && t_mapIndex == index)
			{
				challengeData = data;
				break;
			}
			t_mapIndex++;
		}

		if (challengeData == null)
			return null;

		if (IsLimitChallengeInfo(challengeData) == true)
			return null;
		
		byte t_nRewardIndex = 0;
		bool bContinue = false;
		bool bGetUseReward = false;
		// Entries with more than one reward tier pick the tier the player is working on. Uniques
		// 6000 and 1530 also take this path, so their claim state follows the tiered rules in
		// AddItem even with a single tier.
		if (1 < challengeData.m_kRewardInfo.Count)
		{
			GetContinueChallengeReward(challengeData, ref t_nRewardIndex);
			bContinue = true;
		}
		else
		{
			if (challengeData.m_nUnique == 6000 ||
				challengeData.m_nUnique == 1530)
			{
				GetContinueChallengeReward(challengeData, ref t_nRewardIndex);
				bContinue = true;
			}
			else
			{
				t_nRewardIndex = 0;
			}
		}

		NewListItem item = new NewListItem(m_NLB_MissionList.ColumnNum, true, string.Empty);

		// bGetUseReward comes back true when the row is left in the claimable state.
		AddItem(t_nRewardIndex, bContinue, challengeData, kUserChallengeInfo, m_eCurrentType, ref item, ref bGetUseReward);

		item.Data = challengeData.m_nUnique;


		return item;
	}

	/// <summary>
	/// Fills a row for the non-recommend tabs from reward tier nIndex. The progress text follows
	/// the same capped count1 rule as the recommended rows. For single-tier rows a ui8GetReward of
	/// 1 means received, and otherwise a value at or above the goal means claimable. Only when a
	/// row reaches one of these states does it get the colour prefix.
	/// </summary>
	public void AddItem(byte nIndex, bool bContinue, ChallengeTable table, UserChallengeInfo userData, ChallengeManager.TYPE type, ref NewListItem item, ref bool bGetUseReward)
	{
		// Image
		item.SetListItemData(1 , NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(table.m_szIconKey) , null);

		// Name
		item.SetListItemData( 2, NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_szTitleTextKey), null, null, null, true);

		// 완료 조건
		string t_Date = string.Empty;
		ChallengeManager.E_CHALLENGEREWARD eReward = ChallengeManager.E_CHALLENGEREWARD.eNONE;
		// Count
		string t_Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromChallenge(table.m_kRewardInfo[(int)nIndex].m_szConditionTextKey);
		PROTOCOL.Challenge_Data chdata =  userData.GetUserChallengeInfo((byte)type ,table.m_nUnique);
		if (t_Text.Contains("count") == true)
		{
			if (chdata == null)
			{
				// Count ( 신규 추가 타입 )
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Date, t_Text,
																"count", table.m_kRewardInfo[(int)nIndex].m_nConditionCount,
																"count1", 0,
																"count2", table.m_kRewardInfo[(int)nIndex].m_nConditionCount);

			}
			else
			{
				if (table.m_kRewardInfo[(int)nIndex].m_nConditionCount < chdata.i16ChallengeValue)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Date, t_Text,
																"count", table.m_kRewardInfo[(int)nIndex].m_nConditionCount,
																"count1", table.m_kRewardInfo[(int)nIndex].m_nConditionCount,
																"count2", table.m_kRewardInfo[(int)nIndex].m_nConditionCount);
				}
				else
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Date, t_Text,
																"count", table.m_kRewardInfo[(int)nIndex].m_nConditionCount,
																"count1", chdata.i16ChallengeValue,
																"count2", table.m_kRewardInfo[(int)nIndex].m_nConditionCount);
				}


			}
		}
		else
		{
			
			t_Date = t_Text;
		}



		if (chdata != null)
		{
			if (bContinue == false)
			{
				if (chdata.ui8GetReward == 1)
				{
					t_Date = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + t_Date;
					eReward = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
				}
				else if (chdata.i16ChallengeValue >= table.m_kRewardInfo[(int)nIndex].m_nConditionCount)
				{
					t_Date = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + t_Date;
					eReward = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
					bGetUseReward = true;
				}
			}
			else
			{
				// Tiered challenges count as received when ui8GetReward equals this tier's goal.
				// They count as claimable while ui8GetReward is below the current value and the
				// value has reached this tier's goal. For example, with a tier goal of 10, a claim
				// mark of 5 and a value of 7, the row is not claimable.
				if (chdata.ui8GetReward == table.m_kRewardInfo[(int)nIndex].m_nConditionCount)
				{
					t_Date = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + t_Date;
					eReward = ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD;
				}
				else if (chdata.ui8GetReward < chdata.i16ChallengeValue && chdata.i16ChallengeValue >= table.m_kRewardInfo[(int)nIndex].m_nConditionCount)
				{
					t_Date = NrTSingleton<CTextParser>.Instance.GetTextColor("1105") + t_Date;
					eReward = ChallengeManager.E_CHALLENGEREWARD.eREWARD;
					bGetUseReward = true;
				}
			}
		}

		item.SetListItemData( 3, t_Date, null, null, null, true);// Count


		// The five listed types all get the same slot setup: reward shown, claim or move button,
		// no replay button and no overlay. Any other type only gets slots 1 to 3 set by this
		// method.
		if (type == ChallengeManager.TYPE.CHALLENGE_DAILY)
		{
			// 보상
			ChallengeReward(true, nIndex, table, ref item);
			// 완료 / 이동
			ChallengeGetReward(eReward, table.m_nUnique, ref item);
			// 반복
			ChallengeClearRePlay(eReward, table, false, ref item);
			// 진행상황
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_WEEKLY)
		{
			// 보상
			ChallengeReward(true, nIndex, table, ref item);
			// 완료 / 이동
			ChallengeGetReward(eReward, table.m_nUnique, ref item);
			// 반복
			ChallengeClearRePlay(eReward, table, false, ref item);
			// 진행상황
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_MONTHLY)
		{
			// 보상
			ChallengeReward(true, nIndex, table, ref item);
			// 완료 / 이동
			ChallengeGetReward(eReward, table.m_nUnique, ref item);
			// 반복
			ChallengeClearRePlay(eReward, table, false, ref item);
			// 진행상황
			ChallengeNotPlay(false, ref item);
		}
		else if (type == ChallengeManager.TYPE.CHALLENGE_CONTINUE)
		{
			// 보상
			ChallengeReward(true, nIndex, table, ref item);
			// 완료 / 이동
			ChallengeGetReward(eReward, table.m_nUnique, ref item);
			// 반복
			ChallengeClearRePlay(eReward, table, false, ref item);
			// 진행상황
			ChallengeNotPlay(false, ref item);
		}	
        else if (type == ChallengeManager.TYPE.CHALLENGE_EVENT)
        {
            // 보상
            ChallengeReward(true, nIndex, table, ref item);
            // 완료 / 이동
            ChallengeGetReward(eReward, table.m_nUnique, ref item);
            // 반복
            ChallengeClearRePlay(eReward, table, false, ref item);
            // 진행상황
            ChallengeNotPlay(false, ref item);
        }
	}

	/// <summary>
	/// Controls the reward slot groups for tier nIndex. With bShow false it hides slot 4 and slots
	/// 9 to 22. A tier index past the end of m_kRewardInfo logs a warning and leaves every reward
	/// slot as it was.
	/// </summary>
	public void ChallengeReward(bool bShow, byte nIndex, ChallengeTable table, ref NewListItem item)
	{
		if (!bShow)
		{
			// 배경 숨기기
			item.SetListItemData(4 , false);
			//보상
			item.SetListItemData(9, false);
			item.SetListItemData(10, false);
			item.SetListItemData(11, false);
			item.SetListItemData(12, false);
			item.SetListItemData(13, false);
			// 보상 AP
			item.SetListItemData(14, false);
			item.SetListItemData(15, false);
			// 설명
			item.SetListItemData(16, false);
			item.SetListItemData(17, false);
			item.SetListItemData(18, false);
			item.SetListItemData(19, false);
			// 아이템 , 경험치
			item.SetListItemData(20, false);
			item.SetListItemData(21, false);
			item.SetListItemData(22, false);
		}
		else
		{
			bool bTypeAPandITEM = false;
			if (table.m_kRewardInfo.Count < nIndex + 1)
			{
				TsLog.LogWarning("====== null ");
				return;
			}

			// The two-reward layout is used only when the tier gives AP and an item with both a
			// unique and a count above 0. Any other mix uses the single-reward layout.
			if (table.m_kRewardInfo[(int)nIndex].m_nAP > 0 &&
				table.m_kRewardInfo[(int)nIndex].m_nItemUnique > 0 &&
				table.m_kRewardInfo[(int)nIndex].m_nItemNum > 0)
			{
				bTypeAPandITEM = true;
			}

			string t_Text = string.Empty;
			if(bTypeAPandITEM == false)
			{
				// Single-reward layout: an item reward shows in slot 9 with a tooltip button in
				// slot 16 that carries the tier's reward info. An AP-only reward shows in slots 14
				// and 15 instead, and with neither, both groups are hidden.
				item.SetListItemData(4, true);

				if (table.m_kRewardInfo[(int)nIndex].m_nItemUnique > 0 && table.m_kRewardInfo[(int)nIndex].m_nItemNum > 0)
				{
					// 보상
					item.SetListItemData(9, true);
					ITEM tmpItem = new ITEM();

					tmpItem.m_nItemUnique = table.m_kRewardInfo[(int)nIndex].m_nItemUnique;
					tmpItem.m_nItemNum = table.m_kRewardInfo[(int)nIndex].m_nItemNum;

					// 보상 ICON
					item.SetListItemData(9, tmpItem, null, null , null);

					// 보상 AP
					item.SetListItemData(14, false);
					item.SetListItemData(15, false);
					// 설명
					item.SetListItemData(16, true);
					item.SetListItemData(16, string.Empty, table.m_kRewardInfo[(int)nIndex], new EZValueChangedDelegate(ClickToolTipItem), null, true);
				}
				else if (table.m_kRewardInfo[(int)nIndex].m_nAP > 0)
				{
					// 보상
					item.SetListItemData(9, false);
					// 보상 AP
					item.SetListItemData(14, true);
					item.SetListItemData(15, true);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"), "exppoint", table.m_kRewardInfo[(int)nIndex].m_nAP);
					item.SetListItemData(15, t_Text, null, null, null, true);

				}
				else
				{
					// 보상
					item.SetListItemData(9, false);
					// 보상 AP
					item.SetListItemData(14, false);
					item.SetListItemData(15, false);
				}

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Text,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1697"),
																"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(table.m_kRewardInfo[(int)nIndex].m_nItemUnique),
																"count", table.m_kRewardInfo[(int)nIndex].m_nItemNum);

				item.SetListItemData(10, false);
				item.SetListItemData(11, false);
				item.SetListItemData(12, false);
				item.SetListItemData(13, false);
				// 설명 2개
				item.SetListItemData(17, false);
				item.SetListItemData(18, false);
				item.SetListItemData(19, false);
				item.SetListItemData(20, false);
				// 아이템 , 경험치
				item.SetListItemData(21, false);
				item.SetListItemData(22, false);
			}
			else
			{
				// 배경 숨기기
				item.SetListItemData(4 , false);

				// 보상
				item.SetListItemData(9, false);

				item.SetListItemData(10, true);
				item.SetListItemData(11, true);
				item.SetListItemData(12, true);
				item.SetListItemData(13, true);

				// 보상 AP
				item.SetListItemData(14, false);
				item.SetListItemData(15, false);

				// 설명
				item.SetListItemData(16, false);

				item.SetListItemData(22, false);

				if (table.m_kRewardInfo[(int)nIndex].m_nItemUnique > 0 && table.m_kRewardInfo[(int)nIndex].m_nItemNum > 0)
				{
					item.SetListItemData(17, true);
					ITEM tmpItem = new ITEM();
					tmpItem.m_nItemUnique = table.m_kRewardInfo[(int)nIndex].m_nItemUnique;
					tmpItem.m_nItemNum = table.m_kRewardInfo[(int)nIndex].m_nItemNum;
					item.SetListItemData(17, tmpItem, null, null , null);

					item.SetListItemData(19, true);

					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"), "exppoint", table.m_kRewardInfo[(int)nIndex].m_nItemNum);
					item.SetListItemData(19, t_Text, null, null, null, true);

					item.SetListItemData(21, true);
					// The tooltip button stores the RewardInfo object as its data, which
					// ClickToolTipItem casts back.
					item.SetListItemData(21, string.Empty, table.m_kRewardInfo[(int)nIndex], new EZValueChangedDelegate(ClickToolTipItem), null, true);
				}

				item.SetListItemData(18, true);
				if (table.m_kRewardInfo[(int)nIndex].m_nAP > 0)
				{
					UIBaseInfoLoader img = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary("Win_I_ExpItem");

					item.SetListItemData(18, img, null);

					item.SetListItemData(20, true);

					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref t_Text, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3780"), "exppoint", table.m_kRewardInfo[(int)nIndex].m_nAP);
					item.SetListItemData(20, t_Text, null, null, null, true);
				}
			}
		}
	}

	/// <summary>
	/// Sets the action buttons from the reward state. With no reward state the move button in slot
	/// 7 carries the challenge unique for ClickChallengeMove. A received row shows the completed
	/// mark in slot 6, and a claimable row shows the claim button in slot 8 plus slot 23.
	/// </summary>
	public void ChallengeGetReward(ChallengeManager.E_CHALLENGEREWARD eType, short i16Unique, ref NewListItem item)
	{
		bool bReward = false;
		if (eType == ChallengeManager.E_CHALLENGEREWARD.eREWARD)
		{
			bReward = true;
		}
		else if (eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
		{
			bReward = true;
		}

		if (!bReward)
		{
			// 완료
			item.SetListItemData(6, false);
			// 이동
			item.SetListItemData(7, true);
			item.SetListItemData(7, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("109"),
				i16Unique, new EZValueChangedDelegate(ClickChallengeMove),
				null, true);
			// 보상 가능
			item.SetListItemData(8, false);
			// Slot 23 is also set by ChallengeClearRePlay. Callers run that method afterwards, so
			// its setting is the one that stays.
			item.SetListItemData(23, false);
		}
		else
		{
			// 이동
			item.SetListItemData(7, false);
			if (eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
			{
				// 완료
				item.SetListItemData(6, true);
				item.SetListItemData(8, false);
				item.SetListItemData(23, false);
			}
			else
			{
				// 완료
				item.SetListItemData(6, false);
				// 보상 가능
				item.SetListItemData(8, true);
				item.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("493"),
					i16Unique, new EZValueChangedDelegate(ClickChallengeGetReward),
					null, true);

				item.SetListItemData(23, true);
			}
		}
	}

	/// <summary>
	/// Shows the replay button in slot 23 and its label in slot 24 only when bShow is set, the
	/// table allows replay and the reward was already received. The button data is the challenge
	/// unique that ClickChallengeRePlay reads.
	/// </summary>
	public void ChallengeClearRePlay(ChallengeManager.E_CHALLENGEREWARD eType, ChallengeTable table, bool bShow, ref NewListItem item)
	{
		if (!bShow)
		{
			item.SetListItemData(23, false);
			item.SetListItemData(24, false);
		}
		else
		{
			if (table.m_bReplay == true &&
				eType == ChallengeManager.E_CHALLENGEREWARD.eRECEIVERREWARD)
			{
				item.SetListItemData(23, true);
				item.SetListItemData(23, string.Empty, table.m_nUnique,
					new EZValueChangedDelegate(ClickChallengeRePlay),
					null, true);

				item.SetListItemData(24, true);
				item.SetListItemData(24, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("289") , null, null, null, true);
			}
			else
			{
				item.SetListItemData(23, false);
				item.SetListItemData(24, false);
			}
		}
	}

	/// <summary>
	/// Shows or hides the not-in-progress overlay in slots 25 to 29. When shown, slot 29 gets text
	/// key 7381.
	/// </summary>
	public void ChallengeNotPlay(bool bShow, ref NewListItem item)
	{
		if (!bShow)
		{
			item.SetListItemData(25, false);
			item.SetListItemData(26, false);
			item.SetListItemData(27, false);
			item.SetListItemData(28, false);
			item.SetListItemData(29, false);
		}
		else
		{
			item.SetListItemData(25, true);
			item.SetListItemData(26, true);
			item.SetListItemData(27, true);
			item.SetListItemData(28, true);
			item.SetListItemData(29, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("7381"), null, null, null, true);
		}
	}

	//=======================================================================
	// Callback
	//=======================================================================
	private void SetReuseCallback()
	{
		if ( m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND )
		{
			m_NLB_MissionList.SetReUseScrollDelegate( new EZReUseScrollDelegate( ChangeRecommendChallengeInfo ) );
			m_NLB_MissionList.SetMakeCompleteDelegate( new EZValueChangedDelegate( OnRecommendListLoadComplete ) );
		}
		else
		{
			// List Item Reuse
			m_NLB_MissionList.SetReUseScrollDelegate( new EZReUseScrollDelegate( ChangeChallengeInfo ) );
			// List Item이 새로 만들어진 후에 리턴되는 callback 설정
			m_NLB_MissionList.SetMakeCompleteDelegate(new EZValueChangedDelegate( OnChallengeListLoadComplete));
		}
	}
	
	/// <summary>
	/// Clicking the tab that is already shown does nothing. Otherwise the list is cleared and tab
	/// position i opens challenge type i + 1.
	/// </summary>
	void ClickToolbar(IUIObject obj)
	{
		UIPanelTab tab = obj as UIPanelTab;
		if ( tab.panel.index == tab.panelManager.CurrentPanel.index )
			return;

		m_NLB_MissionList.Clear();
		SetToolBarData( ( ChallengeManager.TYPE )( tab.panel.index + 1 ) );
	}

	public void ClickChallengeMove(IUIObject obj)
	{
		// The click is ignored when ShowDownLoadUI(0,0) returns false.
		if(!NrTSingleton<NkClientLogic>.Instance.ShowDownLoadUI(0,0)) return;

		UIButton btn = obj as UIButton;
		

		if ( btn == null )
			return;
	
		// btn.Data holds the challenge unique stored by ChallengeGetReward. The table is looked up
		// under the current tab's type.
		short id = ( short )btn.Data;

		ChallengeTable t_table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable((byte)m_eCurrentType , id);

		NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi(t_table.m_szOpenUI, t_table.m_nUnique);

		// The open-UI name, with an "e" in front, is compared with the enum member's name. A match
		// keeps this dialog open and moves it to the daily tab; any other target closes this
		// dialog and the mission dialog.
		if ("e" + t_table.m_szOpenUI == GAME.eChallenge_OpenUi.eOPEN_EVENT_CHALLENGE.ToString())
		{
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHALLENGE_DLG) == true)
			{
				NewEventChallenge_DLG challenge = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_DLG) as NewEventChallenge_DLG;
				if (challenge != null)
				{
					challenge.ChangeTab(ChallengeManager.TYPE.CHALLENGE_DAILY);
				}
			}
		}
		else
		{
			this.Close();
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MISSION_DLG);
		}
	}

	/// <summary>
	/// Sends a claim request with the challenge unique and the player's current value from the
	/// stored progress record. Nothing is sent if the button, character, challenge info or record
	/// is missing. This method does not change the row; any update has to come from elsewhere.
	/// </summary>
	public void ClickChallengeGetReward(IUIObject obj)
	{
		UIButton btn = obj as UIButton;

		if ( btn == null )
			return;

		short id = ( short )btn.Data;
		
		NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (kMyCharinfo == null)
			return;

		UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

		if (kUserChallengeInfo == null)
			return;

		PROTOCOL.Challenge_Data t_Data = kUserChallengeInfo.GetUserChallengeInfo((byte)m_eCurrentType,id);
		if (t_Data == null)
			return;

		PROTOCOL.GAME.GS_CHALLENGE_RENEW_REWARD_REQ kNewPacket = new PROTOCOL.GAME.GS_CHALLENGE_RENEW_REWARD_REQ();
		kNewPacket.i16ChallengeUnique = t_Data.i16ChallengeUnique;
		kNewPacket.i16ChallengeVaule = t_Data.i16ChallengeValue;

		PROTOCOL.SendPacket.GetInstance().SendObject(2614, kNewPacket);
	}

	public void ClickChallengeRePlay(IUIObject obj)
	{
		UIButton btn = obj as UIButton;

		if ( btn == null )
			return;
	
		short id = ( short )btn.Data;
	   
		ChallengeTable t_table = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable((byte)m_eCurrentType , id);

		NrTSingleton<ChallengeManager>.Instance.GetChallengeOpenUi(t_table.m_szOpenUI, t_table.m_nUnique);
	}

	/// <summary>
	/// Opens the item tooltip for the reward item stored on the button by ChallengeReward. The
	/// tooltip is tied to this dialog's window id.
	/// </summary>
	public void ClickToolTipItem(IUIObject obj)
    {
        UIButton btn = obj as UIButton;

        if(btn == null)
            return;

        ChallengeTable.RewardInfo info = (ChallengeTable.RewardInfo)btn.Data;
        if(info!=null)
        {
            ItemTooltipDlg itemDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
            ITEM item = new ITEM();
            item.Init();
            item.m_nItemUnique = info.m_nItemUnique;
            item.m_nItemNum = info.m_nItemNum;
            itemDlg.Set_Tooltip((G_ID)WindowID, item, null, false);
        }
		
        
    }

	/// <summary>
	/// After a non-recommend list is built, scrolls to the position from GetRewardChallengeIndex.
	/// When no entry is claimable it returns -1 and the list stays where it is.
	/// </summary>
	public void OnChallengeListLoadComplete(IUIObject obj)
	{
		if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
			return;

		int t_nListIndex = GetRewardChallengeIndex(m_eCurrentType);
		if (t_nListIndex < 0)
			return;
		m_NLB_MissionList.ReuseScrollImmediate(t_nListIndex);
	}

	/// <summary>
	/// Reuse callback: turns the visible row into a dictionary position with
	/// GetChallengeDataIndexByListBoxIndex, builds that row and swaps it into the list. A null row
	/// leaves the old contents in place.
	/// </summary>
	void ChangeChallengeInfo(IUIObject obj, int index)
	{
		if (m_eCurrentType == ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
			return;

		int t_mapIndex = GetChallengeDataIndexByListBoxIndex(m_eCurrentType, index);

		NewListItem item = GetChallengeListItem((short)t_mapIndex);

		if (item == null)
		{
			return;
		}

		m_NLB_MissionList.UpdateContents(index, item);
	}

	/// <summary>
	/// Reuse callback for the recommend tab. Row positions map straight to recommended-list
	/// positions, with no filtering step.
	/// </summary>
	void ChangeRecommendChallengeInfo(IUIObject obj, int index)
	{
		if (m_eCurrentType != ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
			return;

		NewListItem item = GetRecommendChallengeListItem(index);

		if (item == null)
			return;

		m_NLB_MissionList.UpdateContents(index, item);
	}

	public void OnRecommendListLoadComplete(IUIObject obj)
	{
		if (m_eCurrentType != ChallengeManager.TYPE.CHALLENGE_RECOMMEND)
			return;
	
		// A stored index of 0 never causes a scroll, so the first recommended mission is reached
		// by the list's default position.
		if (m_i16RecommendCount > 0 && m_i16RecommendIndex > 0)
		{
			m_NLB_MissionList.ReuseScrollImmediate(m_i16RecommendIndex);
		}
	}

	/// <summary>
	/// 리스트에서 표시해주지 않을 데이터인가?
	/// </summary>
	/// <param name="data"> List에서 사용하는 해당 Challenge 데이터 </param>
	private bool IsLimitChallengeInfo(ChallengeTable data)
	{
		if (data == null )
			return true;

		if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < data.m_nLevel)
			return true;
		
		// 일일 카드용 챌린지 제외시키기
		if (data.m_nUnique == 5000)
			return true;

		// 보급지원 신청 안한 길드 체크
		if (data.m_nUnique == 6000 && NrTSingleton<NewGuildManager>.Instance.IsNewbieGuild())
			return true;

		return false;
	}

	/// <summary>
	/// Picks the first tier whose condition count is above ui8GetReward, or the last tier if none
	/// is. With goals 5, 10 and 20: a mark of 10 gives tier 2, and a mark of 20 gives tier 2 as the
	/// last. Missing character info, a missing record or an empty tier list leaves 0.
	/// </summary>
	public void GetContinueChallengeReward(ChallengeTable table, ref byte nIndex)
	{
		nIndex = 0;

		NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (kMyCharinfo == null)
			return;

		UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

		if (kUserChallengeInfo == null)
			return;

		PROTOCOL.Challenge_Data chdata = kUserChallengeInfo.GetUserChallengeInfo((byte)table.m_nType, table.m_nUnique);
		if (chdata != null)
		{	
			for (int i = 0; i < table.m_kRewardInfo.Count; i++)
			{
				if (chdata.ui8GetReward < table.m_kRewardInfo[i].m_nConditionCount)
				{
					nIndex = (byte)i;
					break;
				}
				else
				{
					nIndex = (byte)i;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the position of the first entry whose reward has not been taken (ui8GetReward 0) and
	/// whose value has reached its current tier goal, or -1. The position counts every dictionary
	/// value, including null and filtered entries.
	/// </summary>
	public int GetRewardChallengeIndex( ChallengeManager.TYPE ChallengeType )
	{
		int t_Index = -1;
		
		// 캐릭터 정보 겟!
		NrMyCharInfo kMyCharinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

		if (kMyCharinfo == null)
			return t_Index;

		UserChallengeInfo kUserChallengeInfo = kMyCharinfo.GetUserChallengeInfo();

		if (kUserChallengeInfo == null)
			return t_Index;

		// 챌린지 정보 
		Dictionary<short, ChallengeTable> t_currType = NrTSingleton<ChallengeManager>.Instance.GetChallengeType( ChallengeType );

		if (t_currType == null)
			return t_Index;

		int t_mapIndex = -1;
		foreach (ChallengeTable data in t_currType.Values)
		{
			// The increment comes before the null check, so skipped entries still move the
			// position forward.
			t_mapIndex++;
			if (data == null)
				continue;

			if( data.m_kRewardInfo == null || data.m_kRewardInfo.Count < 1 )
				continue;
			
			PROTOCOL.Challenge_Data chdata = kUserChallengeInfo.GetUserChallengeInfo((byte)ChallengeType, data.m_nUnique);
			if (chdata == null)
				continue;

			if( chdata.ui8GetReward != 0 )
				continue;
			
			byte t_nRewardIndex = 0;
			if (1 < data.m_kRewardInfo.Count)
			{
				GetContinueChallengeReward(data, ref t_nRewardIndex);
			}			
			if( chdata.i16ChallengeValue < data.m_kRewardInfo[(int)t_nRewardIndex].m_nConditionCount )
				continue;
				
			return t_mapIndex;			

		}

		return t_Index;
	}

	/// <summary>
	/// Maps a visible row to the position among non-null entries. It applies level and 5000
	/// filtering and the guild rule for 6000. Returns 0 when nothing matches.
	/// </summary>
	int GetChallengeDataIndexByListBoxIndex(ChallengeManager.TYPE tabType, int iListBoxIndex)
	{
		// k counts non-null entries and j counts visible rows. For example, if the second non-null
		// entry is filtered out, visible row 1 returns k = 2.
		Dictionary<short, ChallengeTable> t_currType = NrTSingleton<ChallengeManager>.Instance.GetChallengeType(tabType);

		if (t_currType == null)
			return 0;

		int j = 0;
		int k = -1;
		foreach (ChallengeTable data in t_currType.Values)
		{
			if (data == null)
			{
				continue;
			}
			k = k + 1;

			if (NrTSingleton<PlayerAchievement_Manager>.Instance.GetPlayerAchieveLevel() < data.m_nLevel)
				continue;

			// 일일 카드용 챌린지 제외시키기
			if (data.m_nUnique == 5000)
				continue;

			// 보급지원 신청 안한 길드 체크
			if (data.m_nUnique == 6000 && NrTSingleton<NewGuildManager>.Instance.IsNewbieGuild())
				continue;

			if (iListBoxIndex == j)
			{
				return k;
			}

			j = j + 1;
		}
		return 0;
	}
}
