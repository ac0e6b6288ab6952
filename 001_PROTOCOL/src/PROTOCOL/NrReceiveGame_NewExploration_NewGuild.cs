/*
 * Handles server replies for the exploration mode and for guild create, delete, update and apply
 * requests. Each handler reads its packet with GetPacket and checks the result code. Exploration
 * failures go through NewExplorationErrMessage, and guild handlers switch on their own local
 * codes. On success the handlers write returned values into the NrMyCharInfo,
 * NewExplorationManager or NewGuildManager singletons, refresh whichever forms are returned, and
 * report rewards as notify texts filled in by CTextParser. The challenge handler hands data to the
 * battle stage through SoldierBatch static fields, and the treasure handler passes its packet to
 * BonusItemDelegate through the bonus item form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using Teldetec.Framework.Stage;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
        /// <summary>
        /// Casts the int result to eRESULT, picks a notify text for it and shows it as a system
        /// message. ItmeUnique is used only by R_FAIL_ITEM, where that item's name fills the
        /// targetname parameter. Callers that omit it pass 0, and the reset and rank reward
        /// handlers pass 70002. Codes with no case reach the default, which shows the raw number,
        /// so a result of -7 appears as "Fail: -7".
        /// </summary>
        public static void NewExplorationErrMessage(int i32Result, int ItmeUnique = 0)
        {
            switch ((eRESULT)i32Result)
            {
                case eRESULT.R_FAIL_NEWEXPLORATION_ATBLOCK:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
                    break;

                case eRESULT.R_FAIL_NEWEXPLORATION_ALREADY_END:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("888"));
                    break;
                case eRESULT.R_FAIL_INVENTORY_FULL:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
                    break;
                case eRESULT.R_FAIL_INVENTORY_FULL_TICKET:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
                    break;
                case eRESULT.R_FAIL_NEWEXPLORATION_RESET_END:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("893"));
                    break;

                case eRESULT.R_FAIL_NEWEXPLORATION_RESET_COUNT:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("891"));
                    break;

                case eRESULT.R_FAIL_REWARD_BY_DAILY_RESET_TIME:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("915"));
                    break;
                case eRESULT.R_FAIL_ITEM:
                    // ReplaceParam returns the filled template through the ref argument, so the
                    // empty starting value of strMsg is not what gets shown.
                    string strMsg = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("894"), "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ItmeUnique));
                    Main_UI_SystemMessage.ADDMessage(strMsg);
                    break;
                case eRESULT.R_FAIL_NEWEXPLORATION_NOT_PLAYTIME:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("899"));
                    break;
                case eRESULT.R_FAIL_NEWEXPLORATION_START_BATTLE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("215"));                    
                    break;
                case eRESULT.R_FAIL_NEWEXPLORATION_RANK_REWARD_ALREADY_GET:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199"));                    
                    break;
                // Both reward failures fall through to the same text.
                case eRESULT.R_FAIL_NEWEXPLORATION_END_REWARD:
                case eRESULT.R_FAIL_NEWEXPLORATION_RANK_REWARD:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("214"));
                    break;
                default:                    
                    Main_UI_SystemMessage.ADDMessage(string.Format("Fail: {0}", i32Result));
                    break;
            }
        }

        /// <summary>
        /// A non-success result is shown with no item unique. A success result needs no action in
        /// this handler.
        /// </summary>
        public static void GS_NEWEXPLORATION_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_NFY kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_NFY>();
            
            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result);
                return;
            }
        }

           
        /// <summary>
        /// Finishes an exploration run. On failure the packet's i32ItemUnique is passed along so an
        /// R_FAIL_ITEM message can name the item. On success the handler stores one sub-data value
        /// on the character, announces two reward items, refreshes the main exploration form if one
        /// is returned, and updates the battle bookmark and lobby notices.
        /// </summary>
        public static void GS_NEWEXPLORATION_END_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_END_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_END_ACK>();

            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result, kRecvPacket.i32ItemUnique);
                return;
            }

            // When m_kMyCharInfo is null, only the sub-data write is skipped. The messages, form
            // refresh and notices below still run.
            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            if (myCharInfo != null)
            {
                myCharInfo.SetCharSubData(kRecvPacket.i32SubDataType, kRecvPacket.i64SubDataValue);
            }

            string strMsg = string.Empty;

            // bIsMailBox only chooses the template: 855 when set, 607 otherwise. Both branches
            // announce the first and second item slots in that order as low-priority messages,
            // with no check for empty slots.
            if (kRecvPacket.bIsMailBox)
            {                
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("855"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique),
                    "count", kRecvPacket.i32ItemNum);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("855"),
                     "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique2),
                     "count", kRecvPacket.i32ItemNum2);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique),
                    "count", kRecvPacket.i32ItemNum);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                     "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique2),
                     "count", kRecvPacket.i32ItemNum2);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
            }
            // The as-cast yields null when no matching form is returned, and then SetInfo and
            // SetFloorList are skipped.
            NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
            if (dlg != null)
            {
                dlg.SetInfo();
                dlg.SetFloorList();
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.NEWEXPLORATION);
        }        

        /// <summary>
        /// Enters the exploration battle stage after the server accepts a stage challenge. The
        /// batch mode and the whole ack packet are written to SoldierBatch static fields before
        /// PushStage is called, so anything the push runs can already read them. When the current
        /// scene is already NEWEXPLORATION_BATTLE, nothing is stored or pushed.
        /// </summary>
        public static void GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK>();

            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result);
                return;
            }

            if ( !Scene.IsCurScene ( Scene.Type.NEWEXPLORATION_BATTLE ) )
            {
                SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION;
                SoldierBatch.NEWEXPLORATION_CHALLENGE_INFO = kRecvPacket;
                GameMessage.Private.FacadeHandler.PushStage( Scene.Type.NEWEXPLORATION_BATTLE );
            }
               
        }

        /// <summary>
        /// On failure, shows the error and closes the repeat background form if one is returned. A
        /// successful start needs no action in this handler.
        /// </summary>
        public static void GS_NEWEXPLORATION_START_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_START_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_START_ACK>();

            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result);
                NewExploration_RepeatBgDlg _dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_REPEAT_BG_DLG) as NewExploration_RepeatBgDlg;
                if (_dlg != null)
                    _dlg.Close();
                return;
            }

        }

        /// <summary>
        /// Claims a treasure reward. On failure, after the error is shown, the bonus item form has
        /// its OK button re-enabled and is then closed. On success the handler stores one week-data
        /// value on the character and refreshes the floor list and the take-all treasure button on
        /// the main form. It then updates notices and hands the packet to the bonus item form's
        /// reward effect together with BonusItemDelegate, the method that announces the items.
        /// </summary>
        public static void GS_NEWEXPLORATION_TREASURE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_TREASURE_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_TREASURE_ACK>();

            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result);
                BonusItemInfoDlg _dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BONUSITEM_INFO_DLG) as BonusItemInfoDlg;
                if (_dlg != null)
                {
                    _dlg.SetOkButtonEnable(true);
                    _dlg.Close();
                }                    
                return;
            }

            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            if (myCharInfo != null)
            {
                myCharInfo.SetCharWeekData(kRecvPacket.i32WeekDataType, kRecvPacket.i64WeekDataValue);
            }

            NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
            if (dlg != null)
            {
                dlg.SetFloorList();
                dlg.SetTreasureAllGetBnt();
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.NEWEXPLORATION);

            // The packet itself is the callback argument. BonusItemDelegate casts it back to
            // GS_NEWEXPLORATION_TREASURE_ACK.
            BonusItemInfoDlg bonusItemDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BONUSITEM_INFO_DLG) as BonusItemInfoDlg;
            if (bonusItemDlg != null)
                bonusItemDlg.ActiveRewardEffect(BonusItemDelegate, kRecvPacket);   
        }

        /// <summary>
        /// Announces up to three reward items from a treasure ack passed as object. Any other type,
        /// or null, makes the as-cast yield null and the method returns. A slot is shown only if
        /// both its unique and its count are positive. For example, with uniques {5001, 0, 5003}
        /// and counts {2, 4, 0}, only slot 0 produces a message. The loop reads indexes 0 to 2, so
        /// both arrays need at least three elements.
        /// </summary>
        public static void BonusItemDelegate(object obj)
        {
            GS_NEWEXPLORATION_TREASURE_ACK kRecvPacket = obj as GS_NEWEXPLORATION_TREASURE_ACK;

            if (kRecvPacket == null)
                return;

            string strMsg = string.Empty;
            

            for (int i = 0; i < 3; ++i)
            {
                if (kRecvPacket.i32ItemUnique[i] <= 0 || kRecvPacket.i32ItemNum[i] <= 0)
                    continue;

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique[i]),
                    "count", kRecvPacket.i32ItemNum[i]);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
            }
        }
        
        /// <summary>
        /// Applies an exploration reset. On failure the error is shown with item unique 70002 for
        /// the R_FAIL_ITEM case. On success the handler writes two detail values and one sub-data
        /// value to the character, then reports the remaining reset count, refreshes the main form
        /// and updates notices.
        /// </summary>
        public static void GS_NEWEXPLORATION_RESET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_RESET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_RESET_ACK>();

            if (kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)                            
            {
                NewExplorationErrMessage(kRecvPacket.i32Result, 70002);
                return;
            }

            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            // Unlike the end handler, a null character info stops everything here: no data write,
            // message, form refresh or notice update happens.
            if (myCharInfo == null )
            {
                return;
            }

            // The detail arrays are read only at indexes 0 and 1, with each type paired to the
            // value at the same index.
            myCharInfo.SetCharDetail(kRecvPacket.i32DetailType[0], kRecvPacket.i64DetailValue[0]);
            myCharInfo.SetCharDetail(kRecvPacket.i32DetailType[1], kRecvPacket.i64DetailValue[1]);
            myCharInfo.SetCharSubData(kRecvPacket.i32SubDataType, kRecvPacket.i64SubDataValue);

            // The shown count is maximum minus used. Both are sbyte values promoted to int for the
            // subtraction, so a maximum of 3 with a reset count of 1 gives count 2.
            sbyte i8ResetCount = NrTSingleton<NewExplorationManager>.Instance.GetResetCount();
            sbyte i8MaxResetCount = NrTSingleton<NewExplorationManager>.Instance.GetMaxResetCount();
            string strMsg = string.Empty;
            // bIsWarJumpEnd only picks the template, 896 or 1219. Both receive the same remaining
            // count.
            if (!kRecvPacket.bIsWarJumpEnd)
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("896"),
                    "count", (i8MaxResetCount - i8ResetCount));
            }
            else
            {
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1219"),
                    "count", (i8MaxResetCount - i8ResetCount));
            }
            Main_UI_SystemMessage.ADDMessage(strMsg);
            
            NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
            if (dlg != null)
            {
                dlg.SetInfo();
                dlg.SetFloorList();
            }

            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
            NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.NEWEXPLORATION);
        }

        /// <summary>
        /// Fills the rank and play record on the main exploration form, then runs
        /// DegmiGodNature_ContentsLimitCheck after both setters. The result code is not consulted,
        /// and the data is dropped if the form is not returned.
        /// </summary>
        public static void GS_NEWEXPLORATION_RANK_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_RANK_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_RANK_GET_ACK>();

            NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
            if (dlg != null)
            {
                dlg.SetRankInfo(kRecvPacket.i32Rank, kRecvPacket.i32TotalUserCount, kRecvPacket.bCanGetRankReward);
                dlg.SetPlayRecord(kRecvPacket.i8Floor, kRecvPacket.i8SubFloor, kRecvPacket.i64BossDamage);
                dlg.DegmiGodNature_ContentsLimitCheck();
            }            
        }

        /// <summary>
        /// Reads a ranking page as a chain of structures from one NkDeserializePacket. First comes
        /// the header, then a NEWEXPLORATION_LASTWEEK_PLAY_INFO only when bLastWeekPlayInfo is set,
        /// then i8ListCount NEWEXPLORATION_RANK_LIST_INFO entries. The GetPacket calls must keep
        /// this order to match the data they read. If the ranking form is not returned, the handler
        /// exits before reading anything past the header.
        /// </summary>
        public static void GS_NEWEXPLORATION_RANK_LIST_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_RANK_LIST_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_RANK_LIST_GET_ACK>();

            NewExploration_RankingDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_RANKING_DLG) as NewExploration_RankingDlg;
            if (dlg == null)
                return;

            if(kRecvPacket.bLastWeekPlayInfo)
            {
                NEWEXPLORATION_LASTWEEK_PLAY_INFO lastWeekInfo = kDeserializePacket.GetPacket<NEWEXPLORATION_LASTWEEK_PLAY_INFO>();
                dlg.SetLastWeekPlayInfo(lastWeekInfo);                   
            }            

            // With an i8ListCount of 0 or less, the loop does nothing and the reposition is
            // skipped. With 5, five entries are read and added, followed by a single reposition.
            for (int i = 0; i < kRecvPacket.i8ListCount; i++)
            {
                NEWEXPLORATION_RANK_LIST_INFO rankListInfo = kDeserializePacket.GetPacket<NEWEXPLORATION_RANK_LIST_INFO>();
                dlg.AddRankList(rankListInfo);
            }

            if (kRecvPacket.i8ListCount > 0)
            {
                dlg.RankRepositionItems();               
            }                     
        }

        /// <summary>
        /// Collects the rank reward. Failures are shown with item unique 70002. Success announces
        /// up to three items, skipping any slot whose unique or count is not positive, then clears
        /// the reward notification box in NewExplorationManager.
        /// </summary>
        public static void GS_NEWEXPLORATION_RANK_REWARD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_RANK_REWARD_GET_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_RANK_REWARD_GET_ACK>();

            if(kRecvPacket.i32Result != (int)eRESULT.R_SUCCESS)
            {
                NewExplorationErrMessage(kRecvPacket.i32Result, 70002);                
                return;
            }

            string strMsg = string.Empty;
            for (int i = 0; i < 3; ++i)
            {
                if (kRecvPacket.i32ItemUnique[i] <= 0 || kRecvPacket.i32ItemNum[i] <= 0)
                    continue;

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
                    "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRecvPacket.i32ItemUnique[i]),
                    "count", kRecvPacket.i32ItemNum[i]);
                Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
            }

            NrTSingleton<NewExplorationManager>.Instance.SetRewardNotiBox( false );
        }

        /// <summary>
        /// Sets the reward notification box from the server's CanGetReward flag. The rank reward
        /// handler sets the same box to false after a successful claim.
        /// </summary>
        public static void GS_NEWEXPLORATION_RANKREWARD_CHECK_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWEXPLORATION_RANKREWARD_CHECK_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWEXPLORATION_RANKREWARD_CHECK_ACK>();

            NrTSingleton<NewExplorationManager>.Instance.SetRewardNotiBox( kRecvPacket.CanGetReward );
        }

        /// <summary>
        /// Handles the guild creation reply with result codes declared locally for this packet. The
        /// same numbers mean other things in the other guild handlers: 1 is R_FAIL_ITEM here but
        /// R_FAIL_ALREADY_HAVE_GUILD in the delete handler. The guild name info is converted before
        /// the switch, although only the success branch reads it. Codes without a case show
        /// nothing.
        /// </summary>
        public static void GS_NEWGUILD_CREATE_ACK(NkDeserializePacket kDeserializePacket)
        {
            const int R_SUCCESS = 0;
            const int R_FAIL_ITEM = 1;
            const int R_FAIL_CREATE_TOO_LOW_VIP_LEVEL = -5;
            const int R_FAIL_CREATE_TOO_LOW_CHARLEVEL = -20;
            const int R_FAIL_NOT_USEABLE_GUILDNAME = -50;
            const int R_FAIL_CREATE_CONFLICT_GUILDNAME = -30;

            GS_NEWGUILD_CREATE_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWGUILD_CREATE_ACK>();

            GUILD_NAME_INFO_CLIENT guildNameInfo = GUILD_NAME_INFO_EXTENSION.GetGuildNameInfoClient(kRecvPacket.GuildNameInfo);

            switch(kRecvPacket.i32Result)
            {
                case R_SUCCESS:
                    {
                        // In order, the success branch plays a sound, sets money, shows the
                        // creation message with the guild name, sets the user character's guild
                        // name, registers the join with NewGuildManager, closes the creation info
                        // form and sends a tracking event.
                        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GUILD", "ACCEPT", new TsBundle.PostProcPerItem(global::NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));

                        // Money is overwritten with the server's i64AfterCharMoney total rather
                        // than reduced locally.
                        NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kRecvPacket.i64AfterCharMoney;

                        string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("518");
                        // strMsg is both the template and the ref output here, so the targetname
                        // placeholder is replaced within the fetched text.
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strMsg, "targetname", guildNameInfo.m_strGuildName);
                        Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);

                        // Character index 1 is cast to NrCharUser and given the converted
                        // guildNameInfo.
                        NrCharUser kCharUser = (NrCharUser)NrTSingleton<NkCharManager>.Instance.GetChar(1);
                        kCharUser.SetUserGuildName(guildNameInfo);

                        NrTSingleton<NewGuildManager>.Instance.AddJoin();

                        NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.GUILD_CREATE_INFO_DLG);


                        NrMyCharInfo myInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

                        // The timestamp is the number of seconds between now and 1970-01-01 00:00,
                        // both in local time, truncated to int. One day after that start gives
                        // 86400, which is sent as the string "86400".
                        System.DateTime current = System.DateTime.Now.ToLocalTime();
                        System.TimeSpan ts = current - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                        int timestamp = (int)ts.TotalSeconds;                         
    
                        // Every tracking value is a string: the timestamp, the fixed step
                        // "create", the character level and the m_SN number.
                        Dictionary<string, string> OmValue = new Dictionary<string, string>();
                        OmValue.Add("ts", timestamp.ToString());
                        OmValue.Add("step", "create");
                        OmValue.Add("level", myInfo.GetLevel().ToString());
                        OmValue.Add("account_id", myInfo.m_SN.ToString());

                        GameObject omniObj = StageSystemCheck.pkGoOminiata;

                        // Unity's implicit bool conversion treats a missing or destroyed
                        // GameObject or component as false, so the event is simply not sent when
                        // either is absent.
                        if (omniObj)
                        {
                            omniata.OmniataComponent omniComponent = omniObj.GetComponent<omniata.OmniataComponent>();
                            if (omniComponent)
                            {
                                omniComponent.Track("om_guild", OmValue);
                            }
                        }
                    }
                    break;                
                case R_FAIL_ITEM:
                    break;
                case R_FAIL_CREATE_TOO_LOW_VIP_LEVEL:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("377"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    }
                    break;

                case R_FAIL_CREATE_TOO_LOW_CHARLEVEL:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("91"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    }   
                    break;
                case R_FAIL_NOT_USEABLE_GUILDNAME:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    }   
                    break;

                case R_FAIL_CREATE_CONFLICT_GUILDNAME:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("90"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                    }   
                    break;   
            }
        }

        /// <summary>
        /// Handles the guild deletion reply with its own local result codes. Success clears the
        /// guild manager's data, dialogs, membership and agit state in that order. It then turns
        /// off the guild notice icon, shows a message and resets the user character's guild name
        /// through the no-argument SetUserGuildName. Two codes share one message, and codes without
        /// a case show nothing.
        /// </summary>
        public static void GS_NEWGUILD_DELETE_ACK(NkDeserializePacket kDeserializePacket)
        {
            const int R_SUCCESS = 0;
            const int R_FAIL_ALREADY_HAVE_GUILD = 1;
            const int R_FAIL_NOT_EXIST_GUILDNAME = -5;
            const int R_FAIL_INVALID_GUILD_INDEX = 2;
            const int R_FAIL_CREATE_NOT_DELETE_GUILD_ENOUGH_TIME_TO_CREATE_AFTER_DISMISS = 3;

            GS_NEWGUILD_DELETE_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWGUILD_DELETE_ACK>();

            switch(kRecvPacket.i32Result)
            {
                case R_SUCCESS:
                    {
                        NrTSingleton<NewGuildManager>.Instance.Clear();
                        NrTSingleton<NewGuildManager>.Instance.ClearDlg();
                        NrTSingleton<NewGuildManager>.Instance.Leave();
                        NrTSingleton<NewGuildManager>.Instance.ClearAgit();
                        NoticeIconDlg.SetIcon(global::GAME.ICON_TYPE.GUILD, false);
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("101"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);

                        NrCharUser kCharUser = (NrCharUser)NrTSingleton<NkCharManager>.Instance.GetChar(1);
                        kCharUser.SetUserGuildName();
                    }
                    break;
                case R_FAIL_ALREADY_HAVE_GUILD:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("30"));
                    }
                    break;

                case R_FAIL_NOT_EXIST_GUILDNAME:
                case R_FAIL_INVALID_GUILD_INDEX:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("701"));
                    }
                    break;
                case R_FAIL_CREATE_NOT_DELETE_GUILD_ENOUGH_TIME_TO_CREATE_AFTER_DISMISS:
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("989"));
                    }
                    break;
            }        
        }

        /// <summary>
        /// Applies a new guild message after the server accepts it. The raw strGuildMessage is
        /// converted once by TKString.NEWString. The same string goes to NewGuildManager and, only
        /// while the admin menu form is shown, to that form. Any result other than 0 is ignored
        /// without a message.
        /// </summary>
        public static void GS_NEWGUILD_UPDATE_ACK(NkDeserializePacket kDeserializePacket)
        {
            const int R_SUCCESS = 0;

            GS_NEWGUILD_UPDATE_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWGUILD_UPDATE_ACK>();

            switch (kRecvPacket.i32Result)
            {
                case R_SUCCESS:
                    {
                        string strGuildMsg = TKString.NEWString(kRecvPacket.strGuildMessage);
                        NrTSingleton<NewGuildManager>.Instance.ChangeGuildMessage(strGuildMsg);
                        if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWGUILD_ADMIN_MENU_DLG))
                        {
                            NewGuildAdminMenuDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_ADMIN_MENU_DLG) as NewGuildAdminMenuDlg;
                            if (dlg != null)
                                dlg.RefreshGuildMessage(strGuildMsg);
                        }

                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("92"), SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles a guild application reply. The guild name is converted before the switch because
        /// two messages use it, under different parameter keys: targetname for success and
        /// Guildname for already joined. Success records the returned applicant info in
        /// NewGuildManager before showing the message and playing a sound. Code 25209 has its own
        /// text, and every other unlisted code shows text 96 through the default case.
        /// </summary>
        public static void GS_NEWGUILD_MEMBER_APPLY_ACK(NkDeserializePacket kDeserializePacket)
        {
            const int R_SUCCESS = 0;
            const int R_FAIL_GUILD_APPLY_ALREADY_JOIN_GUILD = -10;
            const int R_FAIL_NEWGUILD_JOIN_CONDITION = 25209;

            GS_NEWGUILD_MEMBER_APPLY_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWGUILD_MEMBER_APPLY_ACK>();

            string strGuildName = TKString.NEWString(kRecvPacket.strGuildName);

            switch (kRecvPacket.i32Result)
            {
                case R_SUCCESS:
                    {
                        NrTSingleton<NewGuildManager>.Instance.AddApplicantInfo(kRecvPacket.ApplicantInfo);
                        
                        string strMsg = string.Empty;
                        string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("95");
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strTemp, "targetname", strGuildName);
                        Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);

                        TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "GUILD", "CANCEL", new TsBundle.PostProcPerItem(global::NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
                    }
                    break;

                case R_FAIL_GUILD_APPLY_ALREADY_JOIN_GUILD:
                    {
                        string strMsg = string.Empty;
                        string strTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("97");
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, strTemp, "Guildname", strGuildName);
                        Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
                    }
                    break;

                case R_FAIL_NEWGUILD_JOIN_CONDITION:
                       {
                            Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1156"), SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
                       }
                    break;

                default:
                    {
                        string strMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("96");
                        Main_UI_SystemMessage.ADDMessage(strMsg, SYSTEM_MESSAGE_TYPE.NOT_IMPORTANT_MSG);
                    }
                    break;
            }
        }

        public static void GS_NEWGUILD_MEMBER_APPLY_CANCEL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_NEWGUILD_MEMBER_APPLY_CANCEL_ACK kRecvPacket = kDeserializePacket.GetPacket<GS_NEWGUILD_MEMBER_APPLY_CANCEL_ACK>();
        }
	}
}
