/*
 * Handles world-server acknowledgement and notify packets for the client. Each static handler
 * takes its typed packet out of the NkDeserializePacket, checks the result code, and then updates
 * shared singletons (NkCharManager, ContentsLimitManager, NmFacebookManager, Global.Client), opens
 * forms or posts system messages, or sends the next request. Some handlers read a header packet
 * first and then read exactly the number of records it announces from the same deserializer, so
 * the reads must stay in that order. Login is a chain: the world-move ack sends the device ID and
 * auth-session requests, and the character-list ack fills the slots and starts the game-server
 * connect, whose ack is also handled here. The callbacks near the end are handed to message boxes,
 * where they quit the game or open a browser page.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;
using GameMessage;
using GameMessage.Private;
using Teldetec.Framework.Stage;

namespace PROTOCOL
{
    partial class NrReceiveGame
    {
        /// <summary>
        /// Handles the world-move ack during login. On failure it returns to the character creation
        /// dialog and sends nothing. On success it sends a device ID request and stores the UID and
        /// session key in the account info. It then builds the auth-session request from those
        /// stored values, so that request carries exactly what this ack delivered.
        /// </summary>
        public static void WS_USER_LOGIN_MOVING_WORLD_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_USER_LOGIN_MOVING_WORLD_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_USER_LOGIN_MOVING_WORLD_ACK>();
            Debug.Log("RECEIVE WS_USER_LOGIN_MOVING_WORLD_ACK [RESULT: " + kPacket.Result + "]");

            // Any non-success result stops here, so the device ID request, the auth-session
            // request and the auto-relogin activation are all skipped.
            if (kPacket.Result != (int)eERROR_CODE.SUCCESS)
            {
                NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAR_CREATE_CHAR_DLG); //캐릭터 선택 화면 으로 돌아간다. 강제 종료
                return;
            }

            // 디바이스ID값
            PROTOCOL.WORLD.WS_DEVICEID_SET_REQ sendPacket = new PROTOCOL.WORLD.WS_DEVICEID_SET_REQ();

            // UNITY에서 DeviceId 제공, 모바일기기 전용
            // 윈도우 및 에디터에서는 null 입니다.
            if (NrTSingleton<NrPlatform>.Instance.IsMobile == true && NrTSingleton<NrPlatform>.Instance.IsEditor == false)
            {
                // DeviceID keeps its default value unless the client runs on a mobile device
                // outside the editor, but the request below is sent in every case.
                TKString.StringChar(NrTSingleton<NrPlatform>.Instance.GetMobileDeviceId(), ref sendPacket.DeviceID);
            }

            SendPacket.GetInstance().SendObject((Int32)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_DEVICEID_SET_REQ, sendPacket);
            Util.Json.TroubleShooting.Send();

            // Both values must be stored before the auth request is built, because the request
            // fields below read them back from the account info, not from the packet.
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID = kPacket.m_nUID;
            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_siAuthSessionKey = kPacket.m_nSessionKey;

            PROTOCOL.GAME.GS_AUTH_SESSION_REQ authSessionPacket = new PROTOCOL.GAME.GS_AUTH_SESSION_REQ();
            authSessionPacket.UID = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_UID;
            authSessionPacket.SessionKey = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_siAuthSessionKey;
            // PersonID comes straight from this ack. The mode field is set to the relogin input
            // mode on this path.
            authSessionPacket.PersonID = kPacket.PersonID;
            authSessionPacket.nMode = (Int32)eWSINPUT_MODE.eWSINPUT_MODE_RELOGIN;

            // The in-game loading dialog is opened before the auth-session request goes out, so it
            // is already showing when the response arrives.
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOADING_INGAME_DLG);
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_AUTH_SESSION_REQ, authSessionPacket);

            // Auto-relogin is switched on only after a successful ack, and only on platforms that
            // are not web.
            if (NrTSingleton<NrPlatform>.Instance.IsWeb == false)
            {
                NrTSingleton<NkAutoRelogin>.Instance.SetActivity(true);
            }
        }


        /// <summary>
        /// Handles the result of a character name check. Only the success branch tells the current
        /// stage, by sending "ConfirmCharName" with true. Result 2 and every other failure each
        /// post their own notify text and leave the stage untouched.
        /// </summary>
        public static void WS_NAME_DUPLICATION_CHECK_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_NAME_DUPLICATION_CHECK_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_NAME_DUPLICATION_CHECK_ACK>();

            if (kPacket.Result == (int)eERROR_CODE.SUCCESS)
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1");
                Main_UI_SystemMessage.ADDMessage(strMessage);

                StageSystem.CurrentStageHandleMessage("ConfirmCharName", new object[] { true });
            }
            else if (kPacket.Result == 2)
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("90");
                Main_UI_SystemMessage.ADDMessage(strMessage);
            }
            else
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("91");
                Main_UI_SystemMessage.ADDMessage(strMessage);
            }
        }

        /// <summary>
        /// Handles character creation. On success it builds a character-list entry from the packet
        /// with level 1 and registers it through SetChar with true. It then looks the character up
        /// by the returned slot number. If that slot does not hold an NrCharUser, or the user has
        /// no leader soldier info, the method returns quietly: no message, no stage notification
        /// and no game-server connect.
        /// </summary>
        public static void WS_CREATE_CHAR_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_CREATE_CHAR_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CREATE_CHAR_ACK>();

            if (kPacket.Result == (int)eERROR_CODE.SUCCESS)
            {
                PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO kSendData = new PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO();
                kSendData.PersonID = kPacket.PersonID;
                kSendData.szCharName = kPacket.szCharName;
                kSendData.Level = 1;
                kSendData.SolID = kPacket.SolID;
                kSendData.CharKind = kPacket.CharKind;
                kSendData.kBasePart.SetData(kPacket.kBasePart);

                // A zero login time would never mark a character as the player's own in
                // WS_CHARLIST_ACK, so here the flag is passed to SetChar explicitly as true.
                kSendData.LastLoginTime = 0;

                int nSlotNum = NrTSingleton<NkCharManager>.Instance.SetChar(kSendData, true);
                NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(nSlotNum) as NrCharUser;
                if (kCharUser == null)
                    return;

                NkSoldierInfo kSoldierInfo = kCharUser.GetPersonInfo().GetLeaderSoldierInfo();
                if (kSoldierInfo == null)
                    return;

                // Stats are recalculated before the completion message is posted; WS_CHARLIST_ACK
                // does the same for each slot it fills.
                kSoldierInfo.UpdateSoldierStatInfo();

                string strText = string.Empty;
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("75");
                // ReplaceParam writes into strText the notify text with its "Char_Name"
                // placeholder replaced by the new name, converted from the packet's character
                // array.
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, strMessage, "Char_Name", TKString.NEWString(kPacket.szCharName));
                Main_UI_SystemMessage.ADDMessage(strText);


                StageSystem.CurrentStageHandleMessage("CreateComplete", new object[] { true });

                // A PersonID of 0 skips the connect, but the stage has already been told that
                // creation is complete.
                if (kPacket.PersonID != 0)
                {
                    NrTSingleton<NrMainSystem>.Instance.SetLatestPersonID(kPacket.PersonID.ToString());
                    // Uses the same message name as WS_CHARLIST_ACK to start the game-server
                    // connection, passing the new character's PersonID.
                    MsgHandler.Handle("Req_CONNECT_GAMESERVER_REQ", kPacket.PersonID);
                }
            }
            else
            {
                // The message shows the eRESULT enum name of the code. A value that is not defined
                // in that enum is printed as its number.
                Main_UI_SystemMessage.ADDMessage(((eRESULT)kPacket.Result).ToString());
                NrTSingleton<NrLogSystem>.Instance.AddString("can not create your avatar.", true);
            }
        }

        /// <summary>
        /// Handles character deletion. On success it finds the character by person ID. If none is
        /// found, nothing happens. Otherwise it clears the slot by the character's ID and releases
        /// the character from the manager. It then posts a message with the name and tells the
        /// stage to redisplay avatars.
        /// </summary>
        public static void WS_DELETE_CHAR_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_DELETE_CHAR_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_DELETE_CHAR_ACK>();

            if (kPacket.Result == (int)eERROR_CODE.SUCCESS)
            {
                NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetCharByPersonID(kPacket.nPersonID);

                if (kChar != null)
                {
                    NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.DelSlotChar(kChar.GetID());
                    NrTSingleton<NkCharManager>.Instance.ReleaseChar(kChar);

                    string strText = string.Empty;
                    string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("76");
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, strMessage, "Char_Name", kChar.GetPersonInfo().GetCharName());
                    Main_UI_SystemMessage.ADDMessage(strText);

                    StageSystem.CurrentStageHandleMessage("DisplayAvatar", new object[] { true });
                }
            }
            else
            {
                // Codes -10, -20 and -30 each map to their own notify text. Result 36 reuses the
                // same text as -10. Any other failure shows a fixed English string.
                switch (kPacket.Result)
                {
                    case -10:
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("265"));
                        break;
                    case -20:
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("374"));
                        break;
                    case -30:
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("373"));
                        break;
                    default:
                        if (kPacket.Result == 36)
                        {
                            string textErrorCode36 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("265");
                            Main_UI_SystemMessage.ADDMessage(textErrorCode36);
                        }
                        else
                        {
                            Main_UI_SystemMessage.ADDMessage("DELETE FAIL");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The header gives NumChannels, and that many CHANNEL_STATE_INFO records follow in the
        /// same stream and are read in order. A count of zero yields an empty array, and the dialog
        /// is still shown with it.
        /// </summary>
        public static void WS_CHANNEL_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_CHANNEL_LIST_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CHANNEL_LIST_ACK>();

            int nCount = kPacket.NumChannels;

            CHANNEL_STATE_INFO[] kSendData = new CHANNEL_STATE_INFO[nCount];

            for (int i = 0; i < nCount; ++i)
            {
                kSendData[i] = kDeserializePacket.GetPacket<CHANNEL_STATE_INFO>();
            }

            // LoadForm's result is cast directly rather than with "as", so the null check only
            // covers the case where no form comes back.
            ChannelMove_DLG dlg = (ChannelMove_DLG)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHANNEL_MOVE);
            if (dlg != null)
            {
                dlg.SetChannelInfo(kSendData, nCount);
                dlg.Show();
            }
        }

        /// <summary>
        /// Records this client's world server ID, channel and origin world in Global.Client. It
        /// then reads i16WS_INFO_Count WorldServer_INFO records into a fresh array that replaces
        /// any earlier one. The record whose i32SVID matches this client's server sets the server
        /// name and world type and reports the name to TDGAAccount. If several match, the last one
        /// wins; if none match, the old values stay.
        /// </summary>
        public static void WS_ALL_WORLDSERVER_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_ALL_WORLDSERVER_INFO_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_ALL_WORLDSERVER_INFO_ACK>();
            NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            // The channel byte is stored as its decimal text, so channel 3 becomes "3".
            kMyCharInfo.m_szChannel = kPacket.byCHID.ToString();

            Global.Client.m_MyWS = kPacket.i16WSID;
            Global.Client.m_MyCH = kPacket.byCHID;
            Global.Client.m_WorldServer_Count = kPacket.i16WS_INFO_Count;
            Global.Client.m_WorldServer_Infos = new WorldServer_INFO[Global.Client.m_WorldServer_Count];

            Global.Client.m_MyOriginWS = kPacket.i32OrginWorldID;

            for (int i = 0; i < Global.Client.m_WorldServer_Count; ++i)
            {
                Global.Client.m_WorldServer_Infos[i] = kDeserializePacket.GetPacket<WorldServer_INFO>();

                if (Global.Client.m_MyWS == Global.Client.m_WorldServer_Infos[i].i32SVID)
                {
                    kMyCharInfo.m_szServerName = TKString.NEWString(Global.Client.m_WorldServer_Infos[i].szName);
                    kMyCharInfo.m_szWorldType = TKString.NEWString(Global.Client.m_WorldServer_Infos[i].szWorldType);
                    TDGAAccount.SetGameServer(kMyCharInfo.m_szServerName);
                }
            }

            // One 51-char buffer is shared by both lookups. Their results only go to the debug
            // log, and the second lookup asks for world server ID 1.
            char[] szIP = new char[51];
            int nPort = 0;
            bool bResult = Global.Client.GetInstance().Get_UnionWorldServer_Info(ref szIP, ref nPort);
            string szIPStr = TKString.NEWString(szIP);
            Debug.Log("Get_UnionWorldServer_Info szIP : " + szIPStr + " Port : " + nPort.ToString() +
                " BOOL : " + bResult.ToString());

            bResult = Global.Client.GetInstance().Get_WorldServer_InfoFromID(1, ref szIP, ref nPort);
            szIPStr = TKString.NEWString(szIP);
            Debug.Log("Get_WorldServer_InfoFromID szIP : " + szIPStr + " Port : " + nPort.ToString() +
                " BOOL : " + bResult.ToString());
        }

        /// <summary>
        /// Handles the character list. On failure it posts a notify and returns before the slots
        /// are reset. On success it reinitializes the slots and registers each of the NumChars
        /// entries. While doing so it tracks three things: which entries to flag as the player's
        /// own, the first nonzero PersonID as the login target, and the highest-level entry.
        /// </summary>
        public static void WS_CHARLIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            //월드서버가 보내준 캐릭터 정보 리스트 
            PROTOCOL.WORLD.WS_CHARLIST_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CHARLIST_ACK>();

            if (kPacket.Result != (int)eERROR_CODE.SUCCESS)
            {
                string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("83");
                Main_UI_SystemMessage.ADDMessage(strMessage);
                return;
            }

            NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.InitSlotChar();

            Int64 llLoginPersonTime = 0;
            Int64 llLoginTargetPersonID = 0;
            PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO kFinalPersonInfo = null;

            for (int i = 0; i < kPacket.NumChars; ++i)
            {
                PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO kCharInfo = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CHARLIST_ACK.NEW_CHARLIST_INFO>();

                Boolean bMyCharInfo = false;

                // An entry is flagged only when its login time is higher than every earlier one.
                // For times 0, 500, 300, only the second is flagged. Rising times such as 100 then
                // 200 flag both, because each raises the running maximum.
                if (llLoginPersonTime < kCharInfo.LastLoginTime)
                {
                    llLoginPersonTime = kCharInfo.LastLoginTime;
                    if (kCharInfo.LastLoginTime != 0)
                    {
                        bMyCharInfo = true;
                    }
                }

                NrTSingleton<NkCharManager>.Instance.SetChar(kCharInfo, bMyCharInfo);

                // If the first entry's PersonID is 0, the check stays open and the next entry
                // becomes the target, so the target is the first nonzero PersonID.
                if (llLoginTargetPersonID == 0)
                    llLoginTargetPersonID = kCharInfo.PersonID;

                // The comparison is strict, so on equal levels the earlier entry is kept. For
                // levels 5, 7, 7, the second entry is chosen.
                if (kFinalPersonInfo == null || kFinalPersonInfo != null && kFinalPersonInfo.Level < kCharInfo.Level)
                {
                    kFinalPersonInfo = kCharInfo;
                }
            }

            // Slot numbers passed to GetCharID start at 1, so this loop covers slots 1 to 3. Empty
            // slots yield no NrCharUser and are skipped.
            for (Int32 i = 0; i < 3; ++i)
            {
                Int32 nCharID = NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.GetCharID(i + 1);
                NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(nCharID) as NrCharUser;

                if (kUser != null)
                {
                    NkSoldierInfo kSoldierInfo = kUser.GetPersonInfo().GetLeaderSoldierInfo();
                    if (kSoldierInfo != null)
                    {
                        kSoldierInfo.UpdateSoldierStatInfo();
                    }
                }
            }

            // This flag is set even when the list is empty.
            NrTSingleton<NkCharManager>.Instance.CharacterListSetComplete = true;  //WS_CHARLIST_ACK를 받은 상태 true

            // kFinalPersonInfo is not null inside this block, because NumChars > 0 means the loop
            // ran at least once. Only the character looked up with ID 1 is checked. A '*' in its
            // name sets CharacterChangeName and skips the connect. A missing user falls through to
            // the connect branch.
            if (kPacket.NumChars > 0 && llLoginTargetPersonID != 0)
            {
                NrCharUser kUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                if (kUser != null && kUser.GetCharName().Contains("*"))
                {
                    NrTSingleton<NkCharManager>.Instance.CharacterChangeName = true;
                }
                else // 정상일때 게임 서버 연결.
                {
                    // The latest person ID comes from the highest-level entry, while the connect
                    // request uses the first nonzero PersonID from the list.
                    NrTSingleton<NrMainSystem>.Instance.SetLatestPersonID(kFinalPersonInfo.PersonID.ToString());
                    MsgHandler.Handle("Req_CONNECT_GAMESERVER_REQ", llLoginTargetPersonID);

                    FacadeHandler.MoveStage(Teldetec.Framework.Stage.Scene.Type.STAGE_SELECT_AVATAR);

                    NrTSingleton<NkQuestManager>.Instance.SortingQuestInGroup();
                }
            }

            // The analytics account is set to the highest-level character's PersonID whether or
            // not the connect branch ran.
            if (kFinalPersonInfo != null && kFinalPersonInfo.PersonID != 0)
            {
                TDGAAccount.SetAccount(kFinalPersonInfo.PersonID.ToString());
            }
        }

        /// <summary>
        /// The result goes to the change-name dialog only if that form is already open; otherwise
        /// it is dropped.
        /// </summary>
        public static void WS_CHANGE_CHAR_NAME_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_CHANGE_CHAR_NAME_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CHANGE_CHAR_NAME_ACK>();
            ChangeNameDlg cnDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHARACTER_CHANGE_NAME) as ChangeNameDlg;
            if (cnDlg != null)
            {
                cnDlg.ChangeNameAck(kPacket.nResult);
            }
        }

        /// <summary>
        /// Failure returns to the character creation dialog. Success hands control to the
        /// "Rcv_WS_CONNECT_GAMESERVER_ACK" message handler.
        /// </summary>
        public static void WS_CONNECT_GAMESERVER_ACK(NkDeserializePacket kDeserializePacket)
        {// 클라이언트가 게임 서버에 접속하라고 보낸 패킷.
            PROTOCOL.WORLD.WS_CONNECT_GAMESERVER_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CONNECT_GAMESERVER_ACK>();
            Debug.LogWarning("WS_CONNECT_GAMESERVER_ACK. [RESULT:" + kPacket.Result + "]");
            if (kPacket.Result != (int)eERROR_CODE.SUCCESS)
            {
                NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAR_CREATE_CHAR_DLG); //캐릭터 선택 화면 으로 돌아간다. 강제 종료
            }
            else
            {
                Debug.LogWarning("###GAMESERVER CONNECT###");
                MsgHandler.Handle("Rcv_WS_CONNECT_GAMESERVER_ACK");
            }
        }

        /// <summary>
        /// Closes the network loading dialog first, whatever the result. For result 42, mobile
        /// reports a failed relogin and other platforms call ReLogin(true). For other nonzero
        /// results, 600 shows a message box and then relogs, mobile falls back to the character
        /// creation dialog, and other platforms relog. Only 0 counts as success.
        /// </summary>
        public static void WS_USER_RELOGIN_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_USER_RELOGIN_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_USER_RELOGIN_ACK>();

            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.LOADING_NETWORK_DLG);

            Debug.LogWarning("WS_USER_RELOGIN_ACK RESULT:" + kPacket.Result);
            if (kPacket.Result == 42)
            {     // 다른 단말에서 접속!!!
                if (NrTSingleton<NrPlatform>.Instance.IsMobile)
                {
                    NrTSingleton<NkAutoRelogin>.Instance.OnReloginFailed();
                }
                else
                {
                    NrTSingleton<NrMainSystem>.Instance.ReLogin(true);
                }

            }
            else if (kPacket.Result != 0)
            {
                if (kPacket.Result == 600)
                {
                    string strTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("25");
                    string strConfirmText = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("26");

                    MsgBoxUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                    dlg.SetMsg(null, null, strTitle, strConfirmText,
                                eMsgType.MB_OK, 2);

                    NrTSingleton<NrMainSystem>.Instance.ReLogin(true);
                }
                else if (NrTSingleton<NrPlatform>.Instance.IsMobile)
                {
                    NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CHAR_CREATE_CHAR_DLG); //캐릭터 선택 화면 으로 돌아간다. 강제 종료
                }
                else
                {
                    NrTSingleton<NrMainSystem>.Instance.ReLogin(true);
                }
            }
            else
            {
                NrTSingleton<NkAutoRelogin>.Instance.OnReloginSuccessed();
            }
        }

        /// <summary>
        /// Only a success result has any effect. It shows a message box whose OK runs
        /// On_LoginOUT_OK, and if no box could be loaded it quits the network connection directly.
        /// Any other result is ignored.
        /// </summary>
        public static void WS_USER_LOGIN_OUT_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_USER_LOGIN_OUT_NFY kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_USER_LOGIN_OUT_NFY>();

            if (kPacket.Result == (int)eERROR_CODE.SUCCESS)
            {
                MsgBoxUI dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
                if (dlg != null)
                {
                    dlg.SetMsg(
                        new YesDelegate(On_LoginOUT_OK),
                        null,
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"),
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("116"),
                        eMsgType.MB_OK, 2);
                }
                else  // UI가 없을 경우에는 강제로 종료.
                {
                    BaseNet_Game.GetInstance().Quit();
                }
            }
        }

        /// <summary>
        /// Handles the platform ID link result. For failures, result 2 only picks a preload text.
        /// Result -2 and other codes also sign out of Facebook and, on Android, out of Google Play
        /// Games, and -2 posts an extra error-type message. Every failure sets FacebookActive to
        /// false before posting its message. Success sets FacebookActive to true and, unless ID
        /// linking is limited, sends a check request answered by WS_PLATFORMID_CHECK_ACK.
        /// </summary>
        public static void WS_PLATFORMID_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_PLATFORMID_SET_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_PLATFORMID_SET_ACK>();
            Debug.LogWarning("WS_PLATFORMID_SET_ACK RESULT:" + kPacket.Result);
            if (kPacket.Result != (Int32)eERROR_CODE.SUCCESS)
            {
                string strMessage = string.Empty;
                if (kPacket.Result == 2) strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("Message5");
                else if (kPacket.Result == -2)
                {
                    strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("719");
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1043"), SYSTEM_MESSAGE_TYPE.ERROR_MSG);
                    NmFacebookManager.instance.Logout();
                    NmFacebookManager.instance.Logout();

                    if (NrTSingleton<NrPlatform>.Instance.IsAndroid)
                        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
                    
                }
                else
                {
                    strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("145");
                    NmFacebookManager.instance.Logout();
                    NmFacebookManager.instance.Logout();

                    if (NrTSingleton<NrPlatform>.Instance.IsAndroid)
                        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
                }
                NmFacebookManager.instance.FacebookActive = false;
                Main_UI_SystemMessage.ADDMessage(strMessage);
            }
            else
            {
                NmFacebookManager.instance.FacebookActive = true;
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("716"));

                if (!NrTSingleton<ContentsLimitManager>.Instance.IsLimitIDLink())
                {
                    PROTOCOL.WORLD.WS_PLATFORMID_CHECK_REQ kSendPacket = new PROTOCOL.WORLD.WS_PLATFORMID_CHECK_REQ();
                    SendPacket.GetInstance().SendObject((Int32)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_PLATFORMID_CHECK_REQ, kSendPacket);
                }
            }
        }

        /// <summary>
        /// Passes SyncPlatForm to the ID linkage dialog only if that form is open.
        /// </summary>
        public static void WS_PLATFORMID_CHECK_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_PLATFORMID_CHECK_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_PLATFORMID_CHECK_ACK>();
            IDLinkageDLG IDLinkDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.IDLINKAGE_DLG) as IDLinkageDLG;
            if( IDLinkDlg != null )
            {
                IDLinkDlg.GetPlatFormSync( kPacket.SyncPlatForm );
            }
        }

        /// <summary>
        /// The OTP key is stored per request type. A failure overwrites it with an empty string,
        /// and success stores the key converted from the packet's characters.
        /// </summary>
        public static void WS_OTPAUTH_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_OTPAUTH_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_OTPAUTH_ACK>();
            Debug.LogWarning("WS_OTPAUTH_ACK RESULT:" + kPacket.Result);
            if (kPacket.Result != (Int32)eERROR_CODE.SUCCESS)
            {
                NrTSingleton<NkClientLogic>.Instance.SetOTPAuthKey(kPacket.nOTPRequestType, string.Empty);
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
            }
            else
            {
                NrTSingleton<NkClientLogic>.Instance.SetOTPAuthKey(kPacket.nOTPRequestType, TKString.NEWString(kPacket.szOTPAuthKey));
            }
        }

        /// <summary>
        /// Six result codes count as delivered. The first qualifying ack sets the first pref flag,
        /// the second one sets the second flag, and later acks change nothing, because both flags
        /// are then 1.
        /// </summary>
        public static void WS_PLAYLOCK_REWAED_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_PLAYLOCK_REWAED_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_PLAYLOCK_REWAED_ACK>();
            Debug.LogWarning("WS_PLAYLOCK_REWAED_ACK RESULT:" + kPacket.Result);

            if (kPacket.Result == (Int32)eERROR_CODE.SUCCESS
                || kPacket.Result == 200
                || kPacket.Result == 1001
                || kPacket.Result == 1002
                || kPacket.Result == 1003
                || kPacket.Result == -1
                )
            {
                if (PlayerPrefs.GetInt(NrPrefsKey.PLAYER_PLAYLOCKQUEST_SEND, 0) == 0)
                {
                    PlayerPrefs.SetInt(NrPrefsKey.PLAYER_PLAYLOCKQUEST_SEND, 1);
                }
                else if (PlayerPrefs.GetInt(NrPrefsKey.PLAYER_PLAYLOCKQUEST_SEND2, 0) == 0)
                {
                    PlayerPrefs.SetInt(NrPrefsKey.PLAYER_PLAYLOCKQUEST_SEND2, 1);
                }
            }
        }

        /// <summary>
        /// A successful coupon use has no effect in this handler. Codes -1 to -4 share one box, -5
        /// shows creation and expiry dates, -6 shows the allowed level range, and any other code
        /// shows a generic box.
        /// </summary>
        public static void WS_COUPON_USE_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_COUPON_USE_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_COUPON_USE_ACK>();

            if (kPacket.i32Result != (int)eERROR_CODE.SUCCESS)
            {
                switch (kPacket.i32Result)
                {
                    case -1:
                    case -2:
                    case -3:
                    case -4:

                        NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("923"),
                            NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("461"), eMsgType.MB_OK, null, null);
                        break;

                    case -5:
                        string Text_036 = string.Empty;
                        // Both packet values are turned into DateTime by GetDueDate, and their
                        // year, month and day fill six placeholders in the message text.
                        DateTime createDate = PublicMethod.GetDueDate(kPacket.i64CreateDate_Limit);
                        DateTime endDate = PublicMethod.GetDueDate(kPacket.i64EndTime);
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text_036, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("193"),
                            "createyear", createDate.Year, "createmonth", createDate.Month, "createday", createDate.Day,
                            "expireyear", endDate.Year, "expiremonth", endDate.Month, "expireday", endDate.Day
                            );

                        NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("556"),
                        Text_036, eMsgType.MB_OK, null, null);
                        break;

                    case -6:
                        string Text_037 = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref Text_037, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("192"),
                            "minlevel", kPacket.i16StartLevel, "maxlevel", kPacket.i16EndLevel
                            );
                        NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("556"),
                        Text_037, eMsgType.MB_OK, null, null);
                        break;

                    default: // 그 외에 다른 오류가 나왔을 경우
                        NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("923"),
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("462"), eMsgType.MB_OK, null, null);
                        break;
                }
            }
        }


        #region 네트워크 OK 처리용 콜백 함수
        /// <summary>
        /// The argument is ignored. The callback calls QuitGame with false.
        /// </summary>
        public static void On_OK(object a_oObject)
        {
            NrTSingleton<NrMainSystem>.Instance.QuitGame(false);
        }

        /// <summary>
        /// Builds an http address from the web domain, the mobile ID and a platform string, which
        /// is "ios" on iPhone and "android" otherwise, and opens it with Application.OpenURL.
        /// </summary>
        public static void On_OK_URL(object a_oObject)
        {
            string PlatformID = "android";
            if (NrTSingleton<NrPlatform>.Instance.IsIPhone)
                PlatformID = "ios";

            string strURL = string.Format("http://{0}/mobile/updateurl.aspx?code={1}&platform={2}", NrGlobalReference.strWebPageDomain, NrGlobalReference.MOBILEID, PlatformID);
            Application.OpenURL(strURL);
        }
        #endregion

        /// <summary>
        /// Stored auth info is deleted before the game quits, so it is gone by the time QuitGame
        /// runs.
        /// </summary>
        public static void On_LoginOUT_OK(object a_oObject)
        {
            NrMobileAuthSystem.Instance.Auth.DeleteAuthInfo();
            NrTSingleton<NrMainSystem>.Instance.QuitGame(false);
        }

        /// <summary>
        /// Loads the supporter hire form and hands it the whole packet to process.
        /// </summary>
        public static void WS_SUPPORTER_ADD_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_SUPPORTER_ADD_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_SUPPORTER_ADD_ACK>();

            SupporterSubDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SUPPORTER_HIRE) as SupporterSubDlg;

            if (dlg != null)
            {
                dlg.SetSUPPORTER_ADD_ACK(kPacket);
            }
        }

        /// <summary>
        /// Existing limits are cleared only when at least one record arrives, so a count of 0 keeps
        /// the old data. The records follow the header in the stream. SetReload runs only after
        /// every record has been added.
        /// </summary>
        public static void WS_CONTENTSLIMIT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_CONTENTSLIMIT_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_CONTENTSLIMIT_ACK>();

            if (0 < kPacket.i16Count)
            {
                NrTSingleton<ContentsLimitManager>.Instance.Clear();
            }

            for (int i = 0; i < kPacket.i16Count; ++i)
            {
                CONTENTSLIMIT_DATA kInfo = kDeserializePacket.GetPacket<CONTENTSLIMIT_DATA>();
                NrTSingleton<ContentsLimitManager>.Instance.AddLimitData(kInfo);
            }

            // 컨텐츠 타입에 대한 서버의 플래그
            if (kPacket.i8Reload == 1)
            {
                NrTSingleton<ContentsLimitManager>.Instance.SetReload();
            }
        }

        /// <summary>
        /// Only -10 gets its own text. Every other result, including success, posts the second
        /// text.
        /// </summary>
        public static void WS_PLATFORM_INVITE_FRIENDS_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_PLATFORM_INVITE_FRIENDS_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_PLATFORM_INVITE_FRIENDS_ACK>();
            if (kPacket.i32Result == -10)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("624"));
            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("629"));
            }
        }

        /// <summary>
        /// Success opens the auction dialog. On failure, the main menu shows its auth message box,
        /// but only if that menu is open.
        /// </summary>
        public static void WS_AUCTION_AUTHINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_AUCTION_AUTHINFO_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_AUCTION_AUTHINFO_ACK>();
            if (kPacket.i32Result == (Int32)PROTOCOL.eERROR_CODE.SUCCESS)
            {
                NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.HPAUCTION_DLG);
            }
            else
            {
                MainMenuDlg dlg = (MainMenuDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG);
                if (dlg != null)
                {
                    dlg.SetHP_AuthMessageBox();
                }
            }
        }
        /// <summary>
        /// The answer count is stored on the player's character info only when that info exists;
        /// otherwise the value is only logged.
        /// </summary>
        public static void WS_INQUIRE_ANSWER_COUNT_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.WORLD.WS_INQUIRE_ANSWER_COUNT_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.WORLD.WS_INQUIRE_ANSWER_COUNT_ACK>();
            if (kPacket == null)
                return;

            Debug.Log("Customer Answer Count : " + kPacket.iAnswerCount);

            if (NrTSingleton<NkCharManager>.Instance.GetMyCharInfo() != null)
            {
                NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().CustomerAnswerCount = kPacket.iAnswerCount;
            }
        }
    }
}
