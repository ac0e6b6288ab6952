/*
 * Applies the server's Babel Tower and Babel abyss packets to the client. Each static handler
 * first reads its header packet from the NkDeserializePacket, then reads any trailing sub-packets
 * in the order and counts the header gives. The data goes into shared static state
 * (SoldierBatch.BABELTOWER_INFO, SoldierBatch.BABELABYSSINFO, SoldierBatch.SOLDIERBATCH, Battle)
 * or into the player's NrMyCharInfo, and then open forms are refreshed. GS_BABELTOWER_GOLOBBY_ACK
 * fills the party slots, pushes the batch stage and locks the batch and the user list. The
 * position, ready, slot-type and leave handlers return early while SOLDIERBATCH is null, and
 * several of them release those locks. Failure codes become system messages built from notify text
 * ids.
 */
using System;
using GameMessage;
using GameMessage.Private;
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
        /// <summary>
        /// Builds the battle result window for a Babel abyss fight from a header packet followed by
        /// a variable number of soldier and item sub-packets.
        /// </summary>
        public static void GS_BABELABYSS_RESULT_NFY(NkDeserializePacket kDeserializePacket)
        {
            // The header must be read first, because its i8NumSoldiers and i16NumItems fields say
            // how many sub-packets follow in the stream.
            PROTOCOL.GAME.GS_BABELABYSS_RESULT_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELABYSS_RESULT_NFY>();                      
            // Without the player's character info nothing is shown, and the trailing sub-packets
            // are left unread.
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (myCharInfo == null)
                return;

            // UICamera Activate
            GameObject uiCamera = GameObject.Find("UI Camera");
            // The UI camera is found by name and switched on only if it exists and is disabled, so
            // the result form drawn below is visible.
            if (uiCamera != null)
            {
                Camera uiCameraCom = uiCamera.GetComponentInChildren<Camera>();
                if (uiCameraCom != null)
                {
                    if (uiCameraCom.enabled == false)
                    {
                        uiCameraCom.enabled = true;
                    }
                }
            }

            // Returns when no battle object exists, before any result form is touched; the soldier
            // and item sub-packets then stay unread.
            if (Battle.BATTLE == null)        //이벤트던전 이탈 중
                return;

            // Closing before loading makes LoadForm hand back a form for this result, and
            // ClearSolData/ClearItemData below empty any lists it still holds.
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_RESULT);
            Battle_NewResultDlg clientResultDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_RESULT) as Battle_NewResultDlg;
            if (clientResultDlg == null)
                return;

            clientResultDlg.ClearSolData();
            // Reads exactly i8NumSoldiers soldier records, then exactly i16NumItems item records;
            // swapping these loops would parse the stream with the wrong layouts. A count of zero
            // reads nothing.
            for (int i = 0; i < packet.i8NumSoldiers; i++)
            {
                PROTOCOL.GAME.GS_BATTLE_NEWRESULT_SOLDIER SolPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_NEWRESULT_SOLDIER>();
                clientResultDlg.AddSolData(SolPacket);
            }

            clientResultDlg.ClearItemData();
            for (long lNoItem = 0; lNoItem < packet.i16NumItems; lNoItem++)
            {
                PROTOCOL.GAME.GS_BATTLE_RESULT_ITEM itemPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_RESULT_ITEM>();
                clientResultDlg.AddItemData(itemPacket);
            }

            // 바벨타워 어비스 정보 전달
            clientResultDlg.SetBabelAbyssData(packet);

            // LinkData runs only after the soldier, item and abyss data have all been set. The
            // quest update that follows runs for every result that reaches this point, and no
            // packet field is checked for it.
            clientResultDlg.LinkData(0);

            /* 전투 후 승리시 결과 처리 */
            NrTSingleton<NkQuestManager>.Instance.UpdateVictoryQuestMessage();
        }

        /// <summary>
        /// Keeps the cleared floor and applies the clear reward to the content dialog that is
        /// already open, and only on success; a failure code is shown to the player with the
        /// numeric code appended, for example "(5)".
        /// </summary>
        public static void GS_BABELABYSS_CLEAR_REWARD_NFY(NkDeserializePacket kDeserializePacket)
        {
            // The header is the whole message; no sub-packets follow it.
            PROTOCOL.GAME.GS_BABELABYSS_CLEAR_REWARD_NFY packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELABYSS_CLEAR_REWARD_NFY>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (myCharInfo == null)
                return;

            // Only RESULT_SUCCESS stores the floor and touches the reward window; every other code
            // goes to the message branch.
            if (packet.i32Result == (Int32)ResultCode.NEWRESULT.RESULT_SUCCESS)
            {
                // The cleared floor is kept whether or not the result is shown: the abyss window
                // challenges the floor above it and offers its daily reward.
                myCharInfo.BabelAbyssClearFloor = packet.i16Floor;
                // GetForm, not LoadForm, is used here, so the reward is applied only when the
                // content dialog is already loaded. Otherwise only the floor is stored.
                Battle_NewResultDlg_Content clientResultDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RESULTSCONTENTS_DLG) as Battle_NewResultDlg_Content;
                if (clientResultDlg != null)
                {
                    clientResultDlg.SetBabelAbyssReward(packet);
                    // Money is replaced with the server's total instead of being increased by the
                    // cleared amount. For example, i64ClearGold 500 and i64TotalGold 12500 set
                    // m_Money to 12500. This happens only inside the branch where the dialog
                    // exists.
                    if(packet.i64ClearGold > 0)
                        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = packet.i64TotalGold;
                }
            }
            else
            {
                string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + packet.i32Result.ToString() + ")";
                // Failures use the IMPORTANT_MSG type, not the FAIL_MSG type the lobby handlers
                // use.
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
        }

        /// <summary>
        /// The answer to an abyss challenge (BabelAbyss_FloorInfo's btn_Challenge): the floor's room
        /// and its refused weapon type are kept, the abyss windows close and the line-up opens in
        /// the abyss mode (StageSoldierBatch hands the room to SoldierBatchDlg.InitDataFromBabelAbyss).
        /// </summary>
        public static void GS_BABELABYSS_GOLOBBY_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The ack carries the floor and room index; the rest of the abyss data is looked up
            // locally by floor.
            PROTOCOL.GAME.GS_BABELABYSS_GOLOBBY_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELABYSS_GOLOBBY_ACK>();
            // The floor may be missing from BabelAbyssManager. In that case the weapon type passed
            // on below falls back to 0.
            BabelAbyss_Info info = NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssInfo(packet.i16Floor);
            // BatchInit clears the previous abyss batch info before the new floor, room and weapon
            // type are written, so nothing from an earlier challenge is carried over.
            SoldierBatch.BABELABYSSINFO.BatchInit();
            SoldierBatch.BABELABYSSINFO.SetBabelAbyssInfo(packet.i16Floor, packet.i32RoomIndex, (info != null) ? (int)info.m_eWeaponType : 0);

            // Both abyss windows are closed before the stage changes.
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.DLG_BABELABYSS_INFO);
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELABYSS_MAIN_DLG);
            // When the SOLDIERBATCH scene is already current, only BABELABYSSINFO is updated. The
            // batch mode is set just before the push, and only when a push happens.
            if (!Teldetec.Framework.Stage.Scene.IsCurScene(Teldetec.Framework.Stage.Scene.Type.SOLDIERBATCH))
            {
                SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_BABELABYSS;
                FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.SOLDIERBATCH);
            }
        }

        // 1.1 바벨탑 진행정보 요청
        public static void GS_BABELTOWER_CLEARINFO_GET_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // The header carries two counts: count clear-info records follow first, then
            // rankinfo_count rank records. They must be read in that order.
            PROTOCOL.GAME.GS_BABELTOWER_CLEARINFO_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_CLEARINFO_GET_ACK>();        
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            for (int i = 0; i < packet.count; ++i)
            {
                global::GAME.BABEL_CLEARINFO temp = kDeserializePacket.GetPacket<global::GAME.BABEL_CLEARINFO>();
                // Each record is added to the character's existing Babel data. A count of zero
                // adds nothing.
                myCharInfo.AddBabelClearInfo(temp);
            }

            for (int i = 0; i < packet.rankinfo_count; ++i)
            {
                global::GAME.BABEL_SUBFLOOR_RANKINFO temp = kDeserializePacket.GetPacket<global::GAME.BABEL_SUBFLOOR_RANKINFO>();
                myCharInfo.AddBabelSubFloorRankInfo(temp);
            }
        }

        // 1.2 바벨탑 진행정보 변경
        public static void GS_BABELTOWER_CLEARINFO_SET_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // The ack carries a single change, which is applied to the stored clear info and to
            // the sub-floor rank record for the same floor type.
            PROTOCOL.GAME.GS_BABELTOWER_CLEARINFO_SET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_CLEARINFO_SET_ACK>();
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            myCharInfo.SetBabelClearInfo(packet.column, packet.clearinfo, packet.floortype);
            myCharInfo.SetBabelSubFloorRankInfo(packet.floor, packet.subfloor, packet.rank, packet.bTreasure, packet.floortype);

            // 바벨 일반층 10F, 20F, 30F 완료시 도전과제 이행 확인
            if (packet.floortype == (int)NDuelManager.BabelTowerType.BABEL_TOWER_NORMALTYPE)
            {
                // Only normal-type floors trigger challenges, and each of floors 10, 20 and 30
                // sends its own challenge code. For example, floor 20 of the hidden type sends
                // nothing, and floor 15 of the normal type sends nothing either.
                if (packet.floor == 10)
                {
                    NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_BABELTOWER1);
                }
                if (packet.floor == 20)
                {
                    NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_BABELTOWER2);
                }
                if (packet.floor == 30)
                {
                    NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_BABELTOWER3);
                }
            }


            // The main tower window is shown again only if it is already loaded; GetForm does not
            // create it.
            BabelTowerMainDlg babelDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
            if (babelDlg != null)
            {
                babelDlg.Show(); // 잠시 강제로 코드 수행
            }

        }

        //방생성 or 로비입장에 대한 응답
        //주의점 * 이 메세지에서는 Load만 하고 Show처리를 하면 안된다 *
        public static void GS_BABELTOWER_GOLOBBY_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The same ack answers both room creation and lobby entry; result tells success from
            // the failure codes handled in the else branch.
            PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK>();

            if (packet.result == (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.SUCCESS)
            {
                // All tower selection windows and any leftover battle result are closed before the
                // lobby takes over.
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELTOWER_MAIN_DLG);
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELTOWER_SUB_DLG);
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BABELTOWER_REPEAT_MAIN_DLG);
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_RESULT);
                TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PLUNDER", "ATTACK-FORMATION", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

                // The batch stage is pushed only when it is not already current. Bounty mode is
                // chosen when either bounty field is positive. For example, i16BountyHuntUnique 0
                // with i32BountyHuntKind 3 selects MODE_BOUNTYHUNTING.
                if (!Teldetec.Framework.Stage.Scene.IsCurScene(Teldetec.Framework.Stage.Scene.Type.BABEL_TOWER_BATCH))
                {
                    if (packet.i16BountyHuntUnique <= 0 && packet.i32BountyHuntKind <= 0)
                    {
                        SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER;
                        FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.BABEL_TOWER_BATCH);
                    }
                    else
                    {
                        SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING;
                        FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.BABEL_TOWER_BATCH);
                    }
                }

                // Room data is written on every success, whether or not a stage was pushed, so a
                // repeat ack inside the lobby refreshes the stored room.
                SoldierBatch.BABELTOWER_INFO.SetBabelTowerInfo(packet.nBabelRoomIndex, packet.babel_floor, packet.babel_subfloor, packet.nLeaderPersonID,
                                       packet.nMinLevel, packet.nMaxLevel, packet.i16BountyHuntUnique, packet.i16babel_floortype, packet.i32BountyHuntKind, packet.i16BountyHuntPage);
                NrTSingleton<BabelTowerManager>.Instance.SetEnterBabelTowerInfo(packet.i16babel_floortype, packet.babel_floor, packet.babel_subfloor);

                // All four party slots are copied from the packet, empty ones included; the name
                // is turned from the packet's character array into a string first.
                for (int i = 0; i < 4; ++i)
                {
                    string charName = TKString.NEWString(packet.stBabelPersonInfo[i].szCharName);
                    SoldierBatch.BABELTOWER_INFO.stBabelPersonInfo[i].SetInfo(packet.stBabelPersonInfo[i].nPartyPersonID, charName,
                                                      packet.stBabelPersonInfo[i].nLevel, packet.stBabelPersonInfo[i].bReady, packet.stBabelPersonInfo[i].nSlotType, packet.stBabelPersonInfo[i].nCharKind);
                }
                // SetPartyCount must run after the slots are filled, because GetPartyCount below
                // reads the count it stores.
                SoldierBatch.BABELTOWER_INFO.SetPartyCount();

                // With no batch object, the handler stops here. The grid, the leader flags, the
                // ready state and the lobby windows are then left unchanged.
                if (SoldierBatch.SOLDIERBATCH == null)
                    return;

                SoldierBatch.SOLDIERBATCH.SetChangeBabelBatchGrid();

                // With more than one member, the batch is locked until
                // GS_BABELTOWER_BATTLEPOS_REFLASH_ACK sets SolBatchLock back to false.
                if (SoldierBatch.BABELTOWER_INFO.GetPartyCount() > 1)
                {
                    SoldierBatch.SOLDIERBATCH.SolBatchLock = true;

                    // Person info index 1 is used here, and in the other handlers, as the player's
                    // own character when comparing with leader and leaver ids.
                    NrPersonInfoUser mainPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

                    // Only the leader reloads the party line-up, and only when party batch is not
                    // yet set; the positions are reset before the load.
                    if (mainPersonInfo.GetPersonID() == packet.nLeaderPersonID && !(SoldierBatch.BABELTOWER_INFO.IsPartyBatch()))
                    {
                        SoldierBatch.SOLDIERBATCH.ResetSolPosition();
                        SoldierBatch.SOLDIERBATCH.LoadBatchSolInfo_Party(null); // 리더의 병기정보는 파티원이 보고 있다가 리더가 카드리셋시 바로 셋팅되도록. 자신이 리더라면 셋팅 정보를로딩
                    }
                }

                // Battle.isLeader and Battle.i64LeaderPersonID are refreshed on every successful
                // entry, so a change of leader in a later ack is picked up.
                NrPersonInfoUser mainPersonInfo2 = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (mainPersonInfo2.GetPersonID() == packet.nLeaderPersonID)
                {
                    Battle.isLeader = true;
                }
                else
                {
                    Battle.isLeader = false;
                }
                Battle.i64LeaderPersonID = packet.nLeaderPersonID;

                // Ready flags are reset on each entry, so a newcomer makes the whole party confirm
                // again.
                SoldierBatch.BABELTOWER_INFO.InitReadyState();

                // The user list and chat are loaded only for a real party. A solo room skips them
                // and shows no entry message.
                if (SoldierBatch.BABELTOWER_INFO.GetPartyCount() > 1)
                {
                    BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
                    if (babelLobbyUserListDlg != null)
                    {
                        babelLobbyUserListDlg.RefreshSolInfo();
                        // The list is locked while waiting; the ready, slot-type, position-refresh
                        // and leave handlers set this lock back to false.
                        babelLobbyUserListDlg.SetWaitingLock(true);
                    }

                    BabelTower_ChatDlg chatDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
                    if (chatDlg != null)
                    {
                        chatDlg.RefreshChatInfo();
                    }

                    // 입장시 SMS 띄워줄 대상자를 찾는다
                    for (int i = 0; i < 4; ++i)
                    {
                		// 입장자를 찾으면 메시지 출력
                        if (packet.stBabelPersonInfo[i].nPartyPersonID == packet.nEnterPersonID)
                        {
                            // "[charname]이 입장하셨습니다."
                            string charName = TKString.NEWString(packet.stBabelPersonInfo[i].szCharName);
                            string systemMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("187");
                            string ResultMsg = string.Empty;
                            // The notify text's charname parameter is filled with the entering
                            // member's name; only the first slot whose id matches nEnterPersonID
                            // is announced.
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref ResultMsg, systemMsg, "charname", charName);
                            Main_UI_SystemMessage.ADDMessage(ResultMsg);
                            break;
                        }

                    }
                }

            }
            else
            {
                #region 에러 처리
                // An empty string means "show nothing". BABELTOWER_ENTER_TOWERMAX and any code not
                // listed leave it empty, so those failures show no message.
                string ResultMsg = string.Empty;
                
                switch (packet.result)
                {
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_OPEN_ALREADY_OPENED:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("175"); //이미 열린 방입니다.
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_ENTER_NOPLACE:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("161"); //현재 자리가 없습니다.
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_ENTER_NOROOM:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("160"); //입장할수 없습니다.
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_OPEN_NOMONEY:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("417");//캐쉬 부족
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_NOT_ENOUGH_STAMINA:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("203"); //스테미너 부족
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_ENTER_TOWERMAX:
                        break;
                    case (int)PROTOCOL.GAME.GS_BABELTOWER_GOLOBBY_ACK.RESULT.BABELTOWER_ALTER_ALREADY_CHANGED_SLOT:
                        ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"); //현재 보유광물 부족
                        break;
                }
                #endregion
                // (1) Msg SASH UI에 띄움
                if (ResultMsg != string.Empty)
                {
                    // Failures are shown with the FAIL_MSG type.
                    Main_UI_SystemMessage.ADDMessage(ResultMsg, SYSTEM_MESSAGE_TYPE.FAIL_MSG);
                    return;
                }
            }
        }


        // 3.1 병기 편성위치 설정이 성공한 후 보내준다.
        public static void GS_BABELTOWER_BATTLEPOS_SET_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // A single position record; no sub-packets follow.
            PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK>();

            // Positions arriving before the batch object exists are dropped.
            if (SoldierBatch.SOLDIERBATCH == null)
                return;
            
            // The record is applied directly, without the id comparison the refresh handler does.
            SoldierBatch.SOLDIERBATCH.SetBabelTowerSoldierBatch(packet);

            #region UI갱신
            BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
            if (babelLobbyUserListDlg != null)
            {
                // Only the unit counts in the lobby list are refreshed here; the waiting lock is
                // not touched.
                babelLobbyUserListDlg.RefreshSolCount();
            }
            #endregion
        }

        // 3.5 병기 편성정보가 변경되었을 때 (리더만 해당)
        // 파티원으로부터 변경정보를 받았는데 자신이 해당 파티원을 보고 있지 않으면 클라에서는 아무처리 없이 리턴해준다.
        public static void GS_BABELTOWER_BATTLEPOS_REFLASH_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // The header's nSolCount tells how many position records follow. All of them are read
            // before any comparison.
            PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_REFLASH_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_REFLASH_ACK>(); 
            if (SoldierBatch.SOLDIERBATCH == null)
                return;

            // Drop list with one entry per batch slot, filled from index 0; zero entries are
            // skipped when deleting.
            Int64[] nDropSolId = new Int64[16];

            // Drop된 병기내역 초기화
            for (int i = 0; i < 16; i++) 
            {
                nDropSolId[i] = 0;
            }


            // 수신된 패킷에 담겨있는 병기 정보입니다.
            PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK[] curSolInfo = new PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK[packet.nSolCount];

            // 파티원들의 병기정보를 먼저 수신(파티원의 병기수)
            for (int i = 0; i < packet.nSolCount; i++)
            {
                curSolInfo[i] = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK>(); 
            }

            int nDropSolIndex = 0;  // 서버 패킷을 참고해서 제거되었기 때문에 서버 인덱스를 가지고 있을 필요 없다.
            Int64 nCurSolId = 0;	// 현재 리더가 가지고 있는 병기중에 서버에서 넘어온 병기와 같은 아이디를 가지고 있지 않다면 현재 리더는 파티원의 해당 병기를 제거해야 합니다.
            bool bShowSol = false;
            // 현재 리더는 파티원의 병기수만큼 반복해서 셋팅된 자신의 병기중에서 서버에서 넘어온 병기와 같은 아이디를 가지고 있지 않다면 현재 리더는 파티원의 해당 병기를 제거해야 합니다.
            for (int i = 0; i < SoldierBatch.SOLDIERBATCH.GetBabelTowerTotalBatchInfoCount(); i++) 
            {
                bool bDeleted = true;
                nCurSolId = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolIDFromIndex(i);

                if (nCurSolId <= 0) //리더가 가지고 있는 병기에 비어있는 없으면 리턴
                    continue;

                // bShowSol becomes true as soon as the local batch holds any unit.
                bShowSol = true;
                for (int j = 0; j < packet.nSolCount; j++) 
                {
                    // 병기가 서버에서 넘어온 병기와 같다면?!
                    if (nCurSolId == curSolInfo[j].nSolID) 
                    {
                        bDeleted = false;
                    }
                }

                if (bDeleted == true) 
                {
                    nDropSolId[nDropSolIndex] = nCurSolId;
                    nDropSolIndex++;
                }
            }

            // Deletions run only after the scan ends, so the scan reads the batch as it stood when
            // the packet arrived.
            for (int i = 0; i < 16; i++) 
            {
                if (nDropSolId[i] > 0) {
                    SoldierBatch.SOLDIERBATCH.DeleteBabelBatchInfoFromSolID(nDropSolId[i]);
                }
            }

            // When the local batch held no units at all, every server record is placed. Otherwise
            // this handler only removes units and adds none.
            if (bShowSol == false)
            {
                for (int i = 0; i < packet.nSolCount; ++i)
                {
                    SoldierBatch.SOLDIERBATCH.SetBabelTowerSoldierBatch(curSolInfo[i]);
                }
            }

            // While party batch is not set, the received records are also handed to
            // LoadBatchSolInfo_Party.
            if (SoldierBatch.BABELTOWER_INFO.IsPartyBatch() == false) 
            {
                SoldierBatch.SOLDIERBATCH.LoadBatchSolInfo_Party(curSolInfo);  
            }

            #region UI갱신
            // GetForm is used, so the lobby list is refreshed only if already loaded; its waiting
            // lock set by the lobby entry is released here.
            BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
            if (babelLobbyUserListDlg != null) {
                babelLobbyUserListDlg.RefreshSolCount();	//파티원의 편성된 병기수 갱신
                babelLobbyUserListDlg.SetWaitingLock(false);
            }

            // PlunderSolList Dlg 갱신
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG)) {
                PlunderSolListDlg plunderDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
                if (plunderDlg != null) {
                    plunderDlg.m_bMyBatchMode = true;
                    NrPersonInfoUser mainChar = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                    if (mainChar == null)
                        return;

                    int nSolCount = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolCount(mainChar.GetPersonID());
                    plunderDlg.SetSolNum(nSolCount);
                }
            }
            #endregion
            // Releases the batch lock set in GS_BABELTOWER_GOLOBBY_ACK for parties of more than
            // one.
            SoldierBatch.SOLDIERBATCH.SolBatchLock = false;
        }

        // 2.4 바벨타워 파티 대기실 - 이탈|추방
	    // 이탈유저가 내가 아닌경우는 이탈유저가 가지고 있는 병기를 정보를 파티원의 병기정보에서 삭제해주고
	    // 추방의 경우	- 리더가 이탈 : 강제 이탈 처리
	    //				- 그외의 유저 : 이탈유저의 병기정보만 갱신
        public static void GS_BABELTOWER_LEAVE_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // For a leaver who is not the leader, position records for the remaining units follow
            // the header, nSolCount of them.
            PROTOCOL.GAME.GS_BABELTOWER_LEAVE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_LEAVE_ACK>();
		
            if (SoldierBatch.SOLDIERBATCH == null)
                return;

            // 이탈자가 리더가 아닌경우
            if (SoldierBatch.BABELTOWER_INFO.IsBabelLeader(packet.nLeavePersonID) == false) 
            {
			
                // 추방이고 내가 이탈자일경우 데이터 초기화
                if (packet.mode == (byte)PROTOCOL.GAME.GS_BABELTOWER_LEAVE_ACK.MODE.KICK) 
                {
                    NrPersonInfoUser mainChar = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                    if (mainChar.GetPersonID() == packet.nLeavePersonID) 
                    {
                        SoldierBatch.BABELTOWER_INFO.Init();
                        NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
                        return;
                    }
				
                }
			
                // 해당 파티원의 리더중 해당 유저의 베이스 카드가 들어있는 Index 가져온다.
                SoldierBatch.BABELTOWER_INFO.DeletePartyPerson(packet.nLeavePersonID);
                SoldierBatch.BABELTOWER_INFO.SetPartyCount();
                SoldierBatch.SOLDIERBATCH.SetChangeBabelBatchGrid();

                // 한 파티의 모든 병기정보를 추방하여 각 병종별 갯수를 제거한다.

                Int64[] nDropSolId = new Int64[16]; //16은 MAX_SOLDIER_BATCH_SLOT 의 값임.
                // Same drop list and slot count as the position refresh handler.
                for (int i = 0; i < 16; i++) {
                    nDropSolId[i] = 0;
                }

                // 수신된 패킷에 담겨있는 병기 정보입니다.
                PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK[] curSolInfo = new PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK[(int)packet.nSolCount];

                // 파티원들의 병기정보를 먼저 수신
                for (int i = 0; i < packet.nSolCount; i++) {
                    curSolInfo[i] = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_BATTLEPOS_SET_ACK>();
                }

                int nDropSolIndex = 0;
                Int64 nCurSolId = 0;	// 현재 리더가 가지고 있는 병기중에 서버에서 넘어온 병기와 같은 아이디를 가지고 있지 않다면 현재 리더는 파티원의 해당 병기를 제거해야 합니다.
			
                // 현재 리더는 파티원의 병기수만큼 반복해서 셋팅된 자신의 병기중에서 서버에서 넘어온 병기와 같은 아이디를 가지고 있지 않다면 현재 리더는 파티원의 해당 병기를 제거해야 합니다.
                for (int i = 0; i < SoldierBatch.SOLDIERBATCH.GetBabelTowerTotalBatchInfoCount(); i++) 
                {
                    bool bDeleted = true;
                    nCurSolId = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolIDFromIndex(i);

                    if (nCurSolId <= 0) //리더가 가지고 있는 병기에 비어있는 없으면 리턴
                        continue;
                
                    for (int j = 0; j < (int)packet.nSolCount; j++) 
                    {
                        // 병기가 서버에서 넘어온 병기와 같다면?!
                        if (nCurSolId == curSolInfo[j].nSolID) 
                        {
                            bDeleted = false;
                        }
                    }

                    if (bDeleted == true) 
                    {
                        nDropSolId[nDropSolIndex] = nCurSolId;
                        nDropSolIndex++;
                    }
                }

                for (int i = 0; i < 16; i++) 
                {
                    if (nDropSolId[i] > 0) {
                        SoldierBatch.SOLDIERBATCH.DeleteBabelBatchInfoFromSolID(nDropSolId[i]);
                    }
                }

                // Every member's ready flag is cleared after a change of membership.
                SoldierBatch.BABELTOWER_INFO.InitReadyState();

                // 추방/이탈이 되었으므로 다시 로비를 갱신해준다
                BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
                if (babelLobbyUserListDlg != null)
                {
                    babelLobbyUserListDlg.RefreshSolInfo();
                    babelLobbyUserListDlg.SetWaitingLock(false);
                }

                // 리프레시 해준다
                BabelTower_ChatDlg chatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
                if (chatDlg != null)
                {
                    chatDlg.RefreshChatInfo();
                }

                // PlunderSolList Dlg 갱신
                if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
                {
                    PlunderSolListDlg plunderDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
                    if (plunderDlg != null)
                    {
                        plunderDlg.m_bMyBatchMode = true;
                        // The unit list gets the packet's nSolCount, the count of all remaining
                        // records, unlike the refresh handler, which counts only the player's
                        // units.
                        plunderDlg.SetSolNum(packet.nSolCount);
                    }
                }
            }
            else //리더가 이탈했을때 - Lobby로 되돌아간다
            {
                // When the leader leaves, every member resets the room info and clears the middle
                // stage.
                SoldierBatch.BABELTOWER_INFO.Init();
                NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
            }
        }

        // 3.3 병기대기 화면에서 전투 Ready 버튼을 눌렀을 때
        public static void GS_BABELTOWER_READY_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // Carries one member's person id and ready flag.
            PROTOCOL.GAME.GS_BABELTOWER_READY_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_READY_ACK>();
            
            if (SoldierBatch.SOLDIERBATCH == null)
                return;

            // 순서, 파티원PersonId, 전투에 준비됬는지 여부(true, false)
            SoldierBatch.BABELTOWER_INFO.SetReadyBattle(packet.nPersonID, packet.bReady);

            // LoadForm, unlike the GetForm used by the position and leave handlers, so this
            // returns the list form even if it was not yet loaded. The list is redrawn and
            // unlocked.
            BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
            if (babelLobbyUserListDlg != null)
            {
                babelLobbyUserListDlg.RefreshSolInfo();
                babelLobbyUserListDlg.SetWaitingLock(false);

            }

        }

        // 3.4 병기대기 화면에서 병기편성[빈자리변경] 버튼을 눌렀을 때
        public static void GS_BABELTOWER_CHANGE_SLOTTYPE_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_BABELTOWER_CHANGE_SLOTTYPE_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_CHANGE_SLOTTYPE_ACK>();

            // Ignored while no batch object exists.
            if (SoldierBatch.SOLDIERBATCH == null)
                return;

            // 변경된 정보가 아니면 리턴
            if (packet.pos < 0)
                return;
            
            // The slot at pos takes the new type, and the list is then redrawn and unlocked.
            SoldierBatch.BABELTOWER_INFO.SetSlotType(packet.pos, packet.change_type);

            BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
            if (babelLobbyUserListDlg != null)
            {
                babelLobbyUserListDlg.RefreshSolInfo();
                babelLobbyUserListDlg.SetWaitingLock(false);
            }
		
        }

        // 2.3 변경된 방정보에 따라 레벨 제한조건을 갱신해줌.
        public static void GS_BABELTOWER_CHANGE_CHECKLEVEL_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // The new limits are stored in BABELTOWER_INFO first; the lobby list then redraws
            // them. Unlike the other lobby handlers, this one does not check SOLDIERBATCH.
            PROTOCOL.GAME.GS_BABELTOWER_CHANGE_CHECKLEVEL_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_CHANGE_CHECKLEVEL_ACK>();

            SoldierBatch.BABELTOWER_INFO.SetPossibleLevel(packet.nMinLevel, packet.nMaxLevel);

            BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
            if (babelLobbyUserListDlg != null)
            {
                babelLobbyUserListDlg.RefreshPossibleLevel();			
            }
        }

        public static void GS_BABELTOWER_OPENROOMLIST_GET_ACK(PROTOCOL.NkDeserializePacket kDeserializePacket)
        {
            // The header's count gives the number of room records that follow.
            PROTOCOL.GAME.GS_BABELTOWER_OPENROOMLIST_GET_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_OPENROOMLIST_GET_ACK>();
            BABELTOWER_OPENROOMLIST room;

            // The room list copies its floor type from the main tower window when that window is
            // loaded.
            BabelTowerOpenRoomListDlg openList = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_OPENROOMLIST_DLG) as BabelTowerOpenRoomListDlg;
            BabelTowerMainDlg main = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
            if(main != null)
                openList.FloorType = main.FloorType;
            
            // The list is cleared before the records are added, so each ack replaces the previous
            // list rather than extending it.
            openList.InitOpemRoomList();
            for (int i = 0; i < packet.count; ++i)
            {
                room = kDeserializePacket.GetPacket<BABELTOWER_OPENROOMLIST>();
                if (openList != null)
                {
                    openList.AddOpenRoominfo(room);
                }
            }
            // The list is drawn once, after all rooms are added.
            openList.ShowInfo();
        }

		/// <summary>
		/// The same ack goes to both the inviter and the invitee; the person ids in the packet
		/// decide which part runs.
		/// </summary>
		public static void GS_BABELTOWER_INVITE_FRIEND_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_ACK packet = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_ACK>();


            // When the local patch level differs from the latest one, the invitation goes straight
            // to the patch-level cancel path and nothing else runs.
            if (NPatch.Launcher.Instance.LocalPatchLevel != NPatch.Launcher.Instance.PatchLevelMax)
            {
                OnBabelInviteCancelPatchLevel(packet);
                return;
            }

            // The player's own character info, used both for the id comparisons and for friend
            // name lookups.
            NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			if (packet.Result == (short)GameMessage.ResultCode.GAME_CODE.RESULT_SUCCESS)
			{
				// The inviter only gets a notice. The friend list supplies the invitee's name, and
				// the name carried in the packet is used when that person is not a friend.
				if (charInfo.m_PersonID == packet.ReqPersonID)
				{
					global::GAME.USER_FRIEND_INFO tagInfo = charInfo.m_kFriendInfo.GetFriend(packet.InvitePersonID);
					string buf = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("302");
					string msg = string.Empty;
					if (tagInfo != null)
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, buf, "charname", TKString.NEWString(tagInfo.szName));
					else
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, buf, "charname", TKString.NEWString(packet.InvitePersonName));

					Main_UI_SystemMessage.ADDMessage(msg);
				}
				else if (charInfo.m_PersonID == packet.InvitePersonID)
				{
					global::GAME.USER_FRIEND_INFO tagInfo = charInfo.m_kFriendInfo.GetFriend(packet.ReqPersonID);
					string Title = string.Empty;
					string Text = string.Empty;
                    string BabeltowerType = string.Empty;
					string Msg = string.Empty;				    

					// Neither bounty field positive means a plain tower room; otherwise the bounty
					// texts are used.
					if (packet.i16BountyHuntUnique <= 0 && packet.i32NewBountyKind <= 0)
					{
						Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("96");
						Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("97");

                        // Only the normal and hidden floor types get a type label; any other type
                        // leaves it empty.
                        if (packet.floortype == (int)NDuelManager.BabelTowerType.BABEL_TOWER_NORMALTYPE) 
                        {
                            BabeltowerType = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2784");
                        }
                        else if (packet.floortype == (int)NDuelManager.BabelTowerType.BABEL_TOWER_HIDDENTYPE) 
                        {
                            BabeltowerType = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("486");
                        }

                        // The hidden-boss text is used only when the inviter is a friend. If the
                        // hidden data for the floor is missing, the handler returns and no box
                        // appears. A hidden-type invitation from a non-friend uses the generic
                        // text.
                        if (packet.floortype == (int)NDuelManager.BabelTowerType.BABEL_TOWER_HIDDENTYPE && tagInfo != null) 
                        {
                            BABEL_HIDDENBOSS babelTemp = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(packet.floor);
                            if (babelTemp == null)
                                return;

                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("485")
                                                                            , "charname", TKString.NEWString(tagInfo.szName), "count1", babelTemp.i16HiddenPartyEnterPoint, "count2", babelTemp.i16HiddenStage);
                        }
                        else if(tagInfo != null)
                        {
						    // Sub-floors are shown counting from one: sub_floor 0 becomes 1 in the
						    // message.
						    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(tagInfo.szName), "type", BabeltowerType, "floor", packet.floor, "subfloor", packet.sub_floor + 1);
                        }
                        else
                        {
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(packet.ReqPersonName), "type", BabeltowerType, "floor", packet.floor, "subfloor", packet.sub_floor + 1);
                        }
					}
					else
					{
						// The page stays 0 when the bounty unique has no info record.
						short page = 0;
                        if (packet.i16BountyHuntUnique > 0)
                        {
                            BountyInfoData bountyInfo = NrTSingleton<BountyHuntManager>.Instance.GetBountyInfoDataFromUnique(packet.i16BountyHuntUnique);
                            if (bountyInfo != null)
                            {
                                page = bountyInfo.i16Episode;
                            }
                            Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("211");
                            if (tagInfo != null)
                            {
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(tagInfo.szName), "stage", page);
                            }
                            else
                            {
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(packet.ReqPersonName), "stage", page);
                            }
                        }
                        else
                        {
                            // For the newer bounty kind, the target name is filled only when the
                            // kind-and-page record exists and its character code resolves above
                            // CHAR_KIND.START with kind info present. Otherwise Msg stays empty
                            // while the box still opens.
                            Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("500");
                            TABLE_NEWBOUNTY_INFO_DATA newBountyInfo = NrTSingleton<NewBountyManager>.Instance.GetNewBountyInfoData(packet.i32NewBountyKind, packet.i16NewBountyPage);
                            if (newBountyInfo != null)
                            {
                                int nCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(newBountyInfo.strCharCode);
                                if (nCharKind > (int)NrCharKindInfo.CHAR_KIND.START)
                                {
                                    NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(nCharKind);
                                    if (charKindInfo != null)
                                    {
                                        if (tagInfo != null)
                                        {
                                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(tagInfo.szName), "targetname",  charKindInfo.GetName(),
                                                "page", packet.i16NewBountyPage);
                                        }
                                        else
                                        {
                                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Msg, Text, "charname", TKString.NEWString(packet.ReqPersonName), "targetname", charKindInfo.GetName(),
                                                "page", packet.i16NewBountyPage);
                                        }
                                    }
                                }
                            }
                        }

						// Both bounty kinds share one title text.
						Title = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("210");
					}

					// The packet is passed to both the accept and the cancel delegates, so either
					// answer has the room and person data.
					MsgBoxUI pBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                    pBox.SetMsg(new YesDelegate(OnBabelInviteAccept), packet, new NoDelegate(OnBabelInviteCancel), packet, Title, Msg, eMsgType.YES_NO);
                    pBox.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("317"));
                    pBox.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("318"));

				}
			}
			else
			{
				// ErrorMsg is the text actually shown; ResultMsg is only a template for the
				// RESULT_FAIL case.
				string ResultMsg = string.Empty;
				string ErrorMsg = string.Empty;

				switch (packet.Result)
				{
					case (short)GameMessage.ResultCode.GAME_CODE.FRIEND_INVITATION_NOT_PLAYING :
						ErrorMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("175");	// 이미 열린 방입니다.
						break;

					case (short)GameMessage.ResultCode.GAME_CODE.FRIEND_INVITATION_MAX:
						ErrorMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("215");    // 이미 초대중인 유저가 있습니다.
						break;

					// A plain failure names the invited person, taken from the friend list first
					// and from the packet otherwise.
					case (short)GameMessage.ResultCode.GAME_CODE.RESULT_FAIL:
						global::GAME.USER_FRIEND_INFO tagInfo = charInfo.m_kFriendInfo.GetFriend(packet.InvitePersonID);
						ResultMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("764");
						if (tagInfo != null)
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref ErrorMsg, ResultMsg, "targetname", TKString.NEWString(tagInfo.szName));
						else
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref ErrorMsg, ResultMsg, "targetname", TKString.NEWString(packet.InvitePersonName));
						break;

					// Codes not listed produce no message.
					default:
						break;
				}

				// Failures are shown only when a text was built, with the FAIL_MSG type.
				if (ErrorMsg != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(ErrorMsg, SYSTEM_MESSAGE_TYPE.FAIL_MSG);
				}
			}
		}
	}
}
