/*
 * Client handlers for game-server replies and notices about the soldier board, soldier sub-data,
 * hero preview, costume buying, myth evolution, GM skill changes, weekly combinations and knights.
 * Each handler pulls its packet from the NkDeserializePacket with GetPacket and checks the result
 * code. A failure usually becomes a system message built from a text key in NrTextMgr. A success
 * writes the new values into the local soldier data held by NkCharManager and related singleton
 * managers, then refreshes whichever dialogs FormsManager reports as open. Some handlers read
 * further structures from the same deserializer after the header, so their GetPacket calls must
 * keep the order in which the server wrote the packet.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using GameMessage;
using ClientSystem;
using UnityForms;


namespace PROTOCOL
{
    partial class NrReceiveGame
	{
        /// <summary>
        /// Result 0 shows notify text "1089" and makes the open board list dialog request its list
        /// again; any other result only shows notify text "2009". If the list dialog is not open,
        /// the message is still shown but nothing is requested.
        /// </summary>
        public static void GS_SOLBOARD_TALK_DEL_ACK( NkDeserializePacket kDeserializePacket )
        {
            PROTOCOL.GAME.GS_SOLBOARD_TALK_DEL_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_TALK_DEL_ACK>();
            if (kPacket.i32Result == 0 )
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1089"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);

                SolBoardDLG currentForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DLG) as SolBoardDLG;
                if (currentForm != null)
                {   
                    // Passing 0 and the dialog's own m_bIsBestTab re-requests the list from its
                    // start on the tab the user is viewing, so the deleted post drops out of what
                    // is shown.
                    currentForm.Send_GS_SOLBOARD_TALK_LIST_GET_REQ(0, currentForm.m_bIsBestTab , true);
                }

            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2009"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }  
        }

        /// <summary>
        /// Follows the same success and failure texts as the post handler above, but refreshes the
        /// board detail dialog instead of the list, by sending a new detail request for the post it
        /// shows.
        /// </summary>
        public static void GS_SOLBOARD_COMMENT_DEL_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLBOARD_COMMENT_DEL_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_COMMENT_DEL_ACK>();
            if (kPacket.i32Result == 0)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1089"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);

                SolBoard_DetailDlg currentForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
                if (currentForm != null )
                {
                    currentForm.Send_GS_SOLBOARD_TALK_DETAIL_GET_REQ();
                }
            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2009"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);

            }
        }

        /// <summary>
        /// Results -1 and -3 each have their own notify text. Any other non-zero result shows the
        /// raw code, for example result 7 gives "Error : 7". Every error path returns before any
        /// dialog is touched.
        /// </summary>
        public static void GS_SOLBOARD_TALK_LIKE_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_SOLBOARD_TALK_LIKE_SET_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLBOARD_TALK_LIKE_SET_ACK>();

            if (kPacket.i32Result == -1)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2011"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                return;
            }
            else if (kPacket.i32Result == -3)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2010"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                return;
            }
            else if (kPacket.i32Result != 0)
            {
                Main_UI_SystemMessage.ADDMessage(string.Format("Error : {0}", kPacket.i32Result), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                return;
            }
            
            // The list and detail dialogs are looked up separately and each gets the same packet
            // if it is open, so a like is reflected in whichever of them is on screen, or in both.
            SolBoardDLG kSolBoard = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DLG) as SolBoardDLG;
            if (kSolBoard != null)
                kSolBoard.Set_GS_SOLBOARD_TALK_LIKE_SET_ACK(kPacket);

            SolBoard_DetailDlg kSolBoardDetail = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg;
            if (kSolBoardDetail != null)
                kSolBoardDetail.Set_GS_SOLBOARD_TALK_LIKE_SET_ACK(kPacket);
        }

        /// <summary>
        /// Only result 0 does anything; other results are dropped without a message. The soldier is
        /// looked up by ID in the local character's soldier info, and the dialog refreshes below
        /// only run when that lookup succeeds.
        /// </summary>
        public static void GS_SOLSUBDATA_COMMONFLAG_ACK(NkDeserializePacket kDeserializePacket)
		{
            PROTOCOL.GAME.GS_SOLSUBDATA_COMMONFLAG_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLSUBDATA_COMMONFLAG_ACK>();

            if (kPacket.i32Result == 0)
            {
                NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(kPacket.i64SolID);
                if (kSoldierInfo != null)
                {
                    // The new common-flag value is stored before IsAtbCommonFlag is asked, so the
                    // choice between notify text "722" and "723" reflects the value the server
                    // just sent.
                    kSoldierInfo.SetSolSubData((int)global::GAME.eSOL_SUBDATA.SOL_SUBDATA_COMMONFLAG, kPacket.i64SubDataValue);
                    if (kSoldierInfo.IsAtbCommonFlag(1L))
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("722"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
                    else
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("723"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);

                    // These refreshes run only when the soldier was found locally, and each one
                    // only if its dialog is open.
                    SolMilitaryGroupRenew_DLG dlg = FormsManager.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                    if (dlg != null)
                        dlg.RefreshSolInfo(kSoldierInfo);

                    SolMilitarySelectDlg dlg2 = FormsManager.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
                    if (dlg2 != null)
                        dlg2.Refresh();
                }

                // The soldier detail window, under its own form id, shows the soldier again too.
                SolDetailinfoDlg kSolDetail = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
                if (kSolDetail != null)
                {
                    kSolDetail.SetSolder();
                }
            }
		}

		/// <summary>
		/// Only a zero result acts. The three forms are checked in a fixed order and only the first
		/// one open is hidden, so if both the guide and the group dialog are open, only the guide
		/// is hidden.
		/// </summary>
		public static void GS_PREVIEW_HERO_START_ACK(NkDeserializePacket kDeserializePacket)
		{   
			PROTOCOL.GAME.GS_PREVIEW_HERO_START_ACK kPacket = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_PREVIEW_HERO_START_ACK >();
			if ( kPacket.i32Result == 0 )
			{
				if(NrTSingleton<FormsManager>.Instance.IsForm(G_ID.SOLGUIDE_DLG))
				{
					SolGuide_Dlg solGuide_Dlg = FormsManager.Instance.GetForm(G_ID.SOLGUIDE_DLG) as SolGuide_Dlg;
					if( solGuide_Dlg != null)
					{
						// ChangeSceneDestory is cleared before Hide is called, and the form is
						// hidden rather than closed; the other two branches repeat this pairing.
						solGuide_Dlg.ChangeSceneDestory = false;
						solGuide_Dlg.Hide();
					}
				}
				else if(NrTSingleton<FormsManager>.Instance.IsForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG))
				{
					SolMilitaryGroupRenew_DLG dlg = FormsManager.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
					if( null != dlg)
					{
						dlg.ChangeSceneDestory = false;
						dlg.Hide();
					}
				}
                else if (NrTSingleton<FormsManager>.Instance.IsForm(G_ID.MYTH_EVOLUTION_MAIN_DLG))
                {
                    Myth_Evolution_Main_DLG dlg = FormsManager.Instance.GetForm(G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
                    if (null != dlg)
                    {
                        dlg.ChangeSceneDestory = false;
                        dlg.Hide();
                    }
                }
			}
		}

		/// <summary>
		/// The two rune-stone shortage results each fetch an item unique from the common constants
		/// and put that item's name into the "targetname" parameter of notify text "198". A zero
		/// result hands the whole packet to CostumeBuyManager.BuyCostumeEnd; other results show
		/// nothing.
		/// </summary>
		public static void GS_COSTUME_BUY_ACK(NkDeserializePacket kDeserializePacket)
		{			
			PROTOCOL.GAME.GS_COSTUME_BUY_ACK kPacket = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_COSTUME_BUY_ACK >();
			if( kPacket.Result == (int)ClientSystem.eCostume_BUY_TYPE.RuneStoneNotEnough )
			{
				// ReplaceParam fills szStr4 through its ref parameter, so it starts empty and
				// holds the finished message afterwards.
				string szStr4 = string.Empty;
				int iValue = COMMON_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eCOMMON_CONSTANT.COSTUME_NEED_RUNESTONE_ITEM_UNIQUE);
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szStr4 , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "198" ),
					"targetname" , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( iValue ) );
				Main_UI_SystemMessage.ADDMessage(szStr4);
			}
			else if( kPacket.Result == (int)ClientSystem.eCostume_BUY_TYPE.BigRuneStoneNotEnough )
			{
				string szStr4 = string.Empty;
				int iValue = COMMON_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eCOMMON_CONSTANT.COSTUME_NEED_BIG_RUNESTONE_ITEM_UNIQUE);
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref szStr4 , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "198" ),
					"targetname" , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( iValue ) );
				Main_UI_SystemMessage.ADDMessage(szStr4);
			}
			// This is a separate if, not part of the chain above, and is the only path that
			// completes the purchase.
			if( kPacket.Result == 0)
				NrTSingleton<CostumeBuyManager>.Instance.BuyCostumeEnd(kPacket);
		}

        //! 용사 각성 ACK 수신
        public static void GS_MYTH_EVOLUTION_SOL_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The result is logged at warning level on every reply, before success or failure is
            // decided.
            PROTOCOL.GAME.GS_MYTH_EVOLUTION_SOL_ACK kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_MYTH_EVOLUTION_SOL_ACK>();
            TsLog.LogWarning("!!!!!!!!!!!!!!!!! GS_MYTH_EVOLUTION_SOL_ACK Result : {0}", kPacket.i32Result);
            if (kPacket.i32Result == 0)
            {
                // 성공
                NrPersonInfoUser kUserInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (kUserInfo != null)
                {
                    NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(kPacket.i64SolID);
                    if (kSoldierInfo != null)
                    {
                        // The old grade is read before SetGrade overwrites it, because the success
                        // dialog below needs both the old and the new grade.
                        byte PrevGrade = kSoldierInfo.GetGrade();
                        // grade
                        kSoldierInfo.SetGrade(kPacket.i8Grade);
                        // 스킬
                        for (int i = 0; i < 2; i++)
                            kSoldierInfo.SetBattleSkillData(kPacket.i32BattleSkillIndex[i], kPacket.i32BattleSkillUnique[i], kPacket.i32BattleSkillLevel[i]);

                        // Stats are recomputed only after both the grade and the skills are in
                        // place, so the new values include both changes.
                        kSoldierInfo.UpdateSoldierStatInfo();

                        // When the evolved soldier is a knight, the copy held under the main
                        // soldier ID from the packet refreshes its knight info from the updated
                        // soldier and recomputes its stats, and the knights manager receives the
                        // updated soldier too.
                        if (kSoldierInfo.GetSolPosType() == (byte)SOLDIER_POSITION_TYPE.VALUE_SOLDIER_POSTYPE_KNIGHTS)
                        {
                            NkSoldierInfo kSoldierInfo4List = kUserInfo.GetSoldierInfoFromSolID(kPacket.i64KnightMainSolD);
                            if (kSoldierInfo4List != null)
                            {
                                kSoldierInfo4List.SetKnightsInfoFromSolInfo(kSoldierInfo, false);
                                kSoldierInfo4List.UpdateSoldierStatInfo();
                            }
                            NrTSingleton<NrKnightsManager>.Instance.Set_KnightsSoldierInfo(kSoldierInfo);
                        }
                        // LoadForm is used rather than GetForm, so the success dialog is opened
                        // even when it is not on screen. Both grades are passed plus one, for
                        // example grade 4 to 5 is shown as 5 and 6; the byte cast wraps 255 to 0.
                        Myth_Evolution_Success_DLG dlg = FormsManager.Instance.LoadForm(G_ID.MYTH_EVOLUTION_SUCCESS_DLG) as Myth_Evolution_Success_DLG;
                        if (dlg != null)
                            dlg.LoadMyth_Evolurion(kSoldierInfo, (byte)(PrevGrade + (byte)1), (byte)(kPacket.i8Grade + (byte)1));

                        KnightMain_DLG dlg2 = FormsManager.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
                        if (dlg2 != null)
                            dlg2.Refresh_KnightsInfo();

                        KnightsChain_DLG dlg3 = FormsManager.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
                        if (dlg3 != null)
                            dlg3.UpdateKinghtInfo();
                    }
                }
            }
            else
            {
                // 실패
                string temp = string.Empty;
                // The failure text is notify text "270" followed by the code in brackets, for
                // example result 12 gives the text then " ( 12)".
                temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + " ( " + kPacket.i32Result.ToString() + ")";
                Main_UI_SystemMessage.ADDMessage(temp, SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
            }
        }

        //! 신화, 용사 스킬 변경 GM 명령
        public static void GS_GMCOMMAND_MYTHSKILL_NFY(NkDeserializePacket kDeserializePacket)
        {
            // The soldier is looked up first in the user's soldier list and then in the ready
            // list; if neither has it, or its character kind has no info, the handler returns
            // without changes.
            PROTOCOL.GAME.GS_GMCOMMAND_MYTHSKILL_NFY kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_GMCOMMAND_MYTHSKILL_NFY>();

            NrPersonInfoUser kUserInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (kUserInfo == null)
                return;
            NrSoldierList kSoldierList = kUserInfo.GetSoldierList();
            // 캐릭터 검색
            NkSoldierInfo kSoldierInfo = kSoldierList.GetSoldierInfoBySolID(kPacket.i64BaseSOLID);
            if (kSoldierInfo == null)
                kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(kPacket.i64BaseSOLID);

            if (kSoldierInfo != null)
            {
                int iNew = 0;
                int iLv = 0;
                NrCharKindInfo kCharKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kSoldierInfo.GetCharKind());
                if (null == kCharKind)
                    return;

                // Both branches walk skill groups from 1 to VALUE_BATTLESKILL_GROUP_MAX minus 1,
                // so group 0 is never written here.
                if (kPacket.i32BattleSkillUnique == 0)
                {
                    // 기본
                    for (int i = 1; i < (int)BATTLESKILL_GROUP.VALUE_BATTLESKILL_GROUP_MAX; i++)
                    {
                        iNew = kCharKind.GetBattleSkillUnique(i);
                        iLv = kCharKind.GetBattleSkillLevelByIndex(i);

                        if (kPacket.i32BattleSkillUnique > 0)
                            kSoldierInfo.SetBattleSkillData(i, iNew, iLv);
                        else
                            kSoldierInfo.SetBattleSkillData(i, 0, 0);
                    }
                }
                else
                {
                    // Only the group whose kind-defined unique equals the packet's unique gets
                    // that unique and the packet's level; every other group is set to 0. Example:
                    // kind uniques A, B, C in groups 1 to 3 and packet unique B give group 2 the
                    // value B at the packet's level, and groups 1 and 3 zero.
                    for (int i = 1; i < (int)BATTLESKILL_GROUP.VALUE_BATTLESKILL_GROUP_MAX; i++)
                    {
                        iNew = kCharKind.GetBattleSkillUnique(i);
                        if (kPacket.i32BattleSkillUnique == iNew)
                            kSoldierInfo.SetBattleSkillData(i, kPacket.i32BattleSkillUnique, kPacket.i32BattleSkillLevel);
                        else
                            kSoldierInfo.SetBattleSkillData(i, 0, 0);
                    }
                }
            }
        }

		public static void GS_SOLDIER_SUBDATA_NFY(NkDeserializePacket kDeserializePacket)
		{	
			// Only a zero result acts; the handler then walks the ready soldier list and
			// recomputes stats for soldiers whose sub-data needs it.
			PROTOCOL.GAME.GS_SOLDIER_SUBDATA_NFY kPacket = kDeserializePacket.GetPacket< PROTOCOL.GAME.GS_SOLDIER_SUBDATA_NFY >();
			if( kPacket.i32Result == 0 )
			{
				NkReadySolList kList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				if (null == kList)
					return;

				
				long lExp = 0;
				long lHolding = 0;				
				NkSoldierInfo kSoldier = null;
				
				// The using block disposes the dictionary enumerator when the walk ends or leaves
				// early.
				using(var iter = kList.GetList().Values.GetEnumerator())
				{					
					while(iter.MoveNext())
					{
						kSoldier = iter.Current;
						// Null entries, soldiers with no positive experience and soldiers with ID
						// 0 are skipped before any sub-data is read.
						if(kSoldier == null)
							continue;
						if(kSoldier.GetExp() <= 0)
							continue;
						if(kSoldier.GetSolID() == 0)
							continue;

						lExp = 0;
						lHolding = 0;
						lExp = kSoldier.GetSolSubData( global::GAME.eSOL_SUBDATA.COMBATRECORDS_PLUSCOUNT );
						lHolding = kSoldier.GetSolSubData( global::GAME.eSOL_SUBDATA.DONTIllIKETESTS_WEAPON);
						// Stats are recomputed when either of the two sub-data values read above
						// is positive; soldiers where both are zero or negative are left as they
						// are.
						if( lExp > 0 || lHolding >0 )
						{
							kSoldier.UpdateSoldierStatInfo();
						}
					}
				}
			}
		}

        /// <summary>
        /// The whole weekly combination list from the packet is handed to the combination skill
        /// manager.
        /// </summary>
        public static void GS_WEEK_SOLCOMBINATION_LIST_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_WEEK_SOLCOMBINATION_LIST_NFY kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_WEEK_SOLCOMBINATION_LIST_NFY>();
            NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.SetRandCombinationList(kPacket.sSolCombinationInfo);
        }

        /// <summary>
        /// Unlike the list handler above, this one passes the packet's combination info to
        /// SetRandCombination, the single-entry setter.
        /// </summary>
        public static void GS_WEEK_SOLCOMBINATION_REFRESH_TIME_SET_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_WEEK_SOLCOMBINATION_REFRESH_TIME_SET_NFY kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_WEEK_SOLCOMBINATION_REFRESH_TIME_SET_NFY>();
            NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.SetRandCombination(kPacket.sSolCombinationInfo);
        }
        //! 기사 추가 응답
        public static void GS_SOLDIER_KNIGHTS_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The user character (ID 1) and its person info are checked before the result, so if
            // either is missing even an error result returns with no message.
            PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_SET_ACK kAck = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_SET_ACK>();

            NrCharUser userChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (null == userChar)
            {
                return;
            }

            NrPersonInfoBase userPersonInfo = userChar.GetPersonInfo();
            if (null == userPersonInfo)
            {
                return;
            }

            // Each known error code maps to its own text, and four of them share notify text
            // "350". Some codes use interface texts instead of notify texts, one shows a fixed
            // English string, and unmatched codes show nothing. Every error path returns.
            if (kAck.i32Result != 0)
            {
                if(kAck.i32Result == 9831)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_DEMIGOD_CRITICAL_ERR_ALREADY_HAVE_KINGS)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if (kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_DEMIGOD_CRITICAL_ERR_LIMIT_SIZE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if (kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_DEMIGOD_CRITICAL_ERR_ANOTHER_GRADE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("350"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ANOTHER_GRADE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_SET)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_CHAIN_SWAP)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1109"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_MAIN_SOLDIER)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4071"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if (kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_POS_TYPE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4070"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_SAME_SOLTYPE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("724"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_MODE)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4374"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                else if (kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_CANT_BE_DEMIGOD_KNIGHT)
                {
                    Main_UI_SystemMessage.ADDMessage(" Demigod Can't have knight", SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
                }
                return;
            }   

            // On success a SOLDIER_SIMPLE_KNIGHTS_INFO follows the ack in the same stream, so this
            // second GetPacket must come after the ack is read.
            SOLDIER_SIMPLE_KNIGHTS_INFO kKnightInfo = kDeserializePacket.GetPacket<SOLDIER_SIMPLE_KNIGHTS_INFO>();
            if (null == kKnightInfo)
            {
                return;
            }

            // Both the main soldier and the soldier becoming its knight must be found in the
            // person info, or the handler returns before changing anything.
            NkSoldierInfo mainSolderInfo = userPersonInfo.GetSoldierInfoFromSolID(kKnightInfo.SolID);
            if (null == mainSolderInfo)
            {
                return;
            }

            NkSoldierInfo knightSolderInfo = userPersonInfo.GetSoldierInfoFromSolID(kKnightInfo.KnightData.KnightSolID);
            if (null == knightSolderInfo)
            {
                return;
            }

            // The knight soldier is taken out of its old place first: from the person's soldier
            // list when it was in a formation, or from exploration and the ready list when it had
            // no position. Other position types are not removed from anywhere.
            if (knightSolderInfo.GetSolPosType() == (byte)SOLDIER_POSITION_TYPE.VALUE_SOLDIER_POSTYPE_FORMATON)
            {
                NrSoldierList DelSolList = userPersonInfo.GetSoldierList();
                if (DelSolList != null)
                    DelSolList.Remove(kKnightInfo.KnightData.KnightSolID);
            }
            else if (knightSolderInfo.GetSolPosType() == (byte)SOLDIER_POSITION_TYPE.VALUE_SOLDIER_POSTYPE_NONE)
            {
                NkReadySolList readyList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(kKnightInfo.KnightData.KnightSolID);
                readyList.DelSol(kKnightInfo.KnightData.KnightSolID);
            }

            // The position type is changed only after the checks above, because those checks read
            // the soldier's old position type.
            knightSolderInfo.SetSolPosType( (byte)SOLDIER_POSITION_TYPE.VALUE_SOLDIER_POSTYPE_KNIGHTS );
            // The knight data goes into the slot index the server chose, and the main soldier's
            // stats are recomputed afterwards so they include the new knight.
            mainSolderInfo.SetKnightsInfoData(kKnightInfo.SlotIndex, ref kKnightInfo.KnightData);

            mainSolderInfo.UpdateSoldierStatInfo();

            KnightMain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
            if (dlg != null)
                dlg.Refresh_KnightsInfo();

            SolMilitaryGroupRenew_DLG dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;		
            if (dlg2 != null)
            {
                // In the group dialog the scroll data is backed up before the selected soldier is
                // refreshed and the list is rebuilt and sorted.
                dlg2.BackupReadySolListScrollData();
                dlg2.RefereshSelectSolInfo(mainSolderInfo);
                dlg2.RefreshSolList();
                dlg2.MakeSolListAndSort();
            }

            KnightsChain_DLG dlg3 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
            if (dlg3 != null)
                dlg3.UpdateKinghtInfo();
        }

        //! 기사 해산 응답
        public static void GS_SOLDIER_KNIGHTS_RELEASE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The user character (ID 1) is checked before the result, so if it is missing the
            // reply is dropped without any message.
            PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_RELEASE_ACK kAck = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_RELEASE_ACK>();
            NrCharUser userChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (null == userChar)
            {
                return;
            }

            // On success the knight is removed from its main soldier and from the knights manager,
            // then rebuilt as a ready soldier from the ack and the structures that follow it in
            // the stream.
            if (kAck.i32Result == 0)
            {
                // 해산 성공
                if(null == kAck.SoldierInfo)
                {
                    return;
                }

                NkSoldierInfo kReleaseSolInfo = null;
                NrPersonInfoUser userPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if(null != userPersonInfo)
                {
                    NkSoldierInfo mainSolInfo = userPersonInfo.GetSoldierInfoFromSolID(kAck.i64MainSolID);

                    if (mainSolInfo != null)
                    {
                        mainSolInfo.ReleaseKnightInfo(kAck.i8SlotIndex, kAck.SoldierInfo.SolID);
                    }
                    NrTSingleton<NrKnightsManager>.Instance.Remove_KnightsSoldierInfo(kAck.SoldierInfo.SolID);
                    if (mainSolInfo != null)
                        mainSolInfo.UpdateSoldierStatInfo();

                    // All skill groups from 0 to VALUE_BATTLESKILL_GROUP_MAX minus 1 are copied
                    // from the ack into a fresh SOLDIER_BATTLESKILL_INFO carrying the released
                    // soldier's ID.
                    int i = 0;
                    SOLDIER_BATTLESKILL_INFO kBattleSkillInfo = new SOLDIER_BATTLESKILL_INFO();
                    kBattleSkillInfo.SolID = kAck.SoldierInfo.SolID;
                    for (i = 0; i < (int)BATTLESKILL_GROUP.VALUE_BATTLESKILL_GROUP_MAX; ++i)
                    {
                        kBattleSkillInfo.BattleSkillData[i].BattleSkillUnique = kAck.BattleSkillData[i].BattleSkillUnique;
                        kBattleSkillInfo.BattleSkillData[i].BattleSkillLevel = kAck.BattleSkillData[i].BattleSkillLevel;
                    }

                    NkReadySolList solList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					// The soldier is added to the ready list first; the lookup on the next line
					// then fetches it by the same ID so the rest of its data can be filled in.
					solList.AddSolInfo(kAck.SoldierInfo, kBattleSkillInfo, true);

                    kReleaseSolInfo = userPersonInfo.GetSoldierInfoFromSolID(kAck.SoldierInfo.SolID);
                    // Twenty sub-data values and four knight data entries are copied by fixed
                    // counts, and each copy is skipped when the lookup found no soldier.
                    for (i = 0; i < 20; ++i )
                    {
                        if (kReleaseSolInfo == null)
                            continue;
                        kReleaseSolInfo.SetSolSubData(i, kAck.SolSubData[i]);
                    }

                    for (i = 0; i < 4; ++i)
                    {
                        if (kReleaseSolInfo == null)
                            continue;
                        kReleaseSolInfo.SetKnightsData(((byte)i), kAck.pKnightInfo[i]);
                    }

                    // Each pass reads one more structure from the deserializer, so these three
                    // loops must run in this order (nature updates, contents initiative,
                    // artifacts) to match the stream. A count of zero reads nothing.
                    for (i = 0; i < kAck.i16NatureUpdateCount; ++i)
                    {
                        SOLDIER_NATUREUPDATE_INFO kinfo = kDeserializePacket.GetPacket<SOLDIER_NATUREUPDATE_INFO>();
                        kReleaseSolInfo.SetNatureUpdateInfo(kinfo);
                    }

                    for (i = 0; i < kAck.i16ContentsInitiativeCount; ++i)
                    {
                        CONTENTS_INITIATIVE_INFO kinfo = kDeserializePacket.GetPacket<CONTENTS_INITIATIVE_INFO>();
                        kReleaseSolInfo.AddContentsInitiative(kinfo);
                    }
                    for (i = 0; i < kAck.i16ArtifactsCount; ++i)
                    {
                        SOL_ARTIFACTSINFO kInfo = kDeserializePacket.GetPacket<SOL_ARTIFACTSINFO>();
                        kReleaseSolInfo.SetArtifactData(kInfo);
                    }

                    // Stats are recomputed once, after every kind of data has been applied to the
                    // released soldier.
                    kReleaseSolInfo.UpdateSoldierStatInfo();

                    KnightMain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
                    if (dlg != null)
                        dlg.Refresh_KnightsInfo();

                    SolMilitaryGroupRenew_DLG dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                    if (dlg2 != null)
                    {
                        // The group dialog refreshes in the same order as after a knight is set:
                        // backup, selected soldier, list rebuild, sort.
                        dlg2.BackupReadySolListScrollData();
                        dlg2.RefereshSelectSolInfo(mainSolInfo);
                        dlg2.RefreshSolList();
                        dlg2.MakeSolListAndSort();
                    }

                    KnightsChain_DLG dlg3 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
                    if (dlg3 != null)
                        dlg3.UpdateKinghtInfo();
                }
            }
            else if(kAck.i32Result == 805)
            {
                // 해산 실패
                int nRuneStoneItemUnique = 0;
                // For result 805 the item unique comes from a common constant, and its name goes
                // into the "targetname" parameter of notify text "1007".
                nRuneStoneItemUnique = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.CHAIN_RELEASE_NEED_RUNESTONE_ITEM_UNIQUE);

                string notifyText = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref notifyText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1007")
                    ,"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nRuneStoneItemUnique));
                Main_UI_SystemMessage.ADDMessage(notifyText, SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == 25)
            {
                // 해산 실패
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1008"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ANOTHER_GRADE)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_SET)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_CHAIN_SWAP)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1109"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
        }

        //! 기사 삭제 응답
        public static void GS_SOLDIER_KNIGHTS_DELETE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The same knight error codes as in the set and release handlers map to the same
            // notify texts; other failures show nothing.
            PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_DELETE_ACK kAck = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_KNIGHTS_DELETE_ACK>();
            if (kAck.i32Result == 0)
            {
                // Unlike a release, a deletion does not return the knight to the ready list; it is
                // dropped from the main soldier, the knights manager, exploration and the ready
                // list.
                NrPersonInfoUser userPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (null != userPersonInfo)
                {
                    NkSoldierInfo mainSolInfo = userPersonInfo.GetSoldierInfoFromSolID(kAck.i64MainSolID);
                    if (mainSolInfo != null)
                    {
                        // The slot is cleared first, so the stat recomputation right after no
                        // longer counts the deleted knight.
                        mainSolInfo.ReleaseKnightInfo(kAck.i8SlotIndex, kAck.i64KnightSolID);
                        mainSolInfo.UpdateSoldierStatInfo();
                    }

                    NrTSingleton<NrKnightsManager>.Instance.Remove_KnightsSoldierInfo(kAck.i64KnightSolID);
                    NkReadySolList readyList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                    NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(kAck.i64KnightSolID);
                    readyList.DelSol(kAck.i64KnightSolID);

                    KnightMain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
                    if (dlg != null)
                        dlg.Refresh_KnightsInfo();

                    // This handler only rebuilds and sorts the group dialog's list, without the
                    // scroll backup or the selected-soldier refresh used by the set and release
                    // handlers.
                    SolMilitaryGroupRenew_DLG dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                    if (dlg2 != null)
                    {
                        dlg2.RefreshSolList();
                        dlg2.MakeSolListAndSort();
                    }

                    KnightsChain_DLG dlg3 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
                    if (dlg3 != null)
                        dlg3.UpdateKinghtInfo();
                }
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ANOTHER_GRADE)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1021"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_SET)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1023"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
            else if(kAck.i32Result == ResultCode.RESULT.NET_RET_SOLDIER_KNIGHTS_ERR_ALREADY_CHAIN_SWAP)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1109"), SYSTEM_MESSAGE_TYPE.EVENT_INFO_MESSAGE);
            }
        }
	}
}
