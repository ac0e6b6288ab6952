/*
 * Handlers for server reply and notify packets that update client-side game state and refresh any
 * open dialogs. Each static method first reads its typed packet from the deserializer. It then
 * writes the result into shared singletons (character info, daily dungeon, costume and combination
 * data, achievement points), and finally asks FormsManager for the related dialogs and refreshes
 * the ones that exist. Where a header carries a count, the sub-records are read from the same
 * deserializer right after the header, so reads must follow the stream order. Failures are mostly
 * shown as system messages built from notify text keys, or written to the error log.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;



///  @file           NrReceiveGame_Char.cs
///  @brief          Game Receive Packet 해석 함수\n\n
///
///  로그인 이후 Client가 수신하는 패킷 코드 해석\n
///                  [1002 이후 GS -> Cn]\n
///                  On Battle, On Char Control...\n

namespace PROTOCOL
{
    internal partial class NrReceiveGame
    {

        #region 초월

        /// <summary>
        /// A zero result commits a transcendence: it shows the success popup, removes the material
        /// soldier, takes the money total from the server, applies the upgraded fields to the base
        /// soldier, and then syncs the warehouse, the knights and open dialogs. Any non-zero result
        /// only shows a mapped notify message (key "270" when no code matches) and logs the code.
        /// </summary>
        public static void GS_TRANSCENDENCS_ACK(NkDeserializePacket kDeserializePacket) {
            GAME.GS_TRANSCENDENCS_ACK ack = kDeserializePacket.GetPacket<GAME.GS_TRANSCENDENCS_ACK>();
            if (ack.i32Result == 0 ) {
                // LoadForm is used here, not GetForm, so the popup can be obtained even when it is
                // not open yet. The daily dungeon handler uses LoadForm the same way, as its
                // fallback when GetForm returns null.
                SolTranscendenceSuccess dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_TRANSCENDENCE_SUCCESS_DLG) as SolTranscendenceSuccess;
                if (dlg != null)
                {
                    // The first argument is false when i32ItemUnique is positive and true when it
                    // is zero or negative; every other argument is passed through unchanged.
                    if (ack.i32ItemUnique > 0)
                        dlg.GetComposeTranscendence(false, ack.i32BaseSolKind, ack.i8BaseGrade, ack.i8UpgradeGrade, ack.i32SubSolKind, ack.i8SubGrade, ack.i32ItemNum, ack.i32CostumeUnique);
                    else
                        dlg.GetComposeTranscendence(true, ack.i32BaseSolKind, ack.i8BaseGrade, ack.i8UpgradeGrade, ack.i32SubSolKind, ack.i8SubGrade, ack.i32ItemNum, ack.i32CostumeUnique);
                }

                NkReadySolList kMySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                NrPersonInfoUser pkMyUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) as NrPersonInfoUser;
                // If either lookup fails, the handler leaves before any soldier, money or dialog
                // state changes, although the success popup has already been filled.
                if (kMySol == null || pkMyUser == null)
                {
                    return;
                }

                // The material soldier is removed by its ID before the base soldier is updated.
                kMySol.DelSol(ack.i64MaterialSolID);
                // Money is overwritten with the server's current total instead of having the cost
                // subtracted locally.
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = ack.i64CurrentMoney;

                NkSoldierInfo BaseSolInfo = null;
                NrPersonInfoUser pkMyUserInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (pkMyUserInfo != null)
                {
                    BaseSolInfo = pkMyUserInfo.GetSoldierInfoFromSolID(ack.i64BaseSolID);
                }

                if (BaseSolInfo != null)
                {
                    // The setters run in order (status, grade, level, exp, position type). Because
                    // the grade is set before the artifact check below reads GetGrade, that check
                    // sees the upgraded grade.
                    BaseSolInfo.SetSolStatus(ack.i8UpgradeSolStatus);

                    BaseSolInfo.SetGrade(ack.i8UpgradeGrade);
                    BaseSolInfo.SetLevel(ack.i16UpgradeLevel);
                    BaseSolInfo.SetExp(ack.i64UpgradeExp);
     
                    BaseSolInfo.SetSolPosType(ack.i8UpgradeSolPosType);

                    // The packet's artifact fields are copied onto the soldier only when the new
                    // grade is TRANSCENDENCE_6_ or higher. A soldier below that grade gets no
                    // artifact call from this handler.
                    if (BaseSolInfo.GetGrade() >= (int)SOLDIER.GRADE.TRANSCENDENCE_6_) {
                        SOL_ARTIFACTSINFO artifactsInfo = new SOL_ARTIFACTSINFO();

                        artifactsInfo.i64SolID = ack.i64BaseSolID;
                        artifactsInfo.i32ArtifactsUnique = ack.i32ArtifactsUnique;
                        artifactsInfo.i8ArtifactsLevel = ack.i8ArtifactLevel;
                        artifactsInfo.i64ArtifactsEXP = ack.i64ArtifactsEXP;
                        artifactsInfo.i8ArtifactsParam = ack.i8ArtifactsParam;
                        artifactsInfo.i32ArtifactBonus = ack.i32ArtifactBonus;

                        BaseSolInfo.SetArtifactData(artifactsInfo);
                    }

                    // Stats are recalculated once, after every field and any artifact data have
                    // been applied.
                    BaseSolInfo.UpdateSoldierStatInfo();

                    // 보유 용병 창고
                    if (BaseSolInfo.GetSolPosType() == (int)SOLDIER_POS_TYPE.POS_HAVE)
                        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddSolWarehouseInfo(BaseSolInfo);

                    // 기사단
                    if (BaseSolInfo.GetSolPosType() == (int)SOLDIER_POS_TYPE.POS_KNIGHTS || BaseSolInfo.GetSolPosType() == (int)SOLDIER_POS_TYPE.POS_READY)
                    {
                        NkSoldierInfo KinghtInfo = pkMyUser.GetSoldierInfoFromSolID(ack.i64KnightMainSolID);
                        if (KinghtInfo != null)
                        {
                            KinghtInfo.SetKnightsInfoFromSolInfo(BaseSolInfo, false);
                            KinghtInfo.UpdateSoldierStatInfo();
                        }
                        NrTSingleton<NrKnightsManager>.Instance.Set_KnightsSoldierInfo(BaseSolInfo);
                    }
                }

                // This refresh runs whether or not the base soldier was found, so BaseSolInfo may
                // be null here. The calls go in order: selected info, selected soldier, list
                // refresh, list rebuild and sort, then re-checking the selection.
                SolMilitaryGroupRenew_DLG MilitaryGroupForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (MilitaryGroupForm != null)
                {
                    MilitaryGroupForm.RefereshSelectSolInfo(BaseSolInfo);
                    MilitaryGroupForm.RefreshSelectedSoldier();
                    MilitaryGroupForm.RefreshSolList();
                    MilitaryGroupForm.MakeSolListAndSort();
                    MilitaryGroupForm.CheckSelectedSol();
                }

                /// 기사단 정보 리프레쉬
                KnightMain_DLG kKnightMain = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
                if (kKnightMain != null)
                {
                    kKnightMain.Refresh_KnightsInfo();
                }

                /// 기사단 정보 리프레쉬
                KnightsChain_DLG kKnightChain = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
                if (kKnightChain != null)
                {
                    kKnightChain.UpdateKinghtInfo();
                }
            }
            else {
                // DeckIndex가 maxSlot보다 크거나 같다
                if (ack.i32Result == -170 )
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("787"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
                // 재료 용병이 존재하지 않는다
                else if (ack.i32Result == -190)
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("793"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
                // 캐릭터 정보가 없다
                else if (ack.i32Result == -150)
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("789"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
                // 사용 가능한 각성 확률 재료가 없거나 초월이 가능한 수치가 아니다
                else if (ack.i32Result == -155)
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("790"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
                // 합성 아이템이 없습니다.
                else if (ack.i32Result == -170)
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("871"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
                else
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);

                // Every non-zero result is logged after its message, including codes that fell to
                // the generic text.
                TsLog.LogError(" GS_TRANSCENDENCS_ACK Result 오류 {0}", ack.i32Result);    


            }
        }
        #endregion

        #region 코스튬
        /// <summary>
        /// Sets the show/hide flag for combination skill entries keyed by item unique. Each
        /// SOLDIER_OPEN_INFO record in INACTIVE or INIT state maps to 0, ACTIVE maps to 1, and any
        /// other state is left as it was. The combination dialog is then shown if it exists; with a
        /// count of zero no flags change but Show still runs.
        /// </summary>
        public static void GS_SOLCOMBINATIONLIMIT_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {

            GS_SOLCOMBINATIONLIMIT_INFO_ACK ack = kDeserializePacket.GetPacket<GS_SOLCOMBINATIONLIMIT_INFO_ACK>();

            for (int i = 0; i < ack.i16Count; ++i)
            {
                // The records follow the header in the stream, and exactly i16Count of them are
                // read in sequence to stay aligned with it.
                SOLDIER_OPEN_INFO info = kDeserializePacket.GetPacket< SOLDIER_OPEN_INFO>();

                switch ((global::GAME.eSOLDEROPEN_STATE)info.m_i16State)
                {
                    case global::GAME.eSOLDEROPEN_STATE.INACTIVE_STATUS:
                    case global::GAME.eSOLDEROPEN_STATE.INIT:
                        {
                            NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.SetShowHide(info.m_SoldierOpenData.i32ItemUnique, 0); //0 == false
                        }
                        break;
                    case global::GAME.eSOLDEROPEN_STATE.ACTIVE_STATUS:
                        {
                            NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.SetShowHide(info.m_SoldierOpenData.i32ItemUnique, 1);//1 == true  
                        }
                        break;
                }
            }


            // Show is called only when GetForm returns a dialog of this type.
            SolCombination_Dlg pkCombinationDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLCOMBINATION_DLG) as SolCombination_Dlg;
            if (pkCombinationDlg != null)
            {
                pkCombinationDlg.Show();
            }
        }

        /// <summary>
        /// Rebuilds the costume open-limit data from the packet's records, then updates the one
        /// dialog chosen by i8ShowType. Value 0 updates the costume button on the military group
        /// dialog, 1 fills and shows the costume guide, 3 refreshes the costume room, and any other
        /// value touches no dialog.
        /// </summary>
        public static void GS_SOL_COSTUME_LIMIT_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {

            // Input mode is turned on at entry, before the packet is read, so it is set whatever
            // the records or show type are.
            NkInputManager.IsInputMode = true;

            GS_SOL_COSTUME_LIMIT_INFO_ACK ack = kDeserializePacket.GetPacket<GS_SOL_COSTUME_LIMIT_INFO_ACK>();

            // The limit data is initialized before the loop, so this packet's records are added to
            // freshly initialized data. Only INACTIVE and INIT records are added; ACTIVE records
            // are read and skipped.
            NrTSingleton<NrCharCostumeTableManager>.Instance.InitSoldierOpenLimitData();
            for (int i = 0; i < ack.i16count; ++i)
            {
                SOLDIER_OPEN_INFO info = kDeserializePacket.GetPacket<SOLDIER_OPEN_INFO>();
                switch ((global::GAME.eSOLDEROPEN_STATE)info.m_i16State)
                {
                    case global::GAME.eSOLDEROPEN_STATE.INACTIVE_STATUS:
                    case global::GAME.eSOLDEROPEN_STATE.INIT:
                        {
                            NrTSingleton<NrCharCostumeTableManager>.Instance.AddSoldierOpenLimitData(info.m_SoldierOpenData.i32ItemUnique);
                        }
                        break;
                    case global::GAME.eSOLDEROPEN_STATE.ACTIVE_STATUS:
                        break;
                }


            }

            // The show type only picks which dialog reacts. The limit data above has already been
            // updated for every show type.
            if (ack.i8ShowType == 0)
            {
                SolMilitaryGroupRenew_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (dlg != null)
                {
                    dlg.SetCostumeButton();
                }
            }
            else if (ack.i8ShowType == 1)
            {
                CostumeGuide_Dlg costumeDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUME_GUIDE_DLG) as CostumeGuide_Dlg;
                if (costumeDlg != null)
                {
                    costumeDlg.SetCostumeGuide();

                    costumeDlg.Show();
                }
            }

            else if (ack.i8ShowType == 3)
            {
                CostumeRoom_Dlg pkCostumeRoom = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
                if (pkCostumeRoom != null)
                {
                    pkCostumeRoom.Refresh(true);
                }
            }

        }

        #endregion

        #region 일일던전 정보 응답 /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// On a null packet or non-zero result it logs and returns before clearing anything, so the
        /// previously stored daily dungeon list stays as it was. On success the list is rebuilt
        /// from parallel arrays indexed by slot.
        /// </summary>
        public static void GS_CHARACTER_DAILYDUNGEON_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_CHARACTER_DAILYDUNGEON_GET_ACK ack = kDeserializePacket.GetPacket<GAME.GS_CHARACTER_DAILYDUNGEON_GET_ACK>();

            if (ack == null || ack.i32Result != 0) {
                if (ack == null )
                    TsLog.LogError("GS_CHARACTER_DAILYDUNGEON_GET_ACK Null");
                else
                    TsLog.LogError("GS_CHARACTER_DAILYDUNGEON_GET_ACK ack.i32Result : {0}", ack.i32Result);
                return;
            }

            // Clearing first means a slot missing from this packet does not linger from an earlier
            // response.
            NrTSingleton<DailyDungeonManager>.Instance.ClearDailyDungeon();

            for (int i = 0; i < (int)DAILY_DUNGEON_LIST.LIST_SIZE; ++i) {
                // A day of week of zero marks an empty slot. For example, with i32DayOfWeek
                // starting {1, 0, 3}, slot 1 is skipped and entries are added only for days 1 and
                // 3.
                if (ack.i32DayOfWeek[i] == 0)  continue;

                DAILYDUNGEON_INFO info = new DAILYDUNGEON_INFO();

                // All six arrays are read at the same index i, so they are treated as describing
                // one dungeon per slot, up to LIST_SIZE slots.
                info.m_i32DayOfWeek = ack.i32DayOfWeek[i];     
                info.m_i8Diff = ack.i8Diff[i];
                info.m_i32ResetCount = ack.i32ResetCount[i];
                info.m_i32IsClear = ack.i32IsClear[i];
                info.m_i8IsReward = ack.i8IsReward[i];
                info.m_i8Sequence = ack.i8Sequence[i];

                NrTSingleton<DailyDungeonManager>.Instance.AddDailyDungeonInfo(info);
            }



            // When bOnlyData is true, only the lobby notice is updated and no dialog opens.
            // Otherwise the select dialog is filled, and it is loaded first if it is not already
            // present.
            if (ack.bOnlyData == true) {
                NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.DAILYDUNGEON);
            }
            else {
                DailyDungeon_Select_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg;
                if (dlg != null) {
                    dlg.SetData();
                }
                else {
                    dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg;
                    if (dlg != null) {
                        dlg.SetData();
                    }
                }
            }
        }

        /// <summary>
        /// Stores a single dungeon entry built from every field of the packet, without checking a
        /// result code, then updates the dialogs and the bookmark and lobby notices.
        /// </summary>
        public static void GS_CHARACTER_DAILYDUNGEON_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_CHARACTER_DAILYDUNGEON_SET_ACK ack = kDeserializePacket.GetPacket<GAME.GS_CHARACTER_DAILYDUNGEON_SET_ACK>();

            if (ack == null) return;

            DAILYDUNGEON_INFO info = new DAILYDUNGEON_INFO();

            info.m_i32DayOfWeek = ack.i32DayOfWeek;
            info.m_i8Diff = ack.i8Diff;
            info.m_i32ResetCount = ack.i32ResetCount;
            info.m_i32IsClear = ack.i32IsClear;
            info.m_i8IsReward = ack.i8IsReward;
            info.m_i8Sequence = ack.i8Sequence;

            // The same AddDailyDungeonInfo call is used here for one entry as in the full list
            // rebuild.
            NrTSingleton<DailyDungeonManager>.Instance.AddDailyDungeonInfo(info);

            DailyDungeon_Main_Dlg Main_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILY_DUNGEON_MAIN_DLG) as DailyDungeon_Main_Dlg;
            if (Main_Dlg != null){
                bool Check = false;

                // Only an i8IsReward value of exactly 1 counts as true; a value such as 0 or 2
                // passes false.
                if (ack.i8IsReward == 1)
                    Check = true;
         
                Main_Dlg.IsRewardCheck(Check);
            }

            // The reset dialog is closed when GetForm finds it, because this reply carries the
            // updated entry.
            if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILYDUNGEON_RESET_DLG) != null)
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DAILYDUNGEON_RESET_DLG);


            DailyDungeon_Select_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg;
            if (dlg != null) {
                dlg.SetData();
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.DAILYDUNGEON);
        }


        /// <summary>
        /// On success it updates the reward flag for that day's entry, closes the main dialog and
        /// posts a reward message. Result 9780 shows a notify text instead, and any other result
        /// shows nothing. The main dialog, select dialog and notice updates below run for every
        /// result.
        /// </summary>
        public static void GS_CHARACTER_DAILYDUNGEON_REWARD_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_CHARACTER_DAILYDUNGEON_REWARD_ACK ack = kDeserializePacket.GetPacket<GAME.GS_CHARACTER_DAILYDUNGEON_REWARD_ACK>();

            if (ack == null) return;

            if (ack.i32Result == 0) {
                DAILYDUNGEON_INFO info = new DAILYDUNGEON_INFO();

                info.m_i32DayOfWeek = ack.i32DayOfWeek;
                info.m_i8Diff = ack.i8Diff;
                // Only the day, difficulty and reward flag come from this packet. The clear state,
                // sequence and reset count are copied from the stored entry for the same day; if
                // there is none, they keep the defaults of a new DAILYDUNGEON_INFO.
                info.m_i8IsReward = ack.i8IsReward;

                DAILYDUNGEON_INFO beforInfo = NrTSingleton<DailyDungeonManager>.Instance.GetDailyDungeonInfo(ack.i32DayOfWeek);
                if (beforInfo != null) {
                    info.m_i32IsClear = beforInfo.m_i32IsClear;
                    info.m_i8Sequence = beforInfo.m_i8Sequence;
                    info.m_i32ResetCount = beforInfo.m_i32ResetCount;
                }
                                         
                NrTSingleton<DailyDungeonManager>.Instance.AddDailyDungeonInfo(info);


                // The main dialog is closed only when it is being shown. Later,
                // IsRewardCheck(false) runs only if GetForm still returns it.
                if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DAILY_DUNGEON_MAIN_DLG))
                    NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DAILY_DUNGEON_MAIN_DLG);

                string strMessage = string.Empty;

                // The event reward table is looked up by difficulty and day of week, both cast to
                // sbyte. The message is posted only when a matching entry exists.
                EVENT_DAILY_DUNGEON_INFO eventinfo = EVENT_DAILY_DUNGEON_DATA.GetInstance().GetDailyDungeonInfo((sbyte)ack.i8Diff, (sbyte)ack.i32DayOfWeek);
                if (eventinfo != null) {
                    // A proportion of zero or less means no scaling (rate 1); otherwise it is
                    // treated as a percent. For example, 150 becomes 1.5, so a reward of 10 shows
                    // "15".
                    float fItemUniqueBounsRate = NrTSingleton<EventLimitManager>.Instance.GetEventPlayeTimeProportion(global::GAME.eEVENTLIMIT.DAILYDUNGEON1);
                    if (fItemUniqueBounsRate <= 0)
                    {
                        fItemUniqueBounsRate = 1;
                    }
                    else
                    {
                        fItemUniqueBounsRate = fItemUniqueBounsRate * 0.01f;
                    }

                    // The counts go through System.Math.Round, which rounds halves to even. For
                    // example, a rate of 50 and a count of 5 give 2.5, which shows as "2". Both
                    // item name and count pairs are substituted into the notify template in
                    // strMessage.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1139"), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(eventinfo.i32RewardItemUnique), "count", System.Math.Round(eventinfo.i32RewardItemNum * fItemUniqueBounsRate).ToString(), "targetname2", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(eventinfo.i32RewardItemUnique2), "count2", System.Math.Round(eventinfo.i32RewardItemNum2 * fItemUniqueBounsRate).ToString());
                    Main_UI_SystemMessage.ADDMessage(strMessage);
                }
               
            }
            else if (ack.i32Result == 9780) {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("919"), SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
            }

            DailyDungeon_Main_Dlg Main_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILY_DUNGEON_MAIN_DLG) as DailyDungeon_Main_Dlg;
            if (Main_Dlg != null){
                Main_Dlg.IsRewardCheck(false);
            }

            DailyDungeon_Select_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg;
            if (dlg != null) {
                dlg.SetData();
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.DAILYDUNGEON);

        }

        /// <summary>
        /// Stores the reset entry only on a zero result. Closing the reset dialog, refreshing the
        /// select dialog and updating the notices happen for every result.
        /// </summary>
        public static void GS_CHARACTER_DAILYDUNGEON_RESET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_CHARACTER_DAILYDUNGEON_RESET_ACK ack = kDeserializePacket.GetPacket<GAME.GS_CHARACTER_DAILYDUNGEON_RESET_ACK>();

            if (ack == null) return;

            if (ack.i32Result == 0) {
                DAILYDUNGEON_INFO info = new DAILYDUNGEON_INFO();

                info.m_i32DayOfWeek = ack.i32DayOfWeek;
                info.m_i8Diff = ack.i8Diff;
                info.m_i32ResetCount = ack.i32ResetCount;
                info.m_i32IsClear = ack.i32IsClear;
                info.m_i8IsReward = ack.i8IsReward;
                info.m_i8Sequence = ack.i8Sequence;

                NrTSingleton<DailyDungeonManager>.Instance.AddDailyDungeonInfo(info);
            }

            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DAILYDUNGEON_RESET_DLG))
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DAILYDUNGEON_RESET_DLG);

            DailyDungeon_Select_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg;
            if (dlg != null) {
                // An i8Refreash value of 1 makes the select dialog reload all its data; any other
                // value only refreshes its reset count.
                if (ack.i8Refreash == 1) {
                    dlg.SetData();
                }
                else {
                    dlg.RefreashResetCount();
                }
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.DAILYDUNGEON);
        }
        #endregion

        #region 용병 조합기능 응답 /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Only failures are handled. Success gives no client-side action here.
        /// </summary>
        public static void GS_SELECTTICKET_SOL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_SELECTTICKET_SOL_ACK ack = kDeserializePacket.GetPacket<GAME.GS_SELECTTICKET_SOL_ACK>();

            if (ack.i32Result != 0)
            {
                // The result code is appended to the generic notify text; for example, a result of
                // -5 gives that text followed by "-5".
                string str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + ack.i32Result.ToString();
                Main_UI_SystemMessage.ADDMessage(str);
            }        
        }
        #endregion

        #region 용병 비기 관련
        /// <summary>
        /// Success and result 10 both store the total and usable skill points and the achievement
        /// point, then refresh the skill update dialog. Result 10 first deletes all of the user's
        /// player skills. Any other result shows the generic text with the code appended.
        /// </summary>
        public static void GS_PLAYERACHIEVEMENTPOINT_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_PLAYERACHIEVEMENTPOINT_SET_ACK ack = kDeserializePacket.GetPacket<GAME.GS_PLAYERACHIEVEMENTPOINT_SET_ACK>();

            if (ack.i32Result == (int)ERROR_CODE.ERROR_SUCCESS)
            {
                NrTSingleton<PlayerAchievement_Manager>.Instance.SetPlayerSkillPoint(ack.i8PlayerTotalPoint, ack.i8PlayerUsablePoint);
                NrTSingleton<PlayerAchievement_Manager>.Instance.SetAchieveMentPoint(ack.i64AchievementPoint);

                AchieveMent_PlayerSkillUpdate_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVEMENT_SKILLUPDATE_DLG) as AchieveMent_PlayerSkillUpdate_DLG;
                if (dlg != null)
                {
                    dlg.SetPlayerSkillDetail();
                }
            }
            else if (ack.i32Result == 10)    //  실행 하셨던 용병비기들이 모두 초기화 되었습니다.
            {
                // If the character info is missing, the handler returns before deleting skills or
                // changing any points.
                NrMyCharInfo pkMyUser = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (pkMyUser == null)
                    return;

                pkMyUser.DelUserPlayerSkillAll();

                NrTSingleton<PlayerAchievement_Manager>.Instance.SetPlayerSkillPoint(ack.i8PlayerTotalPoint, ack.i8PlayerUsablePoint);
                NrTSingleton<PlayerAchievement_Manager>.Instance.SetAchieveMentPoint(ack.i64AchievementPoint);

                AchieveMent_PlayerSkillUpdate_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVEMENT_SKILLUPDATE_DLG) as AchieveMent_PlayerSkillUpdate_DLG;
                if (dlg != null)
                {
                    dlg.SetPlayerSkillDetail();
                }
            }
            else
            {
                string str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + ack.i32Result.ToString();
                Main_UI_SystemMessage.ADDMessage(str);
            }

        }
        #endregion

        #region 비행 시스템 
        /// <summary>
        /// The character's fly info is replaced with the one in the notify packet; if the character
        /// info is missing, this is logged and nothing is stored.
        /// </summary>
        public static void GS_FLY_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_FLY_INFO_NFY ack = kDeserializePacket.GetPacket<GAME.GS_FLY_INFO_NFY>();

            NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            if (pkMyCharInfo == null)
            {
                Debug.LogError("ERROR, NrReceiveGame_Char.cs, GS_FLY_INFO_NFY(), pkMyCharInfo is Null");
                return;
            }

           pkMyCharInfo.SetFlyInfo(ack.FlyInfo);
        
        }

        /// <summary>
        /// After the null and result checks, the success message is posted before the character
        /// info is looked up, so the message appears even when the later check fails.
        /// </summary>
        public static void GS_FLY_EXP_UP_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_FLY_EXP_UP_ACK ack = kDeserializePacket.GetPacket<GAME.GS_FLY_EXP_UP_ACK>();

            if (ack == null)
                return;

            if (ack.i32Result != 0)
            {
                Debug.LogError("ERRROR, GS_FLY_EXP_UP_ACK(), ack Result : " + ack.i32Result);
                return;
            }

            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("993"), SYSTEM_MESSAGE_TYPE.PROSPERITY_SYSTEM);


            NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            if (pkMyCharInfo == null)
            {
                Debug.LogError("ERROR, NrReceiveGame_Char.cs, GS_FLY_EXP_UP_ACK(), pkMyCharInfo is Null");
                return;
            }

            // Fly exp is set to the packet's i32ResultFlyExp value instead of being incremented
            // locally.
            pkMyCharInfo.SetFlyExp(ack.i32ResultFlyExp);


            CharFlyDlg pkFlyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
            if (pkFlyDlg != null)
            {
                pkFlyDlg.Refresh();
            }
        }

        /// <summary>
        /// A level-up replaces the whole fly info with the packet's copy, not just the level.
        /// Unlike the exp reply, it posts no system message and calls OnLevelUp on the fly dialog
        /// instead of Refresh.
        /// </summary>
        public static void GS_FLY_LEVEL_UP_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_FLY_LEVEL_UP_ACK ack = kDeserializePacket.GetPacket<GAME.GS_FLY_LEVEL_UP_ACK>();

            if (ack == null)
                return;

            if (ack.i32Result != 0)
            {
                Debug.LogError("ERRROR, GS_FLY_LEVEL_UP_ACK(), ack Result : " + ack.i32Result);
                return;
            }

            NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (pkMyCharInfo == null)
            {
                Debug.LogError("ERROR, NrReceiveGame_Char.cs, GS_FLY_LEVEL_UP_ACK(), pkMyCharInfo is Null");
                return;
            }

            pkMyCharInfo.SetFlyInfo(ack.flyInfo);


            CharFlyDlg pkFlyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
            if (pkFlyDlg != null)
            {
                pkFlyDlg.OnLevelUp();
            }
        }
        #endregion

        #region 소셜 미션 (페이스북 친구 초대)

        /// <summary>
        /// Only ERROR_SUCCESS selects the success text; every other result code shows the same
        /// failure text, and no state changes.
        /// </summary>
        public static void GS_FACEBOOK_INVITEREWARD_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_FACEBOOK_INVITEREWARD_ACK ack = kDeserializePacket.GetPacket<GAME.GS_FACEBOOK_INVITEREWARD_ACK>();

            string str = string.Empty;
            if (ack.i16Result == (short)PROTOCOL.ERROR_CODE.ERROR_SUCCESS)
            {
                str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("933");
            }
            else
            {
                str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("934");
            }

            Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.PUBLIC_SYSTEM);
        }

        #endregion

        #region 이벤트 던전 요청 

        public static void GS_EVENTDUNGEON_REQUEST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GAME.GS_EVENTDUNGEON_REQUEST_ACK ack = kDeserializePacket.GetPacket<GAME.GS_EVENTDUNGEON_REQUEST_ACK>();

            // The reward dialog is closed before the result is checked, so it closes on the error
            // path too.
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EVENT_DUNGEON_REWARD_DLG);

            // On the insufficient-count error, a quest message is shown and the handler stops
            // before building reward names.
            if (ack.i16Result == (int)GAME.eEVENETDUNGEON_ERRORCODE.EVENTDUNGEON_AND_INSUFFICIENTCOUNT)
            {
                string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1027");
                Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM);
                return;
            }

            // Up to three reward lines are built. A slot whose item kind is 0 stays an empty
            // string, so its placeholder in the final message is filled with nothing.
            string[] Reward = new string[3] { string.Empty, string.Empty, string.Empty };
            for (int i = 0; i < 3; ++i)
            {
                if (ack.i32ItemKind[i] == 0)
                    continue;

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Reward[i], NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1022"), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ack.i32ItemKind[i]));
            }

            string text2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1016");
            // text2 is seeded with the template and then overwritten by ReplaceParam, which fills
            // name1 to name3 from the same template text.
            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref text2, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1016"), "name1", Reward[0], "name2", Reward[1], "name3", Reward[2]);
            Main_UI_SystemMessage.ADDMessage(text2, SYSTEM_MESSAGE_TYPE.QUEST_SYSTEM);
        }

        #endregion

    }
}
