/*
 * Implements the reward check, content navigation and content-limit check for a period event whose
 * rewards depend on per-category progress counters. CheckRewardGet reads the reward row for a
 * 1-based index, finds the user's counter with the row's parameter type and compares it with the
 * row's threshold, then asks the user data whether the reward was already claimed.
 * CheckRewardContentMove takes a boxed challenge type and opens, toggles or requests data for the
 * matching content, or shows an unlock-level notice and stops when the content is locked.
 * CheckContentLimit reports which challenge types the contents limit manager has switched off.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

public class CPeriodEvent_Challenge : CPeriodEvent
{
    public CPeriodEvent_Challenge()
    {
    }

    public override GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
    {
        // CANT_REWARD is the answer on every path that fails a lookup or the threshold.
        GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE result = GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CANT_REWARD;
        // Only entries stored under this event's init type and event type are considered; no list
        // means no reward.
        List<PROTOCOL.PERIOD_EVENT_USER_DATA> dataList = UserData.GetUserDataList(GetInitType(), GetEventType());
        if (dataList == null)
        {
            return result;
        }

        PROTOCOL.PERIOD_EVENT_USER_DATA userData = null;
        // i32RewardIdx is 1-based against this table, so reward 1 reads element 0.
        List<PERIOD_EVENT_REWARD_DATA> periodEventReward = NrTSingleton<PeriodEventManager>.Instance.Get_PeriodEventRewardData(GetEventType());
        if (periodEventReward == null)
        {
            return result;
        }

        // Only reward rows whose type field equals 6 are handled here; any other row type yields
        // CANT_REWARD.
        if (periodEventReward[i32RewardIdx - 1].m_i8Type != 6)
        {
            return result;
        }

        // The loop does not break, so when several entries share the row's parameter type the last
        // one in the list is used.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].i32ParamType != periodEventReward[i32RewardIdx - 1].m_i32Param1)
                continue;

            userData = dataList[i];
        }

        if (userData == null)
        {
            return result;
        }
        else
        {
            // The counter must reach Param2: with Param2 = 10, a value of 10 qualifies and 9 falls
            // through to CANT_REWARD.
            if (userData.i32ParamValue >= periodEventReward[i32RewardIdx - 1].m_i32Param2)
            {
                // Once the condition holds, the claim flag for this 1-based index picks END
                // (already claimed) or YET (claimable).
                if (UserData.IsRewardGet(GetInitType(), GetEventType(), i32RewardIdx))
                {
                    return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_END;
                }
                else
                {
                    return GAME.ePERIOD_EVENT_REWARD_CHECK_TYPE.CONDITION_OK_REWARD_YET;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// _obj is expected to carry a boxed ePERIOD_EVENT_CHALLENGE_TYPE; null does nothing.
    /// </summary>
    public override void CheckRewardContentMove(object _obj)
    {
        if (_obj == null) return;

        GAME.ePERIOD_EVENT_CHALLENGE_TYPE challenge_Type = (GAME.ePERIOD_EVENT_CHALLENGE_TYPE)_obj;
        // Every branch below relies on the local player's info, so nothing happens without it.
        NrMyCharInfo pMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
        if (pMyCharInfo == null) return;

        // Scratch values shared by the cases that build a locked-content notice.
        bool contentLimit = false;
        int contentCheckLevel = 0;
        string message = string.Empty;

        switch (challenge_Type)
        {
            // NONE, 1 and 11 return immediately, so the event dialogs are left open for them.
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_NONE:
                return;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_1:
                return;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_2:
                // 강화
                {
                    // Only opens the upgrade dialog; unlike most other cases it never closes it
                    // when already shown.
                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.UPGRADE_SYSTEM_DLG)) NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.UPGRADE_SYSTEM_DLG);
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_3:
                // 촉매
                {
                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.REFORGE_MAIN_DLG))
                    {
                        // The enchant dialog is closed before the reforge main dialog is loaded
                        // and shown, and only when the reforge dialog is not already up.
                        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ENCHANT_DLG);
                        ReforgeMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGE_MAIN_DLG) as ReforgeMainDlg;
                        dlg.Show();
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_4:
                // 콜로세움
                {
                    contentLimit = false;
                    if (contentLimit == false)
                    {
                        // When unlocked, the colosseum hall toggles: loaded if hidden, closed if
                        // shown.
                        if (NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.COLOSSEUM_TYPE))
                        {
                            if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.COLOSSEUM_HALL_DLG))
                            {
                                NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COLOSSEUM_HALL_DLG);
                            }
                            else
                            {
                                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLOSSEUM_HALL_DLG);
                            }
                        }
                        else
                        {
                            // Locked: the required level from the achievement manager is placed
                            // into the interface text through the "level" parameter, shown as an
                            // important notice, and the method returns before the event dialogs
                            // are closed.
                            contentCheckLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.COLOSSEUM_TYPE);
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[3]
                            {
                                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
                                "level",
                                contentCheckLevel.ToString()
                            });

                            Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                            return;
                        }
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_5:
                // 베이블 탑
                {
                    if (contentLimit == false)
                    {
                        // The tower has two gates: the achievement unlock here and the
                        // common-constant open level below.
                        if (NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.BABEL_TYPE))
                        {
                            {
                                int iMyLevel = pMyCharInfo.GetLevel();
                                int BabelOpenLv = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.BABEL_OPEN_LEVEL);

                                // With an open level of 30, a level 25 player gets the notice and
                                // the method returns; at level 30 the flow continues.
                                if (iMyLevel < BabelOpenLv)
                                {
                                    string strContentCheckLevel = string.Empty;
                                    string strmsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");
                                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strContentCheckLevel, new object[3]
                                    {
                                        strmsg,
                                        "level",
                                        BabelOpenLv.ToString()
                                    });

                                    Main_UI_SystemMessage.ADDMessage(strContentCheckLevel, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

                                    return;
                                }
                                
                                // Both event dialogs are closed, if loaded, before the tower UI is
                                // shown or toggled.
                                Event_Dlg evendlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_DLG) as Event_Dlg;
                                if (evendlg != null)
                                {
                                    evendlg.Close();
                                }

                                NewEventMain_DLG evendlg_NEW = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
                                if (evendlg_NEW != null)
                                {
                                    evendlg_NEW.Close();
                                }

                                // Players under this second constant level get the direction
                                // dialog for the tower instead of the tower main dialog.
                                int BabelLimmitLv = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.DIRECTION_TOOL_BABEL);

                                if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABELTOWER_MAIN_DLG))
                                {
                                    if (iMyLevel < BabelLimmitLv)
                                    {
                                        DirectionDLG infoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
                                        if (infoDlg != null)
                                        {
                                            infoDlg.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, 1);
                                        }
                                    }
                                    else
                                    {
                                        NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.BABELTOWER_MAIN_DLG);
                                    }

                                }
                                else
                                {
                                    // If the tower main dialog is already shown, it is closed.
                                    NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELTOWER_MAIN_DLG);
                                }
                            }
                        }
                        else
                        {
                            contentCheckLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.BABEL_TYPE);
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[3]
                            {
                                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
                                "level",
                                contentCheckLevel.ToString()
                            });

                            Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                            return;
                        }
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_6:
                // 광산
                {
                    #region 연맹 체크
                    // The mine needs both a positive guild id and the limit manager's approval for
                    // the player's level, cast to short; failing either shows a notice and
                    // returns.
                    long lMyGuildID = NrTSingleton<NewGuildManager>.Instance.GetGuildID();
                    if (0 >= lMyGuildID || NrTSingleton<ContentsLimitManager>.Instance.IsMineApply((short)NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLevel()) == false)
                    {
                        string strmsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("763");
                        Main_UI_SystemMessage.ADDMessage(strmsg, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                        return;
                    }
                    #endregion
                    // The mine tutorial sub-data decides the route: the DIRECT_DLG state opens the
                    // tutorial step dialog at START, any other state asks the server for the
                    // guild's mine status.
                    long nMineTutorial = pMyCharInfo.GetCharSubData(eCHAR_SUBDATA.MINE_TUTORIAL);
                    if (nMineTutorial == (long)eMINE_TUTORIAL.DIRECT_DLG)
                    {
                        MineTutorialStepDlg tutorialDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_TUTORIAL_STEP_DLG) as MineTutorialStepDlg;
                        if (tutorialDlg != null)
                        {
                            tutorialDlg.SetStep((long)eMINE_TUTORIAL_STEP.START);
                        }
                    }
                    else
                    {
                        NrTSingleton<MineManager>.Instance.Send_GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_REQ(1, 1, 0);
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_7:
                // 일일 던전
                {
                    // The daily dungeon is refused either when the limit manager blocks it or when
                    // it is not yet unlocked; both cases show the same level notice.
                    contentLimit = NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit();
                    if (contentLimit || !NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.DAILYDUNGEON_OPEN))
                    {
                        contentCheckLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.DAILYDUNGEON_OPEN);
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[3]
                        {
                            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
                            "level",
                            contentCheckLevel.ToString()
                        });

                        Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                        return;
                    }

                    // No dialog is opened here; an empty daily-dungeon request is sent to the
                    // server.
                    GS_CHARACTER_DAILYDUNGEON_GET_REQ p = new GS_CHARACTER_DAILYDUNGEON_GET_REQ();
                    PROTOCOL.SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_GET_REQ, p);
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_8:
                // 토큰
                {
                    // The token dialog is loaded unconditionally, with no shown-state check.
                    NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TOKEN_MAIN_DLG);
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_9:
                // 커뮤니티
                {
                    // The community dialog toggles; when opened it requests its data with the NONE
                    // show type.
                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.COMMUNITYUI_DLG))
                    {
                        CommunityUI_DLG pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                        if (pDlg != null)
                        {
                            pDlg.RequestCommunityData(eCOMMUNITYDLG_SHOWTYPE.COMMUNITYDLG_NONE);
                        }
                    }
                    else
                    {
                        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COMMUNITYUI_DLG);
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_10:
                // 아레나
                {
                    contentLimit = false;
                    if (contentLimit == false)
                    {
                        if (NrTSingleton<PlayerAchievement_Manager>.Instance.isCanContents(ePLAYERACHIEVEMENT_CONTENTTYPE.ARENA_TYPE))
                        {
                            // When unlocked, an arena rank request with person id 0 is sent using
                            // the raw packet id 2067 rather than an enum value.
                            GS_ARENA_RANK_GET_REQ p = new GS_ARENA_RANK_GET_REQ();
                            p.i64PersonID = 0;
                            PROTOCOL.SendPacket.GetInstance().SendObject(2067, p);
                        }
                        else
                        {
                            contentCheckLevel = NrTSingleton<PlayerAchievement_Manager>.Instance.GetCanContentsLevel(ePLAYERACHIEVEMENT_CONTENTTYPE.ARENA_TYPE);
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[3]
                            {
                                NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3466"),
                                "level",
                                contentCheckLevel.ToString()
                            });

                            Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                            return;
                        }
                    }
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_11:
                return;
            default:
                break;
        }

        // Reached by every case that breaks, including default, so the event dialogs close after
        // navigation; the early returns above skip this.
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHAT_EVENT_DLG);
        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWEVENT_MAIN_DLG);
    }

    /// <summary>
    /// Returns true when a challenge type is switched off by ContentsLimitManager; non-challenge
    /// events are never limited.
    /// </summary>
    public override bool CheckContentLimit(GAME.PERIOD_EVENT_TYPE eEventType, GAME.ePERIOD_EVENT_CHALLENGE_TYPE eEventParam1)
    {
        if (eEventType != GAME.PERIOD_EVENT_TYPE.CHALLENGE)
        {
            return false;
        }

        switch (eEventParam1)
        {
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_3:
                // Catalyst uses an inverted test: the type is limited when catalyst use is not
                // allowed.
                if (NrTSingleton<ContentsLimitManager>.Instance.IsUseCaralyst() == false)
                {
                    return true;
                }
                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_4:

                if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitColosseum())
                {
                    return true;
                }

                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_6:

                if (NrTSingleton<ContentsLimitManager>.Instance.IsMineLimit())
                {
                    return true;
                }

                break;
            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_7:

                if (NrTSingleton<ContentsLimitManager>.Instance.IsDailyDungeonLimit())
                {
                    return true;
                }

                break;

            case GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_10:
                if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitArena())
                {
                    return true;
                }

                break;
            // Challenge types not listed above are never limited.
            default:
                break;
        }

        return false;
    }
}
