/*
 * Handles server replies and notifications for the tournament lobby, per-soldier initiative
 * settings, guild declare-war registration and cancellation, demigod alchemy and demigod knights.
 * Each handler first takes its header struct from the NkDeserializePacket. Count-carrying packets
 * are then followed by further records read from the same stream, strictly in order. Soldier and
 * money changes go into the local character data held by NkCharManager.m_kMyCharInfo, and any open
 * dialog is fetched through FormsManager and refreshed. Declare-war success paths send a list
 * request, and its reply is rebuilt by GS_DECLAREWAR_LIST_ACK.
 */
using UnityEngine;
using UnityForms;
using System;
using PROTOCOL.GAME;
using Teldetec.Framework.Stage;

namespace PROTOCOL
{
    partial class NrReceiveGame
    {
        public static void GS_TOURNAMENT_JOIN_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_TOURNAMENT_JOIN_ACK rkPacket = kDeserializePacket.GetPacket<GS_TOURNAMENT_JOIN_ACK>();
            // Only a nonzero result produces feedback, as a notify-text message. A zero result
            // changes no local state here.
            if (rkPacket.nResult != 0)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("733"));
            }
        }

        public static void GS_TOURNAMENT_LOBBY_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_TOURNAMENT_LOBBY_INFO_NFY rkPacket = kDeserializePacket.GetPacket<GS_TOURNAMENT_LOBBY_INFO_NFY>();

            // Each soldier-kind record follows the header in the stream and is read before the
            // kind check. A kind unknown to NrCharKindInfoManager is still consumed, so the next
            // iteration reads the next record.
            for (int i = 0; i < rkPacket.nSoldierCount; i++)
            {
                GS_COLOSSEUM_BATCH_SOLDIERLIST_KIND kSolKind = kDeserializePacket.GetPacket<GS_COLOSSEUM_BATCH_SOLDIERLIST_KIND>();
                NrCharKindInfo kCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kSolKind.i32SolKind);
                if (null == kCharKindInfo)
                {
                    continue;
                }

                // Only kinds with known character info are added to the colosseum batch list on
                // the local character.
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddColosseumEnableBatchsoldierKind(kSolKind.i32SolKind);
            }

            // The lobby index, player names and uniques are applied only when the dialog is
            // created here. If the dialog is already open, only the soldier kinds recorded above
            // take effect.
            TournamentLobbyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
            if (null == dlg)
            {
                dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
                dlg.LobbyIndex = rkPacket.nLobbyIndex;

                dlg.SetUserName(TKString.NEWString(rkPacket.szPlayer1), TKString.NEWString(rkPacket.szPlayer2));
                dlg.SetCharUnqiue(rkPacket.nPlayerUnique1, rkPacket.nPlayerUnique2);
                // SetSolList runs after the names and uniques are set, so the dialog builds its
                // list from the data just assigned.
                dlg.SetSolList();
            }
        }

        public static void GS_TOURNAMENT_LOBBY_STEP_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_TOURNAMENT_LOBBY_STEP_NFY rkPacket = kDeserializePacket.GetPacket<GS_TOURNAMENT_LOBBY_STEP_NFY>();

            // The step is applied only to an open lobby dialog; without one the notification is
            // dropped. m_bUpdate is raised after SetStep so the dialog acts on the new step.
            TournamentLobbyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
            if (null != dlg)
            {
                dlg.SetStep((eTMLOBBY_STEP)rkPacket.eLobbyStep, rkPacket.nActiveAlly);
                dlg.m_bUpdate = true;
            }
        }

        public static void GS_TOURNAMENT_LOBBY_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_TOURNAMENT_LOBBY_SET_ACK rkPacket = kDeserializePacket.GetPacket<GS_TOURNAMENT_LOBBY_SET_ACK>();

            TournamentLobbyDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
            if (null != dlg)
            {
                // The whole ack struct goes to the open dialog unchanged; nothing is cached when
                // the dialog is closed.
                dlg.SetData(rkPacket);
            }
        }

        public static void GS_CONTENTS_INITIATIVE_INFO_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_CONTENTS_INITIATIVE_INFO_SET_ACK rkPacket = kDeserializePacket.GetPacket<GS_CONTENTS_INITIATIVE_INFO_SET_ACK>();

            // A nonzero result shows a failure text and returns before any soldier data or dialog
            // is touched.
            if (rkPacket.i32Result != 0)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
                return;
            }

            // The packet carries 16 fixed slots in parallel arrays indexed by i. A slot whose
            // soldier ID is zero or negative is treated as empty and skipped.
            for (int i = 0; i < 16; i++)
            {
                if (0 >= rkPacket.i64SolID[i])
                {
                    continue;
                }

                // One initiative record per filled slot, copied field by field from the same index
                // of each array.
                global::GAME.CONTENTS_INITIATIVE_INFO stInitiativeInfo = new global::GAME.CONTENTS_INITIATIVE_INFO();

                stInitiativeInfo.i64SolID = rkPacket.i64SolID[i];
                stInitiativeInfo.ui8OnlySkill = rkPacket.ui8OnlySkill[i];
                stInitiativeInfo.i32BattleRoomType = rkPacket.i32BattleRoomType[i];
                stInitiativeInfo.i32InitiativeValue = rkPacket.i32InitiativeValue[i];

                // The record is attached only to a soldier the local character owns, found by ID;
                // an unmatched ID is skipped silently.
                NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(rkPacket.i64SolID[i]);
                if (null == kSoldierInfo)
                {
                    continue;
                }

                kSoldierInfo.AddContentsInitiative(stInitiativeInfo);
            }

            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("742"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);

            // The success message is shown before the dialog check, so it appears even when no
            // initiative dialog is open.
            InitiativeSetDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITIATIVESET_DLG) as InitiativeSetDlg;
            if (null == dlg)
            {
                return;
            }
            // In the new-exploration scene a plain Refresh is enough. Other scenes also need the
            // soldier grid save dialog to rebuild the batch list.
            if (Scene.CurScene == Scene.Type.NEWEXPLORATION)
            {
                dlg.Refresh();
            }
            else
            {
                SoldierGridSaveDlg dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
                if (null == dlg2)
                {
                    return;
                }
                // Every slot with a positive room type must equal the room type of the current
                // batch mode, or the refresh is abandoned. Example: room types {0, R, R} with mode
                // type R refreshes; {R, S} with S different returns.
                for (int i = 0; i < 16; i++)
                {
                    if (0 >= rkPacket.i32BattleRoomType[i])
                    {
                        continue;
                    }
                    if (rkPacket.i32BattleRoomType[i] != (int)SoldierBatch.GetBatchModeRoomType(SoldierBatch.SOLDIER_BATCH_MODE))
                    {
                        return;
                    }
                }
                // The batch list is rebuilt from the grid save dialog's current save list, not
                // from the packet.
                dlg.SetBatchSolList(dlg2.GetCurrentInfo().GetCurSolGridSaveList());
            }
        }

        public static void GS_CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_ACK rkPacket = kDeserializePacket.GetPacket<GS_CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_ACK>();

            if (rkPacket.i32Result != 0)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
                return;
            }

            // The sub-record count comes from the header, and each sub-record is read before its
            // ID check. Skipped entries still advance the stream.
            for (int i = 0; i < rkPacket.i32SubCount; i++)
            {
                CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_SUB stInitiativeInfo = kDeserializePacket.GetPacket<CONTENTS_INITIATIVE_INFO_NEWEXPLORATION_SET_SUB>();

                if (0 >= stInitiativeInfo.i64SolID)
                {
                    continue;
                }

                global::GAME.CONTENTS_INITIATIVE_INFO stInitiativeConInfo = new global::GAME.CONTENTS_INITIATIVE_INFO();

                stInitiativeConInfo.i64SolID = stInitiativeInfo.i64SolID;
                stInitiativeConInfo.i32InitiativeValue = stInitiativeInfo.i32InitiativeValue;
                // The signed byte is cast to the unsigned field; values 0 to 127 keep their
                // number.
                stInitiativeConInfo.ui8OnlySkill = (byte)stInitiativeInfo.i8OnlySkill;
                // The room type is not in the sub-record; every entry is stored as INDUN.
                stInitiativeConInfo.i32BattleRoomType = (int)eBATTLE_ROOMTYPE.INDUN;

                NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(stInitiativeConInfo.i64SolID);
                if (null == kSoldierInfo)
                {
                    continue;
                }

                kSoldierInfo.AddContentsInitiative(stInitiativeConInfo);
            }

            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("742"), SYSTEM_MESSAGE_TYPE.NORMAL_MSG);

            InitiativeSetDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITIATIVESET_DLG) as InitiativeSetDlg;
            if (null == dlg)
            {
                return;
            }

            // Same refresh rule as the fixed-slot ack above. Outside new exploration, the batch
            // list is rebuilt only while the batch mode maps to the INDUN room type.
            if( Scene.CurScene == Scene.Type.NEWEXPLORATION)
            {
                dlg.Refresh();
            }
			else
			{
                SoldierGridSaveDlg dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
                if (null == dlg2)
                {
                    return;
                }

                if (SoldierBatch.GetBatchModeRoomType(SoldierBatch.SOLDIER_BATCH_MODE) != eBATTLE_ROOMTYPE.INDUN)
                {
                    return;
                }
                dlg.SetBatchSolList(dlg2.GetCurrentInfo().GetCurSolGridSaveList());

			}
        }
	
