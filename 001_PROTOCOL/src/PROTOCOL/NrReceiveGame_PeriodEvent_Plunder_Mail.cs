/*
 * Decodes server packets for timed events, plunder battles and the mailbox, and pushes the results
 * into client singletons and open dialogs. Each handler first reads its fixed header from the
 * deserializer. It then reads any count-driven trailing records, so the read order inside each
 * method must match the packet layout. Period-event state lives in PeriodEventManager and in the
 * player's period-event user data. Plunder state is split between the player's char info and the
 * SoldierBatch singleton, and mail results update the player's money, the notice icon and PostDlg.
 * Most UI calls run only when the matching form is found, so data is usually stored even with no
 * dialog open.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using UnityForms;

namespace PROTOCOL
{
    internal partial class NrReceiveGame
    {
        #region 이벤트(Period Event) 관련 처리 정의
                /// <summary>
                /// Replaces the whole current-event set. The manager is cleared first, then i8Count
                /// PERIOD_EVENT_INFO records are read after the header and stored one by one. A
                /// count of zero leaves the manager empty. Without the clear, events absent from
                /// this packet would stay.
                /// </summary>
                public static void GS_PERIOD_EVENT_CURRENT_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_CURRENT_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_CURRENT_NFY>();
            NrTSingleton<PeriodEventManager>.Instance.Clear_CurrentPeriodEvent();
            for (int i = 0; i < packet.i8Count; i++)
            {
                PERIOD_EVENT_INFO kPeriodEvent = kDeserializePacket.GetPacket<PERIOD_EVENT_INFO>();
                NrTSingleton<PeriodEventManager>.Instance.Set_CurrentPeriodEvent(kPeriodEvent);
            }
        }

        /// <summary>
        /// The header is read even though its fields go unused, because the single
        /// PERIOD_EVENT_INFO record follows it in the stream.
        /// </summary>
        public static void GS_PERIOD_EVENT_ADD_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_ADD_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_ADD_NFY>();
            PERIOD_EVENT_INFO kPeriodEvent = kDeserializePacket.GetPacket<PERIOD_EVENT_INFO>();
            NrTSingleton<PeriodEventManager>.Instance.Set_CurrentPeriodEvent(kPeriodEvent);
        }

        public static void GS_PERIOD_EVENT_DEL_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_DEL_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_DEL_NFY>();
            // Removes one current event, keyed by the header's i8Type.
            NrTSingleton<PeriodEventManager>.Instance.Del_CurrentPeriodEvent(packet.i8Type);
        }

        public static void GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY>();
            // Resets the daily part of the player's period-event data first. An open challenge
            // dialog then re-reads event info, so it doesn't keep showing pre-reset values.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().InitDataMapDaily();

            CPeriodEventDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PEREODEVENT_CHALLENGE_DLG) as CPeriodEventDlg;
            if (kDlg != null)
            {
                kDlg.RefreshEventInfo();
            }
        }

        public static void GS_PERIOD_EVENT_USER_DATA_DELETE_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_DELETE_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_DELETE_NFY>();
            // i8Schedule is cast to ePERIOD_EVENT_INIT_TYPE to pick which schedule's map the
            // i8Type entry is deleted from.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().DeleteDataMap((ePERIOD_EVENT_INIT_TYPE)packet.i8Schedule, packet.i8Type);
        }

        public static void GS_PERIOD_EVENT_PERIOD_USER_DATA_GET_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_PERIOD_USER_DATA_GET_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_PERIOD_USER_DATA_GET_NFY>();
            // Trailing data is i32UserDataCount user records followed by i32RewardDataCount reward
            // records. The two loops must stay in this order because the deserializer reads
            // sequentially. Every record here is filed under INIT_PERIOD.
            for (int i = 0; i < packet.i32UserDataCount; i++)
            {
                PERIOD_EVENT_USER_DATA kUserData = kDeserializePacket.GetPacket<PERIOD_EVENT_USER_DATA>();
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddUserData(ePERIOD_EVENT_INIT_TYPE.INIT_PERIOD, kUserData);
            }
            for (int i = 0; i < packet.i32RewardDataCount; i++)
            {
                PERIOD_EVENT_USER_REWARD_DATA kRewardData = kDeserializePacket.GetPacket<PERIOD_EVENT_USER_REWARD_DATA>();
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddRewardData(ePERIOD_EVENT_INIT_TYPE.INIT_PERIOD, kRewardData);
            }
        }

        public static void GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY>();
            // Same layout as the period variant, but every user and reward record is filed under
            // INIT_DAILY.
            for (int i = 0; i < packet.i32UserDataCount; i++)
            {
                PERIOD_EVENT_USER_DATA kUserData = kDeserializePacket.GetPacket<PERIOD_EVENT_USER_DATA>();
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddUserData(ePERIOD_EVENT_INIT_TYPE.INIT_DAILY, kUserData);
            }
            for (int i = 0; i < packet.i32RewardDataCount; i++)
            {
                PERIOD_EVENT_USER_REWARD_DATA kRewardData = kDeserializePacket.GetPacket<PERIOD_EVENT_USER_REWARD_DATA>();
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddRewardData(ePERIOD_EVENT_INIT_TYPE.INIT_DAILY, kRewardData);
            }
        }

        public static void GS_PERIOD_EVENT_USER_DATA_SET_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_SET_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_USER_DATA_SET_NFY>();
            // The record is built from header fields instead of a trailing record. i32InitType
            // picks the schedule, so a value equal to INIT_DAILY stores it with the daily data.
            PERIOD_EVENT_USER_DATA kUserData = new PERIOD_EVENT_USER_DATA();

            kUserData.i32EventType = packet.i32EventType;
            kUserData.i32ParamType = packet.i32ParamType;
            kUserData.i32ParamValue = packet.i32ParamValue;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddUserData((ePERIOD_EVENT_INIT_TYPE)packet.i32InitType, kUserData);
        }

        public static void GS_PERIOD_EVENT_USER_REWARD_DATA_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_USER_REWARD_DATA_SET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_USER_REWARD_DATA_SET_ACK>();
            // Only event type and reward type are copied into the new reward record before it is
            // stored under the schedule given by i32InitType.
            PERIOD_EVENT_USER_REWARD_DATA kRewardData = new PERIOD_EVENT_USER_REWARD_DATA();

            kRewardData.i32EventType = packet.i32EventType;
            kRewardData.i32RewardType = packet.i32RewardType;

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddRewardData((ePERIOD_EVENT_INIT_TYPE)packet.i32InitType, kRewardData);

            // After storing the reward, each view that shows it is refreshed. The challenge dialog
            // gets the new reward entry.
            CPeriodEventDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PEREODEVENT_CHALLENGE_DLG) as CPeriodEventDlg;
            if (kDlg != null)
            {
                kDlg.UpdateEventContent(kRewardData);
            }

            // The new-event main dialog rebuilds its title and period-event list only when new
            // events are enabled and that dialog is currently showing.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsNewEvent() == true && NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWEVENT_MAIN_DLG))
            {
                NewEventMain_DLG NewEventMaindlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
                if (NewEventMaindlg != null)
                {
                    NewEventMaindlg.Set_EventTitle();
                    NewEventMaindlg.Add_PeriodEvent();
                }
            }

            // The lobby's EVENT notice is recalculated whether or not the dialogs above were
            // found.
            LobbyMain_DLG kLobbyMaindlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
            if (kLobbyMaindlg != null)
            {
                kLobbyMaindlg.Update_LobbyContentsNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
            }
        }

        public static void GS_PERIOD_EVENT_DAU_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PERIOD_EVENT_DAU_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PERIOD_EVENT_DAU_GET_ACK>();

            // A negative i32Dau skips everything. Zero or a positive count is stored in the
            // manager for i8EventType and mirrored into the player's user data.
            if (packet.i32Dau >= 0)
            {
                NrTSingleton<PeriodEventManager>.Instance.Set_PeriodEventDau(packet.i8EventType, packet.i32Dau);

                // 유저 DAU 데이터 갱신
                PERIOD_EVENT_USER_DATA kDauData = new PERIOD_EVENT_USER_DATA();
                // Only event type and value are set; i32ParamType keeps its default.
                kDauData.i32EventType = packet.i8EventType;
                kDauData.i32ParamValue = packet.i32Dau;

                NrMyCharInfo pkMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (pkMyInfo == null)
                    return;

                // The user-data list is found through the active DAU_BUTTON event's own init and
                // event types. If that event isn't current, the manager update above stands but
                // user data is left untouched.
                CPeriodEvent kEvent = NrTSingleton<PeriodEventManager>.Instance.Get_CurrentPeriodEvent((int)ePERIOD_EVENT_TYPE.DAU_BUTTON);
                if (kEvent == null)
                    return;

                System.Collections.Generic.List<PERIOD_EVENT_USER_DATA> m_listDauData = pkMyInfo.GetPeriodEventUserData().GetUserDataList(kEvent.GetInitType(), kEvent.GetEventType());
                // With no entry yet, the record is added under INIT_PERIOD. Otherwise each entry
                // in the returned list is replaced by the same new record, so two existing entries
                // would both end up holding the latest i32Dau.
                if (m_listDauData.Count == 0)
                {
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetPeriodEventUserData().AddUserData(ePERIOD_EVENT_INIT_TYPE.INIT_PERIOD, kDauData);
                    return;
                }
                else
                {
                    for (int iData = 0; iData < m_listDauData.Count; ++iData)
                    {
                        m_listDauData[iData] = kDauData;
                    }
                }
            }
        }
        #endregion

        #region 공성전(Plunder) 관련 처리 정의
        public static void GS_PLUNDER_MATCH_PLAYER_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_MATCH_PLAYER_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_MATCH_PLAYER_ACK>();
            NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            // On ePFR_NO_MORE_TARGET the middle stage is cleared and the stored target money, name
            // and level are zeroed. StageWorld is also set to show the no-target message.
            if (packet.i32Result == (int)ePLUNDER_FIGHT_RESULT.ePFR_NO_MORE_TARGET)
            {
                NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
                kMyInfo.PlunderMoney = 0;
                kMyInfo.PlunderCharName = "";
                kMyInfo.PlunderCharLevel = 0;
                StageWorld.PLUNDERMSG_TYPE = global::GAME.ePLUNDER_MESSAGE.TYPE_NOTARGET;
            }
            // A non-zero PlunderCharLevel flags the batch loading effect for removal. After the
            // no-target branch the level is 0, so the flag isn't set in that case.
            if (kMyInfo.PlunderCharLevel != 0)
            {
                SoldierBatch.SOLDIERBATCH.RemoveLoadingEffect = true;
            }
        }

        public static void GS_PLUNDER_MATCH_PLAYER_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_MATCH_PLAYER_INFO_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_MATCH_PLAYER_INFO_ACK>();
            // The shown target money is the sum of the two money fields, e.g. 1000 and 250 give
            // 1250. The same total goes to SoldierBatch and to the dialog.
            long lTargetMoney = packet.m_nMoney + packet.m_nSellMoney;
            SoldierBatch.SOLDIERBATCH.m_cTargetInfo.SetTargetCharInfo(TKString.NEWString(packet.m_szTargetLeaderName), packet.m_nTargetLeaderLevel, lTargetMoney);

            NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            bool kPrevTargetMatch = false;
            // A non-zero PlunderCharLevel decides two things: the loading effect is removed, and
            // the target info dialog stays visible. Otherwise the freshly loaded dialog is filled
            // and then hidden at once.
            if (kMyInfo.PlunderCharLevel != 0)
            {
                SoldierBatch.SOLDIERBATCH.RemoveLoadingEffect = true;
                kPrevTargetMatch = true;
            }

            PlunderTargetInfoDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDER_TARGETINFO_DLG) as PlunderTargetInfoDlg;
            if (kDlg != null)
            {
                kDlg.SetTargetInfo(TKString.NEWString(packet.m_szTargetLeaderName), packet.m_nTargetLeaderLevel, lTargetMoney);

                if (kPrevTargetMatch != true)
                    kDlg.Hide();
            }

            // stTagetSolInfo is walked over a fixed 15 slots. While m_bMakeEnemyChar is false,
            // each slot is only recorded as enemy info. Once it is true, each slot is built as an
            // enemy at its index. The flag is re-read for every slot.
            for (int i = 0; i < 15; ++i)
            {
                if (!SoldierBatch.SOLDIERBATCH.m_bMakeEnemyChar)
                {
                    SoldierBatch.SOLDIERBATCH.AddEnemyCharInfo(packet.stTagetSolInfo[i]);
                }
                else
                {
                    SoldierBatch.SOLDIERBATCH.MakePlunderCharEnemy(packet.stTagetSolInfo[i], i);
                }
            }
        }

        public static void GS_PLUNDER_RECORD_LIST_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_RECORD_LIST_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_RECORD_LIST_GET_ACK>();
            // The i32RecordCount trailing records are read only when the record dialog loads. With
            // no dialog they are left unread.
            PlunderRecordDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERRECORD_DLG) as PlunderRecordDlg;

            if (kDlg != null)
            {
                for (int i = 0; i < packet.i32RecordCount; i++)
                {
                    PLUNDER_RECORDINFO PlunderRecord = kDeserializePacket.GetPacket<PLUNDER_RECORDINFO>();

                    kDlg.AddPlunderRecordInfo(PlunderRecord);
                }
            }
        }

        public static void GS_PLUNDER_PROTECT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_PROTECT_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_PROTECT_ACK>();
            // nResult 0 means success. m_nMode 0 and 1 pick different shield-time constants, and
            // any other mode leaves iTime at 0.
            if (packet.nResult == 0)
            {
                int iTime = 0;
                if (packet.m_nMode == 0)
                {
                    // Integer division by 60, so a constant of 7200 gives 120 and 90 gives 1. The
                    // result fills the "timestring" parameter of notify text 274.
                    iTime = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLUNDER_SHIELD_TIME_SILVER) / 60;
                }
                else if (packet.m_nMode == 1)
                {
                    iTime = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.PLUNDER_SHIELD_TIME_GOLD) / 60;
                }

                string strString = string.Empty;
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("274");

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strString, strMessage,
                "timestring", iTime.ToString());

                Main_UI_SystemMessage.ADDMessage(strString, SYSTEM_MESSAGE_TYPE.QUEST_INFO);
            }
            else
            {
                // Any non-zero result shows notify text 314 as a system error.
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("314");
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
            }
        }

        public static void GS_PLUNDER_AGREE_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_AGREE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_AGREE_ACK>();
            // The agree dialog's result box appears only on success while hero battle content is
            // enabled. Failures produce no feedback here.
            if (packet.nResult == 0 && NrTSingleton<ContentsLimitManager>.Instance.IsHeroBattle() == true)
            {
                PlunderAgreeDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDER_AGREE_DLG) as PlunderAgreeDlg;
                if (dlg != null)
                {
                    dlg.SetResultMsgBox();
                }
            }
        }

        public static void GS_PLUNDER_CHARACTER_HISTORY_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_CHARACTER_HISTORY_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_CHARACTER_HISTORY_NFY>();

            // The plunder count and three money totals go into the plunder game guide, which the
            // guide manager then updates. Nothing happens if no such guide is registered.
            GameGuidePlunderInfo kGuideInfo = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.Plunder) as GameGuidePlunderInfo;
            if (kGuideInfo != null)
            {
                kGuideInfo.SetPlunderInfo(packet.i32PlunderCount,
                                        packet.i64PlunderCurMoney,
                                        packet.i64PlunderSellMoney,
                                        packet.i64PlunderSupportMoney);
                NrTSingleton<GameGuideManager>.Instance.Update(GameGuideType.Plunder);
            }
        }

        public static void GS_PLUNDER_RANKINFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_RANKINFO_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_RANKINFO_GET_ACK>();

            // Result 0 loads the rank dialog and reads count PLUNDER_RANKINFO records. Result -1
            // shows notify text 144, and any other result does nothing.
            if (packet.i32Result == 0)
            {
                PlunderRankInfoDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDER_RANKINFO_DLG) as PlunderRankInfoDlg;
                bool bFirstData = false;
                // byRank_GetType 0 ends with the rank view; any other value ends with the target
                // view.
                if (packet.byRank_GetType == 0)
                    bFirstData = true;

                // Every record is read whether or not the dialog loaded; only the routing below is
                // skipped. Records whose byRankAckType is neither ePR_RANK nor ePR_TARGET are
                // dropped.
                for (int i = 0; i < packet.count; i++)
                {
                    PLUNDER_RANKINFO PlunderRankInfo = kDeserializePacket.GetPacket<PLUNDER_RANKINFO>();

                    if (kDlg != null)
                    {
                        if (PlunderRankInfo.byRankAckType == (byte)ePLUNDER_RANK.ePR_RANK)
                        {
                            kDlg.AddRankInfo(PlunderRankInfo);
                        }
                        else if (PlunderRankInfo.byRankAckType == (byte)ePLUNDER_RANK.ePR_TARGET)
                        {
                            kDlg.SetTargetInfo(PlunderRankInfo);
                        }

                    }
                }

                if (kDlg != null)
                {
                    if (bFirstData)
                        kDlg.ShowInfo(eRANK_SHOWTYPE.RANK_SHOW_DONBATRANK);
                    else
                        kDlg.ShowTargetInfo();
                }
            }
            else if (packet.i32Result == -1)
            {
                // 데이터없음
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("144");
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_INFO);
            }
        }

        public static void GS_PLUNDER_FRIENDRANKINFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_FRIENDRANKINFO_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_FRIENDRANKINFO_GET_ACK>();
            // Uses an existing dialog rather than loading one. InitData runs before the friend
            // entries are added, and the friend view is shown after.
            PlunderRankInfoDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDER_RANKINFO_DLG) as PlunderRankInfoDlg;
            if (kDlg != null)
            {
                kDlg.InitData();
            }

            // Friend records are read from the stream even when the dialog is absent.
            for (int i = 0; i < packet.count; i++)
            {
                PLUNDER_FRIEND_RANKINFO PlunderFriendInfo = kDeserializePacket.GetPacket<PLUNDER_FRIEND_RANKINFO>();

                if (kDlg != null)
                {
                    kDlg.AddFriendRankInfo(PlunderFriendInfo);
                }
            }

            if (kDlg != null)
            {
                kDlg.ShowInfo(eRANK_SHOWTYPE.RANK_SHOW_FRIENDRANK);
            }
        }

        public static void GS_PLUNDER_OBJECT_BATCH_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_PLUNDER_OBJECT_BATCH_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_PLUNDER_OBJECT_BATCH_ACK>();
            // The whole packet is forwarded to SoldierBatch's handler of the same name, and
            // dropped when no SoldierBatch exists.
            if (SoldierBatch.SOLDIERBATCH == null)
                return;

            SoldierBatch.SOLDIERBATCH.GS_PLUNDER_OBJECT_BATCH_ACK(packet);
        }
        #endregion
        #region 우편 관련 처리 정의
        public static void GS_MAILBOX_VERIFY_CHARNAME_ACK(NkDeserializePacket kDeserializePacket)
        {
            string strTitle = string.Empty;
            string strMessage = string.Empty;

            PROTOCOL.GAME.GS_MAILBOX_VERIFY_CHARNAME_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_VERIFY_CHARNAME_ACK>();

            strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1111"); 
            
            // A non-zero Result opens a confirm message box titled with interface text 1111.
            // Success tells an open PostDlg that the name was verified.
            if (packet.Result != 0)
            {
                strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("103"); 

                MsgBoxUI msgbox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                msgbox.SetMsg(null, null, strTitle, strMessage, eMsgType.CONFIRM, 2);
            }
            else
            {
                PostDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
                if (kDlg != null)
                {
                    kDlg.OnCharNameVerified();
                }
            }
        }



        public static void GS_GMMAILBOX_SEND_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_GMMAILBOX_SEND_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_GMMAILBOX_SEND_ACK>();

            int count = packet.i32GMCount;
            // The count is written to PlayerPrefs on every call, zero included.
            UnityEngine.PlayerPrefs.SetInt("GM_MAILBOX_COUNT", count);    // PlayerPrefs에 받아온 GM 쪽지의 수를 카운트 하여 저장
            // A count of zero or less changes no UI. With a positive count the mailbox icon is
            // turned on if the post dialog is hidden. If the dialog is open, it refreshes its GM
            // count instead.
            if (count <= 0)
            { 
            }
            else if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POST_DLG))
            {
                NoticeIconDlg.SetIcon(global::GAME.ICON_TYPE.MAILBOX, true);
            }
            else if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POST_DLG))
            {
                PostDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;

                if (dlg != null)
                {
                    dlg.ShowGMCount();
                }
            }
        }



        // 받은 우편함을 채워서 받아오는 로직(첫 5개만 보이도록 함)
        public static void GS_MAILBOX_MINE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The header carries i32MailBoxNum, and the array is sized to that full count.
            PROTOCOL.GAME.GS_MAILBOX_MINE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_MINE_ACK>();

            int listnum = packet.i32MailBoxNum;

            PROTOCOL.GAME.GS_MAILBOX_INFO[] infolist = new PROTOCOL.GAME.GS_MAILBOX_INFO[listnum];

                // At most the first five GS_MAILBOX_INFO records are read and filled. With 8
                // mails, entries 5 to 7 stay null and no further records are read.
                if (5 < listnum)
                    listnum = 5;

                for (int i = 0; i < listnum; ++i)
                {
                    infolist[i] = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_INFO>();

                    // Logs each mail's fields only when running in the editor.
                    if (UnityEngine.Application.isEditor)
                    {
                        TsLog.LogWarning(" {0} : {1} , {2} , {3} , {4} , {5} , {6} , {7} , {8} , {9} , {10} , {11} ",
                        i, infolist[i].i64MailID, infolist[i].i32MailType, infolist[i].i64DateVary_Send, infolist[i].i64CharMoney,
                        infolist[i].i64ItemID, infolist[i].i64DateVary_End, infolist[i].i32ItemUnique, infolist[i].i32ItemNum,
                        infolist[i].i32CharKind, infolist[i].i64SolID, infolist[i].i8Grade);
                    }
                }

                PostDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
                if (kDlg != null)
                {
                    // The dialog receives the server's total mail count together with the capped
                    // count that was actually filled.
                    kDlg.SetRecvList(packet.i32TotalMailNum, listnum, ref infolist);
                }


            // 받은 우편이 없는 경우.
            if (listnum <= 0)
            {
                // A count of zero or less turns the mailbox icon off. With mail present it is
                // turned on only while the post dialog is hidden, and left unchanged when it is
                // open.
                NoticeIconDlg.SetIcon(global::GAME.ICON_TYPE.MAILBOX, false);
            }
            else if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.POST_DLG))  // 소유하고있는 쪽지가 있으면 알림 온
            {
                NoticeIconDlg.SetIcon(global::GAME.ICON_TYPE.MAILBOX, true);
            }
        }

        public static void GS_MAILBOX_MAILINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MAILBOX_MAILINFO_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_MAILINFO_ACK>();

            // Mail details are passed on only while the post dialog exists; the receive dialog is
            // loaded on demand.
            PostDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
            if (dlg != null)
            {
                // 하나의 우편을 클릭했을 때 연결되는 함수.
                PostRecvDlg recvbox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.POSTRECV_DLG) as PostRecvDlg;
                if (recvbox != null)
                {
                    recvbox.ShowMailInfo(packet);
                }       
            }
        }

        public static void GS_MAILBOX_MAILINFO_REPORT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MAILBOX_MAILINFO_REPORT_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_MAILINFO_REPORT_ACK>();

            UnityEngine.Debug.Log("mailtype : " + packet.i32MailType.ToString());
            global::GAME.eMAIL_TYPE mailtype = (global::GAME.eMAIL_TYPE)packet.i32MailType;
            // Every mail type falls to the default branch, which only logs.
            switch (mailtype)
            {
                default:
                    UnityEngine.Debug.Log("mailtype : NONE");
                    break;
            }
        }

        public static void GS_MAILBOX_SEND_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MAILBOX_SEND_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_SEND_ACK>();

            // Results 9300 and 9301 each show their own notify text. Any other non-zero result
            // returns without a message.
            if (packet.nResult != 0)
            {
                if (packet.nResult == 9300)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("744"), SYSTEM_MESSAGE_TYPE.QUEST_INFO);
                    return;
                }

                if (packet.nResult == 9301)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("923"), SYSTEM_MESSAGE_TYPE.QUEST_INFO);
                    return;
                }

                return;
            }

            // 전송 성공.

            NrMyCharInfo pMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            if (pMyInfo != null)
            {
                // On success, money is set to the server's value rather than adjusted locally.
                pMyInfo.m_Money = packet.nMoney;
            }

            string message = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("99");

            string strMessage = string.Empty;

            // Notify text 99 is shown with the recipient name in "targetname", then the post
            // dialog's item slot is cleared.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, message,
            "targetname", TKString.NEWString(packet.szRecvName));

            Main_UI_SystemMessage.ADDMessage(strMessage);

            PostDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;

            if (kDlg != null)
            {
                kDlg.ItemSlotClear();
            }
        }

        public static void GS_MAILBOX_TAKE_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MAILBOX_TAKE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MAILBOX_TAKE_ACK>();
        

             // Result -10 shows notify 773 when PosType is the CRAFT inventory and 447 otherwise.
             // Any other non-zero result shows notify 508. Every failure returns before the
             // mailbox is refreshed.
             if (packet.result != 0)
             {
                 if (packet.result == -10) // 인벤토리 초과 처리.
                 {
                     if (packet.PosType == (int)PKT_INVENTORY.eINVENKIND.CRAFT) // 조합이면.
                     {
                         Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"), SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
                     }
                     else
                     {
                         Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("447"), SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
                     }                 
                 }
                 else
                 {
                     Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
                 }   
                 return;
             }
             else // 조건에 맞게 데이터를 받아왔을때 갱신해줌
             {
                 // Money is overwritten with the server total. A positive Addmoney only drives the
                 // extra notify 804 message with its "count".
                 NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = packet.money;

                 // 추가 재화 획득시 메시지를 보여주기 위한 조건이 성립 될때
                 if (0 < packet.Addmoney)
                 {
                     
                     string strAdd = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("804");

                     string strMessage = string.Empty;

                     NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strAdd,
                     "count", packet.Addmoney);

                     Main_UI_SystemMessage.ADDMessage(strMessage); // 메시지에 반영해서 출력해줌.
                 } // packet.Addmoney
                                  

             } // packet.result

             PostDlg kPostDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
             if (kPostDlg != null)
             {
                 // After a successful take, an open post dialog requests the next received list.
                 kPostDlg.RequestNextRecvList();
             }


             // 아이템을 추가적으로 획득을 했을 때
             if (packet.nItem.IsValid() == true)
             {
                 
                 // When nItem is valid, its name and AddItemNum fill the "targetname" and "count"
                 // parameters of notify 803.
                 string strTemp = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.nItem.m_nItemUnique);
                 string strAddItem = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("803");

                 
                 string strMessage = string.Empty;

                 NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strAddItem,
                 "targetname", strTemp,
                 "count", packet.AddItemNum);

                 Main_UI_SystemMessage.ADDMessage(strMessage); // 메시지에 반영해서 출력해줌.

             } // packet.nItem


             // 우편물 획득시 사운드 처리
             TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "MAIL", "MAILGET", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
            

             // 솔져카드 형태로 보상을 받았을때
             if (packet.SoldierInfo.SolID > 0)  // 대상 솔져가 비어있지 않다면
             {
                 // A SolID above zero marks a soldier card in the mail. It is added only when the
                 // person info for index 1 is found.
                 NrPersonInfoUser kMyPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                 if (kMyPerson != null)
                 {
                     // 솔져를 추가해보자.
                     int i = 0;

                     // Copies the six battle-skill slots from the packet into a new skill record
                     // tied to the soldier's SolID.
                     global::GAME.SOLDIER_BATTLESKILL_INFO BattleSkillInfo = new global::GAME.SOLDIER_BATTLESKILL_INFO();
                     BattleSkillInfo.SolID = packet.SoldierInfo.SolID;
                     for (i = 0; i < 6; ++i)
                     {
                         BattleSkillInfo.BattleSkillData[i].BattleSkillUnique = packet.BattleSkillData[i].BattleSkillUnique;
                         BattleSkillInfo.BattleSkillData[i].BattleSkillLevel = packet.BattleSkillData[i].BattleSkillLevel;
                     }

                     // 솔져리스트에 추가 ---------------------------------
                     NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                     // Sub data is set after this add. The soldier is looked up by SolID for each
                     // of the 20 slots, and a slot is skipped when the lookup returns null.
                     kReadySolList.AddSolInfo(packet.SoldierInfo, BattleSkillInfo, true);

                     for (i = 0; i < 20; ++i)
                     {
                         NkSoldierInfo pkSoldierInfo = kMyPerson.GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);
                         if (pkSoldierInfo == null)
                             continue;

                         pkSoldierInfo.SetSolSubData(i, packet.SolSubData[i]);
                     }

                     NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                     // Registers the soldier's CharKind with the player's soldier guide.
                     kMyInfo.SetCharSolGuide((int)packet.SoldierInfo.CharKind);
                     // ----------------------------------------------------

                     // 솔져 카드를 획득했을때 처리
                     NrCharKindInfo kCharInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(packet.SoldierInfo.CharKind);
                     // If no kind info exists for CharKind, the method returns before the notify
                     // 802 message, although the soldier has already been added.
                     if (kCharInfo == null)
                         return;

                         string strMessage0 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("802");


                         string strAddSolCardMessage = string.Empty;

                         NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAddSolCardMessage, strMessage0,
                         "targetname", kCharInfo.GetName());

                         Main_UI_SystemMessage.ADDMessage(strAddSolCardMessage); // 메시지에 반영해서 출력해줌.
                 } // kMyPerson

             } // packet.SoldierInfo
            
        }
       
        #endregion

    }
}
