/*
 * Handles server replies and notifications for mine battles, legion comments and missions on the
 * client. Each static handler first reads its header with GetPacket<T> from the given
 * deserializer. Where the header carries counts, the handler then reads that many trailing records
 * from the same deserializer in a fixed order. Outcomes reach the player as system messages built
 * from notify or interface text with CTextParser.ReplaceParam. State is written into the character
 * info, MissionManager and inventory singletons, and dialogs that are found are then refreshed
 * from it.
 */
using System;
using UnityForms;

namespace PROTOCOL
{
    using GAME;
    
    partial class NrReceiveGame
    {
        /// <summary>
        /// Fills the waiting-guild dialog on success; on any other result only a notify message is
        /// shown and no form is touched.
        /// </summary>
        public static void GS_MINE_WAIT_MILITARY_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_WAIT_MILITARY_INFO_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_WAIT_MILITARY_INFO_ACK>();
            if (kRecvCmd.i32Result == (int)eResult.RES_SUCCESS)
            {
                // The dialog is loaded and filled only when it is not already showing, so a reply
                // that arrives while it is open changes nothing on screen.
                if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MINE_WAIT_MILITARY_INFO_DLG) == false)
                {
                    MineWaitMiltaryInfoDlg kMineWaitMiltaryInfoDlg = FormsManager.Instance.LoadForm(G_ID.MINE_WAIT_MILITARY_INFO_DLG) as MineWaitMiltaryInfoDlg;
                    if (kMineWaitMiltaryInfoDlg != null)
                    {
                        // Always passes exactly ten WaitGuildInfo entries, whatever they hold, and
                        // calls GuildImageSetting only after all ten are set.
                        for (int i = 0; i < 10; ++i)
                        {
                            kMineWaitMiltaryInfoDlg.SetWaitGuildInfo(kRecvCmd.WaitGuildInfo[i]);
                        }
                        kMineWaitMiltaryInfoDlg.GuildImageSetting();
                    }
                }
            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("493"), SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);
            }
        }

        /// <summary>
        /// On success, tells the player a count taken from the mine constants and closes the
        /// tutorial step dialog; a failed result does nothing at all.
        /// </summary>
        public static void GS_MINE_TUTORIAL_DIRECTION_ITEM_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_TUTORIAL_DIRECTION_ITEM_GET_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_TUTORIAL_DIRECTION_ITEM_GET_ACK>();
            if (kRecvCmd.i32Result == (int)eResult.RES_SUCCESS)
            {
                // Stays 0 when MINE_CONSTANT_Manager has no instance, so the message is still
                // shown but with a count of 0.
                int count = 0;
                MINE_CONSTANT_Manager kMineConstant = MINE_CONSTANT_Manager.GetInstance();
                if (kMineConstant != null)
                {
                    count = kMineConstant.GetValue(global::GAME.eMINE_CONSTANT.ST_TUTORIAL_BATTLE_TOTAL);
                }

                string sTextFromNoti = string.Empty;
                string finaltext = string.Empty;

                sTextFromNoti = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("435");
                // Fills the "count" parameter of the notify text into finaltext, which starts
                // empty and is passed by ref to receive the result.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref finaltext, sTextFromNoti, "count", count);
                Main_UI_SystemMessage.ADDMessage(finaltext, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE);
                MineTutorialStepDlg kForm = FormsManager.Instance.GetForm(G_ID.MINE_TUTORIAL_STEP_DLG) as MineTutorialStepDlg;
                if (kForm != null)
                {
                    kForm.Close();
                }
            }
        }


        /// <summary>
        /// Shows a system message naming the winning and losing guilds; there is no result code to
        /// check, so the message appears for every such packet.
        /// </summary>
        public static void GS_MINE_BATTLE_NOTIFY_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_NOTIFY_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_NOTIFY_NFY>();

            string sText = string.Empty;
            string tText = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2129");

            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, tText,
                "targetname1", TKString.NEWString(kRecvCmd.szWinGuildName),
                "targetname2", TKString.NEWString(kRecvCmd.szLoseGuildName));
            Main_UI_SystemMessage.ADDMessage(sText);
        }

        /// <summary>
        /// Stores the new join count on the player's character and reports how much it went down,
        /// then updates the guild status dialog if one is found.
        /// </summary>
        public static void GS_MINE_JOIN_COUNT_GET_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_JOIN_COUNT_GET_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_JOIN_COUNT_GET_NFY>();
            NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            // Returning here skips the message and the dialog update as well, not only the stored
            // count.
            if (kMyChar == null)
            {
                return;
            }

            // The new total goes into detail slot 8, while the message below uses the separate
            // i16DecreaseJoinCount field, so the two numbers can differ.
            kMyChar.SetCharDetail(8, kRecvCmd.i16JoinCount);

            string sText = string.Empty;
            string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("870");
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, text, "count", kRecvCmd.i16DecreaseJoinCount);
            Main_UI_SystemMessage.ADDMessage(sText);

            MineGuildCurrentStatusInfoDlg kMineGuildCurrentStatusInfoDlg = FormsManager.Instance.GetForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG) as MineGuildCurrentStatusInfoDlg;
            if (kMineGuildCurrentStatusInfoDlg != null)
            {
                // The remainder time is stored before SetJointCount is called.
                kMineGuildCurrentStatusInfoDlg.SetRemainderCountGiveTime(kRecvCmd.i64RemainderCountGiveTime);
                kMineGuildCurrentStatusInfoDlg.SetJointCount();
            }
        }

        /// <summary>
        /// Builds and shows the mine battle result dialog from the header plus three lists of
        /// trailing records whose lengths come from the header counts.
        /// </summary>
        public static void GS_MINE_BATTLE_RESULT_REPORT_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_RESULT_REPORT_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_RESULT_REPORT_ACK>();
            if (kRecvCmd.i32Result == (int)eResult.RES_SUCCESS)
            {
                Battle_ResultMineDlg kForm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_RESULT_MINE_DLG) as Battle_ResultMineDlg;
                if (kForm == null)
                    return;
                // ClearData runs before any Add or Set call, so the item, mail, mine, soldier and
                // ranking data below are written only after it.
                kForm.ClearData();
                kForm.AddItemData(kRecvCmd.i32ItemUnique, kRecvCmd.i32IteNum, kRecvCmd.i32BonusIteNum);

                kForm.SetMailID(kRecvCmd.i64MailID);

                // The three loops read mine results, then soldiers, then contribution ranks from
                // the same deserializer. Reordering them, or reading a different number than the
                // header count, would hand later records to the wrong type.
                for (int i = 0; i < kRecvCmd.i32MineResultCount; i++)
                {
                    GS_BATTLE_RESULT_MINE kMineInfo = kDeserializePacket.GetPacket<GS_BATTLE_RESULT_MINE>();
                    kForm.SetBasicData(kMineInfo);
                }
                for (int i = 0; i < kRecvCmd.i32SolCount; i++)
                {                    
                    GS_BATTLE_RESULT_SOLDIER kSolInfo = kDeserializePacket.GetPacket<GS_BATTLE_RESULT_SOLDIER>();
                    kForm.AddSolData(kSolInfo);
                }
                for (int i = 0; i < kRecvCmd.i32ContRankUserInfoCount; i++)
                {
                    MINE_REPORT_CONTRANK_USER_INFO kRankInfo = kDeserializePacket.GetPacket<MINE_REPORT_CONTRANK_USER_INFO>();
                    kForm.AddContributionRankInfo(kRankInfo);
                }

                // Shown only after every record is added; on a failed result the form is never
                // loaded.
                kForm.Show();
            }
        }

        /// <summary>
        /// Handles a single reward claim. Three specific result codes each show their own notify
        /// text and return, other failures return silently, and success reports the item and
        /// experience gained before refreshing the mail and record dialogs.
        /// </summary>
        public static void GS_MINE_BATTLE_RESULT_REWARD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_RESULT_REWARD_GET_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_RESULT_REWARD_GET_ACK>();
            if (kRecvCmd.i32Result == -10)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199"));
                return;
            }
            else if (kRecvCmd.i32Result == 31 || kRecvCmd.i32Result == -20)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
                return;
            }
            else if (kRecvCmd.i32Result == 77)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
                return;
            }
            else if (kRecvCmd.i32Result != (int)eResult.RES_SUCCESS)
            {
                return;
            }

            string sText = string.Empty;
            // The item message needs both a positive item unique and a positive count, so a reward
            // with either at zero shows no item line. For example, unique 0 with count 5 skips it.
            if (kRecvCmd.i32ItemUnique > 0 && kRecvCmd.i32ItemNum > 0)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvCmd.i32ItemUnique),
                    "count", kRecvCmd.i32ItemNum);                

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE);

            }

            // 병력 경험치 시스템 메시지
            if (kRecvCmd.i64TotalSolExp > 0)
            {
                // sText is passed by ref again here, holding the item text from above if that
                // branch ran.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("849"),
                    "exp", ANNUALIZED.Convert(kRecvCmd.i64TotalSolExp));

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE);
            }

            // 특수 전장 UI 우편 리스트 갱신
            PostDlg postDlg = FormsManager.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
            if (postDlg != null )
            {
                postDlg.RequestNextRecvList();
            }

            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.POSTRECV_DLG);

            MineRecordDlg kMineRecordDlg = FormsManager.Instance.GetForm(G_ID.MINE_RECORD_DLG) as MineRecordDlg;
            if (kMineRecordDlg != null)
            {
                // Refresh_If_NonCompleteList is the last step, after the messages and the mail
                // dialogs are handled.
                kMineRecordDlg.Refresh_If_NonCompleteList();
            }
        }

        /// <summary>
        /// Same result handling and messages as the single-claim handler, but it touches no mail
        /// dialog and refreshes the record dialog only on the ack whose isEnd flag is set.
        /// </summary>
        public static void GS_MINE_BATTLE_RESULT_REWARD_GET_ALL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_RESULT_REWARD_GET_ALL_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_RESULT_REWARD_GET_ALL_ACK>();
            if (kRecvCmd.i32Result == -10)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199"));
                return;
            }
            else if (kRecvCmd.i32Result == 31 || kRecvCmd.i32Result == -20)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
                return;
            }
            else if (kRecvCmd.i32Result == 77)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
                return;
            }
            else if (kRecvCmd.i32Result != (int)eResult.RES_SUCCESS)
            {
                return;
            }

            string sText = string.Empty;
            if (kRecvCmd.i32ItemUnique > 0 && kRecvCmd.i32ItemNum > 0)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvCmd.i32ItemUnique),
                    "count", kRecvCmd.i32ItemNum);

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE);

            }

            // 병력 경험치 시스템 메시지
            if (kRecvCmd.i64TotalSolExp > 0)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("849"),
                    "exp", ANNUALIZED.Convert(kRecvCmd.i64TotalSolExp));

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MESSAGE);
            }

            // Acks without isEnd stop here after their messages, so several acks in a row give one
            // message set each but at most one record refresh.
            if (!kRecvCmd.isEnd)
                return;

            MineRecordDlg kMineRecordDlg = FormsManager.Instance.GetForm(G_ID.MINE_RECORD_DLG) as MineRecordDlg;
            if (kMineRecordDlg != null)
            {
                kMineRecordDlg.Refresh_If_NonCompleteList();
            }
        }

        /// <summary>
        /// The header and the deserializer are both handed to the record dialog so it can read the
        /// trailing list records itself. When the dialog is not found, those records are left
        /// unread.
        /// </summary>
        public static void GS_MINE_BATTLE_RESULT_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_RESULT_LIST_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_RESULT_LIST_ACK>();

            MineRecordDlg kMineRecordDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_RECORD_DLG) as MineRecordDlg;
            if (kMineRecordDlg != null)
            {
                kMineRecordDlg.SetList(kRecvCmd, kDeserializePacket);
            }

        }

        /// <summary>
        /// Unlike the mine record list, this dialog is obtained with LoadForm before SetList
        /// receives the header and the deserializer.
        /// </summary>
        public static void GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK>();

            MineRecordGuildWarDlg kMineRecordGuildWarDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GUILDWAR_RECORD_DLG) as MineRecordGuildWarDlg;
            if (kMineRecordGuildWarDlg != null)
            {
                kMineRecordGuildWarDlg.SetList(kRecvCmd, kDeserializePacket);
            }
        }

        /// <summary>
        /// Confirms a legion comment change. The message names a mine when i8LegionMode is 0 and a
        /// castle when it is 1, each with its own notify text and parameter name.
        /// </summary>
        public static void GS_LEGION_COMMENT_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_LEGION_COMMENT_SET_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_LEGION_COMMENT_SET_ACK>();

            if (kRecvCmd.i32Result != (int)eResult.RES_SUCCESS)
                return;

            string minename = string.Empty;
            string systemMsg = string.Empty;

            if(kRecvCmd.i8LegionMode == 0)
            {
                // If no create data exists for the ID, the handler returns before any message is
                // added.
                MINE_CREATE_DATA data = BASE_MINE_CREATE_DATA.GetMineCreateDataFromID(kRecvCmd.i16DataID);
                if (data == null)
                    return;

                // The mine name needs the grade from the create data as well as the ID.
                minename = BASE_MINE_DATA.GetMineName(data.GetGrade(), kRecvCmd.i16DataID);
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref systemMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("916"), "minename", minename);
            }

            if (kRecvCmd.i8LegionMode == 1)
            {
                // In mode 1 the same i16DataID is read as a castle ID.
                minename = NrTSingleton<KingsWarManager>.Instance.GetCastleName(kRecvCmd.i16DataID);
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref systemMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1034"), "targetname", minename);
            }               

            Main_UI_SystemMessage.ADDMessage(systemMsg, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);
        }


        /// <summary>
        /// Rebuilds all mission state from one packet. Its header is followed by three record
        /// groups, read in this order: daily missions, mission open info, then weekly missions.
        /// </summary>
        public static void GS_MISSIONINFO_ALLSET_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSIONINFO_ALLSET_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MISSIONINFO_ALLSET_NFY>();

            // Weekday and weekly complete count are written before SetMissionClear and before any
            // mission entry is added.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay = kRecvCmd.i8WeekDay;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDayCompleteCount = kRecvCmd.i8WeekDayCompleteCount;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetMissionClear();

            // The first and third loops both read Mission_UserInfo records and add them the same
            // way. Only their position in the stream, after or before the open records, sets them
            // apart, so moving a loop breaks the parse.
            for (int i = 0; i < kRecvCmd.i8Mission_Num; i++) // 미션 목록 Set
            {
                Mission_UserInfo kMissionInfo = kDeserializePacket.GetPacket<Mission_UserInfo>();

                CMissionData missionData = new CMissionData();
                missionData.SetMissionData(kMissionInfo.i8MissionType, kMissionInfo.i32MissionUnique, kMissionInfo.i16MissionValue, kMissionInfo.i8GetReward);
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddMissionUserData(missionData);
            }
            for (int i = 0; i < kRecvCmd.i8MissionOpenCount; i++) // 미션 열림 정보
            {
                Mission_Open kMissionOpenData = kDeserializePacket.GetPacket<Mission_Open>();
                // Open info goes to MissionManager rather than to the character info that holds
                // the mission entries.
                NrTSingleton<MissionManager>.Instance.SetMissionOpenData(kMissionOpenData.i8MissionType, kMissionOpenData.i8MissionOpen, kMissionOpenData.i64MissionEndTime);
            }
            for (int i = 0; i < kRecvCmd.i8MissionWeekNum; i++)
            {
                Mission_UserInfo kMissionInfo = kDeserializePacket.GetPacket<Mission_UserInfo>();

                CMissionData missionData = new CMissionData();
                missionData.SetMissionData(kMissionInfo.i8MissionType, kMissionInfo.i32MissionUnique, kMissionInfo.i16MissionValue, kMissionInfo.i8GetReward);
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddMissionUserData(missionData);
            }

            MissionDlg kMissionDlg = FormsManager.Instance.GetForm(G_ID.MISSION_DLG) as MissionDlg;
            if( kMissionDlg != null )
            {
                kMissionDlg.InitData(false);
            }

            // The right-side quest UI is fetched here with GetForm, while the other mission
            // handlers use LoadForm. The direct cast throws if the form is of another type, where
            // "as" would give null.
            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.MISSION);
            RightMenuQuestUI kRightMenuQuestUI = (RightMenuQuestUI)FormsManager.Instance.GetForm(G_ID.RIGHTMENU_QUEST_DLG);
            if( kRightMenuQuestUI != null )
            {
                kRightMenuQuestUI.QuestUpdate();
            }

        }

        /// <summary>
        /// Updates one mission entry. The weekday is stored even when missions are limited; the
        /// entry, bookmark notice and dialogs are updated only when they are not.
        /// </summary>
        public static void GS_MISSIONINFO_SET_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSIONINFO_SET_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MISSIONINFO_SET_NFY>();

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDay = kRecvCmd.i8WeekDay;

            if( NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMission() == false )
            {
                // Writes type, unique, progress value and reward flag exactly as sent, without
                // looking up the mission table.
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetMissionUserData( kRecvCmd.i8MissionType, kRecvCmd.i32MissionUnique, kRecvCmd.i16MissionValue, kRecvCmd.ui8GetReward);
                NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.MISSION);


                MissionDlg kMissionDlg = FormsManager.Instance.GetForm(G_ID.MISSION_DLG) as MissionDlg;
                if( kMissionDlg != null)
                {
                    kMissionDlg.InitData(false);
                }

                RightMenuQuestUI kRightMenuQuestUI = (RightMenuQuestUI)FormsManager.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
                if (kRightMenuQuestUI != null)
                {
                    kRightMenuQuestUI.QuestUpdate();
                }
            }
        }

        /// <summary>
        /// Processes a mission reward claim only when missions are not limited. On success it
        /// reports the reward from the mission table and then replaces or marks the mission entry.
        /// </summary>
        public static void GS_MISSION_REWARD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSION_REWARD_GET_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MISSION_REWARD_GET_ACK>();

            if( NrTSingleton<ContentsLimitManager>.Instance.IsLimiteMission() == false )
            {
                if (kRecvCmd.i32Result == (int)eResult.RES_SUCCESS)
                {
                    // The weekly complete count is stored before the table lookup, so it is
                    // updated even if no table data exists for the mission.
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_i8WeekDayCompleteCount = kRecvCmd.i8WeekDayCompleteCount; // 주간 미션 완료 횟수

                    TableData_MissionData kMissionData = NrTSingleton<MissionManager>.Instance.GetMissionTableData(kRecvCmd.i32MissionUnique);// 수령 보상 출력

                    if (kMissionData != null)
                    {
                        string systemMessage = string.Empty;

                        // Both reward messages come from table data, not from the packet. An item
                        // line needs a positive unique and count; an achievement line needs
                        // positive experience.
                        if (kMissionData.i32Mission_RewardUnique > 0 && kMissionData.i16Mission_RewardNum > 0)
                        {
                            string itemname = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kMissionData.i32Mission_RewardUnique);
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref systemMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"), "itemname", itemname, "count", kMissionData.i16Mission_RewardNum.ToString());
                            Main_UI_SystemMessage.ADDMessage(systemMessage, SYSTEM_MESSAGE_TYPE.MISSION_SYSTEM_MESSAGE);
                        }

                        if (kMissionData.i32Mission_RewardAchivementExp > 0)
                        {
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref systemMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1168"), "count", kMissionData.i32Mission_RewardAchivementExp);
                            Main_UI_SystemMessage.ADDMessage(systemMessage, SYSTEM_MESSAGE_TYPE.MISSION_SYSTEM_MESSAGE);
                        }
                    }

                    // With no table data the mission entry stays unchanged, because its group
                    // comes from kMissionData.i8MissionGroup.
                    if (kMissionData != null)
                    {
                        // A positive new unique puts the next mission into the same group with
                        // value 0 and reward flag 0. Otherwise the claimed mission stays, with
                        // value 0 and the reward flag from the packet.
                        if (kRecvCmd.i32NewMissionUnique > 0 )
                        {
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetMissionUserData(kMissionData.i8MissionGroup, kRecvCmd.i32NewMissionUnique, 0, 0);
                        }
                        else
                        {
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetMissionUserData(kMissionData.i8MissionGroup, kRecvCmd.i32MissionUnique, 0, kRecvCmd.ui8GetReward);
                        }
                    }

                    NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.MISSION);
                    RightMenuQuestUI kRightMenuQuestUI = (RightMenuQuestUI)FormsManager.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
                    if (kRightMenuQuestUI != null)
                    {
                        kRightMenuQuestUI.QuestUpdate();
                    }

                    MissionDlg kMissionDlg = FormsManager.Instance.GetForm(G_ID.MISSION_DLG) as MissionDlg;
                    if (kMissionDlg != null)
                    {
                        // InitData gets true here, while the notification handlers pass false.
                        kMissionDlg.InitData(true);
                    }
                }
                else if (kRecvCmd.i32Result == -200)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("919"), SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);
                }
                else
                {
                    // For example, a result of 5 gives the notify text followed by " (5)".
                    string sText = string.Format("{0} ({1})", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), kRecvCmd.i32Result);
                    Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);
                }
            }
        }

        /// <summary>
        /// On success, sets the inventory count of the item named in the packet to
        /// i32AfterItemCount at that item's own position. If the item is not in the inventory,
        /// nothing changes.
        /// </summary>
        public static void GS_MISSION_COMPLETE_ACK( NkDeserializePacket kDeserializePacket)
        {
            GS_MISSION_COMPLETE_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MISSION_COMPLETE_ACK>();

            if( kRecvCmd.i32Result == (int)eResult.RES_SUCCESS )
            {
                global::GAME.ITEM kItem = NkUserInventory.instance.GetItem(kRecvCmd.i32ItemUnique);
                if( kItem != null )
                {
                    NkUserInventory.instance.SetItemNum(kItem.m_nPosType, kItem.m_nItemPos, kRecvCmd.i32AfterItemCount);
                }
            }
            else
            {
                // Failures use the same "text (code)" format as the reward handler.
                string sText = string.Format("{0} ({1})", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), kRecvCmd.i32Result);
                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);
            }
        }

        /// <summary>
        /// Shows the weekly reward text for every packet, without reading any field of it.
        /// </summary>
        public static void GS_MISSION_WEEK_REWARD_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSION_WEEK_REWARD_ACK kRecvCmd = kDeserializePacket.GetPacket<GS_MISSION_WEEK_REWARD_ACK>();

            string sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1218");
            Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM_MESSAGE);

        }

        /// <summary>
        /// Updates the open state and end time of one mission type, then refreshes the bookmark
        /// notice and the mission and quest dialogs.
        /// </summary>
        public static void GS_MISSION_OPEN_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSION_OPEN_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MISSION_OPEN_NFY>();

            NrTSingleton<MissionManager>.Instance.SetMissionOpenData(kRecvCmd.i8MissionType, kRecvCmd.i8MissionOpen, kRecvCmd.i64MissionEndTime);

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.MISSION);
            
            MissionDlg kMissionDlg = FormsManager.Instance.GetForm(G_ID.MISSION_DLG) as MissionDlg;
            if (kMissionDlg != null)
            {
                kMissionDlg.InitData(false);
            }

            RightMenuQuestUI kRightMenuQuestUI = (RightMenuQuestUI)FormsManager.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
            if (kRightMenuQuestUI != null)
            {
                kRightMenuQuestUI.QuestUpdate();
            }
        }

        public static void GS_MISSION_ALLOPEN_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_MISSION_ALLOPEN_NFY kRecvCmd = kDeserializePacket.GetPacket<GS_MISSION_ALLOPEN_NFY>();

            // ClearMissionOpenData runs before the loop adds the entries read from this packet.
            // The single-type handler above skips that call.
            NrTSingleton<MissionManager>.Instance.ClearMissionOpenData();

            // Each Mission_Open record is read in turn from the deserializer; a count of 0 leaves
            // only the clear done.
            for( int i = 0; i < kRecvCmd.i8MissionOpenCount; i ++ )
            {
                Mission_Open kMissionOpenData = kDeserializePacket.GetPacket<Mission_Open>();
                NrTSingleton<MissionManager>.Instance.SetMissionOpenData(kMissionOpenData.i8MissionType, kMissionOpenData.i8MissionOpen, kMissionOpenData.i64MissionEndTime);
            }

            MissionDlg kMissionDlg = FormsManager.Instance.GetForm(G_ID.MISSION_DLG) as MissionDlg;
            if( kMissionDlg != null )
            {
                kMissionDlg.InitData(false);
            }

            // Unlike the single-type handler, this one does not update the bookmark notice before
            // refreshing the quest UI.
            RightMenuQuestUI kRightMenuQuestUI = (RightMenuQuestUI)FormsManager.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
            if (kRightMenuQuestUI != null)
            {
                kRightMenuQuestUI.QuestUpdate();
            }
        }
    }
}
