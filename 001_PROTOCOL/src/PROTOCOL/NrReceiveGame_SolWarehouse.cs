/*
 * Applies server replies about the player's soldiers to client state and open dialogs: adventure
 * play-count resets, sol combination sync, soldier loading, moves between the warehouse and the
 * ready list, warehouse expansion, reincarnation, recruit ticket sales, awakening, guide and
 * alchemy lists, and the soldier board. Each handler reads its header packet from the
 * NkDeserializePacket first, and several then read a counted run of trailing records from the same
 * stream, so those reads must follow the header's counts and order. Soldier data is stored through
 * NkCharManager (my-char info, person info, ready and warehouse lists), and UI updates go through
 * FormsManager, usually only when the dialog is already open.
 */
using UnityEngine;

namespace PROTOCOL // 주의 : PROTOCOL 네임 스페이스 수정
{
	partial class NrReceiveGame
	{

		
        /// <summary>
        /// Resets one adventure entry (difficulty plus quest unique) after the server accepts a
        /// reset. It stops silently if the packet, the my-char info, a success result or the
        /// play-info entry is missing, so a failed reset leaves counts and dialogs untouched.
        /// </summary>
        public static void GS_ADVENTURE_RESET_PLAY_COUNT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_ADVENTURE_RESET_PLAY_COUNT_ACK ADVENTURE_RESET_PLAY_COUNT_ACK = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ADVENTURE_RESET_PLAY_COUNT_ACK>();
            if (ADVENTURE_RESET_PLAY_COUNT_ACK == null)
            {
                return;
            }

            NrMyCharInfo m_kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (m_kMyCharInfo == null)
                return;

            if (ADVENTURE_RESET_PLAY_COUNT_ACK.i32Result != (int)PROTOCOL.GAME.GS_ADVENTURE_RESET_PLAY_COUNT_ACK.eRESULT.SUCCESS)
            {
                return;
            }

            global::GAME.USER_ADVENTURE_PLAY_INFO playerAdventurePlayInfo = m_kMyCharInfo.GetPlayerAdventure_PlayInfo(ADVENTURE_RESET_PLAY_COUNT_ACK.ui8Difficulty, ADVENTURE_RESET_PLAY_COUNT_ACK.i32QuestUnique);
            if (playerAdventurePlayInfo == null)
                return;

            // The reset count comes from the server while the play count is zeroed locally, so a
            // player who had played 3 times shows 0 plays and the server's new reset count.
            playerAdventurePlayInfo.ui8ResetCount = ADVENTURE_RESET_PLAY_COUNT_ACK.ui8ResetCount;
            playerAdventurePlayInfo.ui8PlayCount = 0;

            // Closes the reset popup only when it is open, then redraws the episode and adventure
            // dialogs so they show the new counts before the notice is posted.
            UnityForms.Form form = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.NEW_EPISODE_RESET_POPUP);
            if (form != null)
            {
                NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm((G_ID)G_ID.NEW_EPISODE_RESET_POPUP);
            }