/**
 * @ingroup AsynchronousMsg Receive
 * @fn GS_DECLAREWAR_LIST_ACK
 * @brief 선전포고 목록 수신
 * @param [in] 
 * - GS_DECLAREWAR_LIST_ACK
 * - strGuildName : 선전 포고 길드명
 * - i16Count : 선전 포고 전체 목록 갯수
 * - i16Count만큼 GUILD_NAME strGuildName 들어옴
 */
        public static void GS_DECLAREWAR_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The header carries the target guild name and the count of GUILD_NAME records that
            // follow it in the stream.
            GS_DECLAREWAR_LIST_ACK rkPacket = kDeserializePacket.GetPacket<GS_DECLAREWAR_LIST_ACK>();

            // LoadForm is used here, unlike the other handlers that only fetch an open form, so
            // the reply opens the guild dialog when needed.
            NewGuildMainDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GUILD_BG_DLG) as NewGuildMainDlg;
            if (null == kDlg)
                return;

            // The list is cleared first, so repeated replies, such as the ones requested after set
            // or cancel, replace the list instead of appending to it.
            kDlg.ClearDeclareWarList();

            string a_strTargetGuildName = TKString.NEWString(rkPacket.strTargetGuildName);
            // Each entry pairs a declaring guild's name with the same target name from the header.
            // SetDeclareWarInfoEnd runs once after all entries, so the dialog finalizes only the
            // complete list.
            for(int i=0; i<rkPacket.i16Count; ++i)
            {
                GUILD_NAME guiildName = kDeserializePacket.GetPacket<GUILD_NAME>();
                kDlg.SetDeclareWarInfo(TKString.NEWString(guiildName.strGuildName), a_strTargetGuildName);
            }
            
            kDlg.SetDeclareWarInfoEnd();
        }

        /// <summary>
        /// Maps a day number 0 to 6 onto interface text 2243 to 2249 in order; for example, 3 gives
        /// text 2246. Any other value returns an empty string, which then appears blank in the
        /// formatted message.
        /// </summary>
        public static string GetStrDayToWeek(int day)
        {
            string wstr = string.Empty;
            switch (day)
            {
                case 0:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2243");
                    break;
                case 1:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2244");
                    break;
                case 2:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2245");
                    break;
                case 3:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2246");
                    break;
                case 4:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2247");
                    break;
                case 5:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2248");
                    break;
                case 6:
                    wstr = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("2249");
                    break;
            }
            return wstr;
        }

        /**
         * @ingroup AsynchronousMsg Receive
         * @fn GS_DECLAREWAR_SET_TARGET_ACK
         * @brief 선전포고 등록 응답
         * @param [in]
         * - GS_DECLAREWAR_SET_TARGET_ACK
         * - i32Result : 선전포고 등록 성공
         * - 1800300 : 선전포고 등록
         * - 1800301 : 선전포고 등록 성공
         * - 9500   declare war is ended             선전포고 등록중 대상길드가 선전포고 등록중에 이미 선전포고 기간이 됨
         * - 9550   giveup to set target             이미 선전포고 중이라서 대상길드를 바꾸지 못함
         * - 9551   this guild is not master guild   선전포고를 등록하는 길드는 마스터 길드가 아님
         * - 9560   declare war is closed            선전포고 등록 기간이 아님
         * - 3    guild is not found          대상길드 없음
         * - 118  storage capacity is low     선포에 필요한 길드 자원 부족
         */
        public static void GS_DECLAREWAR_SET_TARGET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_DECLAREWAR_SET_TARGET_ACK rkPacket = kDeserializePacket.GetPacket<GS_DECLAREWAR_SET_TARGET_ACK>();

            string a_strEnemyGuildName = TKString.NEWString(rkPacket.strEnemyGuildName);
            // Result 0 is success; the named failure codes each map to a fixed notify text, and
            // unknown codes fall through to a raw "result" message.
            if (0 == rkPacket.i32Result)
            {
                string strMessage = string.Empty;

                // Comparing the packet's guild ID with the local guild decides the wording. Text
                // 782 goes to the registering guild's own members and text 821 to the other
                // members told of it; both get the target name in "targetname".
                if (rkPacket.i64GuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID())
                {
                    // 1800300 - 년{0} 월{1} 일{2} 시{3} 분{4} : {5}에 대한 선전포고 등록
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("782"), "targetname", a_strEnemyGuildName);
                }
                else
                {
                    // 1800301 - {0}에 대한 선전포고 등록가 길드에 의해 성공
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("821"), "targetname", a_strEnemyGuildName);
                }
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NOTIFY);

				// The dialog is only fetched, not loaded. When it is open, the target flag and
				// buttons update, and a fresh list is requested whose reply is handled by
				// GS_DECLAREWAR_LIST_ACK.
				NewGuildMainDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GUILD_BG_DLG) as NewGuildMainDlg;
                if (null != kDlg)
                {
                    kDlg.SetIsDeclareWarTarget(true);
                    kDlg.SetButton();
                    kDlg.Send_GS_DECLAREWAR_LIST_REQ();
                }
            }
            else if (9500 == rkPacket.i32Result)
            {
                // 1800302 - 선전포고 등록 기간이 아니면 변경 불가
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("791"), SYSTEM_MESSAGE_TYPE.NOTIFY);
            }
            else if (9550 == rkPacket.i32Result)
            {
                // 1800304 - {0}을(를) 이미 선전포고 받았기 때문에 등록 대상 길드를 바꿀 수 없습니다.
                string strMessage = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("823"), "targetname", a_strEnemyGuildName);
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NOTIFY);
            }
            else if (9551 == rkPacket.i32Result)
            {
                // 1800302 - 선전포고 등록 기간이 아니면 변경 불가
                // 마스터 길드만 선전포고 등록을 할 수 있습니다
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("791"), SYSTEM_MESSAGE_TYPE.NOTIFY);
            }
            else if (9560 == rkPacket.i32Result)
            {
                // If the manager instance is unavailable, only a warning with the raw code is
                // shown and the schedule is not formatted.
                MINE_CONSTANT_Manager kMineConstantManager = MINE_CONSTANT_Manager.GetInstance();
                if (null == kMineConstantManager)
                {
                    string strMessage = string.Format("Warning Result {0}", rkPacket.i32Result);
                    Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    return;
                }
                
                // The day bytes pass through GetStrDayToWeek and hours and minutes through
                // "{0:D2}". For example, hour 7 and minute 5 become "07" and "05". day1, hour1 and
                // min1 take the declaration values, and day2, hour2 and min2 take the war start.
                string dweek_str_s = GetStrDayToWeek(rkPacket.bDaclareDay);
                string dWeek_str_e = GetStrDayToWeek(rkPacket.bDeclareWarStartDay);

                string strMessage2 = string.Empty;
                // 1800089 - 선전포고 등록기간은 매주 {day1} {hour1}시, {min1}분부터 일주일간 입니다. 「  Declare war period is until {hour1}:{min1} hour in {day1} weekly.」
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage2, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("794"),
                    "day1", dweek_str_s, "hour1", string.Format("{0:D2}", rkPacket.bDaclareHour), "min1", string.Format("{0:D2}", rkPacket.bDaclareMin),
                    "day2", dWeek_str_e, "hour2", string.Format("{0:D2}", rkPacket.bDeclareWarStartHour), "min2", string.Format("{0:D2}", rkPacket.bDeclareWarStartMin));
                Main_UI_SystemMessage.ADDMessage(strMessage2, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
            else
            {
                // Any other code is shown raw, for example "result 3", as an important message.
                string strMessage = string.Format("result {0}", rkPacket.i32Result);
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
        }

        /**
        * @ingroup AsynchronousMsg Receive
        * @fn GS_DECLAREWAR_CANCEL_ACK
        * @brief 선전포고 취소
        * @param [in]
        * - GS_DECLAREWAR_CANCEL_ACK
        * - i32Result : 선전포고 취소 결과
        * - 9500   declare war is ended             선전포고 취소중 대상길드가 선전포고 등록중에 이미 선전포고 기간이 됨
        * - 9560   declare war is closed            선전포고 등록 기간이 아님
        * - 9552   gild isn't target                취소하려는 길드에 선전포고중인 길드가 없음
        * 9500 , 9552 경우 클라에서 선전포고 대상길드 취소하는 버튼 안 보이게/ 표시 안 되게 처리
        */
        public static void GS_DECLAREWAR_CANCEL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_DECLAREWAR_CANCEL_ACK rkPacket = kDeserializePacket.GetPacket<GS_DECLAREWAR_CANCEL_ACK>();

            // The dialog is fetched once up front and can be null; each branch checks it before
            // use.
            NewGuildMainDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GUILD_BG_DLG) as NewGuildMainDlg;
            if (0 == rkPacket.i32Result)
			{
				// 1800303 - 대상 길드에 대한 선전 포고 등록 내용을 취소
				// 1800305 - {0}에 대한 선전포고 등록을 길드에 의해 취소
                if (null != kDlg)
                {
                    // Clearing the target flag before SetButton lets the buttons reflect the
                    // cancelled state. The list request then refreshes the declaration list
                    // through GS_DECLAREWAR_LIST_ACK.
                    kDlg.SetIsDeclareWarTarget(false);
                    kDlg.SetButton();
                    kDlg.Send_GS_DECLAREWAR_LIST_REQ();
                }

                // As in the set ack, the guild ID comparison picks text 820 for the cancelling
                // guild and text 822 with the enemy guild name for others.
                if (rkPacket.i64GuildID == NrTSingleton<NewGuildManager>.Instance.GetGuildID())
                {
                    // 1800303 - 선전포고 등록 해약을 길드에 의해 완료
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("820"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
                else
                {
                    string strMessage = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("822"), "targetname", TKString.NEWString(rkPacket.strEnemyGuildName));
                    Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
            }
            else if (9500 == rkPacket.i32Result)
			{
				// 1800304 - {0}을(를) 이미 선전포고 받았기 때문에 등록 대상 길드를 바꿀 수 없습니다.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("791"), SYSTEM_MESSAGE_TYPE.NOTIFY);
            }
            else if (9560 == rkPacket.i32Result)
            {
                MINE_CONSTANT_Manager kMineConstantManager = MINE_CONSTANT_Manager.GetInstance();
                if (null == kMineConstantManager)
                {
                    string strMessage = string.Format("Warning Result {0}", rkPacket.i32Result);
                    Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    return;
                }
                
                string dweek_str_s = GetStrDayToWeek(rkPacket.bDaclareDay);
                string dWeek_str_e = GetStrDayToWeek(rkPacket.bDeclareWarStartDay);

                string strMessage2 = string.Empty;
                // 1800089 - 선전포고 등록기간은 매주 {day1} {hour1}시, {min1}분부터 일주일간 입니다. 「  Declare war period is until {hour1}:{min1} hour in {day1} weekly.」
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage2, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("794"),
                    "day1", dweek_str_s, "hour1", string.Format("{0:D2}", rkPacket.bDaclareHour), "min1", string.Format("{0:D2}", rkPacket.bDaclareMin),
                    "day2", dWeek_str_e, "hour2", string.Format("{0:D2}", rkPacket.bDeclareWarStartHour), "min2", string.Format("{0:D2}", rkPacket.bDeclareWarStartMin));
                Main_UI_SystemMessage.ADDMessage(strMessage2, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
            else if (9552 == rkPacket.i32Result)
            {
                // 1800306 - 서약서에 등록 된 길드가 없으므로 해약 처리를 할 수 없습니다
                if (null != kDlg)
                {
                    // For 9552 the target flag and buttons are reset, but no list request is sent.
                    kDlg.SetIsDeclareWarTarget(false);
                    kDlg.SetButton();
                }
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("810"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
            else
			{
                string strMessage = string.Format("result {0}", rkPacket.i32Result);
                Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			}
		}

        public static void GS_DEMIGOD_ALCHEMY_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_DEMIGOD_ALCHEMY_ACK rkPacket = kDeserializePacket.GetPacket<GS_DEMIGOD_ALCHEMY_ACK>();
			
			// On success the handler consumes, in order, the header, a SOLDIER_TOTAL_INFO and a
			// SOLDIER_SUBDATA from the stream. Failure codes go to DemigodManager instead.
			if (0 == rkPacket.i32Result)
			{
				NrPersonInfoUser kMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (null == kMyPersonInfo)
				{
					return;
				}

				// 재료 카드 삭제
				for (int i=0; i<4; ++i)
				{
					// The four element soldier IDs in the packet are deleted from the ready list,
					// which is fetched again on each iteration.
					NkReadySolList kReadySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					kReadySol.DelSol(rkPacket.i64ElementSolID[i]);
				}
				
				// 군단 갱신
				SolMilitaryGroupRenew_DLG kSol_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				// The military group dialog refreshes after the deletions, so it no longer lists
				// the consumed cards. The current money is then overwritten with the server's
				// value.
				if (null != kSol_DLG)
				{
					kSol_DLG.RefreshSolList();
				}

				// 보유 금액 갱신
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = rkPacket.i64CurMoney;

                global::GAME.SOLDIER_INFO stSolInfo = new global::GAME.SOLDIER_INFO();

				// 정보 갱신
				global::GAME.SOLDIER_TOTAL_INFO stSolTotalInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_TOTAL_INFO>();
				// If the new soldier record is missing, the handler stops here with the money
				// already updated and no result dialog shown.
				if (null == stSolTotalInfo || null == stSolTotalInfo.SOLINFO)
				{
					return;
				}

				NkSoldierInfo pkSolInfo = null;
				// A soldier placed in a room updates the person-info slot at its position index.
				// Base and skill info are copied only when that slot is not yet valid, then
				// equipment and stats are refreshed. Any other position adds it to the ready list.
				if (SolPosType.ROOM == stSolTotalInfo.SOLINFO.SolPosType)
				{
					pkSolInfo = kMyPersonInfo.GetSoldierInfo(stSolTotalInfo.SOLINFO.SolPosIndex);
					if (null != pkSolInfo)
					{
						// 솔더 정보 초기화가 되어 있지 않으면 솔더 기본 정보 셋팅
						if (false == pkSolInfo.IsValid())
						{
							pkSolInfo.Set(stSolTotalInfo.SOLINFO);
							pkSolInfo.SetBattleSkillInfo(stSolTotalInfo.BATTLESKILLINFO);
						}
						
						pkSolInfo.SetReceivedEquipItem(true);
						pkSolInfo.UpdateSoldierStatInfo();
					}
				}
				else
				{
					// 출격 대기 솔더
					NkReadySolList kReadySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					kReadySol.AddSolInfo(stSolTotalInfo.SOLINFO, stSolTotalInfo.BATTLESKILLINFO, true);
				}

                // stSolInfo keeps a copy of the new soldier's info for the success dialog's image.
                // The soldier's kind is then passed to SetCharSolGuide.
                stSolInfo.Set(ref stSolTotalInfo.SOLINFO);
                NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                kMyChar.SetCharSolGuide(stSolTotalInfo.SOLINFO.CharKind);

				// 솔더 SubData 정보 수신
				global::GAME.SOLDIER_SUBDATA stSolSubData = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();
				if (null == stSolSubData)
				{
					return;
				}

                // The sub data goes to the soldier the person info finds by the sub-record's ID.
                // If none is found, the success dialog and the alchemy reset are skipped.
                pkSolInfo = kMyPersonInfo.GetSoldierInfoFromSolID(stSolSubData.nSolID);
				if (null == pkSolInfo)
				{
					return;
				}

				pkSolInfo.SetSolSubData(stSolSubData.nSubDataType, stSolSubData.nSubDataValue);

				// 획득한 솔더 카드 정보 세팅
                SolRecruitSuccessDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_DLG) as SolRecruitSuccessDlg;
                if (null != dlg)
                {
                    SolRecruitSuccessDlg.eBundleIndexType eType = SolRecruitSuccessDlg.eBundleIndexType.BI_DEMIGOD;
                    // The result dialog plays the demigod bundle with a count of 1, then shows the
                    // new soldier using both the copied info and the live soldier.
                    dlg.StartSoldierGetBundle((int)eType, 1);
                    dlg.SetImage(stSolInfo, pkSolInfo);
                }

				// UI 갱신
				DemigodAlchemy_DLG kForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DEMIGOD_ALCHEMY_DLG) as DemigodAlchemy_DLG;
				if (null != kForm)
				{
					kForm.Reset();
				}
			}
			else
			{
				// The raw result code is cast to eRESULT and DemigodManager chooses the failure
				// notice.
				NrTSingleton<DemigodManager>.Instance.ShowNotify_AlchemyFail((eRESULT)rkPacket.i32Result);
			}
		}

        public static void GS_DEMIGOD_KNIGHTS_LOAD_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_DEMIGOD_KNIGHTS_LOAD_NFY rkPacket = kDeserializePacket.GetPacket<GS_DEMIGOD_KNIGHTS_LOAD_NFY>();

            // These guards return before any record is read. In that case none of the
            // count-prefixed sections below are consumed.
            NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (null == kCharUser)
                return;

            NrPersonInfoBase kPersonInfoBase = kCharUser.GetPersonInfo();
            if (null == kPersonInfoBase)
                return;

            NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            if (null == kMyCharInfo)
                return;

            int i = 0;

            // Five count-prefixed sections follow the header in a fixed order: soldiers, battle
            // skills, sub data, nature updates and demigod-knight links. Soldiers are stored
            // first, so the later sections can find them by SolID.
            for (i = 0; i < rkPacket.i16SolCount; i++)
            {
                global::GAME.SOLDIER_INFO rkSoldierListInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_INFO>();

                kMyCharInfo.Set_DemgiodKnights_SolInfo(rkSoldierListInfo);
            }

            // Each later record is read before its lookup. A record for an unknown knight is
            // skipped but still consumed, which keeps the stream aligned for the next section.
            for (i = 0; i < rkPacket.i16BattleSkillCount; i++)
            {
                global::GAME.SOLDIER_SIMPLE_BATTLESKILL_INFO rkSkillInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SIMPLE_BATTLESKILL_INFO>();

                NkSoldierInfo kSoldierInfo = kMyCharInfo.Get_DemigodKnights(rkSkillInfo.SolID);
                if (null == kSoldierInfo)
                    continue;

                kSoldierInfo.SetBattleSkillData(rkSkillInfo.SkillIndex, ref rkSkillInfo.BattleSkillData);
            }


            for (i = 0; i < rkPacket.i16SolSubCount; i++)
            {
                global::GAME.SOLDIER_SUBDATA rkSubData = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();

                NkSoldierInfo kSoldierInfo = kMyCharInfo.Get_DemigodKnights(rkSubData.nSolID);
                if (null == kSoldierInfo)
                    continue;

                kSoldierInfo.SetSolSubData(rkSubData.nSubDataType, rkSubData.nSubDataValue);
            }

            for (i = 0; i < rkPacket.i16NatureCount; i++)
            {
                global::GAME.SOLDIER_NATUREUPDATE_INFO rkSoldierNatureInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_NATUREUPDATE_INFO>();

                NkSoldierInfo kSoldierInfo = kMyCharInfo.Get_DemigodKnights(rkSoldierNatureInfo.i64SolID);
                if (null == kSoldierInfo)
                {
                    continue;
                }

                kSoldierInfo.SetNatureUpdateInfo(rkSoldierNatureInfo);
            }

            // Each link record is applied to the knight named by its demigod-knight SolID.
            for (i = 0; i < rkPacket.i16DemigodKnightCount; i++)
            {
                global::GAME.SOLDIER_DEMIGOD_KNIGHT solDemigodKnightInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_DEMIGOD_KNIGHT>();

                NkSoldierInfo kSoldierInfo = kMyCharInfo.Get_DemigodKnights(solDemigodKnightInfo.i64DemigodKnightSolID);

                if (null != solDemigodKnightInfo && null != kSoldierInfo)
                {
                    kSoldierInfo.SetDemigodKnight(solDemigodKnightInfo);
                }
            }
        }

        public static void GS_DEMIGOD_KNIGHT_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_DEMIGOD_KNIGHT_SET_ACK rkPacket = kDeserializePacket.GetPacket<GS_DEMIGOD_KNIGHT_SET_ACK>();
            
            NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (null == kCharUser)
                return;

            NrPersonInfoBase kPersonInfoBase = kCharUser.GetPersonInfo();
            if (null == kPersonInfoBase)
                return;

            NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            if (null == kMyCharInfo)
                return;

            if (rkPacket.i32Result == 0)
            {
                // Both the main soldier and the demigod soldier must exist locally, or the handler
                // returns without changes.
                NkSoldierInfo kSoldierInfo = kPersonInfoBase.GetSoldierInfoFromSolID(rkPacket.i64MainSolID);
                if (null == kSoldierInfo)
                    return;

                NkSoldierInfo kDemigodSolInfo = kPersonInfoBase.GetSoldierInfoFromSolID(rkPacket.i64DemigodSolID);
                if (null == kDemigodSolInfo)
                    return;

                // The demigod soldier is removed from wherever it sits now: the person's soldier
                // list when in a room, or the ready list when ready. In the ready case
                // ExplorationManager drops it first.
                if (kDemigodSolInfo.GetSolPosType() == SolPosType.ROOM)
                {
                    NrSoldierList kSoldierList = kPersonInfoBase.GetSoldierList();

                    if (null != kSoldierList)
                    {
                        kSoldierList.Remove(rkPacket.i64DemigodSolID);
                    }
                }
                else if (kDemigodSolInfo.GetSolPosType() == SolPosType.READY)
                {
                    NkReadySolList kReadylist = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                    NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(rkPacket.i64DemigodSolID);

                    kReadylist.DelSol(rkPacket.i64DemigodSolID);
                }

                // A new NkSoldierInfo is built from the packet instead of reusing the removed
                // soldier, and is then stored as a demigod knight.
                NkSoldierInfo kDemigodKnight = new NkSoldierInfo();
                kDemigodKnight.Set(rkPacket.SoldierInfo);

                global::GAME.SOLDIER_BATTLESKILL_INFO BATTLESKILLINFO = new global::GAME.SOLDIER_BATTLESKILL_INFO();
                BATTLESKILLINFO.SolID = rkPacket.SoldierInfo.SolID;

                // Six battle-skill entries are copied, unique and level only, into a fresh skill
                // info keyed by the knight's SolID.
                for (int i = 0; i < 6; ++i)
                {
                    BATTLESKILLINFO.BattleSkillData[i].BattleSkillUnique = rkPacket.BattleSkillData[i].BattleSkillUnique;
                    BATTLESKILLINFO.BattleSkillData[i].BattleSkillLevel = rkPacket.BattleSkillData[i].BattleSkillLevel;   
                }

                if(null != BATTLESKILLINFO)
                    kDemigodKnight.SetBattleSkillInfo(BATTLESKILLINFO);

                // The 20 sub-data values are applied by their array index as the sub-data type.
                for (int i = 0; i < 20; ++i)
                {
                    if (null == kDemigodKnight)
                        continue;

                    kDemigodKnight.SetSolSubData(i, rkPacket.SolSubData[i]);
                }
                
                // Nature update records follow the header in the stream, one per count.
                for (int i = 0; i < rkPacket.i16NatureUpdateCount; i++)
                {
                    global::GAME.SOLDIER_NATUREUPDATE_INFO NatureUpadateInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_NATUREUPDATE_INFO>();
                    kDemigodKnight.SetNatureUpdateInfo(NatureUpadateInfo);
                }

                // Stats are recomputed after skills, sub data and nature are all applied, and only
                // then is the knight stored.
                kDemigodKnight.UpdateSoldierStatInfo();
                kMyCharInfo.Set_DemgiodKnights(kDemigodKnight);

                // The main soldier records the demigod's ID as its knight and recomputes its own
                // stats.
                kSoldierInfo.SetDemigodKnight(rkPacket.i64DemigodSolID);
                kSoldierInfo.UpdateSoldierStatInfo();

                KnightMain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
                if (null != dlg)
                {
                    dlg.Refresh_KnightsInfo();
                }

                KnightsChain_DLG knightsDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
                if (null != knightsDlg)
                {
                    knightsDlg.UpdateKinghtInfo();
                }

                SolMilitaryGroupRenew_DLG kGroupDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;

                if (null != kGroupDlg)
                {
                    // The selected soldier is refreshed before the list is rebuilt and sorted.
                    kGroupDlg.RefereshSelectSolInfo(kSoldierInfo);
                    kGroupDlg.RefreshSolList();
                    kGroupDlg.MakeSolListAndSort();
                }
            }
            else
            {
                // A nonzero result is cast to eRESULT and DemigodManager shows the knight notice;
                // no local data changes.
                NrTSingleton<DemigodManager>.Instance.ShowNotify_DemigodKnight((eRESULT)rkPacket.i32Result);
            }
        }
    }
}
