/*
 * Handles server packets for the wedding feature and for world-server login, each as a static
 * handler on the partial NrReceiveGame class that reads its packet from the NkDeserializePacket
 * and then updates CWeddingSystem state, opens or closes forms, or posts wedding system messages.
 * The proposal handlers create and delete the propose room held by CWeddingSystem's propose
 * system, and the room-enter handler reads the character records that follow its packet, moves the
 * stage to the wedding room and spawns those characters. The world handlers form a login chain:
 * the encrypt-key notification sets the send key and then resumes a world move, resumes a relogin
 * or starts client verification. The verify ack requests world login, and the login ack stores
 * account data and sends either a character list request or an auth-session request. Heartbeat and
 * ping acks only update the server tick count and the ping counter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL.WORLD;

using Teldetec.Framework.Stage;


//NOTE: 서버로 부터 받는 메세지를 직접 처리하는 클래스입니다.

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
        //웨딩 프로포즈 Request
        public static void GS_WEDDING_PROPOSE_REQUEST_ACK(NkDeserializePacket kDeserializePacket)
        {
            // GetPacket reads the next struct from the deserializer, so the packet header is read
            // before anything else in every handler here.
            GS_WEDDING_PROPOSE_REQUEST_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_PROPOSE_REQUEST_ACK>();
            string strMsg = string.Empty;
            string strFullMsg = string.Empty;

            // This ID is compared with the packet's sender and receiver IDs below to tell whether
            // this client proposed, received the proposal, or is neither.
            long nPersonID = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetPersonID();

            //signal 못보낸경우 체크 
            if (sPacket.i64ReceiveID == nPersonID && CWeddingSystem.Instance.GetProposeSystem().IsRejectCheck() == true)
            {
                // When this client is the receiver and IsRejectCheck is set, the room is deleted
                // with the AutoReject type and the handler returns before i32Result is looked at,
                // so no dialog or message appears.
                CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoomRequest(CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_AutoReject);
                return;
            }

            // A result of 0 counts as success and creates the room; every other code maps to a
            // notify text posted as a wedding system message, and codes not listed fall to the
            // generic text in the final else.
            if (sPacket.i32Result == 0)
            {
                //생성성공
                CWeddingSystem.Instance.GetProposeSystem().CreateProposeRoom(sPacket.i64SenderID, sPacket.i64ReceiveID, TKString.NEWString(sPacket.szCoupleName), sPacket.i64CreateTime);

                // If no form comes back, the propose room created above stays in place but no
                // dialog is shown.
                WeddingProposeMainDLG kForm = (WeddingProposeMainDLG)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.WEDDING_PROPOSE_MAIN_DLG) as WeddingProposeMainDLG;

                if (kForm != null)
                {
                    // When this client's ID matches neither sender nor receiver, eType stays None
                    // and both names stay empty, and SetInfo is still called with those values.
                    WeddingProposeMainDLG.eFormType eType = WeddingProposeMainDLG.eFormType.eFormType_None;

                    string strSenderName = string.Empty;
                    string strReceiveName = string.Empty;

                    // szCoupleName holds the other party's name from this client's view: the
                    // proposer sees it as the receiver's name, and the receiver sees it as the
                    // sender's name.
                    if (sPacket.i64SenderID == nPersonID)
                    {
                        eType = WeddingProposeMainDLG.eFormType.eFormType_Send;
                        strSenderName = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetCharName();
                        strReceiveName = TKString.NEWString(sPacket.szCoupleName);
                    }
                    else if (sPacket.i64ReceiveID == nPersonID)
                    {
                        eType = WeddingProposeMainDLG.eFormType.eFormType_Receive;
                        strSenderName = TKString.NEWString(sPacket.szCoupleName);
                        strReceiveName = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetCharName();
                    }

                    // The sender ID is passed along with the names and view type before Show.
                    kForm.SetInfo(sPacket.i64SenderID, strSenderName, strReceiveName, eType);
                    kForm.Show();
                }
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_ReciveFull)
            {
                // Each failure branch below only fetches one notify text and posts it; no propose
                // room state changes on these paths.
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3000");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_OneSelfNotCommit || sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_FirstOneNotCommit)
            {
                // Two separate commit-related results share one message.
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3010");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_AfterOneNotProposeConfirm)
            {
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3015");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_AlreadyWeddingComplete)
            {
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3011");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_OneMarriageFull || sPacket.i32Result == 12)
            {
                // The OneMarriageFull code and the literal result 12 lead to the same message.
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3012");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_AllowLevelError || sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_AllowLevelErrorLittle)
            {
                // This text is a template; its "param1" placeholder is replaced with GetLimitLevel
                // into strFullMsg, so a limit level of 30 puts 30 in place of param1.
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3013");
                strFullMsg = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", CWeddingSystem.Instance.GetLimitLevel());
                Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
            else if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_AlreadyCoupling)
            {
                // AlreadyCoupling is reported only to the proposer; the receiver gets no message
                // for this result.
                if (sPacket.i64SenderID == nPersonID)
                {
                    strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1116");
                    Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                }
            }
            else
            {
                // Any result code not matched above ends here with a single generic message.
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3014");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
        }

        // 웨딩 프로포즈 Room 삭제 ack
        public static void GS_WEDDING_PROPOSE_ROOM_DEL_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Messages and DeleteProposeRoom run only on a success result, but the propose dialog
            // is closed whatever the result.
            GS_WEDDING_PROPOSE_ROOM_DEL_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_PROPOSE_ROOM_DEL_ACK>();

            if (sPacket.i32Result == (int)CProposeSystem.eProposeResult.eProposeResult_Success)
            {
                // The room is fetched before DeleteProposeRoom at the end of this block so its
                // couple name can still fill param1 in the messages.
                long nPersonID = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetPersonID();

                CProposeRoom kRoom = CWeddingSystem.Instance.GetProposeSystem().GetProposeRoom();

                string strMsg = string.Empty;
                string strFullMsg = string.Empty;

                // i32Type picks the message; a delete type matched by none of these branches shows
                // nothing but still clears the room below.
                if (sPacket.i32Type == (int)CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_CommitReject)
                    {
                        // Only the person who performed the rejection gets the inventory and money
                        // update; the other party just sees a message with the couple name.
                        if (sPacket.i64DeletePersonID == nPersonID)
                        {
                            strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3004");
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", kRoom.GetCoupleName());
                            Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                            NkUserInventory.GetInstance().SetInfo(sPacket.tNeedItem, -1);
                            // Money is overwritten with the server's post-deletion total instead
                            // of being adjusted locally, so the client follows the server's
                            // figure.
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = sPacket.i64AfterGold;
                        }
                        else
                        {
                            strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3005");
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", kRoom.GetCoupleName());
                            Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                        }
                    }
                    else if (sPacket.i32Type == (int)CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Cancel)
                    {

                        // Four cases come from whether this client is the sender and whether it
                        // did the deletion; the same param-less text appears for the sender's own
                        // cancel and for the receiver when the other party deleted.
                        if (sPacket.i64SenderID == nPersonID)
                        {
                            //sender 캔슬
                            if (sPacket.i64DeletePersonID == nPersonID)
                            {
                                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3018");
                                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                            }
                            else
                            {
                                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3019");
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", kRoom.GetCoupleName());
                                Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                            }
                        }
                        else
                        {
                            //receive 캔슬
                            if (sPacket.i64DeletePersonID == nPersonID)
                            {
                                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3017");
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", kRoom.GetCoupleName());
                                Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                            }
                            else
                            {
                                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3018");
                                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                            }
                        }


                    }
                    else if (sPacket.i32Type == (int)CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_Sender_AutoReject)
                    {
                        // For a sender auto-reject, only the party that did not perform the
                        // deletion sees a message.
                        if (sPacket.i64DeletePersonID != nPersonID)
                        {
                            strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3008");
                            Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                        }
                    }
                    else if (sPacket.i32Type == (int)CProposeSystem.eProposeRoomDeleteType.eProposeRoomDeleteType_CommitLimitTimeOver)
                    {
                        // On commit time-out the deleting party sees the text with the couple
                        // name, the other party a plain text.
                        if (sPacket.i64DeletePersonID == nPersonID)
                        {
                            strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3002");
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFullMsg, strMsg, "param1", kRoom.GetCoupleName());
                            Main_UI_SystemMessage.ADDMessage(strFullMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                        }
                        else
                        {
                            strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3003");
                            Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                        }
                    }
                // Runs after all messages so that kRoom and its couple name were still valid while
                // they were built.
                CWeddingSystem.Instance.GetProposeSystem().DeleteProposeRoom();
            }

            // GetForm, unlike LoadForm, only looks up the dialog, so Close runs only when it
            // already exists; this happens on failure results too.
            WeddingProposeMainDLG kForm = (WeddingProposeMainDLG)NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.WEDDING_PROPOSE_MAIN_DLG) as WeddingProposeMainDLG;
            if (kForm != null)
            {
                kForm.Close();
            }
        }

        // 웨딩룸 입장 ack
        public static void GS_WEDDING_ROOM_ENTER_ACK(NkDeserializePacket kDeserializePacket)
        {
            // In the stream, this packet is followed by i32CreateCharCount NEW_MAKECHAR_INFO
            // records, which the loop below reads one by one.
            GS_WEDDING_ROOM_ENTER_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_ROOM_ENTER_ACK>();

            // On failure the handler returns before reading the trailing records; the local
            // wedding room is deleted for every failure except HostRoomMove, which keeps it.
            if (sPacket.i32Result != (int)CWeddingRoom.eWeddingRoomResult.eWeddingRoomResult_Success)
            {
                if (sPacket.i32Result != (int)CWeddingRoom.eWeddingRoomResult.eWeddingRoomResult_HostRoomMove)
                {
                    CWeddingSystem.Instance.GetWeddingRoom().Delete();
                }
                return;
            }

            // kChar may be null; each use below checks it first.
            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetChar((int)NrCharType.MY_CHARACTER);

            // bCheckCouple and nMePos record whether, and at which index, this client's own
            // character first appears among the records.
            bool bCheckCouple = false;
            List<NEW_MAKECHAR_INFO> infoList = new List<NEW_MAKECHAR_INFO>();
            int nMePos = 0;
            // Each pass reads exactly one record, so the loop count must match what the server
            // wrote after the packet.
            for (int i = 0; i < sPacket.i32CreateCharCount; ++i)
            {
                NEW_MAKECHAR_INFO sInfo = kDeserializePacket.GetPacket<NEW_MAKECHAR_INFO>();


                //모습 변경 중인 주인공은 한명입니다. 
                if (kChar != null && kChar.GetPersonID() == sInfo.PersonID && bCheckCouple == false)
                {
                    // Only the first match is recorded, because the bCheckCouple test stops later
                    // matches.
                    bCheckCouple = true;
                    nMePos = i;
                }

                // Records for the room creator or the target go through CoupleCharInfoChange; the
                // pre-change CharKind is saved first so the room can keep the original kind.
                if (sPacket.i64RoomCreatePersonID == sInfo.PersonID || sPacket.i64TargetPersonID == sInfo.PersonID)
                {
                    // 웨딩모션,모습 클라에서 정의 후 변환
                    int nCharKind = sInfo.CharKind;
                    sInfo = CWeddingSystem.Instance.CoupleCharInfoChange(sInfo);
                    // 웨딩모션,모습 클라에서 정의 후 변환 끝

                    if (kChar != null && sInfo.PersonID == kChar.GetPersonID())
                    {
                        // For this client's own character, the wedding room receives the original
                        // kind while the face soldier info receives the converted kind.
                        CWeddingSystem.Instance.GetWeddingRoom().SetChangeCharKind(nCharKind);
                        
                        //바뀌는 모습을 보고나서 모습을 바꿔줍니다. 
                        NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.GetFaceSoldierInfo();
                        if (kSoldierInfo != null)
                        {
                            kSoldierInfo.SetCharKind(sInfo.CharKind);
                        }
                    }
                }

                // Every record is kept, converted or not, in the order it was read.
                infoList.Add(sInfo);
            }

            // Everything in this block needs the own character among the records; without it, only
            // EnterUser and the spawning loop run.
            if (true == bCheckCouple)
            {
                //본인이 제일 첫번째로 오게 변경
                if (0 != nMePos && nMePos < infoList.Count && infoList.Count > 0)
                {
                    NEW_MAKECHAR_INFO kNewInfo = infoList[0];
                    infoList[0] = infoList[nMePos];
                    infoList[nMePos] = kNewInfo;
                }

                // Game-world mode is switched off before the room data is stored and the stage
                // changes.
                NrTSingleton<NkClientLogic>.Instance.SetGameWorld(false);

                // Creator, target and room state are stored on the wedding room before the stage
                // switch.
                CWeddingSystem.Instance.GetWeddingRoom().SetRoomCreatePersonID(sPacket.i64RoomCreatePersonID);
                CWeddingSystem.Instance.GetWeddingRoom().SetTargetPersonID(sPacket.i64TargetPersonID);
                CWeddingSystem.Instance.GetWeddingRoom().SetRoomState((CWeddingRoom.eWeddingRoomState)sPacket.i32RoomState);


                //정상적으로 진입중인경우에만
                if (Scene.CurScene != Scene.Type.WEDDING_ROOM)
                {
                    // MoveStage is skipped when the scene is already WEDDING_ROOM, so a repeat ack
                    // while inside does not reload the stage.
                    GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.WEDDING_ROOM);
                }

                //입장시 방생성 인원 / 상대 조회 끝     
            }

             // EnterUser runs for every successful ack, whether or not this client's character was
             // among the records.
             CWeddingSystem.Instance.GetWeddingRoom().EnterUser(sPacket.i32RoomID, sPacket.i64RoomCreateTime, TKString.NEWString(sPacket.szCreatePersonName));

            //서버에서 방생성성공 혹은 지속중인 유저만 이 패킷을 받으며.
            //받게된 케릭터들을 차례대로 생성시켜줍니다.
            for (int i = 0; i < infoList.Count; ++i)
            {
                // Characters are created in list order, so after the swap above the own character
                // comes first.
                NrTSingleton<NkCharManager>.Instance.SetChar(infoList[i], false, false);
            } 
        }

        // 웨딩룸 삭제 nfy
        public static void GS_WEDDING_ROOM_DELETE_NFY(NkDeserializePacket kDeserializePacket)
        {
            // No field of the packet is used; receiving it always deletes the local wedding room.
            GS_WEDDING_ROOM_DELETE_NFY sPacket = kDeserializePacket.GetPacket<GS_WEDDING_ROOM_DELETE_NFY>();

            CWeddingSystem.Instance.GetWeddingRoom().Delete();
        }

        // 웨딩 Start nfy
        public static void GS_WEDDING_START_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_WEDDING_START_NFY sPacket = kDeserializePacket.GetPacket<GS_WEDDING_START_NFY>();

            //i64RoomCreatePersonID 가 포함되어 있으므로, 체크는 할 필요 없음.
            CWeddingSystem.Instance.GetWeddingRoom().SetRoomState(CWeddingRoom.eWeddingRoomState.eWeddingRoomState_Start);

            // The room state becomes Start on every platform, but the movie plays only outside the
            // editor.
            if (NrTSingleton<NrPlatform>.Instance.IsEditor == false)
            {
                NrTSingleton<NkQuestManager>.Instance.PlayMovie("WeddingMovie");
            }
        }

        // 웨딩 정보 nfy
        public static void GS_WEDDING_INFO_GET_NFY(NkDeserializePacket kDeserializePacket)
        {
            // Every field is copied into a new WEDDING_INFO and handed to SetWeddingInfo; the
            // divorce handler later reads strCoupleName from it.
            GS_WEDDING_INFO_GET_NFY sPacket = kDeserializePacket.GetPacket<GS_WEDDING_INFO_GET_NFY>();

            // info 셋팅
            CWeddingSystem.WEDDING_INFO sWeddingInfo = new CWeddingSystem.WEDDING_INFO();
            sWeddingInfo.i64CoupleID = sPacket.i64CoupleID;
            sWeddingInfo.i64WeddingDate = sPacket.i64WeddingDate;
            sWeddingInfo.strCoupleName = TKString.NEWString(sPacket.szCoupleName);
            sWeddingInfo.i32Gender = sPacket.i32Gender;
            sWeddingInfo.i32CoupleCharKind = sPacket.i32CoupleCharKind;
            sWeddingInfo.i32ElapsedDay = sPacket.i32ElapsedDay;

            CWeddingSystem.Instance.SetWeddingInfo(sWeddingInfo);
        }

        // 웨딩 이혼 Request ack
        public static void GS_WEDDING_DIVORCE_REQUEST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_WEDDING_DIVORCE_REQUEST_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_DIVORCE_REQUEST_ACK>();

            string strMsg = string.Empty;
            string strFullMsg = string.Empty;

            // On success the couple name is read from the stored info before ClearWeddingInfo
            // clears it, so this order is needed; here strFullMsg holds the template and strMsg
            // the result.
            if (sPacket.i32Result == (int)CDivorceSystem.eDivorceResult.eDivorceResult_Success)
            {
                CWeddingSystem.WEDDING_INFO sWeddingInfo = CWeddingSystem.Instance.GetWeddingInfo();

                strFullMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3009");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strFullMsg, "param1", sWeddingInfo.strCoupleName);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
                CWeddingSystem.Instance.ClearWeddingInfo();
                // The divorce dialog closes only on success; AlreadyFullBelong only posts a
                // message, and other results do nothing.
                NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.WEDDING_DIVORCE_DLG);
            }

            else if (sPacket.i32Result == (int)CDivorceSystem.eDivorceResult.eDivorceResult_AlreadyFullBelong)
            {
                strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("3016");
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
        }

        // 배우자와 재회한 날짜 체크하여 이혼 결과 신청  
        public static void GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_ACK(NkDeserializePacket kDeserializePacket) 
        {
            GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_HELPMATE_CONNNECT_DAY_CHECK_ACK>();

            // A result of 1 sends a Compulsion divorce request; any other value sends another
            // connect-day check request.
            if (sPacket.i32Reuslt == 1)
            {
                CWeddingSystem.Instance.GetDivorceSystem().Request(CDivorceSystem.eDivorceRequestType.eDivorceRequestType_Compulsion);
            }
            else
            {
                CWeddingSystem.Instance.GetDivorceSystem().RequestHouseMateConnectDayCheck();
            }
        }

        // 출석점수 보상
        public static void GS_WEDDING_ATTENDANCE_REWARD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_WEDDING_ATTENDANCE_REWARD_GET_ACK sPacket = kDeserializePacket.GetPacket<GS_WEDDING_ATTENDANCE_REWARD_GET_ACK>();

            CWeddingSystem.WEDDING_INFO sWeddingInfo = CWeddingSystem.Instance.GetWeddingInfo();

            // 보상 완료
            if (sPacket.i32Result == (int)CWeddingSystem.eAttendanceRewardResult.eAttendanceRewardResult_Success)
            {
                // Each result posts one notify text; success, already-received and every other
                // code each have their own text.
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1220"), SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }

            else if (sPacket.i32Result == (int)CWeddingSystem.eAttendanceRewardResult.eAttendanceRewardResult_AlreadyReceive)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("650"), SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }

            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.WEDDING_MSG);
            }
        }

        /////////////////////////////////////////////////////    WORLD  ///////////////////////////////////////////////////////


        public static void WS_ENCRYPTKEY_NFY(NkDeserializePacket kDeserializePacket)
		{
            // Every log line in this handler is written only when IsEnableLog is on.
            WS_ENCRYPTKEY_NFY sPacket = kDeserializePacket.GetPacket<WS_ENCRYPTKEY_NFY>();

            if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog)
			{
				TsLog.LogWarning("RECEIVED WS_ENCRYPTKEY_NFY");
			}

			// The send key is installed from the packet before any branch runs, so whatever
			// request follows is sent with it.
			SendPacket.GetInstance().SetEncryptKey(sPacket.ui8Key1_send, sPacket.ui8Key2_send, false);

            // Branch order sets priority: a world move in progress comes first, then a relogin
            // waiting for the key, and only otherwise a fresh verification.
            if (NrTSingleton<CMovingServer>.Instance.IsMovingWorld() == true)
			{
                NrTSingleton<CMovingServer>.Instance.OnReceivedEncryptKey();

                if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog)
				{
                    TsLog.LogWarning("Reason : Moving World");
				}
			}
			else if (NrTSingleton<NkAutoRelogin>.Instance.IsWaitingEncryptKey())
			{
				NrTSingleton<NkAutoRelogin>.Instance.OnReceivedEncryptKey();

				if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog)
				{
					TsLog.LogWarning("Reason : Relogin");
				}
			}
			else
			{
				// Fresh connections start client verification here; WS_CLIENT_VERIFY_ACK below
				// then requests world login.
				GameMessage.MsgHandler.Handle("Req_CLIENT_VERIFY_REQ");
			}
		}


		public static void WS_USER_HEARTBEAT_ACK(NkDeserializePacket kDeserializePacket)
		{
            // The server tick count is stored as long for client logic.
            WS_USER_HEARTBEAT_ACK sPacket = kDeserializePacket.GetPacket<WS_USER_HEARTBEAT_ACK>();

			// 서버 tick count정보를 저장한다.
			NrTSingleton<NkClientLogic>.Instance.SetServerTickCount((long) sPacket.TickCount);
		}


		/// <summary>
		/// The packet is not read; any ping ack resets the world-server ping count to 0.
		/// </summary>
		public static void WS_USER_PINGCOUNT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Ping Recv가 리셋이 됨
			NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPingCount = 0;
		}


		public static void WS_CLIENT_VERIFY_ACK(NkDeserializePacket kDeserializePacket)
		{
            Debug.LogWarning("WS_CLIENT_VERIFY_ACK received.");

            WS_CLIENT_VERIFY_ACK sPacket = kDeserializePacket.GetPacket<WS_CLIENT_VERIFY_ACK>();

            if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog)
            {
                Debug.LogWarning("WS_CLIENT_VERIFY_ACK. [RESULT: " + sPacket.Result + "] [Version: " + sPacket.nPatchVersion + "]");
            }

            // 클라이언트 버전 체크 확인
            if (sPacket.Result != NrErrorCode.SUCCESS && NrTSingleton<NrPlatform>.Instance.IsEditor == false)
            {
                // A failed result outside the editor shows an OK box with preload texts and
                // On_OK_URL as its callback; in the editor a failed result falls through to the
                // world-login request.
                MsgBoxUI pkMsgBoxUI = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                string pkbtnText = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("2");
                string pkText = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("1");
                pkMsgBoxUI.SetMsg(new YesDelegate(On_OK_URL), null, pkbtnText, pkText, eMsgType.MB_OK, 2);

                // Centers the box on the GUI camera: with width 1280 and a 400-wide box, x is 640
                // - 200 = 440.
                int w = (int)((float)GUICamera.width / 2f - pkMsgBoxUI.GetSize().x / 2f);
                int h = (int)((float)GUICamera.height / 2f - pkMsgBoxUI.GetSize().y / 2f);
                pkMsgBoxUI.SetLocation(w, h);


                // Quit runs right after the box is placed, so the connection closes while the
                // message stays on screen.
                BaseNet_Game.GetInstance().Quit();
            }
            else
            {
                // Handle returns false when the login request could not be started, which leads to
                // the log and message box below.
                bool bResult = GameMessage.MsgHandler.Handle("RequestWorldLogin", NrTSingleton<NrMainSystem>.Instance.m_strWorldServerIP, NrTSingleton<NrMainSystem>.Instance.m_nWorldServerPort);

                if (bResult == false)
                {
                    ErrorCollectorManager.SendLogMessage("NOT Connect WorldServer ip - " + NrTSingleton<NrMainSystem>.Instance.m_strWorldServerIP);

                    MsgBoxUI pMassageForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

                    // If no message box form is available, the handler returns after only the log
                    // message.
                    if (null == pMassageForm)
                    {
                        return;
                    }

                    // The OK/Cancel box is filled from interface and message-box texts and shown
                    // on the next line.
                    pMassageForm.SetMsg(null, pMassageForm, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("556"),
                                        NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("1"),
                                        eMsgType.MB_OK_CANCEL);
                    pMassageForm.Show();
                }
            }

            
		}


		public static void WS_USER_LOGIN_ACK(NkDeserializePacket kDeserializePacket)
		{
            // A non-success result shows a message and quits before any account field is written.
            Debug.LogWarning("Login for world server.");

            WS_USER_LOGIN_ACK sPacket = kDeserializePacket.GetPacket<WS_USER_LOGIN_ACK>();

			Debug.Log("RECEIVE WS_USER_LOGIN_ACK [RESULT: " + sPacket.Result + "]");

			if (sPacket.Result != NrErrorCode.SUCCESS)
			{
				MsgBoxUI pkForm = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
				string strTextMsg1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("27");

				string strTextMsg2 = string.Empty;
				// For an already-logged-in result, the world and channel IDs are put into the
				// "world" and "channel" placeholders of the template.
				if (sPacket.Result == (int)NextError.NX_WORLD_LOGGEDIN)	// 로그인 되어 있는 상태
				{
					// %world@-%channel@ 에 로그인 되어 있습니다.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strTextMsg2,
						NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("28"),
						"world", sPacket.i16WorldID_LoggedIn,
						"channel", sPacket.i16ChannelID_LoggedIn);
				}
				else if (sPacket.Result == (int)NextError.NX_NAME_CHECK_ERROR)	// 비속어
				{
					// 닉네임이 설정되지 않았습니다.\n치명적인 오류입니다.
					// 닉네임 안에 부적절한 단어가 포함되어 있습니다. 닉네임을 다른 이름으로 변경해 주십시오.
					strTextMsg1 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("25");
					// The name-check error replaces both the title and the body text.
					strTextMsg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("26");
				}
				else
				{
					// Any other failure uses one generic notify text as the body.
					strTextMsg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("83");
				}

				// The box has no callback, is centered like the verify box, and then the network
				// quits.
				pkForm.SetMsg(null, null, strTextMsg1, strTextMsg2, eMsgType.MB_OK, 2);
					
				int w = (int) ((float)GUICamera.width / 2f - pkForm.GetSize().x / 2f);
				int h = (int) ((float)GUICamera.height / 2f - pkForm.GetSize().y / 2f);
				pkForm.SetLocation(w, h);

				BaseNet_Game.GetInstance().Quit();

                return;
			}

			// Account fields are copied from the packet; the UID and session key go into the
			// auth-session request below, and the auth key into PlayerPrefs.
			NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID = sPacket.UID;
			NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_siAuthSessionKey = sPacket.SessionKey;
			NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_i64AccountWorldInfoKey = sPacket.i64AccountWorldInfoKey;
			NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nMasterLevel = sPacket.nMasterLevel;
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_szAuthKey = TKString.NEWString(sPacket.szNewAuthKey);
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nConfirmCheck = sPacket.nConfirmCheck;
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nGetConfirmItem = sPacket.nGetConfirmItem;
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nChatBlockDate = sPacket.tUnblockDate;
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nUserRegDate = sPacket.i64Person_RegDate;
            // Called after the account fields are filled; its return value is not used here.
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.isPlayLockEventReward();

            // The registration date is logged, with its GetDate conversion, only when it is
            // non-zero.
            if( NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nUserRegDate != 0 )
            {
                TsLog.LogError(" m_nUserRegDate = {0}  Date = {1}", NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nUserRegDate, GetDate(NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nUserRegDate));
            }

			// autoRelogin
            // Runcherの場合リログインは発生しない
			if (NrTSingleton<NrPlatform>.Instance.IsWeb == false)
				NrTSingleton<NkAutoRelogin>.Instance.SetActivity(true);

			// Auto relogin was just enabled for non-web platforms, and the relogin flag is cleared
			// once login succeeds.
			NrTSingleton<NrMainSystem>.Instance.m_ReLogin = false;


			// 캐릭터 보유 유무에 따른 패킷 수신
			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID == 0)
			{
				// 신규 계정. 캐릭터 생성창으로 이동
				WS_CHARLIST_REQ sendPacket = new WS_CHARLIST_REQ();
				// A PersonID of 0 means no character exists yet, so the character list is
				// requested instead of starting a session.
				SendPacket.GetInstance().SendObject((int)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_CHARLIST_REQ, sendPacket);

				Debug.LogWarning("WS_CHARLIST_REQ SEND");
			}
			else
			{
				// 기존 계정. 로비 화면으로 이동
				GS_AUTH_SESSION_REQ sendPacket = new GS_AUTH_SESSION_REQ();
				// An existing character starts a game session using the UID and session key stored
				// above, its PersonID and the EM_200_LOGIN_KR mode.
				sendPacket.UID = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID;
				sendPacket.SessionKey = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_siAuthSessionKey;
				sendPacket.PersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
				sendPacket.nMode = (int) NkClientLogic.GOTO_MODE.EM_200_LOGIN_KR;
				SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_AUTH_SESSION_REQ, sendPacket);
			}

			// 모바일 AuthKey Update
			PlayerPrefs.SetString(NrPrefsKey.PLAYER_PREFS_MOBILEAUTHKEY, NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_szAuthKey);
            // Logs whether reading the auth key back from PlayerPrefs returns the value just
            // stored.
            TsLog.LogWarning("PlayerPrefs.SetString AuthKey stored = {0}", NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_szAuthKey == PlayerPrefs.GetString(NrPrefsKey.PLAYER_PREFS_MOBILEAUTHKEY));
			// The auth platform type is saved so the next launch can read which platform was used
			// last.
			PlayerPrefs.SetInt(NrPrefsKey.LAST_AUTH_PLATFORM, NrTSingleton<NkClientLogic>.Instance.GetAuthPlatformType());

            if( NrTSingleton<NrPlatform>.Instance.IsAndroid == true && NrTSingleton<NrPlatform>.Instance.IsEditor == false )
            {
                SERVICE.eSERVICE_AREA serviceArea = NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea();

                if( serviceArea.ToString().Contains("LOCAL") == false )
                {
                }
            }

            //Omniata Tracking    
            GameObject goObject = StageSystemCheck.pkGoOminiata;

            // Tracking runs only when both the tracking GameObject and its component exist.
            if (goObject != null)
            {    
                omniata.OmniataComponent omniataComp = goObject.GetComponent<omniata.OmniataComponent>();
                if (omniataComp)
                {
                    //현재 시간을 받는다
                    System.DateTime nCurTime = System.DateTime.Now.ToLocalTime();
                    //그리고 UNIX 타임 형식으로 변경하기 위해서 1970년 01월 01일 기준으로 몇초가 지났는지 체크
                    System.TimeSpan ts = nCurTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                    //초단위 까지만 추출
                    int totalseconds = (int)ts.TotalSeconds;

                    //Load 트랙킹
                    var LoadParams = new System.Collections.Generic.Dictionary<string, string>();
                    // Both times are converted to local time before subtracting, and the int cast
                    // drops fractions, giving whole seconds since 1970.
                    LoadParams.Add("ts", totalseconds.ToString());
                    LoadParams.Add("step", "login");
                    // The device identifier comes from Unity's SystemInfo.deviceUniqueIdentifier.
                    LoadParams.Add("device", SystemInfo.deviceUniqueIdentifier);
                    // A version entry is added only on Android or iPhone; other platforms send the
                    // load event without one.
                    if (NrTSingleton<NrPlatform>.Instance.IsAndroid == true)
                    {
                        LoadParams.Add("version", NrTSingleton<NrPlatform>.Instance.APP_VERSION_AND);
                    }
                    else if (NrTSingleton<NrPlatform>.Instance.IsIPhone == true)
                    {
                        LoadParams.Add("version", NrTSingleton<NrPlatform>.Instance.APP_VERSION_IOS);
                    }
                    // The parameters are sent as a load event with step "login".
                    omniataComp.TrackLoad(LoadParams);
                }
            }

            //MAT Event Logging
            NrTSingleton<MATEventManager>.Instance.Set_UserID(NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID.ToString());
            // The UID is set as the user ID before the Login event is measured, so the event runs
            // with the UID already in place.
            NrTSingleton<MATEventManager>.Instance.MeasureEvent("Login");
		}
	}
}
