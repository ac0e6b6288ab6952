/*
 * Handles server replies and notifications for demigod knight release and extraction, expedition
 * start, search, retry, status, regrouping, return and detail, and the friend list. Each static
 * handler first reads its fixed packet header from the NkDeserializePacket. Some handlers then
 * read a counted run of trailing records from the same stream, so reads must stay in
 * header-then-record order. Handlers update the local player state reached through the
 * NkCharManager singleton: my char info, the person info of character 1, the ready soldier list,
 * the military list and the friend info. They then refresh any open dialog found through
 * FormsManager, and most failures become a system message built from a notify text key.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;
using TapjoyUnity;
using UnityEngine;
using UnityForms;
using Teldetec.Framework.Stage;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		//< 반신병 해제
		public static void GS_DEMIGOD_KNIGHT_RELEASE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Releases a demigod knight from its main knight and returns it to the ready list,
			// together with the skill, sub-data, nature and initiative data the server sends. The
			// header must be read before the trailing nature and initiative records that follow it
			// in the stream.
			GS_DEMIGOD_KNIGHT_RELEASE_ACK packet = kDeserializePacket.GetPacket<GS_DEMIGOD_KNIGHT_RELEASE_ACK>();

			// Character 1 is treated as the local user here and in the handlers below. If either
			// its char object or my char info is missing, the reply is dropped with no state or UI
			// change, even on success.
			NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;

			if (kCharUser == null)
				return;

			NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			if (myChar == null)
				return;

			// Only a success result touches soldier data. Any other result goes to the demigod
			// manager's notify in the else branch, with no soldier attached.
			if (packet.i32Result == (int)eRESULT.SUCC)
			{
				// Every success step below dereferences SoldierInfo, so a packet without it ends
				// the handler before anything changes.
				if (packet.SoldierInfo == null)
					return;


				NkSoldierInfo soldierInfo = null;
				NrPersonInfoUser pkPersonUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

				if (pkPersonUser != null)
				{
					// The main knight is looked up by i64MainSolID. If it is not in the local
					// list, its equip removal and stat refresh are skipped, but the released
					// knight is still restored below.
					NkSoldierInfo mainKnightInfo = pkPersonUser.GetSoldierInfoFromSolID(packet.i64MainSolID);
					if (null != mainKnightInfo)
					{
						// 반신병 장착정보 제거
						mainKnightInfo.ReleaseDemigodKnight(packet.SoldierInfo.SolID);
					}
					
					// The released knight is cleared from my char info whether or not the main
					// knight was found. The main knight's stats are refreshed only after its
					// demigod slot has been cleared.
					myChar.Release_DemigodKnights(packet.SoldierInfo.SolID);
					if (null != mainKnightInfo)
						mainKnightInfo.UpdateSoldierStatInfo();

                    int i = 0;
                    // A fresh skill block keyed by the released soldier's ID receives six battle
                    // skill entries, unique and level, copied index by index from the packet. Both
                    // arrays must hold at least six entries.
                    SOLDIER_BATTLESKILL_INFO battleSkillInfo = new SOLDIER_BATTLESKILL_INFO();
                    battleSkillInfo.SolID =  packet.SoldierInfo.SolID;

                    for (i = 0; i < 6; ++i)
                    {
                        battleSkillInfo.BattleSkillData[i].BattleSkillUnique = packet.BattleSkillData[i].BattleSkillUnique;
                        battleSkillInfo.BattleSkillData[i].BattleSkillLevel = packet.BattleSkillData[i].BattleSkillLevel;
                    }

					// The ready list receives the soldier info and skill block with the flag set
					// to true. This runs before the lookup below, which reads the soldier back by
					// ID from the person info.
					NkReadySolList readySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
                    readySol.AddSolInfo(packet.SoldierInfo, battleSkillInfo, true);

                    soldierInfo = pkPersonUser.GetSoldierInfoFromSolID(packet.SoldierInfo.SolID);

                    // Twenty sub-data slots are copied in index order, slot i from SolSubData[i].
                    // When the lookup found no soldier, every iteration is skipped.
                    for (i = 0; i < 20; ++i)
					{
						if (soldierInfo == null)
							continue;

						soldierInfo.SetSolSubData(i, packet.SolSubData[i]);
					}

					// First reads i16NatureUpdateCount nature records, then
					// i16ContentsInitiativeCount initiative records, in the order they follow the
					// header. For example, counts 2 and 1 read two nature records and then one
					// initiative record, each applied to the released soldier as it is read.
					for (i = 0; i < packet.i16NatureUpdateCount; ++i)
					{
						SOLDIER_NATUREUPDATE_INFO packetNatureUpdate = kDeserializePacket.GetPacket<SOLDIER_NATUREUPDATE_INFO>();
						soldierInfo.SetNatureUpdateInfo(packetNatureUpdate);
					}

					for (i = 0; i < packet.i16ContentsInitiativeCount; ++i)
					{
						CONTENTS_INITIATIVE_INFO packetInitiativeInfo = kDeserializePacket.GetPacket<CONTENTS_INITIATIVE_INFO>();
						soldierInfo.AddContentsInitiative(packetInitiativeInfo);
					}
						
					// The released soldier's stats are refreshed only after all its sub-data,
					// nature and initiative data are applied. The knight main, knight chain and
					// military group dialogs are then redrawn, each only if GetForm finds it.
					soldierInfo.UpdateSoldierStatInfo();

					KnightMain_DLG knightMain = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
					if (knightMain != null)
					{
						knightMain.Refresh_KnightsInfo();
					}

					KnightsChain_DLG knightChain = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
					if (knightChain != null)
					{
						knightChain.UpdateKinghtInfo();
					}

					SolMilitaryGroupRenew_DLG solMilitaryGroupRenew = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
					if (solMilitaryGroupRenew != null)
					{
						// The military group dialog reselects the main knight, which is null if it
						// was not found locally, then rebuilds and sorts its soldier list.
						solMilitaryGroupRenew.RefereshSelectSolInfo(mainKnightInfo);
						solMilitaryGroupRenew.RefreshSolList();
						solMilitaryGroupRenew.MakeSolListAndSort();
					}
				}

            }
			else
			{
                // The raw result code is cast to eRESULT so the demigod manager can choose its
                // message.
                NrTSingleton<DemigodManager>.Instance.ShowNotify_DemigodKnight((eRESULT)packet.i32Result, null);
            }

		}

        /// <summary>
        /// On success, removes an extracted demigod from exploration data and the ready list,
        /// refreshes soldier UI, and opens the compose direction dialog with the extraction result.
        /// On failure, shows a notify text with the result code appended.
        /// </summary>
        public static void GS_DEMIGOD_EXTRACT_ACK( NkDeserializePacket kDeserializePacket )
        {
            GS_DEMIGOD_EXTRACT_ACK packet = kDeserializePacket.GetPacket<GS_DEMIGOD_EXTRACT_ACK>();
            
            if( packet.i32Result == (int)eRESULT.SUCC )
            {
                NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();

                // Both removals use the same demigod soldier ID, and the military group list is
                // refreshed only after both have run.
                NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo( packet.i64DemigodSolID );
                kReadySolList.DelSol( packet.i64DemigodSolID );

                SolMilitaryGroupRenew_DLG kSolMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.SOL_MILITARY_GROUP_RENEW_DLG ) as SolMilitaryGroupRenew_DLG;
                if( kSolMilitaryGroupRenew_DLG != null )
                {
                    kSolMilitaryGroupRenew_DLG.RefreshSolList();
                }

                NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();

                // LoadForm creates or returns the direction dialog. If it cannot be obtained, the
                // handler stops there and the compose main dialog is not reset for extraction.
                SolComposeDirection kSolComposeResult = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.SOL_COMPOSE_DIRECTION_DLG ) as SolComposeDirection;
                if( kSolComposeResult == null )
                {
                    return;
                }
                // The two ten-slot arrays carry this extraction's result in slot zero only: the
                // great flag and the item count, with every other slot false or zero. For example,
                // bGreat true and a count of 3 give {true, false, …} and {3, 0, …}, passed along
                // with ExtractItemUnique.
                bool[] bDemi = { packet.bGreat, false, false, false, false, false, false, false, false, false };
                int[] iCnt = { packet.i32DemigodExtractItemNum, 0, 0, 0, 0, 0, 0, 0, 0 , 0};
                kSolComposeResult.SetExtractData( bDemi, iCnt, packet.ExtractItemUnique );
                // The compose main dialog is reached through its static instance and reset for
                // extraction only when that instance exists.
                if( SolComposeMainDlg.Instance != null )
                {
                    SolComposeMainDlg.Instance.InitExtract();
                }
            }
            else
            {
                // The failing result code is appended in parentheses after the notify text. For
                // example, code 7 yields the text followed by "(7)".
                string sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "270" )+"("+packet.i32Result+")";
                Main_UI_SystemMessage.ADDMessage( sText , SYSTEM_MESSAGE_TYPE.NOTIFY_3 );
            }
        }


        //< 원정대 출발.
        public static void GS_EXPEDITION_START_ACK(NkDeserializePacket kDeserializePacket)
        {
            // On success, moves up to fifteen soldiers into the expedition named by
            // ui8ExpeditionMilitaryUniq and records the server's count. Non-success results change
            // nothing and show nothing.
            GS_EXPEDITION_START_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_START_ACK>();

            //<패킷 결과 성공.
            if(packet.i32Result == (int)eRESULT.SUCC)
            {
                NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

                if (charInfo == null)
                    return;

                NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (userInfo == null)
                    return;

                // All three lookups must succeed before any state changes. The char detail below
                // is set to the packet's total count rather than incremented locally.
                NkMilitaryList militaryList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMilitaryList();

                if (militaryList == null)
                    return;

                //< 원정대 출발한 캐릭터 카운트 증가 적용.
                charInfo.SetCharDetail((int)eCHAR_DETAIL_TYPE.SOLDIER_COMMANDER_COUNT, packet.i64TotalCount_ExpeditionDayjoin);

                //< 진영갱신을 위한 다이얼로그.
                SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                NkSoldierInfo soldierInfo = null;

                // Soldiers are moved only when this expedition slot is valid locally. Otherwise
                // the loop and SetSolCount are skipped, but the skill count check and success
                // message still run.
                NkExpeditionMilitaryInfo pkExpeditionMilitaryInfo = militaryList.GetValidExpeditionMilitaryInfo(packet.ui8ExpeditionMilitaryUniq);

                if(pkExpeditionMilitaryInfo != null)
                {
                    for(int i = 0; i < 15; ++i)
                    {
                        // Slots with an ID of zero or less are empty and skipped. Each filled slot
                        // i gets its position index i8SolPosIndex[i], the expedition ID and battle
                        // position i16BattlePos[i] from the parallel packet arrays.
                        if (packet.i64SolID[i] <= 0)
                            continue;

                        soldierInfo = userInfo.ChangeSolPosType(packet.i64SolID[i], (int)eSOLDIER_POS.TYPE_EXPEDITION, packet.i8SolPosIndex[i] , packet.ui8ExpeditionMilitaryUniq, packet.i16BattlePos[i]);

                        // The open military group dialog is told about each moved soldier as it
                        // moves. SetSolCount runs once, after every slot has been processed.
                        if (solMilitaryGroupRenew_dlg != null)
                            solMilitaryGroupRenew_dlg.SetSoldierUpdate(soldierInfo);
                    }

                    pkExpeditionMilitaryInfo.SetSolCount();
                }
                   

                if (solMilitaryGroupRenew_dlg != null)
                    solMilitaryGroupRenew_dlg.CheckSkillUpSolNum();

                string sText = string.Empty;

                // The success message uses a fixed notify key with the NOTIFY_2 style.
                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("328");

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2);
            }
            else
            {
            }
        }


        #region 원정대 - 원정 검색 패킷
        //< CSD-1378 [외형] 원정 시스템 : 원정 검색.
        public static void GS_EXPEDITION_SERACH_ACK(NkDeserializePacket kDeserializePacket)
        {
            // On success, fills the search detail dialog in SEARCH mode. When the result is
            // EXPEDITION_SEARCH_NO_MONSTER, a notify is shown instead; any other result shows
            // nothing.
            GS_EXPEDITION_SERACH_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_SERACH_ACK>();

            if (packet.i32Result == (int)eRESULT.SUCC)
            {
                NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (charInfo == null)
                    return;


                NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                if (userInfo == null)
                    return;





                ExpeditionSearchDetallInfoDlg expeditionSearchDetall_dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EXPEDITION_SEARCH_DETALLINFO_DLG) as ExpeditionSearchDetallInfoDlg;



                if (expeditionSearchDetall_dlg == null)
                    expeditionSearchDetall_dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EXPEDITION_SEARCH_DETALLINFO_DLG) as ExpeditionSearchDetallInfoDlg;


                // The grade, create data ID, mine number, monster level and plunder item number
                // are set first. SetExpeditionInfo then gets no detail packet and SEARCH mode,
                // unlike the detail handler below, which passes its packet with INFO mode.
                if (expeditionSearchDetall_dlg != null)
                {
                    expeditionSearchDetall_dlg.SetExpeditionSearchData(packet.ui8ExpeditionGrade , packet.i16ExpeditionCreateDataID, packet.i32MineNum, packet.i16MonLevel, packet.i32MonPlunderItemNum);
                    expeditionSearchDetall_dlg.SetExpeditionInfo(null, eExpeditionSearchDetailInfo_Mode.SEARCH);
                }
                    
            }
            else if (packet.i32Result == (int)eRESULT.EXPEDITION_SEARCH_NO_MONSTER)
            {
                string sText = string.Empty;

                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89");

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_REWARD_0);
            }
        }
        #endregion 원정대 - 원정 검색 패킷

        
        #region 원정대 - 왕복 재시도 패킷

        public static void GS_EXPEDITION_RERRY_NOTIFY_NFY(NkDeserializePacket kDeserializePacket)
        {
            // Runs the expedition retry game guide check, then fills that guide with the
            // expedition ID, create data ID and item number. If the guide is not a
            // GameGuideExpeditionNotify, the cast yields null and the info is not set.
            GS_EXPEDITION_RERRY_NOTIFY_NFY packet = kDeserializePacket.GetPacket<GS_EXPEDITION_RERRY_NOTIFY_NFY>();


            NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.ExpediRetry);

            GameGuideExpeditionNotify kGuide = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.ExpediRetry) as GameGuideExpeditionNotify;

            if (kGuide != null)
            {
                kGuide.SetInfo(packet.ui8ExpeditionMilitaryUniq, packet.i16ExpeditionCreateDataID, packet.i32ItemNum);
            }
        }

        #endregion 원정대 - 왕복 재시도 패킷





        #region 원정대 - 약탈 종료 패킷
        /// <summary>
        /// 원정대 약탈 종료 패킷
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_EXPEDITION_OCCUPY_ITEM_GET_ACK( NkDeserializePacket kDeserializePacket )
        {

            GS_EXPEDITION_OCCUPY_ITEM_GET_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_OCCUPY_ITEM_GET_ACK>();

            if (packet.i32Result == 0)
            {
			}
        }
        #endregion 원정대 - 약탈 종료 패킷
        


        #region 원정대 - 원정 진행 현황 정보 패킷

        /// <summary>
        /// 원정대 진행 현황 정보 패킷
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_EXPEDITION_CURRENTSTATUS_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            // With entries, loads the current status dialog with them; with none, falls back to
            // the search dialog.
            GS_EXPEDITION_CURRENTSTATUS_INFO_GET_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_CURRENTSTATUS_INFO_GET_ACK>();

            // CSD-1438 현재 진행상황을 표시 할 용병이 없을 때.
            if (packet.i32InfoCount <= 0)
            {
                // With no entries: if the search dialog is already open, a notify is shown;
                // otherwise the search dialog is loaded and shown. In both cases any open status
                // dialog is then closed.
                ExpeditionSearchDlg kExpedition_SearchDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EXPEDITION_SEARCH_DLG) as ExpeditionSearchDlg;

                if (kExpedition_SearchDlg != null)
                {
                    string sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("753");
                    Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_REWARD_0);
                }
                else
                {
                    kExpedition_SearchDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EXPEDITION_SEARCH_DLG) as ExpeditionSearchDlg;
                    if (kExpedition_SearchDlg != null)
                    {
                        kExpedition_SearchDlg.Show();
                    }
                }

                ExpeditionCurrentStatusInfoDlg kExpeditionCurrentStatusInfo_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EXPEDITION_CURRENT_STATS_INFO) as ExpeditionCurrentStatusInfoDlg;

                if (kExpeditionCurrentStatusInfo_dlg != null)
                {
                    NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EXPEDITION_CURRENT_STATS_INFO);
                }

            }
            else
            {


                // The status dialog is loaded first, but all i32InfoCount records are read from
                // the stream whether or not it loaded.
                ExpeditionCurrentStatusInfoDlg expedition_CurrentStatusInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EXPEDITION_CURRENT_STATS_INFO) as ExpeditionCurrentStatusInfoDlg;


                // The array is sized by the count and filled in read order. For example, a count
                // of 3 allocates three slots filled by three reads.
                EXPEDITION_CURRENT_STATE_INFO[] pktInfo = new EXPEDITION_CURRENT_STATE_INFO[packet.i32InfoCount];

                for (int i = 0; i < packet.i32InfoCount; ++i)
                {
                    pktInfo[i] = kDeserializePacket.GetPacket<EXPEDITION_CURRENT_STATE_INFO>();
                }

                if (expedition_CurrentStatusInfoDlg != null)
                    expedition_CurrentStatusInfoDlg.AddInfo(pktInfo);


                // Closing the search dialog last leaves the status dialog as the one shown.
                NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.EXPEDITION_SEARCH_DLG);
            }
        }

        #endregion 원정대 - 원정 진행 현황 정보 패킷





        #region 원정대 편성 - 합류 및 교체 패킷
        /// <summary>
        /// 원정대 재 편성 합류 및 교체 패킷
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_EXPEDITION_CHAR_MILITARY_CHECK_NFY(NkDeserializePacket kDeserializePacket)
        {
            // Returns each listed soldier of an expedition to the ready position, with position
            // index, expedition ID and battle position all set to zero, then resets the expedition
            // entry.
            GS_EXPEDITION_CHAR_MILITARY_CHECK_NFY packet = kDeserializePacket.GetPacket<GS_EXPEDITION_CHAR_MILITARY_CHECK_NFY>();


            if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
                return;


            NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (userInfo == null)
                return;

            NkMilitaryList militaryList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMilitaryList();

            if (militaryList == null)
                return;
      
            SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
            NkSoldierInfo soldierInfo = null;

            // As in the start handler, only a locally valid expedition is processed, and IDs of
            // zero or less are skipped.
            NkExpeditionMilitaryInfo pkExpeditionMilitaryInfo = militaryList.GetValidExpeditionMilitaryInfo(packet.byExpeditionMilitaryUniq);

            if (pkExpeditionMilitaryInfo != null)
            {
                for (int i = 0; i < 15; ++i)
                {
                    if (packet.i64SolID[i] <= 0)
                        continue;

                    soldierInfo = userInfo.ChangeSolPosType(packet.i64SolID[i], (int)eSOLDIER_POS.TYPE_READY , 0, 0, 0);

                    if (solMilitaryGroupRenew_dlg != null)
                        solMilitaryGroupRenew_dlg.SetSoldierUpdate(soldierInfo);
                }

                // The member count update runs after all soldiers have moved, and Init then resets
                // the expedition entry.
                pkExpeditionMilitaryInfo.SetSolCount();
                pkExpeditionMilitaryInfo.Init();
            }
            
            // The skill count check runs even when the expedition was not found locally.
            if (solMilitaryGroupRenew_dlg != null)
                solMilitaryGroupRenew_dlg.CheckSkillUpSolNum();
        }
        #endregion 원정대 편성 - 합류 및 교체 패킷





        #region 원정대 - 귀환 서버로 부터 받는 응답

        /// <summary>
        /// 원정대 복귀 패킷
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_EXPEDITION_MILITARY_BACKMOVE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Without my char info nothing happens. On success, shows a notify and refreshes the
            // status list if that dialog is open; other results show nothing.
            GS_EXPEDITION_MILITARY_BACKMOVE_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_MILITARY_BACKMOVE_ACK>();

            if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
                return;

            if (packet.i32Result == (int)eRESULT.SUCC)
            {
                string sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("329");

                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2);

                ExpeditionCurrentStatusInfoDlg expedition_CurrentStatusInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EXPEDITION_CURRENT_STATS_INFO) as ExpeditionCurrentStatusInfoDlg;

                if (expedition_CurrentStatusInfoDlg != null)
                    expedition_CurrentStatusInfoDlg.RefreshList();
            }

            else
            {
            }
        }
        #endregion 원정대 - 귀환 서버로 부터 받는 응답





        #region 원정대 - 원정 상세정보 서버에게 요청
        /// <summary>
        /// 원정 요청 상세정보 패킷
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_EXPEDITION_DETAILINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            // On success, passes the whole detail packet to the detail dialog in INFO mode. A
            // military list must exist before the dialog is loaded.
            GS_EXPEDITION_DETAILINFO_ACK packet = kDeserializePacket.GetPacket<GS_EXPEDITION_DETAILINFO_ACK>();

            if(packet.i32Result == (int)eRESULT.SUCC)
            {
                NkMilitaryList militaryList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMilitaryList();

                if (militaryList == null)
                    return;

                ExpeditionSearchDetallInfoDlg expeditionSearchDetall_dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.EXPEDITION_SEARCH_DETALLINFO_DLG) as ExpeditionSearchDetallInfoDlg;


                if (expeditionSearchDetall_dlg != null)
                {
                    expeditionSearchDetall_dlg.SetExpeditionInfo(packet, eExpeditionSearchDetailInfo_Mode.INFO);
                }

            }
            else
            {
                // Any non-success result shows the same fixed notify, without the result code.
                string sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("758");
                Main_UI_SystemMessage.ADDMessage(sText, SYSTEM_MESSAGE_TYPE.QUEST_REWARD_0);
            }

        }



        #endregion 원정대 - 원정 상세정보 서버에게 요청

        #region 친구 개선


        /// <summary>
        /// Reads byFriendInfoCount friend records after the header and adds each to my friend info.
        /// For example, a count of 5 reads and adds five records and then reports 5 to Tapjoy.
        /// </summary>
        public static void GS_FRIEND_LIST_NFY( NkDeserializePacket kDeserializePacket )
        {
            var packet = kDeserializePacket.GetPacket<GS_FRIEND_LIST_NFY>();

            for( int i = 0; i < packet.byFriendInfoCount; ++i )
            {
                var p = kDeserializePacket.GetPacket<USER_FRIEND_INFO>();
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.AddFriend( p );
            }
            // This reports the packet's count, not the size of the stored friend list.
            Tapjoy.SetUserFriendCount( packet.byFriendInfoCount );

        }


        /// <summary>
        /// Maps friend request result codes to notify texts. Result 0 shows nothing, and codes not
        /// listed below are ignored.
        /// </summary>
        public static void GS_FRIEND_APPLY_ACK( NkDeserializePacket kDeserializePacket )
        {
            GS_FRIEND_APPLY_ACK packet = kDeserializePacket.GetPacket<GS_FRIEND_APPLY_ACK>();

            if( packet.Result == 0 )
            {
            }
            else if( packet.Result == 1 )       //  친구가 이미 있다
            {
                string sText = string.Empty;
                sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "21" );

                string strReturn = string.Empty;
                // ReplaceParam writes into strReturn the notify text with its Charname parameter
                // set to the packet name converted by TKString. Results 1, 401 and 402 all build
                // their message this way.
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", TKString.NEWString( packet.Name ) );

                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );

            }
            else if( packet.Result == 401 )     // 거절하는 유저
            {     
                string sText = string.Empty;
                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "42" );

                string strReturn = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", TKString.NEWString( packet.Name ) );

                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.QUEST_REWARD_0 );
            }
            else if( packet.Result == 402 )     // 실패
            {
                string sText = string.Empty;
                sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "22" );


                string strReturn = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", TKString.NEWString( packet.Name ) );

                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
            }
            else if( packet.Result == 403 )     // 친구추가 불가능 국가연합
            {
                // Results 403, 404 and 405 use fixed texts with no name inserted.
                string sText = string.Empty;
                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "311" );

                Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
            }

            else if( packet.Result == 404 )     // 친구 갯수 20명 이상
            {
                string sText = string.Empty;
                sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "433" );

                Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
            }
            else if( packet.Result == 405 )     // 팔찌 착용중인 상대약
            {
                string sText = string.Empty;
                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "693" );


                Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
            }
            else if (packet.Result == 9300)     
            {
                // Result 9300 shows its fixed text inline in the same NOTIFY_2 style.
                Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "744" ), SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
            }
        }


        
        /// <summary>
        /// On success, adds the friend, updates the community page, shows a named notify, may open
        /// the community dialog, plays the accept sound and updates the community bookmark notice.
        /// On failure, shows a notice for 404 or 405 only and plays the cancel sound.
        /// </summary>
        public static void GS_ADD_FRIEND_ACK( NkDeserializePacket kDeserializePacket )
        {
            GS_ADD_FRIEND_ACK packet = kDeserializePacket.GetPacket<GS_ADD_FRIEND_ACK>();
            if( packet.Result == 0 )
            {
                // 추가
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.AddFriend( packet.pFriend );

                
                // UpdatePage is guarded by IsForm, so it runs only when the community dialog
                // already exists.
                if( NrTSingleton<FormsManager>.Instance.IsForm(G_ID.COMMUNITYUI_DLG ) )
                {
                    CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                    dlg.UpdatePage();
                }

                string sText = string.Empty;
                sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("24");

                string strReturn = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", TKString.NEWString( packet.pFriend.szName ) );


                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.NOTIFY_1 );



                // The community dialog is loaded to show the accepted request only when the
                // "Community DLG Effect" preference is 0 and the current scene is MAIN.
                // PlayerPrefs.GetInt returns 0 when the key has never been stored.
                if (PlayerPrefs.GetInt("Community DLG Effect") == 0 && Scene.CurScene == Scene.Type.MAIN)
                {
                    CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                    if (dlg != null)
                    {
                        dlg.RequestCommunityData(eCOMMUNITYDLG_SHOWTYPE.RECEIVE_FRIEND_ACCEPT);
                    }
                }
			


				// The accept clip is requested from the UI_SFX bundle, and the callback plays it
				// as soon as it has downloaded.
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "COMMUNITY", "ACCEPT", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
			}
            else
            {
                if( packet.Result == 1 )            //  친구가 이미 있다
                {
                }
                else if( packet.Result == 404 )     // 친구 갯수 초과
                {
                    string sText = string.Empty;
                    sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("433");
                    Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
                }
                else if( packet.Result == 405 )     // 팔찌 착용중인 상대약
                {
                    string sText = string.Empty;
                    sText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "693" );
                    Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );
                }

				// The cancel clip plays for every non-zero result, including result 1, which shows
				// no message.
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "COMMUNITY", "CANCEL", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
			}
            // Unlike the list notify, this reports the count held in friend info after the change,
            // on success and failure alike.
            Tapjoy.SetUserFriendCount( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendCount() );
        }

        /// <summary>
        /// On success, removes the friend, clears the friend link on the helper soldier and names
        /// the friend in a notify. Results 1 and 5000 only show notices, and other results show
        /// nothing.
        /// </summary>
        public static void GS_DEL_FRIEND_ACK( NkDeserializePacket kDeserializePacket )
        {
            GS_DEL_FRIEND_ACK packet = kDeserializePacket.GetPacket<GS_DEL_FRIEND_ACK>();


            if( packet.Result == 0 )
            {
                NrPersonInfoUser pkPersonUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo( 1 );
                if( pkPersonUser == null )
                    return;

                // The friend entry is fetched before deletion so its name is available for the
                // message. If no entry is found, the Charname parameter is empty.
                USER_FRIEND_INFO pFriend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend( packet.i64FriendPersonID );

                string friendName = string.Empty;
                if( pFriend != null )
                    friendName = TKString.NEWString( pFriend.szName );


                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.DelFriend( packet.i64FriendPersonID );
                // The helper soldier given by i64HelpSolID has its friend person ID reset to 0,
                // but only if that soldier is in the local list.
                NkSoldierInfo soldierInfo = pkPersonUser.GetSoldierInfoFromSolID( packet.i64HelpSolID );

                if (soldierInfo != null)
                {
                    soldierInfo.SetFriendPersonID(0);
                }


                // 메시지
                string sText = string.Empty;
                sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify("26");
                string strReturn = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", friendName );


                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.NOTIFY_1 );


                if( pFriend != null )
                    NrTSingleton< NkCharManager >.Instance.m_kMyCharInfo.m_kFriendInfo.DelFriend( pFriend.nPersonID );

                // The community page is redrawn only when its dialog exists, and the bookmark
                // notice is updated afterward.
                if( NrTSingleton< FormsManager >.Instance.IsForm( G_ID.COMMUNITYUI_DLG ) )
                {
                    CommunityUI_DLG dlg = NrTSingleton< FormsManager >.Instance.GetForm( G_ID.COMMUNITYUI_DLG ) as CommunityUI_DLG;
                    dlg.UpdatePage();
                }

                NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
            }
            else if( packet.Result == 1 )   // 상대방 부재
            {
                // The name is looked up the same way as on success, so an unknown friend gives an
                // empty name in the message.
                USER_FRIEND_INFO pFriend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend( packet.i64FriendPersonID );

                string friendName = string.Empty;
                if( pFriend != null )
                    friendName = TKString.NEWString( pFriend.szName );

                string sText = string.Empty;
                sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify("25");

                string strReturn = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam( ref strReturn, sText, "Charname", friendName );

                Main_UI_SystemMessage.ADDMessage( strReturn, SYSTEM_MESSAGE_TYPE.NOTIFY_2 );

            }
            else if( packet.Result == 5000 ) // 금색캡슐 도우미는 삭제 불가능
            {
                string sText = NrTSingleton< NrTextMgr >.Instance.GetTextFromNotify( "563" ); // 금색캡슐 도우미는 해제할수 없습니다.
                Main_UI_SystemMessage.ADDMessage( sText, SYSTEM_MESSAGE_TYPE.QUEST_REWARD_0 );
            }
            // The friend count is reported after every result, including results that change
            // nothing.
            Tapjoy.SetUserFriendCount( NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendCount() );
        }


        /// <summary>
        /// Login, logout and update notifications share one path. The packet's friend info updates
        /// the stored entry, and the open community dialog redraws that person's row.
        /// </summary>
        public static void GS_FRIEND_LOGIN_NFY( NkDeserializePacket kDeserializePacket )
        {
            GS_FRIEND_LOGIN_NFY packet = kDeserializePacket.GetPacket<GS_FRIEND_LOGIN_NFY>();

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.UpdateFriend( packet.FriendInfo );

            if( NrTSingleton<FormsManager>.Instance.IsForm(G_ID.COMMUNITYUI_DLG ) )
            {
                CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                dlg.UpdateFriend( packet.FriendInfo.nPersonID, true );
            }
        }


        /// <summary>
        /// Same path as login; UpdateFriend on the dialog is also called with true here.
        /// </summary>
        public static void GS_FRIEND_LOGOUT_NFY( NkDeserializePacket kDeserializePacket )
        {

            GS_FRIEND_LOGOUT_NFY packet = kDeserializePacket.GetPacket<GS_FRIEND_LOGOUT_NFY>();

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.UpdateFriend( packet.FriendInfo );

            if( NrTSingleton<FormsManager>.Instance.IsForm( G_ID.COMMUNITYUI_DLG ) )
            {
                CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                dlg.UpdateFriend( packet.FriendInfo.nPersonID, true );
            }
        }



        /// <summary>
        /// Same path as login and logout, again passing true to the dialog.
        /// </summary>
        public static void GS_FRIEND_UPDATE_NFY( NkDeserializePacket kDeserializePacket )
        {
            GS_FRIEND_UPDATE_NFY packet = kDeserializePacket.GetPacket<GS_FRIEND_UPDATE_NFY>();

            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.UpdateFriend( packet.FriendInfo );

            if( NrTSingleton<FormsManager>.Instance.IsForm(G_ID.COMMUNITYUI_DLG ) )
            {
                CommunityUI_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                dlg.UpdateFriend( packet.FriendInfo.nPersonID, true );
            }
        }


        /// <summary>
        /// 상대 친구정보 알림
        /// </summary>
        /// <param name="kDeserializePacket"></param>
        public static void GS_OTHER_FRIEND_LIST_PAGE_NFY( NkDeserializePacket kDeserializePacket )
        {
            // Reads ui8FriendCount friend records for another character's detail dialog. The
            // records are read even when that dialog is closed, so the stream position does not
            // depend on the UI.
            GS_OTHER_FRIEND_LIST_PAGE_NFY packet = kDeserializePacket.GetPacket<GS_OTHER_FRIEND_LIST_PAGE_NFY>();

            //< 친구정보 show
            DLG_OtherCharDetailInfo dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.OTHER_CHAR_DETAIL_INFO_DLG) as DLG_OtherCharDetailInfo;
            
            for (int i = 0; i < packet.ui8FriendCount; ++i)
            {
                USER_FRIEND_INFO pFriend = kDeserializePacket.GetPacket<USER_FRIEND_INFO>();

                // Each record is added to the dialog only when both the dialog and the record
                // exist.
                if (dlg != null && pFriend != null)
                {
                    dlg.UpdateFriendList(pFriend);
                }
            }

            // UpdateList gets the packet's maximum friend count after all entries are added. For
            // example, three records are added and then the list is shown against a maximum of 20.
            if (dlg != null)
                dlg.UpdateList(packet.ui8FriendMaxCount);

        }
        #endregion





    }
}
