/*
 * Handles server packets for the player's own character: load and login data, extra character
 * data, intro messages, relogin, story-comment notices and sweep-battle results. Each handler
 * pulls a fixed header with GetPacket and then reads the records that follow it, looping as many
 * times as the header's counts say, so the read order and counts must match what the server wrote.
 * The data goes into shared singletons, chiefly NkCharManager's my-character info, and into open
 * forms, which are refreshed, closed or loaded as the data lands. Story-comment IDs persist across
 * sessions in PlayerPrefs under a key built from the character name.
 */
using GameMessage;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
    internal partial class NrReceiveGame
    {
        /// <summary>
        /// Raises the story-chat notice when the server reports a newer latest story comment than
        /// the one last saved for this character. The saved ID lives in PlayerPrefs under the
        /// character name plus "NewCommentID", so each character on the device keeps its own value.
        /// </summary>
        public static void GS_NEWSTORYCOMMENT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_NEWSTORYCOMMENT_ACK pCTtmp = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_NEWSTORYCOMMENT_ACK>();
            // Without the person info there is no name to build the key from, so the handler
            // stops.
            NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (charPersonInfo == null)
            {
                return;
            }
            string charName = charPersonInfo.GetCharName();
            // Only IDs of zero or more are handled; -1 and below leave the saved value unchanged.
            if (-1L < pCTtmp.nNewLastStoryCommentID)
            {
                // The first ID ever seen is stored without a notice, so a character with no saved
                // value does not start with the flag raised.
                if (!UnityEngine.PlayerPrefs.HasKey(charName + "NewCommentID"))
                {
                    UnityEngine.PlayerPrefs.SetString(charName + "NewCommentID", pCTtmp.nNewLastStoryCommentID.ToString());
                }
                else
                {
                    // The stored string is parsed back to a long and compared strictly: with 40
                    // saved, a reported 42 raises the notice and saves 42, while 40 or 38 changes
                    // nothing.
                    long num = long.Parse(UnityEngine.PlayerPrefs.GetString(charName + "NewCommentID"));
                    if (pCTtmp.nNewLastStoryCommentID > num)
                    {
                        // The flag is set on the shared UI data, and the main menu is told to
                        // redraw its notice only if it is already loaded; the new ID is saved
                        // afterwards so the same comment is not announced again.
                        NrTSingleton<UIDataManager>.Instance.NoticeStoryChat = true;
                        MainMenuDlg mainMenuDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG) as MainMenuDlg;
                        if (null != mainMenuDlg)
                        {
                            mainMenuDlg.Update_StoryChatNotice();
                        }
                        UnityEngine.PlayerPrefs.SetString(charName + "NewCommentID", pCTtmp.nNewLastStoryCommentID.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Passes the Babel tower sweep reply straight to SweepBattleManager, which reads the
        /// packet itself.
        /// </summary>
        public static void GS_SWEEPBATTLE_BABELTOWER_ACK(NkDeserializePacket kDeserializePacket)
        {
            NrTSingleton<SweepBattleManager>.Instance.RECV_GS_SWEEPBATTLE_BABELTOWER_ACK(kDeserializePacket);
        }

        /// <summary>
        /// Applies an adventure sweep result: updates the stored play count for the quest and
        /// difficulty, then rebuilds the sweep result form and the random item box form from the
        /// soldier and reward records that follow the header.
        /// </summary>
        public static void GS_ADVENTURE_SWEEPBATTLE_RESULT_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_ADVENTURE_SWEEPBATTLE_RESULT_NFY pCTtmp = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ADVENTURE_SWEEPBATTLE_RESULT_NFY>();
            // A nonzero result is reported to SweepBattleManager, but processing carries on; the
            // count checks below decide whether anything is shown.
            if (pCTtmp.i8Result != 0)
            {
                NrTSingleton<SweepBattleManager>.Instance.ServerError(pCTtmp.i8Result);
            }
            // Any of the soldier, sweep or reward counts being zero or negative ends the handler
            // before the play info or forms are touched.
            if (0 >= pCTtmp.i8SolCount)
            {
                return;
            }
            if (0 >= pCTtmp.i8SweepCount)
            {
                return;
            }
            if (0 >= pCTtmp.i8RewardCount)
            {
                return;
            }
            // Looks up the stored play info for this difficulty and quest; when none exists a new
            // entry is built from the packet's keys, and either way the play count is taken from
            // the packet before SetPlayerAdventure_PlayInfo stores it.
            global::GAME.USER_ADVENTURE_PLAY_INFO user_ADVENTURE_PLAY_INFO = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetPlayerAdventure_PlayInfo(pCTtmp.ui8Difficulty, pCTtmp.i32QuestUnique);
            if (user_ADVENTURE_PLAY_INFO == null)
            {
                user_ADVENTURE_PLAY_INFO = new global::GAME.USER_ADVENTURE_PLAY_INFO();
                user_ADVENTURE_PLAY_INFO.i32QuestUnique = pCTtmp.i32QuestUnique;
                user_ADVENTURE_PLAY_INFO.ui8Difficulty = pCTtmp.ui8Difficulty;
                user_ADVENTURE_PLAY_INFO.ui8PlayCount = pCTtmp.ui8PlayCount;
            }
            else
            {
                user_ADVENTURE_PLAY_INFO.ui8PlayCount = pCTtmp.ui8PlayCount;
            }
            NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().SetPlayerAdventure_PlayInfo(user_ADVENTURE_PLAY_INFO);
            // The sweep dialog is closed and any existing result form is closed and loaded again,
            // so the records below go into a freshly loaded result form, not into one left over
            // from an earlier sweep.
            AdventureSweepDlg adventureSweepDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_SWEEP_DLG) as AdventureSweepDlg;
            if (null != adventureSweepDlg)
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENTURE_SWEEP_DLG);
            }
            SweepBattle_Result sweepBattle_Result = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SWEEPBATTLE_RESULT_DLG) as SweepBattle_Result;
            if (null != sweepBattle_Result)
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SWEEPBATTLE_RESULT_DLG);
            }
            sweepBattle_Result = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SWEEPBATTLE_RESULT_DLG) as SweepBattle_Result);
            if (null == sweepBattle_Result)
            {
                return;
            }
            sweepBattle_Result.SetRepeatType(eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_ADVENTURE);
            // If either form fails to load, the handler returns before reading the soldier and
            // reward records.
            Item_Box_Random_Result_Dlg item_Box_Random_Result_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BOX_RESULT_RANDOM_DLG) as Item_Box_Random_Result_Dlg;
            if (null == item_Box_Random_Result_Dlg)
            {
                return;
            }
            // Soldier records come first and reward records after them, matching the order they
            // follow the header; each reward goes both to the result form and to the item box
            // form.
            for (int i = 0; i < (int)pCTtmp.i8SolCount; i++)
            {
                GAME.GS_BATTLE_NEWRESULT_SOLDIER gs_BATTLE_NEWRESULT_SOLDIER = kDeserializePacket.GetPacket<GAME.GS_BATTLE_NEWRESULT_SOLDIER>();
                sweepBattle_Result.AddSolInfo(gs_BATTLE_NEWRESULT_SOLDIER);
            }
            for (int j = 0; j < (int)pCTtmp.i8RewardCount; j++)
            {
                PROTOCOL.GAME.GS_SWEEPBATTLE_REWARD_DATA gs_SWEEPBATTLE_REWARD_DATA = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SWEEPBATTLE_REWARD_DATA>();
                sweepBattle_Result.AddRewardInfo(gs_SWEEPBATTLE_REWARD_DATA);
                item_Box_Random_Result_Dlg.SetData(gs_SWEEPBATTLE_REWARD_DATA);
            }
            // The repeat button and both forms are shown only after all records are added.
            sweepBattle_Result.SetRepeatButton(eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_ADVENTURE);
            sweepBattle_Result.ShowSweepBattleResult();
            item_Box_Random_Result_Dlg.ShowSweepBattleResult();
        }

        /// <summary>
        /// Sets up the player's own character after the game server's load notice. The header is
        /// followed by a make-char record, a sub-character record, i16PlayerSkillNum player skill
        /// records and i32tLeaderSkillCount leader skill records, read in that order.
        /// </summary>
        public static void GS_LOAD_CHAR_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_LOAD_CHAR_NFY gs_LOAD_CHAR_NFY = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_LOAD_CHAR_NFY>();
            global::GAME.NEW_MAKECHAR_INFO new_MAKECHAR_INFO = kDeserializePacket.GetPacket<global::GAME.NEW_MAKECHAR_INFO>();
            // Server time and the client's realtimeSinceStartup are stored together, so
            // PublicMethod holds a server time and the client clock reading taken at the same
            // moment, along with the UTC offset.
            PublicMethod.SERVERTIME = gs_LOAD_CHAR_NFY.nServerTime;
            PublicMethod.CLIENTTIME = UnityEngine.Time.realtimeSinceStartup;
            PublicMethod.UTCDIFFTIME = gs_LOAD_CHAR_NFY.nUTCDiffTime;
            // The game-world flag is set and the own character is built from the header and the
            // make-char record before character 1 is looked up below.
            NrTSingleton<NkClientLogic>.Instance.SetGameWorld(true);
            NrTSingleton<NkCharManager>.Instance.SetMyChar(gs_LOAD_CHAR_NFY);
            NrTSingleton<NkCharManager>.Instance.SetChar(new_MAKECHAR_INFO, false, false);
            NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (nrCharUser != null)
            {
                NkCharIDInfo idinfo = nrCharUser.GetIDInfo();
                if (idinfo != null)
                {
                    // The world ID and the base appearance part are copied onto character 1 when
                    // it is a NrCharUser.
                    idinfo.m_nWorldID = gs_LOAD_CHAR_NFY.WorldID;
                }
                NrPersonInfoUser nrPersonInfoUser = nrCharUser.GetPersonInfo() as NrPersonInfoUser;
                nrPersonInfoUser.SetBasePart(gs_LOAD_CHAR_NFY.kPartInfo.m_kBasePart);
            }
            UnityEngine.Debug.LogWarning("PersonID :" + gs_LOAD_CHAR_NFY.PersonID);
            // The sub-character record is read even when character 1 is missing, which keeps the
            // records after it in step.
            global::GAME.SUBCHAR_INFO packet = kDeserializePacket.GetPacket<global::GAME.SUBCHAR_INFO>();
            if (nrCharUser != null)
            {
                nrCharUser.SetSubCharKindFromList(packet.i32SubCharKind);
            }
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            if (myCharInfo != null)
            {
                // Each skill record passes its unique and level to SetUserPlayerSkill.
                for (int i = 0; i < (int)gs_LOAD_CHAR_NFY.i16PlayerSkillNum; i++)
                {
                    global::GAME.USER_PLAYERSKILL user_PLAYERSKILL = kDeserializePacket.GetPacket<global::GAME.USER_PLAYERSKILL>();
                    myCharInfo.SetUserPlayerSkill(user_PLAYERSKILL.i32SkillUnique, user_PLAYERSKILL.i32SkillLevel);
                }
            }

            // Leader skill records are added one by one through ADD_LEADERSKLL.
            for (int i = 0; i < gs_LOAD_CHAR_NFY.i32tLeaderSkillCount; ++i)
            {
                global::GAME.LEADER_SOLDIER_SKILL_DATA data = kDeserializePacket.GetPacket<global::GAME.LEADER_SOLDIER_SKILL_DATA>();
                myCharInfo.ADD_LEADERSKLL(data);
            }

            // Marks the connection as live, fills activity to its maximum and copies the ranking,
            // colosseum, InfiBattleReward and BabelAbyssClearFloor values from the header.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_bGameConnected = true;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetActivityMax();
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.PlunderRank = gs_LOAD_CHAR_NFY.m_nPlunderRank;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ColosseumGrade = gs_LOAD_CHAR_NFY.m_nColosseumGrade;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ColosseumGradePoint = gs_LOAD_CHAR_NFY.m_nColosseumGradePoint;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ColosseumOldGrade = gs_LOAD_CHAR_NFY.m_nColosseumOldGrade;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ColosseumOldRank = gs_LOAD_CHAR_NFY.m_nColosseumOldRank;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ColosseumWinCount = gs_LOAD_CHAR_NFY.m_nColosseumWinCount;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleReward = gs_LOAD_CHAR_NFY.m_i8RankingReward;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.BabelAbyssClearFloor = gs_LOAD_CHAR_NFY.i16BabelAbyssClearFloor;

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NewColosseumGrade = gs_LOAD_CHAR_NFY.ui8NewColosseumGrade;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NewColosseumPoint = gs_LOAD_CHAR_NFY.i32NewColosseumPoint;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NewColosseumRank = gs_LOAD_CHAR_NFY.i32NewColosseumRank;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.NewColosseumTotalUserCount = gs_LOAD_CHAR_NFY.i32NewColosseumTotalUserCount;
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.IsCanGetNewColosseumReward = gs_LOAD_CHAR_NFY.bIsCanGetNewColosseumReward;
            // The client logic is told it is ready for responses and that the game server login
            // step is over, before the tutorial guide check runs.
            NrTSingleton<NkClientLogic>.Instance.SetReadyResponse(true);
            NrTSingleton<NkClientLogic>.Instance.SetLoginGameServer(false);
            UnityEngine.Debug.LogWarning("========== GS_LOAD_CHAR_NFY : SetLoginGameServer false ----- ");
            NrTSingleton<GameGuideManager>.Instance.Update(GameGuideCheck.TUTORIAL);
            // The character name and level are passed to the Tapjoy SDK.
            TapjoyUnity.Tapjoy.SetUserID(nrCharUser.GetCharName());
            TapjoyUnity.Tapjoy.SetUserLevel(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetLevel());
            NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (charPersonInfo != null)
            {
                // The level is also saved to PlayerPrefs under NrPrefsKey.PLAYER_LEVEL.
                UnityEngine.PlayerPrefs.SetInt(NrPrefsKey.PLAYER_LEVEL, charPersonInfo.GetLevel(0L));
            }
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.HP_Auth = gs_LOAD_CHAR_NFY.i32HP_Auth;
            System_Option_Dlg system_Option_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_OPTION_DLG) as System_Option_Dlg;
            if (system_Option_Dlg != null)
            {
                system_Option_Dlg.CheckColosseumInvite();
            }
            // When the map index from the header's map unique is none of 2, 60, 4 and 61, and the
            // local patch level differs from the maximum, the maximum is saved and ReLogin(false)
            // is started.
            int mapIndexFromUnique = NrTSingleton<MapManager>.Instance.GetMapIndexFromUnique(gs_LOAD_CHAR_NFY.MapUnique);
            if (mapIndexFromUnique != 2 && mapIndexFromUnique != 60 && mapIndexFromUnique != 4 && mapIndexFromUnique != 61)
            {
                if (NPatch.Launcher.Instance.LocalPatchLevel != NPatch.Launcher.Instance.PatchLevelMax)
                {
                    NPatch.Launcher.Instance.SavePatchLevel(NPatch.Launcher.Instance.PatchLevelMax);
                    NrTSingleton<NrMainSystem>.Instance.ReLogin(false);
                }
            }
            // Asks the server for the inquiry answer count with an empty request.
            GAME.GS_INQUIRE_ANSWER_COUNT_REQ req = new GAME.GS_INQUIRE_ANSWER_COUNT_REQ();
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_INQUIRE_ANSWER_COUNT_REQ, req);

            // The debt state arrives as a signed byte and is cast to eDEBT_STATE.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.DebtState = (global::GAME.eDEBT_STATE)gs_LOAD_CHAR_NFY.i8DebtState;
        }

        /// <summary>
        /// Loads the login-time data sets of the own character. After the header come sub data,
        /// month data, week data, detail, treasure map, event hero, VIP and agit NPC records, each
        /// run sized by its count in the header, and every loop must keep this order.
        /// </summary>
        public static void GS_CHAR_LOGINDATAINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_CHAR_LOGINDATAINFO_NFY gs_CHAR_LOGINDATAINFO_NFY = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CHAR_LOGINDATAINFO_NFY>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            // The military group form is fetched before any records are read and refreshed once
            // the event hero data is in place.
            SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
            for (int i = 0; i < gs_CHAR_LOGINDATAINFO_NFY.nSubDataCount; i++)
            {
                PROTOCOL.GAME.CHARACTER_SUBDATA cHARACTER_SUBDATA = kDeserializePacket.GetPacket<PROTOCOL.GAME.CHARACTER_SUBDATA>();
                // Each sub data value is stored and then handed to ResultCharSubData with 0 as the
                // last argument; detail values below follow the same store-then-result pattern
                // with two arguments.
                myCharInfo.SetCharSubData(cHARACTER_SUBDATA.nSubDataType, cHARACTER_SUBDATA.nSubDataValue);
                myCharInfo.ResultCharSubData(cHARACTER_SUBDATA.nSubDataType, cHARACTER_SUBDATA.nSubDataValue, 0L);
            }
            for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nMonthDataCount; j++)
            {
                PROTOCOL.GAME.CHAR_MONTHDATA_INFO cHAR_MONTHDATA_INFO = kDeserializePacket.GetPacket<PROTOCOL.GAME.CHAR_MONTHDATA_INFO>();
                myCharInfo.SetCharMonthData(cHAR_MONTHDATA_INFO.nType, cHAR_MONTHDATA_INFO.nValue);
            }
            for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nWeekDataCount; j++)
            {
                PROTOCOL.GAME.CHAR_WEEKDATA_INFO cHAR_WEEKDATA_INFO = kDeserializePacket.GetPacket<PROTOCOL.GAME.CHAR_WEEKDATA_INFO>();
                myCharInfo.SetCharWeekData(cHAR_WEEKDATA_INFO.nType, cHAR_WEEKDATA_INFO.nValue);
            }
            for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nDetailinfoCount; j++)
            {
                PROTOCOL.GAME.CHAR_DETAIL_INFO cHAR_DETAIL_INFO = kDeserializePacket.GetPacket<PROTOCOL.GAME.CHAR_DETAIL_INFO>();
                myCharInfo.SetCharDetail(cHAR_DETAIL_INFO.nType, cHAR_DETAIL_INFO.nValue);
                myCharInfo.ResultCharDetail(cHAR_DETAIL_INFO.nType, cHAR_DETAIL_INFO.nValue);
            }
            // Treasure map data is cleared first, so the list holds exactly the map indexes in
            // this packet.
            myCharInfo.ClearTreasureMapData();
            for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nTreasureCount; j++)
            {
                global::GAME.TREASURE_MAPDATA tREASURE_MAPDATA = kDeserializePacket.GetPacket<global::GAME.TREASURE_MAPDATA>();
                myCharInfo.AddTreasureMapData(tREASURE_MAPDATA.i32MapIndex);
            }
            // With no treasure maps, the treasure alarm guide is reset to an empty string and
            // zeros.
            if (gs_CHAR_LOGINDATAINFO_NFY.nTreasureCount == 0)
            {
                GameGuideTreasureAlarm gameGuideTreasureAlarm = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.TREASURE_ALARM) as GameGuideTreasureAlarm;
                if (gameGuideTreasureAlarm != null)
                {
                    gameGuideTreasureAlarm.SetInfo(string.Empty, 0, 0);
                }
            }
            // Event hero data is cleared and rebuilt the same way.
            NrTSingleton<NrTableEvnetHeroManager>.Instance.EventHeroDataClear();
            for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nEventHeroCount; j++)
            {
                global::GAME.EVENT_HEROINFO eVENT_HEROINFO = kDeserializePacket.GetPacket<global::GAME.EVENT_HEROINFO>();
                NrTSingleton<NrTableEvnetHeroManager>.Instance.SetServerEventHero(eVENT_HEROINFO);
            }
            if (null != solMilitaryGroupRenew_DLG)
            {
                solMilitaryGroupRenew_DLG.RefreshSolList();
            }
            // The record type for the VIP run depends on IsVipChina: China VIP records or ordinary
            // VIP records, both counted by nVipDataCount, and the matching table is cleared before
            // it is filled.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsVipChina())
            {
                NrTSingleton<NrTableVipManager>.Instance.ClearChinaVipInfo();
                for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nVipDataCount; j++)
                {
                    global::GAME.CHINA_VIP_INFODATA cHINA_VIP_INFODATA = kDeserializePacket.GetPacket<global::GAME.CHINA_VIP_INFODATA>();
                    NrTSingleton<NrTableVipManager>.Instance.AddChinaVipInfo(cHINA_VIP_INFODATA);
                }
            }
            else
            {
                NrTSingleton<NrTableVipManager>.Instance.VipDataClear();
                for (int j = 0; j < gs_CHAR_LOGINDATAINFO_NFY.nVipDataCount; j++)
                {
                    global::GAME.VIP_INFODATA vIP_INFODATA = kDeserializePacket.GetPacket<global::GAME.VIP_INFODATA>();
                    NrTSingleton<NrTableVipManager>.Instance.AddVipInfo(vIP_INFODATA);
                }
            }

            // When VIP data arrived and IsWillSpend holds, the activity time is reset to now,
            // activity is filled to its maximum and the VIP extra activity time is recomputed.
            if (gs_CHAR_LOGINDATAINFO_NFY.nVipDataCount > 0 && myCharInfo != null)
            {
                if (NrTSingleton<ContentsLimitManager>.Instance.IsWillSpend())
                {
                    myCharInfo.SetActivityTime(PublicMethod.GetCurTime());
                    myCharInfo.SetActivityMax();
                    myCharInfo.RefreshVipActivityAddTime();
                }
            }
            // Agit NPC sub data is cleared and rebuilt from the last records of the packet.
            NrTSingleton<NewGuildManager>.Instance.ClearAgitNPCSubData();
            for (int i = 0; i < gs_CHAR_LOGINDATAINFO_NFY.nAgitNpcCount; ++i)
            {
                AGIT_NPC_SUB_DATA data = kDeserializePacket.GetPacket<AGIT_NPC_SUB_DATA>();
                NrTSingleton<NewGuildManager>.Instance.AddAgitNPCData(data);
            }
        }

        /// <summary>
        /// Loads the remaining character data: intro message, story comment ID, bounty hunt,
        /// vouchers, pop-up shop, guild agit reset info, adventure stars, new bounty hunt and
        /// adventure play info. The records follow the header in the order of the loops, one of
        /// them optional.
        /// </summary>
        public static void GS_CHAR_ETCDATAINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_CHAR_ETCDATAINFO_NFY gs_CHAR_ETCDATAINFO_NFY = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CHAR_ETCDATAINFO_NFY>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            myCharInfo.IntroMsg = TKString.NEWString(gs_CHAR_ETCDATAINFO_NFY.szIntroMsg);
            // The name stays empty when person info is missing, so the PlayerPrefs key is just
            // "NewCommentID" in that case.
            string text = string.Empty;
            if (charPersonInfo != null)
            {
                text = charPersonInfo.GetCharName();
            }
            // Same check as in GS_NEWSTORYCOMMENT_ACK, except that only the notice flag is set and
            // the main menu is not asked to redraw.
            if (0L <= gs_CHAR_ETCDATAINFO_NFY.nNewLastStoryCommentID)
            {
                if (!UnityEngine.PlayerPrefs.HasKey(text + "NewCommentID"))
                {
                    UnityEngine.PlayerPrefs.SetString(text + "NewCommentID", gs_CHAR_ETCDATAINFO_NFY.nNewLastStoryCommentID.ToString());
                }
                else
                {
                    long num = long.Parse(UnityEngine.PlayerPrefs.GetString(text + "NewCommentID"));
                    if (gs_CHAR_ETCDATAINFO_NFY.nNewLastStoryCommentID > num)
                    {
                        NrTSingleton<UIDataManager>.Instance.NoticeStoryChat = true;
                        UnityEngine.PlayerPrefs.SetString(text + "NewCommentID", gs_CHAR_ETCDATAINFO_NFY.nNewLastStoryCommentID.ToString());
                    }
                }
            }

            // Bounty hunt clear info is cleared and rebuilt, then the client NPCs are updated, the
            // result form is closed and an open bounty hunting form reloads its data.
            NrTSingleton<BountyHuntManager>.Instance.CheckBountyHuntInfoNPCCharKind();
            myCharInfo.ClearBountyHuntClearInfo();
            myCharInfo.BountyHuntUnique = gs_CHAR_ETCDATAINFO_NFY.nBountyHuntUnique;
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.nBountyHuntCount; i++)
            {
                BOUNTYHUNT_CLEARINFO packet = kDeserializePacket.GetPacket<BOUNTYHUNT_CLEARINFO>();
                myCharInfo.AddBountyHuntClearInfo(packet);
            }
            NrTSingleton<BountyHuntManager>.Instance.UpdateClientNpc(0);
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BOUNTYHUNTING_CHARRESULT_DLG);
            BountyHuntingDlg bountyHuntingDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOUNTYHUNTING_DLG) as BountyHuntingDlg;
            if (null != bountyHuntingDlg)
            {
                bountyHuntingDlg.SetData();
            }

            // Voucher data is cleared and refilled; pop-up shop records are passed one at a time
            // to Set_ServerValue with no clear before them.
            myCharInfo.ClearVoucherData();
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.nVoucherCount; i++)
            {
                VOUCHER_DATA packet = kDeserializePacket.GetPacket<VOUCHER_DATA>();
                myCharInfo.AddVoucherData(packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.nItemShop_PopUpShopCount; i++)
            {
                POPUPSHOP_DATA packet = kDeserializePacket.GetPacket<POPUPSHOP_DATA>();
                NrTSingleton<ItemMallPoPupShopManager>.Instance.Set_ServerValue(packet);
            }
            // The member daily reset record is present only when this flag is set, so it is read
            // only then to keep the records after it aligned.
            if (gs_CHAR_ETCDATAINFO_NFY.bIsExistNewGuildAgitCollectionData)
            {
                PROTOCOL.GAME.MEMBER_DAILYRESET_INFO packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.MEMBER_DAILYRESET_INFO>();
                NrTSingleton<NewGuildManager>.Instance.SetMemberDailyResetInfo(packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.nAdventure_ClearStarCount; i++)
            {
                AdventureManager.ADVENTURE_CLEARSTAR_INFO packet = kDeserializePacket.GetPacket<AdventureManager.ADVENTURE_CLEARSTAR_INFO>();
                // Each clear star record is filed under the difficulty taken from its own
                // ui8Difficulty.
                NrTSingleton<AdventureManager>.Instance.InsertAdventureClearStarInfo((global::GAME.eADVENTURE_MODE)packet.ui8Difficulty, packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.nAdventure_Act_ClearStarCount; i++)
            {
                AdventureManager.ADVENTURE_ACT_CLEARSTAR_INFO packet = kDeserializePacket.GetPacket<AdventureManager.ADVENTURE_ACT_CLEARSTAR_INFO>();
                // Acts are numbered from 1 while the array's second index starts at 0: difficulty
                // 0, act 3 writes m_i32LastRewardStarCount[0, 2].
                NrTSingleton<AdventureManager>.Instance.m_i32LastRewardStarCount[(int)packet.ui8Difficulty, packet.i32Act - 1] = packet.i32ClearStar;
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.NewBountyHuntCurCnt; ++i)
            {
                PROTOCOL.NEWBOUNTYHUNT_CURRENT packet = kDeserializePacket.GetPacket<PROTOCOL.NEWBOUNTYHUNT_CURRENT>();
                myCharInfo.AddNewBountyHuntCurInfo(packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.NewBountyHuntKindCnt; ++i)
            {
                PROTOCOL.NEWBOUNTY_KIND packet = kDeserializePacket.GetPacket<PROTOCOL.NEWBOUNTY_KIND>();
                // The loop index is passed with each kind record, so the records fill slots 0, 1,
                // 2 and so on in arrival order.
                myCharInfo.AddNewBountyHuntKindInfo(i, packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.NewBountyHuntClearInfoCnt; ++i)
            {
                PROTOCOL.NEWBOUNTYHUNT_CLEARINFO packet = kDeserializePacket.GetPacket<PROTOCOL.NEWBOUNTYHUNT_CLEARINFO>();
                myCharInfo.AddNewBountyHuntClearInfo(packet);
            }
            for (int i = 0; i < gs_CHAR_ETCDATAINFO_NFY.i32UserAdventurePlayInfoCount; ++i)
            {
                // Each adventure play info record is stored through SetPlayerAdventure_PlayInfo,
                // the same call the sweep result handler uses.
                global::GAME.USER_ADVENTURE_PLAY_INFO packet = kDeserializePacket.GetPacket<global::GAME.USER_ADVENTURE_PLAY_INFO>();
                myCharInfo.SetPlayerAdventure_PlayInfo(packet);
            }
        }

        /// <summary>
        /// Replaces the own intro message with the one pushed by the server, converted by
        /// TKString.NEWString; no form is refreshed.
        /// </summary>
        public static void GS_CHARACTER_INTRO_MSG_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_CHARACTER_INTRO_MSG_NFY gs_CHARACTER_INTRO_MSG_NFY = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CHARACTER_INTRO_MSG_NFY>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            myCharInfo.IntroMsg = TKString.NEWString(gs_CHARACTER_INTRO_MSG_NFY.szIntromsg);
        }

        /// <summary>
        /// Stores the intro message confirmed by the server and shows it in the main menu if that
        /// form is loaded.
        /// </summary>
        public static void GS_CHARACTER_INTRO_MSG_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_CHARACTER_INTRO_MSG_SET_ACK gs_CHARACTER_INTRO_MSG_SET_ACK = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CHARACTER_INTRO_MSG_SET_ACK>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            myCharInfo.IntroMsg = TKString.NEWString(gs_CHARACTER_INTRO_MSG_SET_ACK.szIntromsg);
            MainMenuDlg mainMenuDlg = (MainMenuDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG);
            if (mainMenuDlg != null)
            {
                mainMenuDlg.SetItroMsg(myCharInfo.IntroMsg);
            }
        }

        /// <summary>
        /// Restores the own character after a relogin: world ID, person ID, base part and state on
        /// character 1, and person ID, money and map unique on the my-character info.
        /// </summary>
        public static void GS_CLIENT_RELOGIN_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_CLIENT_RELOGIN_ACK gs_CLIENT_RELOGIN_ACK = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CLIENT_RELOGIN_ACK>();
            NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (nrCharUser != null)
            {
                NkCharIDInfo idinfo = nrCharUser.GetIDInfo();
                if (idinfo != null)
                {
                    idinfo.m_nWorldID = gs_CLIENT_RELOGIN_ACK.WorldID;
                }
                NrPersonInfoUser nrPersonInfoUser = nrCharUser.GetPersonInfo() as NrPersonInfoUser;
                nrPersonInfoUser.SetPersonID(gs_CLIENT_RELOGIN_ACK.PersonID);
                nrPersonInfoUser.SetBasePart(gs_CLIENT_RELOGIN_ACK.kPartInfo.m_kBasePart);
                nrCharUser.SetCharState(gs_CLIENT_RELOGIN_ACK.CharState);
            }
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (myCharInfo != null)
            {
                myCharInfo.m_PersonID = gs_CLIENT_RELOGIN_ACK.PersonID;
                myCharInfo.m_Money = gs_CLIENT_RELOGIN_ACK.Money;
                myCharInfo.m_kCharMapInfo.MapUnique = gs_CLIENT_RELOGIN_ACK.MapUnique;
            }
            // With a BFID of -1 while the tower scene is current, any running Babel macro is
            // stopped, its sound mute lifted and its stop flag cleared.
            if (gs_CLIENT_RELOGIN_ACK.BFID == -1)
            {
                if (Teldetec.Framework.Stage.Scene.IsCurScene(Teldetec.Framework.Stage.Scene.Type.TOWER))
                {
                    if (NrTSingleton<NkBabelMacroManager>.Instance.IsMacro())
                    {
                        NrTSingleton<NkBabelMacroManager>.Instance.SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE, 0f);
                        UIDataManager.MuteSound(false);
                        NrTSingleton<NkBabelMacroManager>.Instance.SetStop(false);
                    }
                    // Unless the escape or reward success form is already showing, a reward
                    // request with unique -1 is sent, the battle is set to observer mode and the
                    // "Rcv_BATTLE_RESULT" message is handled.
                    if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABEL_ESCAPE_DLG) && !NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BABEL_REWARD_SUCCESS_DLG))
                    {
                        GAME.GS_BATTLE_SREWARD_REQ gS_BATTLE_SREWARD_REQ = new GAME.GS_BATTLE_SREWARD_REQ();
                        gS_BATTLE_SREWARD_REQ.m_nRewardUnique = -1;
                        SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_SREWARD_REQ, gS_BATTLE_SREWARD_REQ);
                        Battle.BATTLE.Observer = true;
                        MsgHandler.Handle("Rcv_BATTLE_RESULT", new object[0]);
                    }
                }
            }
        }
    }
}
