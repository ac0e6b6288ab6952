/*
 * Turns server replies and notices into client state and UI updates: each static handler reads its
 * header struct with GetPacket, and some then read a counted run of follow-on records from the
 * same deserializer in order. The handlers cover event attendance rewards, forwarded statistics,
 * recruit banners and rankings, new-event lists, adventure points, bounty hunts, chat and whisper
 * rooms. Results are written into singleton managers and my character info, and any matching
 * dialog that is found is then refreshed. Some state is shared between handlers:
 * SpecialRecruitDlg.bRankingOpen is set by the ranking-open reply and read by the ranking-data
 * reply, and WhisperManager's MySendRequest and WindowClose flags are set by the whisper room
 * handlers.
 */
using UnityEngine;
using UnityForms;
using GAME;
using Teldetec.Framework.Stage;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;

namespace PROTOCOL
{
    partial class NrReceiveGame
    {
        /// <summary>
        /// On success this plays the attendance effect, records the reward under its reward type,
        /// shows the item popup, then refreshes the event UI, the character notice and the lobby
        /// icon. An already-rewarded result and any other failure only post a quest system message;
        /// other failures also append the result code.
        /// </summary>
        public static void GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK = kDeserializePacket.GetPacket<GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK>();

            if (kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32Result == (int)NetWorkResult.RESULT_SUCCESS)
            {
                // Only a dialog that is showing gets the attendance effect.
                if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_ATTENDANCE_DLG))
                {
                    EventAttendanceDlg kEventAttendanceDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_ATTENDANCE_DLG) as EventAttendanceDlg;
                    if (kEventAttendanceDlg != null)
                    {
                        kEventAttendanceDlg.StartAttendCheckEffect();
                    }
                }

                NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
                if (kMyCharInfo != null)
                {
                    // The reward type byte selects which attendance record is written. A value
                    // outside the two cases below writes nothing here, but the UI refreshes after
                    // this switch still run.
                    switch ((eEVENT_ATTENDANCE_REWARD_TYPE)kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8RewardType)
                    {
                        case eEVENT_ATTENDANCE_REWARD_TYPE.EVENT_ATTENDANCE_REWARD_EVENT:
                            // A normal event reward is stored and shown only while the manager
                            // reports the last event attendance as enabled; otherwise this reply
                            // changes nothing in my info for this type.
                            if (NrTSingleton <NrEventAttendanceManager>.Instance.IsEnableLastEventAttend())
                            {
                                // The existing LastEventAttendanceInfo is overwritten field by
                                // field. The packet's i64RegDate goes into the record's i64RegData
                                // field.
                                kMyCharInfo.LastEventAttendanceInfo.i8Seq = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8Seq;
                                kMyCharInfo.LastEventAttendanceInfo.i64RegData = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i64RegDate;
                                kMyCharInfo.LastEventAttendanceInfo.i8EventType = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8EventType;
                                kMyCharInfo.LastEventAttendanceInfo.i8RewardType = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8RewardType;

                                // A null result or a form of another type simply skips the item
                                // display; the record above has already been stored.
                                GetItemDlg kDlg = ((NrTSingleton<FormsManager>.Instance.LoadGroupForm(G_ID.GET_ITEM_DLG, false)) as GetItemDlg);
                                if (kDlg != null)
                                {
                                    // Both reward types pass the item unique, the count and the
                                    // same 5f value.
                                    kDlg.SetAttendItem(kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32ItemUnique, kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32ItemNum, 5f);
                                }
                            }
                            break;

                        case eEVENT_ATTENDANCE_REWARD_TYPE.EVENT_ATTENDANCE_REWARD_SPECIAL_EVENT:
                            // Unlike the normal case, a special event reward builds a fresh record
                            // and hands it to SetSpecialEvnetAttendance, with no enable check.
                            EVENT_ATTENDANCE kAttendInfo = new EVENT_ATTENDANCE();
                            kAttendInfo.i8Seq = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8Seq;
                            kAttendInfo.i64RegData = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i64RegDate;
                            kAttendInfo.i8EventType = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8EventType;
                            kAttendInfo.i8RewardType = kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8RewardType;
                            kMyCharInfo.SetSpecialEvnetAttendance(kAttendInfo);

                            GetItemDlg kGetItemDlg = ((NrTSingleton<FormsManager>.Instance.LoadGroupForm(G_ID.GET_ITEM_DLG, false)) as GetItemDlg);
                            if (kGetItemDlg != null)
                            {
                                kGetItemDlg.SetAttendItem(kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32ItemUnique, kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32ItemNum, 5f);
                            }
							break;
                      
                  }
                }
           
                // Only one of the two UIs is refreshed per reply. When IsLimiteEvent returns true,
                // the new event info and main dialogs are refreshed; otherwise the older event
                // dialog's list row is updated.
                bool bIsNew = NrTSingleton<ContentsLimitManager>.Instance.IsLimiteEvent();
                if (bIsNew)
                {
                    // Each dialog is refreshed only when the lookup returns a form of the right
                    // type.
                    NewEventInfo_DLG kNewEventInfo_DLG = NrTSingleton<FormsManager>.Instance.GetFormWidthoutLock(G_ID.NEW_EVENTINFO_DLG) as NewEventInfo_DLG;
                    if(kNewEventInfo_DLG != null)
                    {
                        kNewEventInfo_DLG.Refresh_EventInfo();
                    }

                    NewEventMain_DLG kNewEventMain_DLG = NrTSingleton<FormsManager>.Instance.GetFormWidthoutLock(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
                    if (kNewEventMain_DLG != null)
                    {
                        kNewEventMain_DLG.Set_EventTitle();
                        kNewEventMain_DLG.Add_PeriodEvent();
                    }
                }
                else
                {
                    if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_DLG))
                    {
                        Event_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetFormWidthoutLock(G_ID.EVENT_DLG) as Event_Dlg;
                        if (kDlg != null)
                        {
                            // kObject stays null for any reward type other than the two cases
                            // below, so the NEW-mark step is skipped for it.
                            UIListItemContainer kObject = null;

                            switch ((eEVENT_ATTENDANCE_REWARD_TYPE)kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i8RewardType)
                            {
                                // Normal rewards map to the attend row and special rewards to the
                                // F2P weekly row.
                                case eEVENT_ATTENDANCE_REWARD_TYPE.EVENT_ATTENDANCE_REWARD_EVENT:
                                    {
                                        kObject = kDlg.GetUIListItemContainer(eBUNNING_EVENT.eBUNNING_EVENT_ATTEND);
                                    }
                                    break;

                                case eEVENT_ATTENDANCE_REWARD_TYPE.EVENT_ATTENDANCE_REWARD_SPECIAL_EVENT:
                                    {
                                        kObject = kDlg.GetUIListItemContainer(eBUNNING_EVENT.eBUNNING_EVENT_F2P_WEEKLY);
                                    }
                                    break;
                            }

                            // The row container is fetched first, then the list is refreshed with
                            // 0, and the row's NEW mark is hidden after that.
                            kDlg.Refresh_EventInfo(0);

                            if (null != kObject)
                            {
                                // This is a direct cast, so an element of another type would throw
                                // instead of giving null; the null check only covers a missing
                                // element.
                                DrawTexture kNewCk = (DrawTexture)kObject.GetElement((int)UIListItemCtrl_EventInfo.UI_COUNT.UI_COUNT_NEW);
                                if (kNewCk != null)
                                {
                                    kNewCk.Visible = false;
                                }
                            }
                        }
                    }
                }
                

                // This refresh and the lobby icon update below run on every successful reply,
                // whatever the reward type or event mode.
                MyCharInfoDlg specialEventDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
                if (specialEventDlg != null)
                {
                    specialEventDlg.SetCurrentNoticeUpdate();
                }

                // 로비 이벤트 아이콘 갱신
                NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
            }
            else if (kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32Result == (int)NetWorkResult.RESULT_FAIL_ALREADY_GIVE_A_REWORD)
            {
                // 이미 보상을 받은 경우
                string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("919");
                Main_UI_SystemMessage.ADDMessage(strText, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
            }
            else
            {
                string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270");
                // The code is appended with no separator, so result 7 gives the notify text
                // followed directly by "7".
                strText += kGS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK.i32Result.ToString();
                Main_UI_SystemMessage.ADDMessage(strText, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
            }
        }

        // 배틀 종족 통계 캐릭 데이터 요청 응답.
        public static void GS_BATTLE_CHARKIND_STATISTICS_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The deserializer is passed on unread; this handler reads nothing from the packet
            // itself.
            NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_BATTLE_CHARKIND_STATISTICS_ACK(kDeserializePacket);
        }
        // 캐릭 대인전 전투력종류 통계 데이터 요청 응답
        public static void GS_STATISTICS_FIGHTPOWER_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_STATISTICS_FIGHTPOWER_INFO_ACK(kDeserializePacket);
        }
        // 내 캐릭 대인전 전투력종류 받기.
        public static void GS_STATISTICS_FIGHTPOWER_MYGET_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The fight power is stored on the achievement manager before the achievement dialog,
            // if one is found, is told to refresh.
            GS_STATISTICS_FIGHTPOWER_MYGET_ACK kGS_STATISTICS_FIGHTPOWER_MYGET_ACK = kDeserializePacket.GetPacket<GS_STATISTICS_FIGHTPOWER_MYGET_ACK>();

            NrTSingleton<PlayerAchievement_Manager>.Instance.SetFightDamage(kGS_STATISTICS_FIGHTPOWER_MYGET_ACK.i64FightPower);
            //전투력 갱신
            AchieveMent_Main_DLG kAchieveMent_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
            if (kAchieveMent_Main_DLG != null)
                kAchieveMent_Main_DLG.RefreshFightPower();
        }


        // 캐시 구매 통계 데이터 요청 응답
        public static void GS_STATISTICS_PURCHASEINCASH_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Passed on unread, like the other statistics replies.
            NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_STATISTICS_PURCHASEINCASH_INFO_ACK(kDeserializePacket);
        }

        public static void GS_SPECIALRECRUIT_BANNER_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Unlike most lookups in this file, this uses LoadForm before it gives the dialog the
            // banner image index.
            GS_SPECIALRECRUIT_BANNER_ACK kGS_SPECIALRECRUIT_BANNER_ACK = kDeserializePacket.GetPacket<GS_SPECIALRECRUIT_BANNER_ACK>();

            PowerRecruitDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.POWER_RECRUIT) as PowerRecruitDlg;
            if ( dlg != null )
            {
                dlg.UpdateBannerInfo(kGS_SPECIALRECRUIT_BANNER_ACK.i16BannerImageIndex);
            }
        }

        public static void GS_NEWEVENTINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            // Replaces the whole new-event list. The manager is cleared first, then i16Count
            // NEW_EVENTINFO_DATA records are read in order from the same stream. A count of 0 or
            // less leaves the list empty.
            GS_NEWEVENTINFO_NFY kPacket = kDeserializePacket.GetPacket<GS_NEWEVENTINFO_NFY>();

            NrTSingleton<NewEventManager>.Instance.Clear_NewEventInfo();
            for (int i = 0; i < kPacket.i16Count; ++i)
            {
                NEW_EVENTINFO_DATA kInfo = kDeserializePacket.GetPacket<NEW_EVENTINFO_DATA>();
                NrTSingleton<NewEventManager>.Instance.Add_NewEventInfo(kInfo);
            }

        }

        public static void GS_CHARACTER_ADVENTURE_POINT_NFY(NkDeserializePacket kDeserializePacket)
        {
            // A negative point value skips the store and the push, but the adventure dialog is
            // still refreshed while my info exists.
            GS_CHARACTER_ADVENTURE_POINT_NFY kPacket = kDeserializePacket.GetPacket<GS_CHARACTER_ADVENTURE_POINT_NFY>();


            // This reads the m_kMyCharInfo field directly; when it is null, nothing happens,
            // including the dialog refresh.
            NrMyCharInfo info = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            if (info != null)
            {
                if (kPacket.i32Point >= 0)
                {
                    info.Adventure_RepeatPoint = kPacket.i32Point;
                    info.Adventure_RepeatNextTime = kPacket.i64NextTime;

                    // An adventure-type local push is set each time a valid point total arrives.
                    NrTSingleton<NkLocalPushManager>.Instance.SetPush(global::GAME.eLOCAL_PUSH_TYPE.PUSH_ADVENTURE, 0);
                }

                // 탐험 팝업 갱신
                AdventureDlg Form = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
                if (Form != null)
                {
                    Form.SetAdventurePointShow();
                }
            }
        }

        /// <summary>
        /// On success the whole packet is stored into my info, and the new bounty dialog is
        /// refreshed only while the new bounty content is not limited. On failure the code is shown
        /// in parentheses: result 12 gives the notify text followed by "(12)". The lobby hunt icon
        /// refresh below runs for both outcomes.
        /// </summary>
        public static void GS_NEWBOUNTYHUNT_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWBOUNTYHUNT_INFO_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_NEWBOUNTYHUNT_INFO_GET_ACK>();
            if (kPacket.i32Result == (int)NetWorkResult.RESULT_SUCCESS)
            {
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NEWBOUNTYHUNT_INFO_SET(kPacket);

                bool isLimitEvent = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();
                if (!isLimitEvent)
                {
                    NewBountyMain newBountyMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
                    if (newBountyMainDlg != null)
                    {
                        newBountyMainDlg.ReceiveBountyInfo();
                    }
                }
            }
            else
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + kPacket.i32Result.ToString() + ")";
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE);
            }

            // 로비 헌트 아이콘 갱신
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.HUNT);
        }

        /// <summary>
        /// The lobby's hunt button asks for this; the bounty screen opens as the mission link
        /// opens it (the older one while the new bounty is limited).
        /// </summary>
        public static void GS_BOUNTYHUNT_DETAILINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_BOUNTYHUNT_DETAILINFO_ACK kPacket = kDeserializePacket.GetPacket<GS_BOUNTYHUNT_DETAILINFO_ACK>();
            // Returning early on failure means neither bounty dialog is loaded.
            if (kPacket.i32Result != (int)NetWorkResult.RESULT_SUCCESS)
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + kPacket.i32Result.ToString() + ")";
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE);
                return;
            }

            // Nothing beyond the result is read from this packet. When the new bounty is limited,
            // the older hunting dialog is loaded and filled by SetData; otherwise the new bounty
            // dialog is loaded and asked to request its info.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit())
            {
                BountyHuntingDlg bountyDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BOUNTYHUNTING_DLG) as BountyHuntingDlg;
                if (bountyDlg != null)
                    bountyDlg.SetData();
            }
            else
            {
                NewBountyMain newBountyMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
                if (newBountyMainDlg != null)
                    newBountyMainDlg.RequestBountyInfo();
            }
        }

        public static void GS_NEWBOUNTYHUNT_ACCEPT_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWBOUNTYHUNT_ACCEPT_ACK kPacket = kDeserializePacket.GetPacket<GS_NEWBOUNTYHUNT_ACCEPT_ACK>();
            if (kPacket.i32Result == (int)NetWorkResult.RESULT_SUCCESS)
            {
                // The current hunt record takes the accepted kind, page and accept time. A null
                // record skips this step, but the start below is still attempted.
                NEWBOUNTYHUNT_CURRENT currInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetNewBountyHuntCur();
                if (currInfo != null)
                {
                    currInfo.i32BountyKIND = kPacket.BountyHuntKind;
                    currInfo.i6Page = kPacket.BountyHuntPage;
                    currInfo.i64AcceptTimeDate = kPacket.i64AcceptTime;
                }

                bool isLimitEvent = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();
                // NewBountyHuntStart runs only when the content is not limited and the new bounty
                // dialog is found; the dialog itself is not called.
                if (!isLimitEvent)
                {
                    NewBountyMain newBountyMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
                    if (newBountyMainDlg != null)
                    {
                        NrTSingleton<NewBountyManager>.Instance.NewBountyHuntStart();

                    }
                }
            }
            else
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + kPacket.i32Result.ToString() + ")";
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE);
            }
        }

        public static void GS_NEWBOUNTYHUNT_REWARD_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWBOUNTYHUNT_REWARD_NFY kPacket = kDeserializePacket.GetPacket<GS_NEWBOUNTYHUNT_REWARD_NFY>();
            if (kPacket.i32Result == (int)NetWorkResult.RESULT_SUCCESS)
            {
                // The reward goes to one result dialog only: the older content dialog when it is
                // found, otherwise the newer one.
                Battle_ResultDlg_Content Battle_ResultDlgDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RESULT_CONTENT_DLG) as Battle_ResultDlg_Content;
                if (Battle_ResultDlgDlg != null)
                {
                    Battle_ResultDlgDlg.SetNewBountyReward(kPacket);
                }
                else
                {
                    Battle_NewResultDlg_Content Battle_NewResultDlgDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RESULTSCONTENTS_DLG) as Battle_NewResultDlg_Content;
                    if (Battle_NewResultDlgDlg != null)
                    {
                        Battle_NewResultDlgDlg.SetNewBountyReward(kPacket);
                    }
                }

                NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
                // Clear entries are recorded only when the packet's owner is my person ID, so a
                // reward for another owner updates the result screens but not my clear list.
                if (kMyCharInfo.m_PersonID == kPacket.i64OwnerPersonID)
                {
                    // Six page slots are checked, and each slot with a positive page adds an entry
                    // with the shared kind and rank. Pages {3,0,5,0,0,0} add entries for pages 3
                    // and 5.
                    for (int i = 0; i < 6; ++i)
                    {
                        if (0 < kPacket.i16ClearBountyHuntPage[i])
                        {
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddNewBountyHuntClearInfo(kPacket.i32ClearBountyKind, kPacket.i16ClearBountyHuntPage[i], kPacket.i8ClearRank);
                        }
                    }
                }

                bool isLimitEvent = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();
                if (!isLimitEvent)
                {
                    NewBountyMain newBountyMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
                    if (newBountyMainDlg != null)
                    {
                        newBountyMainDlg.ReceiveBountyInfo();
                    }
                }

                // The hunt notice icon is switched on for every successful reward.
                NoticeIconDlg.SetIcon(global::GAME.ICON_TYPE.CHARHUNTBUTTON, true);

                // 로비 헌트 아이콘 갱신
                NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.HUNT);
            }
            else
            {
                // Unlike the other bounty failures, the code here is appended without parentheses.
                string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + kPacket.i32Result.ToString();
                Main_UI_SystemMessage.ADDMessage(strText, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
            }
        }

        public static void GS_NEWBOUNTYHUNT_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            // Rebuilds bounty state from a full notice: first the current hunt fields, then three
            // random kind slots, then ClearCnt clear records. There is no result check in this
            // handler.
            GS_NEWBOUNTYHUNT_INFO_NFY kPacket = kDeserializePacket.GetPacket<GS_NEWBOUNTYHUNT_INFO_NFY>();
            NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            NEWBOUNTYHUNT_CURRENT currInfo = kMyCharInfo.GetNewBountyHuntCur();
            if (currInfo != null)
            {
                currInfo.i32BountyKIND = kPacket.i32BountyHuntKind;
                currInfo.i6Page = kPacket.i16BountyHuntPage;
                currInfo.i64AcceptTimeDate = kPacket.i64AcceptTime;
                currInfo.i64BossKINDSetupDate = kPacket.i64BossKindListSetUpDate;
            }

            // Slots 0 to 2 are filled by index from two parallel arrays, pairing each bounty kind
            // with the character kind at the same index.
            for (int i = 0; i < 3; ++i)
            {
                NEWBOUNTY_KIND kNewInfo = new NEWBOUNTY_KIND();
                kNewInfo.i32BOUNTYKind = kPacket.i32RandomBountyHuntKind[i];
                kNewInfo.i32CharKind = kPacket.i32RandomKind[i];

                kMyCharInfo.AddNewBountyHuntKindInfo(i, kNewInfo);
            }

            // The clear records follow the header in the stream. Each is added through the
            // overload that takes a whole record, not the kind, page and rank overload used by the
            // reward notice.
            for (int i = 0; i < kPacket.ClearCnt; ++i)
            {
                NEWBOUNTYHUNT_CLEARINFO kInfo = kDeserializePacket.GetPacket<NEWBOUNTYHUNT_CLEARINFO>();
                kMyCharInfo.AddNewBountyHuntClearInfo(kInfo);
            }
            bool isLimitEvent = NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit();
            if (!isLimitEvent)
            {
                NewBountyMain newBountyMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWBOUNTY_DLG) as NewBountyMain;
                if (newBountyMainDlg != null)
                {
                    newBountyMainDlg.ReceiveBountyInfo();
                }
            }
        }

        public static void GS_ITEM_GACHA_RANKING_DATA_ACK(NkDeserializePacket kDeserializePacket)
        {
            // When the recruit dialog is not found, the handler returns before reading any
            // sub-records.
            GS_ITEM_GACHA_RANKING_DATA_ACK kGS_ITEM_GACHA_RANKING_DATA_ACK = kDeserializePacket.GetPacket<GS_ITEM_GACHA_RANKING_DATA_ACK>();

            SpecialRecruitDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;

            if (dlg == null)
            {
                return;
            }

            List<GACHA_INTEGRAL_RANKING_INFO> listRankingInfo = new List<GACHA_INTEGRAL_RANKING_INFO>();
            // i8SubDataCount records are read in order; they follow the header in the stream.
            for (int i = 0; i < kGS_ITEM_GACHA_RANKING_DATA_ACK.i8SubDataCount; i++)
            {
                GACHA_INTEGRAL_RANKING_INFO recvRankInfo = kDeserializePacket.GetPacket<GACHA_INTEGRAL_RANKING_INFO>();

                listRankingInfo.Add(recvRankInfo);
            }

            // Nothing is shown unless bRankingOpen was set by GS_RANKING_OPEN_ACK. With 4 records,
            // index 0 goes to SetUserRankingInfo and the remaining 3 go to SetAllRankingInfo; with
            // 0 records nothing is set.
            if (listRankingInfo.Count > 0 && SpecialRecruitDlg.bRankingOpen)
            {
                dlg.SetUserRankingInfo(listRankingInfo[0]);
                listRankingInfo.RemoveAt(0);
                dlg.SetAllRankingInfo(listRankingInfo);
            }
        }

        public static void GS_RANKING_OPEN_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Sets the static flag that the ranking-data handler checks. A success state also
            // stores an absolute time: the packet's time value plus PublicMethod.GetCurTime(), so
            // 600 at time 1000 stores 1600. State 1 opens the ranking without changing the stored
            // time, and any other state closes it.
            GS_RANKING_OPEN_ACK kGS_RANKING_OPEN_ACK = kDeserializePacket.GetPacket<GS_RANKING_OPEN_ACK>();

            if (kGS_RANKING_OPEN_ACK.i16State == (int)NetWorkResult.RESULT_SUCCESS)
            {
                SpecialRecruitDlg.bRankingOpen = true;

                SpecialRecruitDlg.i32RankingTime = kGS_RANKING_OPEN_ACK.i32TimeSce + (int)PublicMethod.GetCurTime();
            }
            else if (kGS_RANKING_OPEN_ACK.i16State == 1)
            {
                SpecialRecruitDlg.bRankingOpen = true;
            }
            else
            {
                SpecialRecruitDlg.bRankingOpen = false;
            }
        }

        public static void GS_CHAT_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The packet is read first, and then the whole message is dropped while the stage is
            // not stable.
            GS_CHAT_ACK kGS_CHAT_ACK = kDeserializePacket.GetPacket<GS_CHAT_ACK>();

            if (!StageSystem.IsStable)
            {
                return;
            }

            using (Ts.ScopeProfile _profile = new Ts.ScopeProfile("Size"))
            { }

            // The sender character is looked up here but used only for the speech bubble in the
            // default branch.
            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetCharByPersonID(kGS_CHAT_ACK.SenderPersonID);

            string strName = TKString.NEWString(kGS_CHAT_ACK.SenderName);
            string strMsg = TKString.NEWString(kGS_CHAT_ACK.Msg);

			// 자기 자신의 대화는 출력 안함. 단, 거래소, 길드 채팅은 자기 자신과 대화도 허용
			// 캐릭터 이름으로 체크.
			bool bEqual = false;

			// bEqual compares the sender name with my own character name; it is passed on to
			// ChatManager as well as used for the skip below.
			NrCharUser kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(eCharInfoPosType.INFOPOS_USER) as NrCharUser;
			if (kMyChar != null)
			{
				NrPersonInfoBase kPersonInfo = kMyChar.GetPersonInfo();
				if (kPersonInfo != null)
				{
					string strMyName = kPersonInfo.GetCharName();
					if (string.IsNullOrEmpty(strMyName) == false)
					{
						// 일반으로 돌다가 0인되는 경우가 있음... 이때 본인 잘못 체크 방지
						if (strName.Equals(strMyName))
							bEqual = true;
					}
				}
			}
			if (kGS_CHAT_ACK.ChatType != (byte)CHAT_TYPE.NTGUILD && kGS_CHAT_ACK.ChatType != (byte)CHAT_TYPE.NTTRADE)
			{
				if (bEqual)		return;
			}

            string strChatSenderName = string.Empty;
			// The chat type picks the route. NUM goes to the whisper room, NPC to the NPC tell,
			// guild to the system message and system chat, party and myth raid to the babel chat
			// dialog, and every other type to the general chat, lobby and speech bubble.
			switch ((CHAT_TYPE)kGS_CHAT_ACK.ChatType)
			{
                case CHAT_TYPE.NUM:
                    // Whisper text is keyed by the packet's room unique and keeps the packet
                    // colour.
                    NrTSingleton<WhisperManager>.Instance.PushText(kGS_CHAT_ACK.RoomUnique, strName, strMsg, kGS_CHAT_ACK.Color);
                    break;
				case CHAT_TYPE.NPC:
					ChatManager.NPCTellChat(strMsg);
					break;
				case CHAT_TYPE.NTGUILD:
					{
						// Guild text is shown twice: as a guild system message and as a system
						// chat entry under "GUILD" with the key "303".
						Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.GUILD_MESSAGE);
						NrTSingleton<ChatManager>.Instance.PushSystemMsg("GUILD", strMsg, "303");
					}
					break;
                case CHAT_TYPE.BABELPARTY:
                    {
                        // LoadForm is used, so the dialog is obtained even when it is not showing;
                        // in that case the function dialog's new-chat mark is set. Party chat is
                        // not pushed to ChatManager, unlike myth raid chat.
                        BabelTower_ChatDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
                        strChatSenderName = ChatManager.GetChatNameStr(strName, kGS_CHAT_ACK.ColoseumGrade);
                        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABELTOWER_CHAT_DLG) == false)
                        {
                            BabelTower_FunctionDlg kFuncDlg = (BabelTower_FunctionDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_FUNCTION_DLG);
                            if (kFuncDlg != null)
                            {
                                kFuncDlg.Set_ChatNew(true);
                            }
                        }

                        if (kDlg != null)
                        {
                            kDlg.PushMsg(strChatSenderName, strMsg, kGS_CHAT_ACK.Color.ToString());
                        }
                    }
                    break;

                case CHAT_TYPE.MYTHRAID:
                {
                        // 신화레이드 PARTY대신 MYTHRAID로 채팅 타입 분리
                        BabelTower_ChatDlg babelDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
                        // Here the new-chat mark is set only when GetForm returned nothing and the
                        // dialog had to be loaded, not when it merely is hidden.
                        if (babelDlg == null)
                        {
                            babelDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
                            BabelTower_FunctionDlg kFuncDlg = (BabelTower_FunctionDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_FUNCTION_DLG);
                            if (kFuncDlg != null)
                            {
                                kFuncDlg.Set_ChatNew(true);
                            }
                        }

                        if (babelDlg != null)
                        {
                            strChatSenderName = ChatManager.GetChatNameStr(strName, kGS_CHAT_ACK.ColoseumGrade);
                            babelDlg.PushMsg(strChatSenderName, strMsg, kGS_CHAT_ACK.Color.ToString());
                        }
                        string strSenderName = ChatManager.GetChatNameStr(strName, kGS_CHAT_ACK.ColoseumGrade);
                        // Myth raid text also goes to the general chat log with the bEqual flag.
                        NrTSingleton<ChatManager>.Instance.PushMsg((CHAT_TYPE)kGS_CHAT_ACK.ChatType, strSenderName, strMsg, bEqual);
                    }
                    break;
				default:
					{
						strChatSenderName = ChatManager.GetChatNameStr(strName, kGS_CHAT_ACK.ColoseumGrade);

						// Every other chat type is logged in ChatManager with the sender name and
						// colosseum grade.
						NrTSingleton<ChatManager>.Instance.PushMsg((CHAT_TYPE)kGS_CHAT_ACK.ChatType, strChatSenderName, strMsg, bEqual);

						Batch_Chat_DLG kBatchDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATCH_CHAT_DLG) as Batch_Chat_DLG;
						// The batch chat dialog receives only SERVER type messages.
						if (kBatchDlg != null && kGS_CHAT_ACK.ChatType == (int)CHAT_TYPE.SERVER)
						{
							kBatchDlg.PushMsg(strChatSenderName, strMsg, (CHAT_TYPE)kGS_CHAT_ACK.ChatType);
						}

						LobbyMain_DLG kLobbyMainDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
						
						// The lobby chat notice is flagged only while the struct dialog is not
						// showing; the chat line itself is added to the lobby whenever it exists.
						if( !NrTSingleton<FormsManager>.Instance.IsShow( G_ID.STRUCT_DLG ) && kLobbyMainDLG != null)
							kLobbyMainDLG.Update_ChatNotice(true);

                        if (kLobbyMainDLG != null)
                        {
                            strChatSenderName = ChatManager.GetChatNameStr(strName, kGS_CHAT_ACK.ColoseumGrade);
                            kLobbyMainDLG.AddChat(strChatSenderName, strMsg, ChatManager.GetChatColorKey((CHAT_TYPE)kGS_CHAT_ACK.ChatType), kGS_CHAT_ACK.ColoseumGrade);
                        }

						// A speech bubble needs a positive sender ID and a known character. A
						// system sender with ID 0 or less stops here after the log and lobby
						// updates.
						if (kGS_CHAT_ACK.SenderPersonID <= 0)
						{
							return;
						}

                        if (null == kChar)  return;

						NrTSingleton<ChatManager>.Instance.PushCharChat(kChar, strMsg, (CHAT_TYPE)kGS_CHAT_ACK.ChatType);
					}
					break;
			}
        }
        public static void GS_CHAT_DELETEROOM_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_CHAT_DELETEROOM_NFY kGS_CHAT_DELETEROOM_NFY = kDeserializePacket.GetPacket<GS_CHAT_DELETEROOM_NFY>();
            // Removes the whisper room named by the notice.
            NrTSingleton<WhisperManager>.Instance.DelRoom(kGS_CHAT_DELETEROOM_NFY.RoomUnique);
        }

        public static void GS_CHAT_ADDUSER_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_CHAT_ADDUSER_NFY kGS_CHAT_ADDUSER_NFY = kDeserializePacket.GetPacket<GS_CHAT_ADDUSER_NFY>();

            // Only NUM type rooms are handled; for any other type no user records are read.
            if (kGS_CHAT_ADDUSER_NFY.Type != (byte)CHAT_TYPE.NUM)
            {
                return;
            }

            // UserCount CHAT_USERINFO records follow in the stream, and each is added to the room
            // with the notice's Request value.
            for (int i = 0; i < kGS_CHAT_ADDUSER_NFY.UserCount; i++)
            {
                CHAT_USERINFO kCHAT_USERINFO = kDeserializePacket.GetPacket<CHAT_USERINFO>();

                string strCharName = TKString.NEWString(kCHAT_USERINFO.CharName);
                NrTSingleton<WhisperManager>.Instance.AddUser(kGS_CHAT_ADDUSER_NFY.RoomUnique, kCHAT_USERINFO.PersonID, strCharName, kCHAT_USERINFO.PlayerState, kCHAT_USERINFO.FaceChakKind, kGS_CHAT_ADDUSER_NFY.Request);
            }
            // The room dialog is updated once, after all users are added.
            NrTSingleton<WhisperManager>.Instance.UpdateDlg(kGS_CHAT_ADDUSER_NFY.RoomUnique);

            // When this client did not send the request and the room now holds exactly two users,
            // WindowClose is set to true. GS_WHISPER_ACK sets it back to false.
            if (NrTSingleton<WhisperManager>.Instance.MySendRequest == false)
            {
                WhisperRoom kRoom = NrTSingleton<WhisperManager>.Instance.GetRoom(kGS_CHAT_ADDUSER_NFY.RoomUnique);
                if (NrTSingleton<WhisperManager>.Instance.WindowClose == false && kRoom.GetUsers().Count == 2)
                {
                    NrTSingleton<WhisperManager>.Instance.WindowClose = true;
                }
            }

            // The flag is reset after every NUM notice, so a sent request affects only the next
            // add-user notice.
            NrTSingleton<WhisperManager>.Instance.MySendRequest = false;
        }

        public static void GS_CHAT_DELUSER_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_CHAT_DELUSER_NFY kGS_CHAT_DELUSER_NFY = kDeserializePacket.GetPacket<GS_CHAT_DELUSER_NFY>();

            NrTSingleton<WhisperManager>.Instance.DelUser(kGS_CHAT_DELUSER_NFY.RoomUnique, kGS_CHAT_DELUSER_NFY.PersonID);
        }

        public static void GS_CHAT_JOINROOM_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_CHAT_JOINROOM_NFY kGS_CHAT_JOINROOM_NFY = kDeserializePacket.GetPacket<GS_CHAT_JOINROOM_NFY>();

            NrTSingleton<ChatManager>.Instance.SetRoomUnique(kGS_CHAT_JOINROOM_NFY.Type, kGS_CHAT_JOINROOM_NFY.RoomUnique);
        }

        public static void GS_TALK_NUMBER_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_TALK_NUMBER_ACK kGS_TALK_NUMBER_ACK = kDeserializePacket.GetPacket<GS_TALK_NUMBER_ACK>();

            // Talk numbers are shown only in the world scene, for a character found by its unique,
            // and only for a positive text number.
            if (NrTSingleton<NkClientLogic>.Instance.IsWorldScene() == false)
            {
                return;
            }

            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(kGS_TALK_NUMBER_ACK.i16CharUnique);
            if (kChar == null)
                return;

            if (kGS_TALK_NUMBER_ACK.i16TextNumber > 0)
            {
                string strText = string.Empty;
                string strMsg = string.Empty;

                KingsWarManager.WIN_GUILD_INFO info = NrTSingleton<KingsWarManager>.Instance.GetWinGuildInfo();
                // A character with the king attribute uses the king and guild names from the kings
                // war info when a king name is set. Otherwise the packet's name fills the target.
                // In both cases the eco talk text has its parameters replaced into strMsg.
                if (kChar.IsCharKindATB((int)CHARKIND_INFO.eATB.IDX048_KING , CHARKIND_INFO.eATB_IDX.ATB_IDX_1) && !string.IsNullOrEmpty(info.strKingName))
                {
                    strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromEco_Talk(kGS_TALK_NUMBER_ACK.i16TextNumber.ToString());
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg
                                                                    , strText
                                                                    , "targetname", info.strKingName
                                                                    , "guildname", info.strGuildName);
                }
                else
                {
                    strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromEco_Talk(kGS_TALK_NUMBER_ACK.i16TextNumber.ToString());
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg
                                                                    , strText
                                                                    , "targetname", TKString.NEWString(kGS_TALK_NUMBER_ACK.Name));
                }

                // The filled text is shown as the character's chat text.
                kChar.MakeChatText(strMsg);
            }
        }

        public static void GS_WHISPER_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_WHISPER_ACK kGS_WHISPER_ACK = kDeserializePacket.GetPacket<GS_WHISPER_ACK>();

            // An unknown room ID does nothing. Otherwise WindowClose is cleared before the manager
            // switches to the room.
            WhisperRoom kRoom = NrTSingleton<WhisperManager>.Instance.GetRoom(kGS_WHISPER_ACK.RoomUnique);
            if (kRoom != null)
            {
                NrTSingleton<WhisperManager>.Instance.WindowClose = false;
                NrTSingleton<WhisperManager>.Instance.ChangeRoom(kGS_WHISPER_ACK.RoomUnique);
            }
        }

        public static void GS_WHISPER_INVITE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_WHISPER_INVITE_ACK kGS_WHISPER_INVITE_ACK = kDeserializePacket.GetPacket<GS_WHISPER_INVITE_ACK>();

            // The invite text comes from a message-box entry with the inviter's name put into its
            // username parameter.
            MsgBoxUI kMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

            string strText = string.Empty;
            string strMsg = string.Empty;

            strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("47");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strText, "username", TKString.NEWString(kGS_WHISPER_INVITE_ACK.sSendInvitePersonName));

            if (kMsgBox != null)
            {
                // 귓속말 초대는 확인, 취소 메시지 박스로 표시
                kMsgBox.SetMsg(new YesDelegate(NrTSingleton<WhisperManager>.Instance.WhisperApplyYesDelegate), kGS_WHISPER_INVITE_ACK, new NoDelegate(NrTSingleton<WhisperManager>.Instance.WhisperApplyNoDelegate)
                    , kGS_WHISPER_INVITE_ACK, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("542"), strMsg, eMsgType.YES_NO);
            }
        }
    }
}
