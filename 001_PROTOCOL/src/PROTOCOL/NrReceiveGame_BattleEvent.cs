/*
 * Handles battle packets received from the game server. Each static handler takes the typed packet
 * out of the deserializer and passes the result to the running battle (`Battle.BATTLE`), to forms
 * opened or found through `FormsManager`, or to on-screen system messages. Some handlers read
 * extra records from the same deserializer after the header packet. Those `GetPacket` calls must
 * follow the order and counts that the header carries, or later records would be misread. Text
 * comes from `NrTextMgr` by key, and `CTextParser.ReplaceParam` fills named placeholders in that
 * text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
    partial class NrReceiveGame
    {

        /// <summary>
        /// Hands the packet directly to the battle instance's method of the same name, with no
        /// local processing.
        /// </summary>
        public static void GS_BATTLE_SLOW_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_SLOW_ACK>();

            Battle.BATTLE.GS_BATTLE_SLOW_ACK(kPacket);
        }

        public static void GS_BATTLE_FIGHT_ALLOW_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_FIGHT_ALLOW_ACK>();

            // When the local patch level is below or otherwise not equal to the maximum, the fight
            // request is cancelled through the player's character info and no prompt is shown.
            if (NPatch.Launcher.Instance.LocalPatchLevel != NPatch.Launcher.Instance.PatchLevelMax)
            {
                NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                MyInfo.OnFightPatchCancle(kPacket);
                return;
            }

            string CharName = TKString.NEWString(kPacket.szCharName);
            // If the sender's unique matches the player's own character, only a centred notice
            // naming the character is shown. Otherwise a yes/no prompt is opened.
            if (NrTSingleton<NkCharManager>.Instance.IsMySameCharUnique(kPacket.nCharUnique))
            {
                string addStr = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref addStr, new[] {	
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("689"),
                    "Charname", CharName });
                Main_UI_SystemMessage.ADDMessage(addStr, SYSTEM_MESSAGE_TYPE.CENTER_DOWN_MSG);
            }
            else
            {
                MsgBoxUI kMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;

                string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("22");
                string strResult = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, new[] {	
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("17"),
                    "charname", CharName, "level", kPacket.nLevel.ToString() });
                // The same request object, carrying the sender's unique and person ID, is given to
                // both the Yes and the No callbacks. Either answer can then refer back to who
                // asked.
                GS_BATTLE_OPEN_FIGHT_REQ kReq = new GS_BATTLE_OPEN_FIGHT_REQ();
                kReq.nCharUnique = kPacket.nCharUnique;
                kReq.nPersonID = kPacket.nPersonID;

                NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                kMsgBox.SetMsg(new YesDelegate(MyInfo.OnFightOK), kReq, new NoDelegate(MyInfo.OnFightCancle), kReq, strMsg, strResult, eMsgType.YES_NO);
                // `AutoCloseTime` is an absolute point on the `Time.time` clock. A box opened at
                // 100.0 s closes itself at 110.0 s if the player has not answered.
                kMsgBox.AutoCloseTime = UnityEngine.Time.time + 10.0f;
            }
        }

        public static void GS_BATTLE_FRIEND_HELP_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_FRIEND_HELP_ACK>();

            // Result 1 and result 2 each show a different notice. Any other result shows nothing.
            switch (kPacket.nResult)
            {
                case 1:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("58"), SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
                case 2:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("77"), SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
            }

            // The help dialog is closed whatever the result, but only if it is currently shown.
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_FRIEND_HELP_DLG))
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_FRIEND_HELP_DLG);
            }
        }

        public static void GS_BATTLE_CHANGE_SOLDIER_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_CHANGE_SOLDIER_NFY>();

            // Results 1 and 2 also close the one-turn dialog, except in ultimate arena rooms,
            // where it stays open. Results 3 to 5 only post a message. Results 2 and 5 share the
            // same text but use different message types.
            switch (kPacket.nResult)
            {
                case 1:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("192"), SYSTEM_MESSAGE_TYPE.QUEST);
                    if(true == NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_ONETURN_DLG) && Battle.BATTLE.BattleRoomtype != eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_ULTIMATE_ARENA)
						NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ONETURN_DLG);
                    break;
                case 2:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("194"), SYSTEM_MESSAGE_TYPE.QUEST);
                    if(true == NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_ONETURN_DLG) && Battle.BATTLE.BattleRoomtype != eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_ULTIMATE_ARENA)
						NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_ONETURN_DLG);
                    break;
                case 3:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89"), SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
                case 4:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("511"), SYSTEM_MESSAGE_TYPE.LEVELUP_INFO);
                    break;
                case 5:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("194"), SYSTEM_MESSAGE_TYPE.LEVELUP_INFO);
                    break;
            }
        }

        public static void GS_BATTLE_REVIVE_SOLDIER_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_REVIVE_SOLDIER_NFY>();

            // Each result value picks a notice. Only result 2 fills a placeholder from battle
            // constants.
            switch (kPacket.nResult)
            {
                case 1:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("192"), SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
                case 2:
                    // If the constants manager is unavailable, the handler returns without any
                    // message for this result.
                    BATTLE_CONSTANT_Manager kBattleConstant_Manager = BATTLE_CONSTANT_Manager.GetInstance();
                    if (null == kBattleConstant_Manager)
                        return;
                    // The max revive count fills the "count" placeholder. For example, a constant
                    // of 3 produces the notice with "3" inserted.
                    int nReviveMaxCount = (int)kBattleConstant_Manager.GetValue(eBATTLE_CONSTANT.eBATTLE_CONST_SOLDIERREVIVE_MAXCOUNT);

                    string strAdd = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAdd, new[] {	
                        NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("530"),
                        "count", nReviveMaxCount.ToString()  });
                    Main_UI_SystemMessage.ADDMessage(strAdd, SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
                case 3:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("273"), SYSTEM_MESSAGE_TYPE.QUEST);
                    break;
                case 4:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("534"), SYSTEM_MESSAGE_TYPE.LEVELUP_INFO);
                    break;
            }
        }

        public static void GS_BATTLE_RECONNECTINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_RECONNECTINFO_NFY>();

            // Reconnect Wait 다이얼로그를 숨긴다.
            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_COLOSSEUM_WAIT_DLG))
            {
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_COLOSSEUM_WAIT_DLG);
            }

            #region 전투 재접속 정보
            // The records follow the header in this fixed order: `nSolCount` soldier infos, then
            // `nTurnStateCount` turn-state records, then `nBuffCount` buff records. Reordering
            // these loops would misread the stream.
            BATTLE_SOLDIER_INFO[] battleSoldierInfoList = new BATTLE_SOLDIER_INFO[kPacket.nSolCount];
            for (sbyte i = 0; i < kPacket.nSolCount; ++i)
            {
                battleSoldierInfoList[i] = kDeserializePacket.GetPacket<BATTLE_SOLDIER_INFO>();
            }

            GS_BATTLE_RECONNECT_SOLDIERINFO[] solDerInfoList = new GS_BATTLE_RECONNECT_SOLDIERINFO[kPacket.nTurnStateCount];
            for (sbyte i = 0; i < kPacket.nTurnStateCount; ++i)
            {
                solDerInfoList[i] = kDeserializePacket.GetPacket<GS_BATTLE_RECONNECT_SOLDIERINFO>();
            }

            BATTLESKILL_BUF_RECONNECT[] bufList = new BATTLESKILL_BUF_RECONNECT[kPacket.nBuffCount];
            for (sbyte i = 0; i < kPacket.nBuffCount; ++i)
            {
                bufList[i] = kDeserializePacket.GetPacket<BATTLESKILL_BUF_RECONNECT>();
            }

            // All records have already been read from the deserializer before this check. A
            // missing battle only skips applying them.
            if (null == Battle.BATTLE)
            {
                return;
            }

            // 지원피 갱신
            Battle.BATTLE.BATTLE_RECONNECT_PROCESS(battleSoldierInfoList);

            // 부대 턴 정보 갱신
            Battle.BATTLE.BATTLE_RECONNECT_PROCESS(solDerInfoList);

            // 부대 버프 정보 갱신
            Battle.BATTLE.BATTLE_RECONNECT_PROCESS(bufList);

            // A negative change count leaves the battle's current `ChangeSolCount` untouched. Zero
            // or more overwrites it.
            if (0 <= kPacket.m_nChangeCount)
            {
                Battle.BATTLE.ChangeSolCount = kPacket.m_nChangeCount;
            }

            // In a new colosseum room, when it is the player's side's turn and a remembered
            // selection exists, the selection list is cleared. The first remembered BUID is then
            // selected again.
            if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_NEWCOLOSSEUM &&
                Battle.BATTLE.MyAlly == Battle.BATTLE.CurrentTurnAlly &&
                0 < Battle.BATTLE.MyNewColoSelectCharBUID.Count)
            {
                Battle.BATTLE.SelectCharList.Clear();
                Battle.BATTLE.SelectCharacter(Battle.BATTLE.MyNewColoSelectCharBUID[0]);
            }
            #endregion
        }

        public static void GS_BATTLE_BABELTOWER_CHARINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_BABELTOWER_CHARINFO_ACK>();

            // The dialog receives its data before `Show` is called. If the loaded form is not of
            // the expected type, nothing is shown.
            Battle_Babel_CharinfoDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_BABEL_CHARINFO_DLG) as Battle_Babel_CharinfoDlg;
            if (null != kDlg)
            {
                kDlg.SetData(kPacket.stBabelCharInfo);
                kDlg.Show();
            }
        }

        public static void GS_BATTLE_MINE_GUILD_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_MINE_GUILD_INFO_NFY>();
            // `i8Count` guild records follow the header. Each one is read even when no battle or
            // dictionary exists, which keeps the stream position consistent.
            for (int i = 0; i < kPacket.i8Count; ++i)
            {
                GS_BATTLE_MINE_GUILD_INFO kInfo = kDeserializePacket.GetPacket<GS_BATTLE_MINE_GUILD_INFO>();
                if (null != Battle.BATTLE && null != Battle.BATTLE.m_dicMineGuildInfo)
                    Battle.BATTLE.m_dicMineGuildInfo.Add((eBATTLE_ALLY)kInfo.i8Ally, kInfo);
            }
        }

        public static void GS_BATTLE_MINE_CHARINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_MINE_CHARINFO_ACK>();

            // A count of zero or less returns before any record is read or any dialog is opened.
            if (kPacket.nMineCharinfoCount <= 0)
            {
                return;
            }

            BATTLE_MINE_CHARINFO[] Info = new BATTLE_MINE_CHARINFO[kPacket.nMineCharinfoCount];
            for (int i = 0; i < kPacket.nMineCharinfoCount; ++i)
            {
                Info[i] = kDeserializePacket.GetPacket<BATTLE_MINE_CHARINFO>();
            }

            Battle_Mine_CharinfoDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_MINE_CHARINFO_DLG) as Battle_Mine_CharinfoDlg;
            if (null != kDlg)
            {
                // Every record is passed to the dialog one at a time, in packet order. Names are
                // hidden once all records are set.
                for (int i = 0; i < kPacket.nMineCharinfoCount; ++i)
                {
                    kDlg.Set(Info[i]);
                }

                kDlg.HiddenName();
            }
        }

        public static void GS_BATTLE_MINE_ERASECHAR_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_MINE_ERASECHAR_ACK>();

            // The packet carries five BUID slots. Negative entries are skipped, and BUIDs that
            // match no battle character are ignored.
            for (int i = 0; i < 5; ++i)
            {
                if (0 <= kPacket.nEraseBUID[i])
                {
                    NkBattleChar kEnemyCharInfo = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(kPacket.nEraseBUID[i]);
                    if (null != kEnemyCharInfo)
                    {
                        kEnemyCharInfo.SetDeleteChar(1);
                    }
                }
            }
        }

        public static void GS_BATTLE_ANGRYPOINT_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_ANGRYPOINT_NFY>();

            // The angry point gauge is only updated when the battle's `Observer` flag is true. In
            // every other case the handler returns.
            if (Battle.BATTLE.Observer == false)
            {
                return;
            }

            Battle_Control_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;
            if (null != kDlg)
            {
                kDlg.SetAngerlyPoint(kPacket.nAngryPoint);
            }
        }

        public static void GS_BATTLE_EMOTICON_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_EMOTICON_ACK>();

            // Without a running battle the emoticon packet is dropped.
            if (null == Battle.BATTLE)
                return;

            Battle.BATTLE.GS_BATTLE_EMOTICON_ACK(kPacket);
        }

        public static void GS_BATTLE_GUILDBOSS_RANKCHANGE_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_GUILDBOSS_RANKCHANGE_NFY>();

            if (null == Battle.BATTLE)
                return;

            // An unchanged rank does nothing. A lower number means a better rank, so only
            // improvements go on to the dialogs. A worse new rank is ignored.
            if (kPacket.nBeforeRank == kPacket.nNewRank)
                return;

            if (kPacket.nBeforeRank > kPacket.nNewRank)
            {
                // A previous rank of 9999 skips the rank-up dialog but still updates the info bar.
                // An open rank-up dialog is reused before a new one is loaded.
                if (kPacket.nBeforeRank != 9999)
                {
                    Battle_BossRankUp_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_BOSS_RANKUP_DLG) as Battle_BossRankUp_DLG;
                    if (null == kDlg)
                    {
                        kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_BOSS_RANKUP_DLG) as Battle_BossRankUp_DLG;
                    }
                    kDlg.SetData(kPacket.nBeforeRank, kPacket.nNewRank);
                }

                Battle_GuildBossBattleInfo_DLG GuildBossBattleInfoDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_GUILDBOSS_BAR_DLG) as Battle_GuildBossBattleInfo_DLG;
                // A new rank of zero or less is shown as 1. For example, a rank change from 5 to 3
                // shows 5→3 in the rank-up dialog and passes 3 to the bar.
                int nRank = kPacket.nNewRank;
                if (nRank <= 0)
                    nRank = 1;
                if (null != GuildBossBattleInfoDLG)
                    GuildBossBattleInfoDLG.UpdateUpperRankerInfo(nRank, kPacket.nUpperRankerDamage, kPacket.nUpperRankerPersonID);
            }
        }

        public static void GS_BATTLE_COLOSSEUM_WAIT_NFY(NkDeserializePacket kDeserializePacket)
        {
            if (null == Battle.BATTLE)
                return;

            // The room type is checked before the packet is read. Packets arriving in other room
            // types are left unread.
            if (eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_COLOSSEUM != Battle.BATTLE.BattleRoomtype
                && eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_NEWCOLOSSEUM != Battle.BATTLE.BattleRoomtype)
                return;
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_COLOSSEUM_WAIT_NFY>();
            // Only a positive remaining time opens the wait dialog. The reconnect-info handler is
            // what closes this dialog.
            if( 0 < kPacket.m_fRemainTime )
            {
                Battle_Colosseum_WaitDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_COLOSSEUM_WAIT_DLG) as Battle_Colosseum_WaitDlg;
                if (null != kDlg)
                    kDlg.SetRemainTime(kPacket.m_fRemainTime);
            }
        }

        /// <summary>
        /// 튜토리얼 전투 승리시에 온다
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_BATTLE_RESULT_TUTORIAL_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_RESULT_TUTORIAL_NFY>();
			// Any non-zero result is ignored.
			if (kPacket.nResult != 0)
				return;

			NrMyCharInfo myInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myInfo == null) 
				return;

			
			// The key is the `IS_LOBBY_FIRST` prefix followed by the player's person ID, so the
			// flag is stored separately for each character.
			string str = NrPrefsKey.IS_LOBBY_FIRST + myInfo.m_PersonID;
			PlayerPrefs.SetString(str, "true");
			// The prefs flag and the UI camera are updated before the battle check, so both happen
			// even when no battle instance exists.
			GameObject uiCamera = GameObject.Find("UI Camera");
			if ( uiCamera != null ) 
			{
				Camera cam = uiCamera.GetComponentInChildren<Camera>();
				if ( cam != null && cam.enabled == false)
					cam.enabled = true;
			}

			// The end music and result effect need the battle instance, so they are skipped
			// without it.
			if (Battle.BATTLE == null) 
				return;

			Battle.BATTLE.PlayTutorialEndBGM();
			Battle_ResultTutorialDlg resultDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_RESULT_TUTORIAL_DLG) as Battle_ResultTutorialDlg;
            if (null != resultDlg)
                resultDlg.ShowResultFx();
        }

        public static void GS_BATTLE_RADIO_ALARM_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_RADIO_ALARM_ACK>();

            // A missing packet or missing requester name stops the handler before any dialog is
            // loaded.
            if(null == kPacket || null == kPacket.szRequestUserName)
            {
                // 에러.
                return;
            }

			// The radio alarm dialog is loaded only to look up a text key for the alarm kind. This
			// handler shows the result as a tip message, not through the dialog.
			Battle_RadioAlarmDlg RadioAlarmDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RADIO_ALARM_DLG) as Battle_RadioAlarmDlg;
            if (null == RadioAlarmDlg)
                return;

            // The byte is turned into its decimal string and parsed back as the enum. `Enum.Parse`
            // accepts a numeric string even if it matches no named member.
            eBATTLE_RADIO_ALARM eRadioAlarmKind = (eBATTLE_RADIO_ALARM)Enum.Parse(typeof(eBATTLE_RADIO_ALARM), kPacket.i8RadioAlarmKind.ToString());
            string strAlarmTextKey = RadioAlarmDlg.GetAlarmTextKey(eRadioAlarmKind);
            string strAlarm = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(strAlarmTextKey);

            if (string.IsNullOrEmpty(strAlarm))
            {
                // 에러.
                return;
            }
            // The text is cut at the first '@' and the requester's name is appended. For example,
            // "Help @x" becomes "Help " followed by the name.
            strAlarm = strAlarm.Remove(strAlarm.IndexOf('@'));
            strAlarm += new String(kPacket.szRequestUserName);

            Main_UI_SystemMessage.ADDMessage(strAlarm, SYSTEM_MESSAGE_TYPE.TIP_MSG);
        }

        public static void GS_BATTLE_CUTSCENE_REQ(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_CUTSCENE_REQ>();

            if (Battle.BATTLE == null)
                return;

            // Cutscenes are played only outside replay mode, with no animation type and the final
            // flag set to true.
            if(false == Battle.Replay)
            {
                eCharAnimationType Sound_Action_Type = eCharAnimationType.CHAR_ANI_NONE;
                NkCutScene_Camera_Manager.Instance.ReadCutScneData(TKString.NEWString(kPacket.sCutsceneCode), 0, Sound_Action_Type, 0, 0, true);
            }
        }

        public static void GS_BATTLE_STOP_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_STOP_ACK>();

            // A non-zero result only logs an error. A zero result passes the packet's stop flag to
            // the main core's battle timer.
            if (kPacket.i8Result != 0)
            {
                Debug.LogError("Fail Battle Stop");
                return;
            }

            NrTSingleton<NrMainSystem>.Instance.GetMainCore().BattleTimeStop(kPacket.bStop);
        }

        public static void GS_BATTLE_SPEED_ACK(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_SPEED_ACK>();

            // Only a positive added speed rate reaches the arena speed UI. Zero or negative rates
            // are ignored.
            if (0.0f < kPacket.fAddBattleSpeedRate)
            {
                Battle_arena_speedplay kArenaSpeedplayUI = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_SPEED) as Battle_arena_speedplay;
                if (null != kArenaSpeedplayUI)
                {
                    kArenaSpeedplayUI.SetBattleSpeedAck(kPacket.fAddBattleSpeedRate);
                }
            }
        }

        public static void GS_BATTLE_NEWCOLOSSEUM_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            var kPacket = kDeserializePacket.GetPacket<GS_BATTLE_NEWCOLOSSEUM_INFO_NFY>();

            // When the packet belongs to another person, it is stored as unmatched. A third-person
            // viewer then uses the first stored unmatched entry instead. Any other player returns
            // here.
            NrMyCharInfo MyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (false == AvaliableManager.IsNullptr(MyInfo))
            {
                if(false == MyInfo.IsSamePersonID(kPacket.i64PersonID))
                {
                    Battle_NewColosseumBatchTeamManager.Instance.AddNotMatchNewColoInfo(kPacket);

                    if (true == Battle_NewColosseumBatchTeamManager.Instance.IsThirdPerson)
                        kPacket = Battle_NewColosseumBatchTeamManager.Instance.GetNotMatchNewColoInfo(0);
                    else
                        return;
                }
            }

            // `GetNotMatchNewColoInfo(0)` can yield null, and this check stops further setup in
            // that case.
            if (null == kPacket)
                return;

            // The team manager is initialised first, because the wait dialog's position is read
            // from it on the next line.
            Battle_NewColosseumBatchTeamManager.Instance.Initialize(kPacket);
            Vector3 WaitSolDlgPos = Battle_NewColosseumBatchTeamManager.Instance.GetWaitSoldierDlgPos();
            Battle_NewColosseumWaitSolDlg NewColoWaitSolDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG) as Battle_NewColosseumWaitSolDlg;
            if (null == NewColoWaitSolDlg)
                NewColoWaitSolDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG) as Battle_NewColosseumWaitSolDlg;
            // The wait list dialog is positioned and filled but left hidden. The team manager is
            // also set invisible, so the UI is prepared without being shown.
            if (false == AvaliableManager.IsNullptr(NewColoWaitSolDlg))
            {
                NewColoWaitSolDlg.SetLocation(WaitSolDlgPos);
                NewColoWaitSolDlg.SetWaitSolList(kPacket.BattleWaitSolData);
                NewColoWaitSolDlg.Visible = false;
            }

            Battle_NewColosseumBatchTeamManager.Instance.SetVisible(false);
        }

        public static void GS_BATTLE_NEWCOLOSSEUM_SOLDIER_CALL_NFY(NkDeserializePacket DeserializePacket)
        {
            var kPacket = DeserializePacket.GetPacket<GS_BATTLE_NEWCOLOSSEUM_SOLDIER_CALL_NFY>();

            // Result 0 passes the called soldier's ID to the wait list dialog, if it exists. Any
            // other result shows a failure notice.
            if (0 == kPacket.i32Result)
            {
                Battle_NewColosseumWaitSolDlg NewColoWaitSolDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG) as Battle_NewColosseumWaitSolDlg;
                if (false == AvaliableManager.IsNullptr(NewColoWaitSolDlg))
                {
                    NewColoWaitSolDlg.ReceiveSoldierCall(kPacket.i64SolID);
                }
            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1094"), SYSTEM_MESSAGE_TYPE.CENTER_DOWN_MSG);
            }
        }

        public static void GS_BATTLE_NEWCOLOSSEUM_ADDTIME_NFY(NkDeserializePacket DeserializePacket)
        {
            var kPacket = DeserializePacket.GetPacket<GS_BATTLE_NEWCOLOSSEUM_ADDTIME_NFY>();

            // With `bSetMod` set, the count dialog is found or loaded and the turn is swapped. The
            // flag passed is whether the packet's turn ally equals the player's own ally.
            if (true == kPacket.bSetMod)
            {
                Battle_CountDlg CountDlg = (Battle_CountDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_COUNT_DLG);
                if (null == CountDlg)
                    CountDlg = (Battle_CountDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_COUNT_DLG);
                if (null != CountDlg)
                {
                    CountDlg.SwapTurn(kPacket.i8CurrentTurnAlly == (int)Battle.BATTLE.MyAlly, kPacket.i64AddServerTime);
                }
            }
            else
            {
                // Without `bSetMod`, the added time applies only if the packet's ally is the side
                // whose turn it currently is, and only to an already open count dialog.
                if (kPacket.i8CurrentTurnAlly == (int)Battle.BATTLE.CurrentTurnAlly)
                {
                    Battle_CountDlg CountDlg = (Battle_CountDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_COUNT_DLG);
                    if (null != CountDlg)
                    {
                        CountDlg.SetChangeTurnTime(kPacket.i64AddServerTime);
                    }
                }
            }
        }

        public static void GS_BATTLE_SPEED_GET_ACK(NkDeserializePacket DeserializePacket)
        {
            var kPacket = DeserializePacket.GetPacket<GS_BATTLE_SPEED_GET_ACK>();
            // The reported battle speed is shown only if the app memory dialog is already open.
            DLG_AppMemory Memory = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.APP_MEMORY_DLG) as DLG_AppMemory;
            if( false == AvaliableManager.IsNullptr(Memory))
            {
                Memory.SetBattleSpeed(kPacket.fBattleSpeed);
            }
        }

        public static void GS_BATTLE_DEMIGOD_POINT_NFY(NkDeserializePacket DeserializePacket)
        {
            var kPacket = DeserializePacket.GetPacket<GS_BATTLE_DEMIGOD_POINT_NFY>();

            // The demigod point is sent to both the normal and the arena control dialogs. Each one
            // is updated only if it is open.
            if (null == Battle.BATTLE)
                return;

            Battle_Control_Dlg ControlDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;
            if (null != ControlDlg)
                ControlDlg.SetDemigodPointGage(kPacket.i16BUID, kPacket.i32DemiGodPoint);
            Battle_Arena_ControlDlg ArenaControlDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_BATTLE_CONTROL_DLG) as Battle_Arena_ControlDlg;
            if (null != ArenaControlDlg)
                ArenaControlDlg.SetDemigodPointGage(kPacket.i16BUID, kPacket.i32DemiGodPoint);
        }
    }
}
