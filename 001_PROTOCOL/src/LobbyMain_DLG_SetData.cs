/*
 * Computes what the lobby shows for each content slot and bookmark. Set_LimitInit clears the lock
 * dictionary and, for each slot in order, first works out its lock state and message
 * (Set_LobbyContentsLimit) and then its badge (Update_LobbyContentsNotice), which depends on that
 * lock entry. Set_BookMarkNotice sets the bookmark badges from character, guild, friend and
 * mission state. Some badge cases send server requests (event info, exploration rank reward check)
 * as a side effect of refreshing. EvnetRewardCheck scans attendance and period events for a
 * claimable reward and feeds the EVENT badge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

public partial class LobbyMain_DLG : Form
{
	public void Set_LimitInit()
	{
		// 맵핑 방식 갱신 더이상 HERO 가 아니라 BABELTOWER 순서의 열거 값을 받는다.
		m_dicContentsLimit.Clear();

		eLOBBY_MAIN_CONTENTS nIndex = eLOBBY_MAIN_CONTENTS.BABELTOWER;

		for (nIndex = eLOBBY_MAIN_CONTENTS.BABELTOWER; nIndex < eLOBBY_MAIN_CONTENTS.MAX; ++nIndex)
		{
			// Order matters here. Update_LobbyContentsNotice reads m_dicContentsLimit[eContents]
			// with the indexer, so the entry written by Set_LobbyContentsLimit must already exist,
			// or the lookup throws.
			Set_LobbyContentsLimit(nIndex);
			Update_LobbyContentsNotice(nIndex);
		}
	}

	/// <summary>
	/// Each handled type starts unmarked and ends by setting its box's Visible, so a call also
	/// clears a stale badge. ADVENTURE and BATTLE do nothing and leave their boxes as they are.
	/// </summary>
	public void Set_BookMarkNotice(BookmarkDlg.TYPE etype)
	{
		bool bMark = false;
		switch (etype)
		{
			case BookmarkDlg.TYPE.HERO:
				NrPersonInfoUser kPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (kPerson != null)
				{
					// Any upgradeable battle skill point (more than 0) on the person info fetched
					// with index 1 marks the soldier bookmark.
					long lPoint = kPerson.GetUpgradeBattleSkillNum();
					if (0 < lPoint)
					{
						bMark = true;
					}
				}
				m_bxSoldierNotice.Visible = bMark;
				break;
			case BookmarkDlg.TYPE.ADVENTURE:
				break;
			case BookmarkDlg.TYPE.BATTLE:
				break;
			case BookmarkDlg.TYPE.NEWGUILD:
				long lNewGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();
				if (lNewGuildID > 0)
				{
					NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

					if (kMyCharInfo != null)
					{
						// The reward check comes before the alarm check, so when both apply the
						// box gets the reward texture. A guild ID of 0 or below never gets a
						// badge.
						if (kMyCharInfo.Can_GetReward(eUI_COLLECT.UI_COLLECT_GUILD))
						{
							m_bxGuildNotice.SetTextureKey(REWARD_ICON_TEXTUREKEY);
							bMark = true;
						}
						else if (kMyCharInfo.Can_GetAlarm(eUI_COLLECT.UI_COLLECT_GUILD))
						{
							m_bxGuildNotice.SetTextureKey(NOTICE_ICON_TEXTUREKEY);
							bMark = true;
						}
					}
				}
				m_bxGuildNotice.Visible = bMark;
				break;
			case BookmarkDlg.TYPE.COMMUNITY:								
					
				// Claimable HelpSol rewards (a count above 0) show the reward icon. Otherwise,
				// Is_AllSetHelpSol returning false shows the notice icon.
				int nHelpSolCount = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetCount_CanGetHelpSolReward();

				if (0 < nHelpSolCount)
				{
					m_bxCommunityNotice.SetTextureKey(REWARD_ICON_TEXTUREKEY);
					bMark = true;
				}
				else if (NrTSingleton<NkCharManager>.Instance.Is_AllSetHelpSol() == false)
				{
					m_bxCommunityNotice.SetTextureKey(NOTICE_ICON_TEXTUREKEY);
					bMark = true;
				}
				m_bxCommunityNotice.Visible = bMark;
				break;
			case BookmarkDlg.TYPE.MISSION:
				NrMyCharInfo kMyCharInfo1 = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
				if (kMyCharInfo1 != null)
				{
					// MISSION only ever uses the reward texture; it has no notice-only state.
					if (kMyCharInfo1.GetMissionGetReward())
					{
						m_bxBattleNotice.SetTextureKey(REWARD_ICON_TEXTUREKEY);
						bMark = true;
					}
				}
				m_bxBattleNotice.Visible = bMark;
				break;
		}
	}

	/// <summary>
	/// Collects bNotice and bReward for one content and picks its badge control. The badge is then
	/// shown only when the content is not locked and a flag is set, with the reward icon taking
	/// priority over the notice icon. EVENT and ABYSS leave dtNotice null: EVENT manages its own
	/// two boxes and ABYSS has no case, so the shared block at the end is skipped for both.
	/// </summary>
	public void Update_LobbyContentsNotice(eLOBBY_MAIN_CONTENTS eContents)
	{
		bool bNotice = false;
		bool bReward = false;
		DrawTexture dtNotice = null;
		switch (eContents)
		{
			case eLOBBY_MAIN_CONTENTS.BABELTOWER:
				bNotice = false;

				// The Babel badge only ever shows a reward. That needs Babel Abyss not to be
				// limited, a clear floor above 0 and the EVENT_GACHA_FOREVER detail still at 0.
				if (NrTSingleton<ContentsLimitManager>.Instance.IsBabelAbyssLimit() == false)
				{
					if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.BabelAbyssClearFloor > 0)
					{
						/// 영구 뽑기 보상 체크
						if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharDetail((int)eCHAR_DETAIL.EVENT_GACHA_FOREVER) == 0)
						{
							bReward = true;
						}
					}
				}
				else
				{
					bReward = false;
				}

				dtNotice = m_dtBabelAbyssNotice;
				break;
			case eLOBBY_MAIN_CONTENTS.HUNT:

				// Missing character info returns before the badge is touched, so the HUNT badge
				// keeps its previous state.
				NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
				if (kMyCharInfo == null)
					return;

				int nChallengeID = NrTSingleton<NewBountyManager>.Instance.GetMaxPage_NewBounty();

				// HUNT shows a notice when there is no clear record for the highest page reported
				// by NewBountyManager.
				PROTOCOL.NEWBOUNTYHUNT_CLEARINFO clearInfo = kMyCharInfo.GetNewBountyHuntClearInfo(( short )nChallengeID);
				if (clearInfo == null)
				{
					bNotice = true;
				}
				dtNotice = m_dtHuntNotice;
				break;

			case eLOBBY_MAIN_CONTENTS.DAILYDUNGEON:

				UpdateNotice_DailyDungeon(ref bNotice, ref bReward);

				dtNotice = m_dtDailyDungeonNotice;
				break;

			case eLOBBY_MAIN_CONTENTS.MYTHRAID:

				UpdateNoticeRaid(ref bNotice, ref bReward);
				dtNotice = m_dtMythRaidNotice;
				break;

			case eLOBBY_MAIN_CONTENTS.EVENT:
				
                // EVENT shows either the reward box or the count box, never both. The event-info
                // request (mode 0) is sent only when there is no reward, and it is sent on every
                // such refresh.
                if( EvnetRewardCheck() )
                {
                    m_bxEventReward_Notice.Visible = true;
                    m_bxEventNotice.Visible = false;                    
                }
                else
                {
                    int iCount = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.CurrentEventCount();
                    if (iCount > 0)
                    {
                        m_bxEventNotice.Visible = true;
                        m_bxEventNotice.SetText( NrTSingleton<CTextParser>.Instance.GetTextColor( "1002")+ iCount.ToString() );
                    }
                    else
                    {
                        m_bxEventNotice.Visible = false;
                    }
                    m_bxEventReward_Notice.Visible = false;

                    GS_GET_EVENT_INFO_REQ kPacket = new GS_GET_EVENT_INFO_REQ();
                    kPacket.m_nEventMode = 0;
                    SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GET_EVENT_INFO_REQ, kPacket);
                }
				break;

			case eLOBBY_MAIN_CONTENTS.NEWEXPLORATION:
				// A treasure or a rank reward sets the reward flag. Only when neither exists can
				// DoNotPlay or CanGetEndReward set the notice flag.
				if (NrTSingleton<NewExplorationManager>.Instance.CanGetTreasureData() != null ||
					NrTSingleton<NewExplorationManager>.Instance.CanGetRankReward)
				{
					bReward = true;
				}
				else
				{
					if (NrTSingleton<NewExplorationManager>.Instance.DoNotPlay() ||
						NrTSingleton<NewExplorationManager>.Instance.CanGetEndReward())
					{
						bNotice = true;
					}
				}

				// Separately from the flags, a rank reward check request is sent whenever
				// IsRewardNotiBox is false.
				if (!NrTSingleton<NewExplorationManager>.Instance.IsRewardNotiBox())
				{
					NrTSingleton<NewExplorationManager>.Instance.Send_GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ();
				}

				dtNotice = m_dtNewExplorationNotice;
				break;
			case eLOBBY_MAIN_CONTENTS.ADVENTURE:
				// ADVENTURE shows a notice when an adventure quest is accepted or any sub quest
				// exists; it has no reward state.
				if (NrTSingleton<NkAdventureManager>.Instance.IsAcceptQuest() ||
					NrTSingleton<NkQuestManager>.Instance.GetSubQuestCount() > 0)
				{

					bNotice = true;
				}
				dtNotice = m_dtAdventureNotice;
				break;
            case eLOBBY_MAIN_CONTENTS.PVP:
                UpdateNotice_Arena( ref bNotice, ref bReward );
                dtNotice = this.m_dtPvPNotice;
                break;
			default:
				break;
		}

		if (dtNotice != null)
		{
			// Example: with bReward true and the content unlocked, the badge shows the reward
			// icon. If the same content is locked, the badge is hidden, though the texture is
			// still set. With both flags false the badge is hidden and its texture is left
			// unchanged.
			dtNotice.Visible = (!m_dicContentsLimit[eContents]) && (bReward || bNotice);
			if (bReward)
			{
				dtNotice.SetTexture(REWARD_ICON_TEXTUREKEY);
			}
			else if (bNotice)
			{
				dtNotice.SetTexture(NOTICE_ICON_TEXTUREKEY);
			}
		}
	}

	public void Update_ChatNotice(bool bVisible)
	{
		m_bxChatNotice.Visible = bVisible;
	}

	/// <summary>
	/// Decides whether a content is locked and with which message. It shows or hides the lock mark,
	/// stores the message in both buttons' Data for Check_LimitNorify, and records the result in
	/// m_dicContentsLimit. Three things can lock a content: an incomplete patch (not for
	/// ADVENTURE), a server content limit, and an unmet achievement level.
	/// </summary>
	public void Set_LobbyContentsLimit(eLOBBY_MAIN_CONTENTS eContents)
	{
		int iData = 0;
		bool bAchievementContentsLimit = false;
		bool bContentsLimit = false;
        bool bPatchCheck = true;

        // Read once per call and applied to every content slot, including slots that have no
        // button.
        bPatchCheck = NPatch.Launcher.Instance.IsPatchLevelMax();

		Button crtBtn = null;
		Button crtBtn2 = null;
		DrawTexture dtLimit = null;

		switch (eContents)
		{
			case eLOBBY_MAIN_CONTENTS.BABELTOWER:
				// BABELTOWER has only the achievement check here. Its Babel Abyss limit is checked
				// at click time in Click_BabelTower.
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.BABELTOWER);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.BABELTOWER);
				crtBtn = m_btnBabelTower;
				crtBtn2 = m_btnBabelTower2;
				dtLimit = m_dtBabelTowerLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.HUNT:
				bContentsLimit = NrTSingleton<ContentsLimitManager>.Instance.IsBountyHunt();
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.BOUNTYHUNT);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.BOUNTYHUNT);
				crtBtn = m_btnHunt;
				crtBtn2 = m_btnHunt2;
				dtLimit = m_dtHuntLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.DAILYDUNGEON:
				bContentsLimit = NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit();
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.DAILYDUNGEON);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.DAILYDUNGEON);
				crtBtn = m_btnDailyDungeon;
				crtBtn2 = m_btnDailyDungeon2;
				dtLimit = m_dtDailyDungeonLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.MYTHRAID:
				// Negated, so MYTHRAID is limited when IsMythRaidOn returns false.
				bContentsLimit = !NrTSingleton<ContentsLimitManager>.Instance.IsMythRaidOn();
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.MYTHRAID);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.MYTHRAID);
				crtBtn = m_btnMythRaid;
				crtBtn2 = m_btnMythRaid2;
				dtLimit = m_dtMythRaidLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.EVENT:
				// EVENT gets no button or lock mark, so only its dictionary entry is written, and
				// that entry is true only when the patch is incomplete.
				break;

			case eLOBBY_MAIN_CONTENTS.NEWEXPLORATION:
				bContentsLimit = NrTSingleton<ContentsLimitManager>.Instance.IsNewExplorationLimit();
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.NEWEXPLORATION);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.NEWEXPLORATION);
				crtBtn = m_btnNewExploration;
				crtBtn2 = m_btnNewExploration2;
				dtLimit = m_dtNewExplorationLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.ADVENTURE:
				// ADVENTURE sets no limit flags and is excluded from the patch term below, so its
				// entry is always false and its lock mark is always hidden.
				crtBtn = m_btnAdventureStory;
				crtBtn2 = m_btnAdventureStory2;
				dtLimit = m_dtAdventureLimit;
				break;

			case eLOBBY_MAIN_CONTENTS.ABYSS:
				bContentsLimit = NrTSingleton<ContentsLimitManager>.Instance.IsBabelAbyssLimit();
				bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ABYSS);
				iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ABYSS);

				crtBtn = m_btnAbyss;
				crtBtn2 = m_btnAbyss2;
				dtLimit = m_dtAbyssLimit;
				break;

            case eLOBBY_MAIN_CONTENTS.PVP:

                // PVP's flags, buttons and mark are only assigned when IsLimitNewColosseum is
                // true. Otherwise they stay null or false, and its entry depends on the patch
                // check alone.
                if( NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum() == true )
                {
                    bContentsLimit = NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena();
				    bAchievementContentsLimit = !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.PVP);
				    iData = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.PVP);
				    crtBtn = m_btnPvp;
				    crtBtn2 = m_btnPvp2;
				    dtLimit = m_dtPvpLimit;                    
                }
                
                break;
		}

        string strText = string.Empty;
        // Message priority: interface text 3718 for an incomplete patch, then notify text 727 for
        // a server limit, then interface text 3466 with its level parameter replaced by iData.
        // Example: DAILYDUNGEON with an incomplete patch but neither limit set is still locked,
        // and it shows the patch text.
        if( bPatchCheck == false )
        {
            strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3718");
        }
		else if ( bContentsLimit == true)
		{
			strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("727");
		}
		else if (bAchievementContentsLimit == true)
		{
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"), "level", iData.ToString());
		}
		bool bTextLanguage = false;
        bTextLanguage = bContentsLimit || bAchievementContentsLimit || (!bPatchCheck && (eContents != eLOBBY_MAIN_CONTENTS.ADVENTURE));
		if (dtLimit != null)
		{
			dtLimit.Visible = bTextLanguage;
		}

		// Button Data is only written while the content is locked. The handlers check the
		// dictionary before they read Data.
		if (bTextLanguage)
		{
			if (crtBtn != null)
			{
				crtBtn.Data = strText;
			}

			if (crtBtn2 != null)
			{
				crtBtn2.Data = strText;
			}
		}

		// Overwrites an existing entry instead of adding, so calling this again for a content
		// already in the dictionary does not throw a duplicate-key exception.
		if (m_dicContentsLimit.ContainsKey(eContents) == true)
		{
			m_dicContentsLimit[eContents] = bTextLanguage;
		}
		else
		{
			m_dicContentsLimit.Add(eContents, bTextLanguage);
		}

		if (eContents == eLOBBY_MAIN_CONTENTS.ABYSS)
		{
			// A server-limited Abyss hides the whole ABYSS layer and its lock mark, rather than
			// showing the lock.
			if (bContentsLimit)
			{
				SetShowLayer((int)eLOBBY_MAIN_LAYERS.ABYSS, false);
				dtLimit.Visible = false;
			}

			return;
		}
	}

    /// <summary>
    /// Sends a mode 0 warp with gate 0 and world map warp index 2. Click_WorldMove calls it on map
    /// 12 and when the wedding room is not valid.
    /// </summary>
    void MoveWorld()
    {
        GS_WARP_REQ kPacket = new GS_WARP_REQ();
        kPacket.nMode = 0;
        kPacket.nGateIndex = 0;
        kPacket.nWorldMapWarp_MapIDX = 2;
        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WARP_REQ, kPacket);
    }

	/// <summary>
	/// Returns true when any attendance event can be attended or any period event has a claimable
	/// reward. The loops do not stop at the first hit, but they only ever set the result to true.
	/// </summary>
	public bool EvnetRewardCheck()
	{
		bool bRewardNoti = false;

		// 출석
        NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
        if (kMyCharInfo == null)
        {
            return false;
        }
		// 기간 출석
		for (int i = 0; i < 7; ++i)
		{
			// Event slots 0 to 6. Empty slots and events that are not one of the two attendance
			// types are skipped.
			EVENT_INFO info = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfo(i);
			if (info == null)
				continue;

			if (info.m_nEventType != (int)eBUNNING_EVENT.CONTINUE_ATTEND_CHECK &&
				info.m_nEventType != (int)eBUNNING_EVENT.ATTEND_CHECK)
				continue;

			if (NrTSingleton<NrEventAttendanceManager>.Instance.IsAttendPossible((eBUNNING_EVENT)info.m_nEventType))
				bRewardNoti = true;
		}
		// ------------------------------------------------------------------------------

		// 진행형 이벤트 보상 체크
		if (NrTSingleton<ContentsLimitManager>.Instance.IsPeriodEventLimit() == false)
		{

			byte l_kSelectPeriodType = 1;

			// Period types 1 to 6, checked only when period events are not limited.
			for (byte nPeriodType = l_kSelectPeriodType; nPeriodType < 7; nPeriodType++)
			{
				CPeriodEvent kPeriodEvent = NrTSingleton<PeriodEventManager>.Instance.Get_CurrentPeriodEvent(nPeriodType);
				if (kPeriodEvent == null)
					continue;

				List<PERIOD_EVENT_REWARD_DATA> kvPeriodReward = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(kPeriodEvent.GetEventType());
				if (kvPeriodReward == null)
					continue;

				for (int nReward = 0; nReward < kvPeriodReward.Count; nReward++)
				{

					// CheckRewardGet takes a 1-based reward index, so the first list entry is
					// reward 1.
					ePERIOD_EVENT_REWARD_CHECK_TYPE eRewardCheckType = kPeriodEvent.CheckRewardGet(nReward + 1, kMyCharInfo.GetPeriodEventUserData());

					if (eRewardCheckType == ePERIOD_EVENT_REWARD_CHECK_TYPE.CAN_GET_REWARD)
						bRewardNoti = true;
				}
			}
		}

		return bRewardNoti;
	}
}