            NewEpisodeCheckDlg episodeDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.NEW_EPISODE_CHECK_DLG) as NewEpisodeCheckDlg;
            if (episodeDlg != null)
            {
                episodeDlg.UpdateAdventureHardControl();
            }

            AdventureDlg adventureDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.ADVENTURE_DLG) as AdventureDlg;
            if (adventureDlg != null)
            {
                adventureDlg.DrawAdventure();
            }

            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1189"));
        }

        /// <summary>
        /// Passes the synced combination unique to the plunder soldier-count dialog, with no result
        /// code checked.
        /// </summary>
        public static void GS_SOLCOMBINATION_SYNC_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLCOMBINATION_SYNC_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLCOMBINATION_SYNC_ACK>();

            PlunderSolNumDlg plunderSolNumDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
            // With the dialog closed the unique is kept in a static field of PlunderSolNumDlg
            // instead of being dropped, and a debug line is logged.
            if(plunderSolNumDlg == null)
            {
                PlunderSolNumDlg._syncSolCombinationUniqueKey = packet.i32SolCombinationUnique;
                Debug.Log("NORMAL, NrReceiveGame_SolCombination.cs, GS_SOLCOMBINATION_SYNC_ACK(), PlunderSolNumDlg is Null");
                return;
            }

            // The second argument is passed as 0 in every call from this handler.
            plunderSolNumDlg.RenewCompleteCombinationLabel(packet.i32SolCombinationUnique, 0);
        }

        /// <summary>
        /// Loads full data for one soldier; what happens depends only on the soldier's position
        /// type, and any other position type does nothing.
        /// </summary>
        public static void GS_SOLDIER_LOAD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLDIER_LOAD_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_LOAD_GET_ACK>();

            // Warehouse soldiers are handed to my-char info as the whole packet, not built here.
            if (packet.SoldierInfo.SolPosType == (byte)eSOLDIER_POSITIONTYPE.SOLDIER_POS_WAREHOUSE)  // 추가
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddSolWarehouseInfo(packet);

            else if (packet.SoldierInfo.SolPosType == (byte)eSOLDIER_POSITIONTYPE.SOLDIER_POS_DEFENSE) // 기사단 방어부대
            {
                // Defense soldiers are built as a new NkSoldierInfo: base info first, then one
                // battle-skill entry per military level and one sub-data value per sub-data type.
                int i = 0;
                NkSoldierInfo solInfo = new NkSoldierInfo();
                solInfo.Set(packet.SoldierInfo);

                for (i = 0; i < (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL; ++i)
                    solInfo.SetBattleSkillData(i, ref packet.BattleSkillData[i]);

                for (i = 0; i < (int)eSOL_SUB_DATATYPE.SOL_SUB_MAX; ++i)
                    solInfo.SetSolSubData(i, packet.SolSubData[i]);

                // Marks the soldier as fully loaded before equipment is applied.
                solInfo.SetLoadAllInfo(true);

                for (i = 0; i < (int)eEQUIPMODE.EQUIPMODE_MAX; ++i)
                {
                    // Equipment slots with an item id of zero or less are treated as empty and
                    // skipped, so only real items reach SetItem.
                    if (0 >= packet.EquipItem[i].m_nItemID)
                        continue;

                    solInfo.SetItem(packet.EquipItem[i]);
                }
                // Stats are recomputed only after base info, skills, sub data and equipment are
                // all set, so they reflect every field from the packet.
                solInfo.SetReceivedEquipItem(true);

                solInfo.UpdateSoldierStatInfo();

                if (solInfo != null)
                {
                    // The finished soldier goes to the knights manager, and the knights member
                    // popup, if open, reloads its upgrade view from it.
                    NrTSingleton<NrKnightsManager>.Instance.Set_KnightsSoldierInfo(solInfo);

                    KnightsMemberPopUp_DLG knightsMemberPopUp_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.KNIGHTS_PPOPUP) as KnightsMemberPopUp_DLG;
                    if (knightsMemberPopUp_DLG != null)
                        knightsMemberPopUp_DLG.Load_SolUpgradeDLG();
                }

            }
        }

        public static void GS_SOLDIER_WAREHOUSE_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            return;
        }

        /// <summary>
        /// Handles a successful move between the warehouse and the ready list; the target position
        /// type picks the branch, and on failure nothing after the header is read or changed.
        /// </summary>
        public static void GS_SOLDIER_WAREHOUSE_MOVE_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_MOVE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_MOVE_ACK>();

            if (packet.i32Result == (int)PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_MOVE_ACK.eRESULT.SUCCESS)
            {
                // Warehouse to ready list: the soldier leaves the warehouse, is added to the ready
                // list with its battle skills, and is then looked up again so packet data lands on
                // the stored instance.
                if (packet.ui8SolPosType == (byte)eSOLDIER_POSITIONTYPE.SOLDIER_POS_INVEN)  // 창고에서 출전장으로
                {
                    NkSoldierInfo soldierInfo = null;

                    // Everything in this branch, including the final message, depends on this
                    // person info; when it is null no lists change and no message is shown.
                    NrPersonInfoUser meInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                    if (meInfo != null)
                    {
                        // 병사창고에서 병사 삭제
                        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.RemoveSolWarehouse(packet.SoldierInfo.SolID);

                        // 편성에 추가
                        int i = 0;
                        // Copies only the unique and level of each military level's battle skill
                        // into a fresh record keyed by the soldier id for AddSolInfo.
                        global::GAME.SOLDIER_BATTLESKILL_INFO sbInfo = new global::GAME.SOLDIER_BATTLESKILL_INFO();
                        sbInfo.SolID = packet.SoldierInfo.SolID;
                        for (i = 0; i < (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL; i++)
                        {
                            sbInfo.BattleSkillData[i].BattleSkillUnique = packet.BattleSkillData[i].BattleSkillUnique;
                            sbInfo.BattleSkillData[i].BattleSkillLevel = packet.BattleSkillData[i].BattleSkillLevel;
                        }
                        NkReadySolList readysolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                        readysolList.AddSolInfo(packet.SoldierInfo, sbInfo, true);

                        // 변경된 병사 정보 추출
                        soldierInfo = meInfo.GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);

                        // Each later loop skips its work when that lookup returned null, so a
                        // soldier not found keeps only what AddSolInfo stored.
                        for (i = 0; i < (int)eSOL_SUB_DATATYPE.SOL_SUB_MAX; ++i)
                        {
                            if (soldierInfo == null)
                                continue;

                            soldierInfo.SetSolSubData(i, packet.SolSubData[i]);
                        }

                        // 장비
                        for (i = 0; i < (int)eEQUIPMODE.EQUIPMODE_MAX; ++i)
                        {
                            // As in the load handler, slots with an item id of zero or less are
                            // empty and not applied.
                            if (0 >= packet.EquipItem[i].m_nItemID)
                                continue;

                            if (soldierInfo != null)
                                soldierInfo.SetItem(packet.EquipItem[i]);
                        }

                        // 기사단 슬롯
                        for (i = 0; i < 4; ++i)
                        {
                            if (soldierInfo == null)
                                continue;

                            if (packet.KnightInfo[i].KnightData.KnightSolID <= 0)
                                continue;

                            soldierInfo.SetKnightsInfoData(packet.KnightInfo[i].SlotIndex, ref packet.KnightInfo[i].KnightData);

                        }

                        // The equipment-received flag and the stat refresh run last so the stats
                        // include sub data, items and knight data set above.
                        if (soldierInfo != null)
                            soldierInfo.SetReceivedEquipItem(true);

                        // 병사 능력치 갱신
                        if (soldierInfo != null)
                            soldierInfo.UpdateSoldierStatInfo();
                    }

                    // 메시지 보여주기
                    if (soldierInfo != null)
                    {
                        // Notice text is built by replacing the "targetname" parameter in the
                        // notify text with the soldier's name.
                        string szTextFomat = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTextFomat, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("589")
                            , "targetname", soldierInfo.GetName());

                        Main_UI_SystemMessage.ADDMessage(szTextFomat, SYSTEM_MESSAGE_TYPE.ALIVE_TIME_MSG);
                    }
                }
                else if (packet.ui8SolPosType == (byte)eSOLDIER_POSITIONTYPE.SOLDIER_POS_WAREHOUSE)  // 출전장에서 창고로
                {
                    NkReadySolList readysolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                    if (readysolList != null)
                    {
                        NkSoldierInfo solInfo = readysolList.GetSolInfo(packet.SoldierInfo.SolID);
                        if (solInfo != null)
                        {
                            // Removed from the exploration manager first, then deleted from the
                            // ready list; solInfo was fetched before DelSol, so the warehouse
                            // receives the object that was in the ready list.
                            NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(packet.SoldierInfo.SolID);

                            // 출전장의 병사 삭제
                            readysolList.DelSol(packet.SoldierInfo.SolID);
                            // 병사창고에 추가
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddSolWarehouseInfo(solInfo);

                            // 메시지 보여주기
                            string szTextFomat = string.Empty;
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szTextFomat, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("588")
                                , "targetname", solInfo.GetName());

                            Main_UI_SystemMessage.ADDMessage(szTextFomat, SYSTEM_MESSAGE_TYPE.ALIVE_TIME_MSG);
                            // Soldier info is updated after the notice text has already been built
                            // from its name.
                            solInfo.UpdateSoldierInfo();
                        }
                    }

                    // Clears the soldier's saved batch slots by id even when it was not found in
                    // the ready list, then refreshes the grid-save dialog if it is open.
                    SoldierBatch.SMART_MILITARY_BATCH.AllDeleteClientSlotInfo(packet.SoldierInfo.SolID);

                    SoldierGridSaveDlg soldierGridSaveDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
                    if( soldierGridSaveDlg != null )
                    {
                        soldierGridSaveDlg.RefreshCurSoldierBatch();
                    }
                }

                // The four trailing runs follow the header in this order: nature updates, demigod
                // knights, contents initiative, artifacts; each count says how many records to
                // read from the same stream.
                int i32Loop = 0;
                for (i32Loop = 0; i32Loop < packet.i16NatureUpdateCount; ++i32Loop)
                {
                    // A record is read on every pass even when the soldier lookup fails, which
                    // keeps the stream position right for the runs that follow.
                    global::GAME.SOLDIER_NATUREUPDATE_INFO natureUpdate = kDeserializePacket.GetPacket<global::GAME.SOLDIER_NATUREUPDATE_INFO>();

                    // Every trailing record is applied to the one moved soldier, looked up by its
                    // id on each pass.
                    NkSoldierInfo soldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);
                    if(soldierInfo != null)
                    {
                        soldierInfo.SetNatureUpdateInfo(natureUpdate);
                        soldierInfo.UpdateSoldierStatInfo();
                    }

                }

                for (i32Loop = 0; i32Loop < packet.i16DemigodKnightCount; ++i32Loop)
                {
                    global::GAME.SOLDIER_DEMIGOD_KNIGHT demigodKnight = kDeserializePacket.GetPacket<global::GAME.SOLDIER_DEMIGOD_KNIGHT>();

                    NkSoldierInfo soldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);
                    if (soldierInfo != null)
                    {
                        soldierInfo.SetDemigodKnight(demigodKnight);
                        soldierInfo.UpdateSoldierStatInfo();
                    }
                }

                // 컨텐츠 주도권.
                for (i32Loop = 0; i32Loop < packet.i16ContentsInitiativeCount; ++i32Loop)
                {
                    global::GAME.CONTENTS_INITIATIVE_INFO contentsInitiativeInfo = kDeserializePacket.GetPacket<global::GAME.CONTENTS_INITIATIVE_INFO>();

                    NkSoldierInfo soldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);
                    if(soldierInfo != null)
                    {
                        soldierInfo.AddContentsInitiative(contentsInitiativeInfo);
                    }
                }

                // 신화 유물 정보 갱신
                for (i32Loop = 0; i32Loop < packet.i16ArtifactsCount; ++i32Loop)
                {
                    // Artifacts are set without a stat refresh, unlike nature and demigod data,
                    // which each call UpdateSoldierStatInfo.
                    GAME.SOL_ARTIFACTSINFO artifactsInfo = kDeserializePacket.GetPacket<GAME.SOL_ARTIFACTSINFO>();

                    NkSoldierInfo soldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);
                    if(soldierInfo != null)
                    {
                        soldierInfo.SetArtifactData(artifactsInfo);
                    }
                }

                // 병사창고 갱신
                SolMilitaryGroupRenew_DLG solMGroupRanew_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (solMGroupRanew_DLG != null)
                    solMGroupRanew_DLG.RefreshSolWarehouse();


                if (NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) != null)
                    NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList().SetBattleSol_CombatPower();                        


                if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().SetBattleSol_CombatPower();
            }
        }

        /// <summary>
        /// On success the server sends one char sub-data type and value, stored before the military
        /// group dialog refreshes its warehouse-add view.
        /// </summary>
        public static void GS_SOLDIER_WAREHOUSE_ADD_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_ADD_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_ADD_ACK>();

            if(packet.i32Result == (int)PROTOCOL.GAME.GS_SOLDIER_WAREHOUSE_ADD_ACK.eRESULT.SUCCESS)
            {
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetCharSubData(packet.i32SubDataType, packet.i64SubDataValue);

                SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (solMilitaryGroupRenew_DLG != null)
                    solMilitaryGroupRenew_DLG.RefreshSolWarehouseAdd();
            }

            return ;
        }

        //------------------------------------------------------------------------------
        /// @brief		재탄생 설정
        //------------------------------------------------------------------------------
        public static void GS_SOLDIER_REINCARNATION_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Applies a reincarnation result; on success money and one char sub-data value are
            // stored before any soldier lookup, so they persist even when the early returns below
            // fire.
            PROTOCOL.GAME.GS_SOLDIER_REINCARNATION_SET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_REINCARNATION_SET_ACK>();

            if (packet.i32Result == (int)PROTOCOL.GAME.GS_SOLDIER_REINCARNATION_SET_ACK.eRESULT.SUCCESS)
            {
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = packet.i64CurMoney;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetCharSubData((int)packet.i32CharSubDataType, (long)packet.i64CharSubDataValue);

                NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (pkMyPersonInfo == null)
                    return;

                NkSoldierInfo pkSoldierInfo = pkMyPersonInfo.GetSoldierInfoFromSolID(packet.i64SolID);
                if (pkSoldierInfo == null)
                    return;

                #region 재탄생 결과 적용
                int i = 0;
                // Replaces each military level's battle skill with the unique and level arrays
                // from the packet, then sets experience, grade and level.
                for (i = 0; i < (int)eMILITARY_LEVELCOUNT.MAX_MILITARY_LEVEL; ++i)
                {
                    pkSoldierInfo.SetBattleSkillData(i, (int)packet.i32SkillUnique[i], (int)packet.i16SkillLevel[i]);
                }
                pkSoldierInfo.SetExp((long)packet.i64Exp);
                pkSoldierInfo.SetGrade((sbyte)packet.i8Grade);
                pkSoldierInfo.SetLevel((short)packet.i16Level);

                pkSoldierInfo.SetSolSubData((int)packet.i32SolSubDataType1, packet.i64SolSubDataValue1);

                // Class Change
                pkSoldierInfo.SetCharKind((int)packet.i32CharKind);

                //가면값이 설정된 경우 가면값이 보여지기때문에 가면값을 Set해준다.
                int face_charkind = 0;

                if (pkSoldierInfo.IsLeader())
                {
                    NrCharUser pkCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                    if (pkCharUser != null)
                    {
                        face_charkind = pkCharUser.GetCharKind();

                        int charkind = (int)packet.i32CharKind;
                        // The class-change path runs only with no face kind set (zero or less), a
                        // positive new kind and a kind different from the current one; e.g.
                        // current 10, new 20, face 0 calls SetClassChage(20), while face 5 or new
                        // 10 calls SetCharKind(charkind, false).
                        if (pkCharUser.GetFaceCharKind() <= 0 && charkind > 0 && charkind != pkCharUser.GetCharKind() )
                            pkCharUser.SetClassChage(charkind);
                        else
                            pkCharUser.SetCharKind(charkind, false);
                    }
                }


                #endregion

                SolMilitaryGroupRenew_DLG solmgdlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (solmgdlg != null)
                {
                    // The military group dialog shows the updated soldier and hides its
                    // reincarnation view.
                    solmgdlg.RefereshSelectSolInfo(pkSoldierInfo);
                    solmgdlg.SetShowReincarnation(false);
                }

                //  재설정 성공 연출
                if (0 < packet.i8ResultEffect)
                {
                    ReincarnationSuccessDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.REINCARNATIONSUCCESS_DLG) as ReincarnationSuccessDlg;
                    if (null != dlg)
                    {
                        dlg.SetResult(face_charkind, (int)packet.i32CharKind);
                    }
                }

            }
            else if (packet.i32Result == (int)PROTOCOL.GAME.GS_SOLDIER_REINCARNATION_SET_ACK.eRESULT.ERROR_DONT_MATCH_CLASS)
            {
				  //"해당 클래스로 변신할 수 없는 병사입니다."
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1157"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
            }
        }

        //------------------------------------------------------------------------------
        /// @brief		소환 관련
        //------------------------------------------------------------------------------
        public static void GS_TICKET_SELL_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Chooses the special recruit dialog or the normal recruit dialog from the flag, and
            // passes the deserializer too so the dialog can read whatever follows the header.
            PROTOCOL.GAME.GS_TICKET_SELL_INFO_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_TICKET_SELL_INFO_ACK>();

            if (packet != null)
            {
                // 천하무쌍 모집 또는 솔다 모집
                if (packet.bSpecailRecruit == true)
                {
                    SpecialRecruitDlg recruitDlgSpecial = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.INITHIRE_DLG) as SpecialRecruitDlg;

                    if (recruitDlgSpecial != null)
                    {
                        recruitDlgSpecial.SetTicketSellInfo(packet, kDeserializePacket);
                    }
                }
                else
                {
                    SolRecruitDlg recruitDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOL_RECRUIT_DLG) as SolRecruitDlg;

                    if (recruitDlg != null)
                    {
                        recruitDlg.SetTicketSellInfo(packet, kDeserializePacket);
                    }
                }

            }
        }

        //------------------------------------------------------------------------------
        /// @brief		무쌍화
        //------------------------------------------------------------------------------
        public static void GS_SOLAWAKENING_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLAWAKENING_INFO_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLAWAKENING_INFO_ACK>();

            // Uses LoadForm, the call this file falls back to when GetForm returns null, then
            // hands over the header and stream before refreshing the selected soldier.
            SolAwakeningDlg solAwakeningDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOLAWAKENING_DLG) as SolAwakeningDlg;
            if (solAwakeningDlg != null)
            {
                solAwakeningDlg.SetAwakeningInfo(packet, kDeserializePacket);
                solAwakeningDlg.UpdateSelelctSoldier();
            }

            return;
        }

        public static void GS_SOLAWAKENING_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLAWAKENING_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLAWAKENING_ACK>();

            return;
        }

        /// <summary>
        /// Applies up to three awakening stat changes to a soldier, then passes the packet to the
        /// awakening dialog if it is open; on failure nothing changes.
        /// </summary>
        public static void GS_SOLAWAKENING_STAT_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLAWAKENING_STAT_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLAWAKENING_STAT_ACK>();

            int i = 0;

            if (packet.i32Result == (int)PROTOCOL.GAME.GS_SOLAWAKENING_STAT_ACK.eRESULT.SUCCESS)
            {
                NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (pkMyPersonInfo != null)
                {
                    // The soldier is looked up in person info first and then in the ready soldier
                    // list, so soldiers in either place are updated.
                    NkSoldierInfo pkSoldierInfo = pkMyPersonInfo.GetSoldierInfoFromSolID(packet.i64SolID);
                    if (pkSoldierInfo == null)
                    {
                        pkSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(packet.i64SolID);
                    }

                    if (pkSoldierInfo != null)
                    {
                        for (i = 0; i < 3; ++i)
                        {
                            // Slots whose sub-data type is zero or less are unused; e.g. types {5,
                            // 0, 7} update only the first and third.
                            if (packet.i32SolSubDataType[i] <= 0)
                                continue;

                            pkSoldierInfo.SetSolSubData(packet.i32SolSubDataType[i], packet.i64SolSubDataValue[i]);
                        }
                    }
                }

                SolAwakeningDlg solAwakeningDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLAWAKENING_DLG) as SolAwakeningDlg;
                if (solAwakeningDlg != null)
                {
                    solAwakeningDlg.SetAwakeningStat(packet);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Like the stat handler but with a single sub-data pair, which sets the soldier's
        /// awakening value back; the same two-place lookup is used.
        /// </summary>
        public static void GS_SOLAWAKENING_RESET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLAWAKENING_RESET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLAWAKENING_RESET_ACK>();

            if (packet.i32Result == (int)PROTOCOL.GAME.GS_SOLAWAKENING_RESET_ACK.eRESULT.SUCCESS)
            {
                // 능력치 돌리기
                NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (pkMyPersonInfo != null)
                {
                    NkSoldierInfo pkSoldierInfo = pkMyPersonInfo.GetSoldierInfoFromSolID(packet.i64SolID);
                    if (pkSoldierInfo == null)
                    {
                        pkSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(packet.i64SolID);
                    }

                    if (pkSoldierInfo != null)
                    {
                        pkSoldierInfo.SetSolSubData(packet.i32SolSubDataType, packet.i64SolSubDataValue);
                    }

                }

                SolAwakeningDlg solAwakeningDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLAWAKENING_DLG) as SolAwakeningDlg;
                if (solAwakeningDlg != null)
                {
                    solAwakeningDlg.SetAwakeningReset(packet);
                }

            }
            else
            {
                return;
            }
        }

        //------------------------------------------------------------------------------
        /// @brief		도감
        //------------------------------------------------------------------------------
        public static void GS_SOLGUIDE_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Fills one guide-style dialog from i16Count SOLGUIDE_DATA records following the
            // header; the element type decides which dialog and which final setup call run.
            PROTOCOL.GAME.GS_SOLGUIDE_INFO_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLGUIDE_INFO_ACK>();

            if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.MYTH)
            {
                // The myth, legend and immortality branches share one dialog: it is taken if open
                // or loaded otherwise, cleared, refilled, and then gets SetLegend, SetEvolution or
                // SetIMMORTALITY in that order of branches.
                Myth_Evolution_Main_DLG kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;

                if (kMyth_Evolution_Main_DLG == null)
                {
                    kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
                }

                if (kMyth_Evolution_Main_DLG != null)
                {
                    kMyth_Evolution_Main_DLG.ClearMythSolInfo();
                    
                    // Clearing before the loop makes each reply replace the list instead of adding
                    // to an earlier one.
                    for (int i = 0; i < packet.i16Count; ++i)
                    {                      
                        SOLGUIDE_DATA mythSolGuiData = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
						kMyth_Evolution_Main_DLG.AddMythSolInfo(mythSolGuiData);
                    }

                    kMyth_Evolution_Main_DLG.SetLegend();
                }
            }
			else if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.LEGEND)
			{
				Myth_Evolution_Main_DLG kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
				
				if (kMyth_Evolution_Main_DLG == null)
				{
					kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
				}
				
				if (kMyth_Evolution_Main_DLG != null)
				{
					kMyth_Evolution_Main_DLG.ClearMythSolInfo();
					
					for (int i = 0; i < packet.i16Count; ++i)
					{
						SOLGUIDE_DATA mythSolGuiData = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
						kMyth_Evolution_Main_DLG.AddMythSolInfo(mythSolGuiData);
					}
					
					kMyth_Evolution_Main_DLG.SetEvolution();
				}
			}
			else if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.IMMORTALITY)
			{
				Myth_Evolution_Main_DLG kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
				
				if (kMyth_Evolution_Main_DLG == null)
				{
					kMyth_Evolution_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
				}
				
				if (kMyth_Evolution_Main_DLG != null)
				{
					kMyth_Evolution_Main_DLG.ClearMythSolInfo();
					
					for (int i = 0; i < packet.i16Count; ++i)
					{
						SOLGUIDE_DATA mythSolGuiData = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
						kMyth_Evolution_Main_DLG.AddMythSolInfo(mythSolGuiData);
					}
					
					kMyth_Evolution_Main_DLG.SetIMMORTALITY();
				}
			}
            else if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.SOLGUIDE)
            {
                // The guide dialog is cleared, refilled, set to this element type and shown before
                // any detail handling.
                SolGuide_Dlg kSolGuide_Dlg = (SolGuide_Dlg)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOLGUIDE_DLG);

                if (kSolGuide_Dlg != null)
                {
                    kSolGuide_Dlg.ClearSolGuideInfo();  
                                          
                    for (int i = 0; i < packet.i16Count; ++i)
                    {
                        SOLGUIDE_DATA solGuiData = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
                        kSolGuide_Dlg.AddSolGuideInfo(solGuiData);
                    }
                    
                    kSolGuide_Dlg.SetGuideGuiSet(packet.i8ElementType);
                    kSolGuide_Dlg.Show();               

                    //도감 클릭.
                    if (packet.i32CharKind > 0 && !NrTSingleton<UnityForms.FormsManager>.Instance.IsShow((G_ID)G_ID.SOLDETAIL_INFO_DLG))
                    {
                        // 이건 도감 클릭 해서 들어온 경우.
                        SolDetail_Info_Dlg kSolDetail_Info_Dlg = (SolDetail_Info_Dlg)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOLDETAIL_INFO_DLG);
                        
                        if (kSolDetail_Info_Dlg.Visible == false)
                        {
                            kSolDetail_Info_Dlg.Show();
                        }

                        SolSlotData _kSolSlotData = kSolGuide_Dlg.GetSolGuideData(packet.i32CharKind);
                        if (_kSolSlotData != null)
                        {
                            if (_kSolSlotData.i32KindInfo != 0)
                            {
                                kSolDetail_Info_Dlg.SetSolKind(_kSolSlotData);
                            }
                        }
                    }
                }
            }
            else if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.ALCHEMY_SOLDIER)
            {
                // For soldier alchemy the select dialog is set to the SOLDIER type before the
                // alchemy dialog reloads its open-soldier data and initializes.
                SoldierAlchemySelect_DLG kSoldierAlchemySelect_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOLDIER_ALCHEMY_SELECT_DLG) as SoldierAlchemySelect_DLG;
                if(kSoldierAlchemySelect_DLG != null)
                {
                    kSoldierAlchemySelect_DLG.Set_Init(SoldierAlchemySelect_DLG.eALCHEMY_SELECT_TYPE.SOLDIER);
                }
                SoldierAlchemy_DLG kSoldierAlchemy_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOLDIER_ALCHEMY_DLG) as SoldierAlchemy_DLG;

                if (kSoldierAlchemy_DLG != null)
                {
                    kSoldierAlchemy_DLG.Clear_SoldierOpenData();
                    for(int i = 0; i < packet.i16Count ; i++)
                    {
                        SOLGUIDE_DATA soldierAlchemyInfo = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
                        kSoldierAlchemy_DLG.Add_SoldierOpenData(soldierAlchemyInfo);
                    }
                    kSoldierAlchemy_DLG.Set_Init();
                }
            }
            else if (packet.i8ElementType == (sbyte)SolGuide_Dlg.AWAKEN_ELEMENT.ALCHEMY_DEMIGOD)
            {
                DemigodAlchemy_DLG kDemigodAlchemy_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.DEMIGOD_ALCHEMY_DLG) as DemigodAlchemy_DLG;
                if(kDemigodAlchemy_DLG != null)
                {
                    // Only each record's char kind is kept, as a limit entry in the demigod
                    // alchemy dialog, before it initializes.
                    for(int i = 0 ; i < packet.i16Count ; i++)
                    {
                        SOLGUIDE_DATA soldierAlchemyInfo = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
                        kDemigodAlchemy_DLG.Add_LimitSoldier(soldierAlchemyInfo.i32CharKind);
                    }
                    kDemigodAlchemy_DLG.Set_Init();
                }
            }
        }
        



        //------------------------------------------------------------------------------
        /// @brief		병사 도전 랭킹
        //------------------------------------------------------------------------------
        public static void GS_SOLBOARD_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            // Most board handlers below update a dialog only if it is already open; with it closed
            // the packet is read and dropped.
            PROTOCOL.GAME.GS_SOLBOARD_INFO_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_INFO_GET_ACK>();

            SolBoardDLG kSolBoardDLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DLG) as SolBoardDLG;
            
            if (kSolBoardDLG != null)
            {
                kSolBoardDLG.Set_GS_SOLBOARD_INFO_GET_ACK(packet, kDeserializePacket);
            }

            return;
        }

        public static void GS_SOLBOARD_POINT_SET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_POINT_SET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_POINT_SET_ACK>();

			SolBoardDLG kSolBoardDLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DLG) as SolBoardDLG;
            
            if (kSolBoardDLG != null)
            {
                kSolBoardDLG.Set_GS_SOLBOARD_POINT_SET_ACK(packet);
            }

            return;
        }

        public static void GS_SOLBOARD_SOLRANK_GET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_SOLRANK_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_SOLRANK_GET_ACK>();

            // The rank dialog is taken with LoadForm instead of GetForm, the only board handler
            // here to do so.
            SolBoard_SolRankDLG kSolBoard_SolRankDLG = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm((G_ID)G_ID.SOL_BOARD_SOL_DLG) as SolBoard_SolRankDLG;
            if (kSolBoard_SolRankDLG != null)
            {
				kSolBoard_SolRankDLG.Set_GS_SOLBOARD_SOLRANK_GET_ACK(packet, kDeserializePacket);
            }

            return;
        }

        public static void GS_SOLBOARD_TALK_LIST_GET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_TALK_LIST_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_TALK_LIST_GET_ACK>();

			SolBoardDLG kSolBoardDLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DLG) as SolBoardDLG;
            
            if (kSolBoardDLG != null)
            {
                kSolBoardDLG.Set_GS_SOLBOARD_TALK_LIST_GET_ACK(packet, kDeserializePacket);
            }

            return;
        }

        public static void GS_SOLBOARD_COMMENT_LIST_GET_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_COMMENT_LIST_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_COMMENT_LIST_GET_ACK>();

            SolBoard_DetailDlg kSolBoard_DetailDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
            
            if (kSolBoard_DetailDlg != null)
            {
                kSolBoard_DetailDlg.Set_GS_SOLBOARD_COMMENT_LIST_GET_ACK(packet, kDeserializePacket);
            }

            return;
        }

        public static void GS_SOLBOARD_TALK_ADD_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_TALK_ADD_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_TALK_ADD_ACK>();

            // Any nonzero result counts as failure and shows a notify message; on success the
            // board input is cleared and the talk list is requested again so the new post appears.
            if (packet.i32Result != 0)
            {
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
                return;
            }
            
            // 성공 콤포넌트 수정
            SolBoardDLG kSolBoardDLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DLG) as SolBoardDLG;
            
            if (kSolBoardDLG != null)
            {
                kSolBoardDLG.InitInputText();
                kSolBoardDLG.Send_GS_SOLBOARD_TALK_LIST_GET_REQ(0, false, true);
            }      	
        }

        public static void GS_SOLBOARD_TALK_DETAIL_GET_ACK(NkDeserializePacket kDeserializePacket)        
        {
			PROTOCOL.GAME.GS_SOLBOARD_TALK_DETAIL_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_TALK_DETAIL_GET_ACK>();

            SolBoard_DetailDlg kSolBoard_DetailDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
			if (kSolBoard_DetailDlg != null)
            {
                kSolBoard_DetailDlg.Set_GS_SOLBOARD_TALK_DETAIL_GET_ACK(packet, kDeserializePacket);

            }

            return;
        }

        public static void GS_SOLBOARD_COMMENT_ADD_ACK(NkDeserializePacket kDeserializePacket)        
        {
            PROTOCOL.GAME.GS_SOLBOARD_COMMENT_ADD_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_COMMENT_ADD_ACK>();

			// A nonzero result leaves the detail dialog as it is; on success its input is cleared
			// and the detail is requested again so the new comment appears.
			if (packet.i32Result != 0)
			{
				//error
				return;
			}

            SolBoard_DetailDlg kSolBoard_DetailDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm((G_ID)G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
			if (kSolBoard_DetailDlg != null)
			{
                kSolBoard_DetailDlg.SetEmptyInputText();
				kSolBoard_DetailDlg.Send_GS_SOLBOARD_TALK_DETAIL_GET_REQ();
			}

            return;
        }
	}
}
