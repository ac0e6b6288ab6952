/*
 * Handles the client side of server replies for the infinite battle mode and for loading the user
 * inventory. Each handler first reads a fixed header packet from the NkDeserializePacket stream.
 * List replies then read a counted run of sub-records from the same stream, in order. Results are
 * written into shared singletons: the NkCharManager's own-character info, the SoldierBatch, and
 * FormsManager dialogs. Failure codes become system messages built from notify texts. Inventory
 * loading is a request chain: the notify handler clears and fills the inventory, then asks for
 * position type 1, and each acknowledgement fills more and asks for the next type until type 7.
 */
using System.Collections.Generic;
using UnityForms;


namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		//============================================================
		//	event
		//============================================================
		public static void GS_INFIBATTLE_MATCH_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The defender's soldier slots come inside this header as the DefenseSolInfo array, so
			// nothing further is read from the stream in this handler.
			PROTOCOL.GAME.GS_INFIBATTLE_MATCH_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_MATCH_ACK>();
			TsLog.LogWarning("GS_INFIBATTLE_MATCH_ACK : " + cPacket.i32Result + " Rank : " + cPacket.i32Rank);

			NrMyCharInfo kInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			// This is set before the result is checked, so the match reply sets it whatever the
			// outcome.
			SoldierBatch.SOLDIERBATCH.RemoveLoadingEffect = true;

			// Result 0 is the success path, and it returns early. The InfiBattleCharLevel reset at
			// the end of the method therefore runs only for non-zero results.
			if (cPacket.i32Result == 0)
			{
				//적군 정보 세팅
				SoldierBatch.SOLDIERBATCH.m_cTargetInfo.SetTargetCharInfo(TKString.NEWString(cPacket.strDefenseName), cPacket.i16CharLevel, 0);				

               

                //여기에 캐릭터의 정보가 전달됩니다.
                PlunderTargetInfoDlg kInfiTargetInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDER_TARGETINFO_DLG) as PlunderTargetInfoDlg;
				// If the target dialog cannot be loaded or is of another type, only its fill is
				// skipped. Enemy setup and the fight power update below still run.
				if ( kInfiTargetInfoDlg != null)
				{
					kInfiTargetInfoDlg.SetTargetInfoInfiBattle(cPacket.bTargetShow, TKString.NEWString(cPacket.strDefenseName), cPacket.i16CharLevel, cPacket.i32Rank, cPacket.i32StraightWin);
					
				}

				// The defender slots are processed only when bTargetShow is false.
				if (cPacket.bTargetShow == false)
				{
					// The loop reads exactly 15 entries, so DefenseSolInfo must hold at least 15
					// elements.
					for (int i = 0; i < 15; i++)
					{
						// Each slot is logged. While m_bMakeEnemyChar is false, the slot is queued
						// through AddEnemyCharInfo. Once it is true, the enemy is made at once
						// through MakePlunderCharEnemy, with the slot index i passed as its
						// position.
						TsLog.LogWarning("!!!!" + cPacket.DefenseSolInfo[i].nCharKind + " : " + cPacket.DefenseSolInfo[i].nStartPos + " : " + cPacket.DefenseSolInfo[i].nBattlePos);

						// 적 캐릭터 생성~ 
						if(SoldierBatch.SOLDIERBATCH.m_bMakeEnemyChar == false)
							SoldierBatch.SOLDIERBATCH.AddEnemyCharInfo(cPacket.DefenseSolInfo[ i ]);
						else
							SoldierBatch.SOLDIERBATCH.MakePlunderCharEnemy(cPacket.DefenseSolInfo[i], i);
					}
				}

				// GetForm is used rather than LoadForm, so the sum is refreshed only when the
				// soldier number dialog already exists.
				PlunderSolNumDlg _PlunderSolNumDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
                if (_PlunderSolNumDlg != null)
                {
					// The ally fight power total is pushed only in the two infinite battle batch
					// modes, regular and practice.
					if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_INFIBATTLE || SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_PRACTICE_INFIBATTLE)
					{
						_PlunderSolNumDlg.SetSumFightPowerAlly0(SoldierBatch.SOLDIERBATCH.SumFightPower, true);
					}
                }

				// Returning here keeps the successful match from resetting InfiBattleCharLevel.
				return;
			}
			else if (cPacket.i32Result == -10)
			{
				// Result -10 shares notify text 120 with the final else branch, which covers every
				// unlisted code.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}
			else if (cPacket.i32Result == -20)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("684"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}
			else if (cPacket.i32Result == -30)
			{
				// Result -30 warns only while PROTBUILTIME is still ahead of the current time. For
				// example, 1000 against a current time of 900 shows text 862. Once that time has
				// passed, no message is shown for this code.
				long lProtBuilTime = kInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.PROTBUILTIME);
				long lCurtime = PublicMethod.GetCurTime();

				if (lCurtime < lProtBuilTime)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("862"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
				}
			}
			else if (cPacket.i32Result == -40)
			{
				// Result -40 compares the character level with the INFIMIN_CALCUL_POW constant.
				// For example, a constant of 30 and a level of 25 show text 129 with its level
				// parameter set to 30. A level of 30 or more shows nothing.
				int powerLmt = COMMON_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eCOMMON_CONSTANT.INFIMIN_CALCUL_POW);

				if (kInfo.GetLevel() < powerLmt)
				{
					string message = string.Empty;
					// ReplaceParam writes the finished text into message through the ref
					// parameter, so message starts empty.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129"),
									"level", powerLmt);

					Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.GAME_ERROR);
				}
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}


			// Every failure result reaches this line, including ones that showed no message.
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleCharLevel = 0;
		}
		

		/// <summary>
		/// Closes the soldier number dialog and the combination dialog when they exist. The
		/// practice start handler calls this when its result is non-zero.
		/// </summary>
		static void InFiBattle_Start_Error()
		{    //신청 결과가 없을 경우...
			PlunderSolNumDlg kForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
			if (kForm != null)
			{
				kForm.CloseForm(null);
			}


			InfiCombinationDlg kCombi = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INFI_COMBINATION_DLG) as InfiCombinationDlg;
			if (kCombi != null)
			{
				kCombi.CloseForm(null);
			}
		}

		public static void GS_INFIBATTLE_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			// This handler checks for a null packet before use. The match handler above reads its
			// fields without that check.
			PROTOCOL.GAME.GS_INFIBATTLE_START_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_START_ACK>();


			if (cPacket == null)
			{
				return;
			}

			TsLog.LogWarning("GS_INFIBATTLE_START_ACK Result " + cPacket.i32Result);

		


            // The character stored under key 1 is required here. Its name fills the CAN_NOT_MATCH
            // message below.
            NrCharBase kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
			if (kChar == null)
			{
				return;
			}

			NrMyCharInfo kInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (kInfo == null)
			{
				return;
			}

			// A missing SoldierBatch returns before RemoveLoadingEffect is set, so that flag is
			// left untouched in this case.
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}

			SoldierBatch.SOLDIERBATCH.RemoveLoadingEffect = true;




           

			string strMessage = string.Empty;

			// The raw integer is cast to the start-result enum. Any value that matches no case
			// below falls to the default branch and shows text 120.
			global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT ret = (global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT)(cPacket.i32Result);

			switch (ret)
			{
				case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.SUCCESS:
				{
					long lProtBuilTime = kInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.PROTBUILTIME);
					long lCurtime = PublicMethod.GetCurTime();

					// A positive difference means protection time remains. Text 862 is then shown
					// as a warning, but the success handling continues.
					long lLastTime = lProtBuilTime - lCurtime;

					if (lLastTime > 0)
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("862"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					}

					// The soldier list dialog is loaded only when it is not already shown. It
					// receives the current batch count from SoldierBatch, with false as the second
					// argument.
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG) == false)
					{
						PlunderSolListDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
						if (dlg != null)
						{
							int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();

							dlg.SetSolNum(num, false);
							dlg.Show();
						}
					}
				}
				break;
				// NOT_EXIST_CHAR shows text 853, then opens the soldier list dialog in the same
				// way as the success case.
				case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.NOT_EXIST_CHAR:
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("853"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);

					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG) == false)
					{
						PlunderSolListDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
						if (dlg != null)
						{
							int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();

							dlg.SetSolNum(num, false);
							dlg.Show();
						}
					}


				}
				break;
				case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.CAN_NOT_MATCH:
				{
					// CAN_NOT_MATCH puts the name of the character under key 1 into the charname
					// parameter of text 124, then opens the soldier list dialog as well.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("124"), "charname", kChar.GetCharName());

                    Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG) == false)
					{
						PlunderSolListDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
						if (dlg != null)
						{
							int num = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();

							dlg.SetSolNum(num, false);
							dlg.Show();
						}
					}
				}
				break;
				// NOT_READY, BATTLE_DATA_ERR, SOL_COUNT_ERR and PLAYED_ERR all show text 120.
				// CHNGDAY_ERR shows 692 and PENALTY_ERR shows 694.
				case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.NOT_READY:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
                case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.BATTLE_DATA_ERR:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
                case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.SOL_COUNT_ERR:			
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
                case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.PLAYED_ERR:					
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
                case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.CHNGDAY_ERR:				
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("692"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
                case global::GAME.InfiBattleDefine.eINFIBATTLE_STARTRESULT.PENALTY_ERR:					
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("694"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
					break;
				default:
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("120"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
				}
				break;
			}
		}


		public static void GS_INFIBATTLE_PRACTICE_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_PRACTICE_START_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_PRACTICE_START_ACK>();
			// There is no null check, and only a non-zero result acts: it closes the setup dialogs
			// through InFiBattle_Start_Error. A zero result does nothing here.
			TsLog.LogWarning("GS_INFIBATTLE_PRACTICE_START_ACK Result " + cPacket.i32Result);

			if (cPacket.i32Result != 0)
			{
				InFiBattle_Start_Error();
			}

		}

		public static void GS_INFIBATTLE_RANK_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_RANK_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_RANK_ACK>();

			// All rank records are read into a list before any form is touched. The statistics
			// manager receives the list even when the rank dialog is not open.
			List<INFIBATTLE_RANK_INFO> rankInfo = new List<INFIBATTLE_RANK_INFO>();

			// A count of zero or less leaves the list empty. The dialog is then cleared and shown
			// with no rows.
			for (int i = 0; i < cPacket.i32SubDataCount; ++i)
			{
				INFIBATTLE_RANK_INFO stInfo = kDeserializePacket.GetPacket<INFIBATTLE_RANK_INFO>();
                rankInfo.Add(stInfo);
			}

			// GetForm is used, so the rank dialog is filled only if it already exists.
			InfiBattleRankDlg kForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INFIBATTLERANK_DLG) as InfiBattleRankDlg;
			if (kForm != null)
			{
				// InitRankInfo comes before the AddRankInfo calls, so rows from an earlier reply
				// are not mixed with this one.
				kForm.InitRankInfo();

				foreach (INFIBATTLE_RANK_INFO stInfo in rankInfo)
				{
					kForm.AddRankInfo(stInfo);
				}

				// ShowRank receives the whole header packet after every row has been added.
				kForm.ShowRank(cPacket);
			}

			// 통계용 데이터 저장
			NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_INFIBATTLE_RANK_ACK(rankInfo);
		}
		
		

		public static void GS_INFIBATTLE_RECORD_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_RECORD_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_RECORD_ACK>();

			// The i32RecordCount sub-records are read only when the record dialog loads. Each is
			// added in stream order, and SetInfiBattleInfo runs after the last one.
			PlunderRecordDlg kPlunder = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.PLUNDERRECORD_DLG) as PlunderRecordDlg;
			if (kPlunder != null)
			{
				for (int i = 0; i < cPacket.i32RecordCount; ++i)
				{
					INFIBATTLE_RECORDINFO stInfo = kDeserializePacket.GetPacket<INFIBATTLE_RECORDINFO>();
					kPlunder.AddInfiBattleRecordInfo(stInfo);
				}
				kPlunder.SetInfiBattleInfo();
			}
		}


		public static void GS_INFIBATTLE_RESULT_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_RESULT_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_RESULT_ACK>();


			// Without an active Battle, the reply is dropped before the soldier records are read.
			if (Battle.BATTLE == null)
			{
				return;
			}


			TsLog.LogWarning("GS_INFIBATTLE_RESULT_ACK WinAlly : " + cPacket.i8WinAlly);

			// A failed load of the result dialog also returns before any soldier record is read.
			Battle_ResultPlunderDlg battlerstplundererDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_RST_PL_DLG) as Battle_ResultPlunderDlg;
			if (battlerstplundererDlg == null)
			{
				return;
			}

			// ShowMode and ClearSolData run before the soldiers are added, so soldiers from a
			// previous result are removed first.
			battlerstplundererDlg.ShowMode();

			battlerstplundererDlg.ClearSolData();


			// i8NumSoldiers sets how many GS_BATTLE_RESULT_SOLDIER records follow the header in
			// the stream.
			for (int i = 0; i < cPacket.i8NumSoldiers; ++i)
			{
				PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER stInfo = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_RESULT_SOLDIER>();

				battlerstplundererDlg.AddSolData(stInfo);
			}

			// The battle info is set before LinkData, so the link step sees both the soldiers and
			// the header data.
			battlerstplundererDlg.SetInfiBattleInfo(cPacket);
			battlerstplundererDlg.LinkData();
		}


		public static void GS_INFIBATTLE_END_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_END_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_END_ACK>();


			// Each value is copied only when it is positive. A zero or negative field keeps the
			// value already held in the character info.
			if (cPacket.i32Rank > 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_Rank = cPacket.i32Rank;
			}

			if (cPacket.i32OldRank > 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_OldRank = cPacket.i32OldRank;
			}

			if (cPacket.i32StraightWin > 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleStraightWin = cPacket.i32StraightWin;
			}

			// 정복전 승, 패 횟수 가산
			if (cPacket.i32BattleWin > 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InifBattle_WinCount = cPacket.i32BattleWin;
			}

			if (cPacket.i32BattleTotal > 0)
			{
				// The stored total is never below the packet's win count. For example, wins 5 and
				// total 3 store a total of 5, while wins 2 and total 3 store 3.
				if (cPacket.i32BattleTotal < cPacket.i32BattleWin)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InifBattle_TotalCount = cPacket.i32BattleWin;
				}
				else
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InifBattle_TotalCount = cPacket.i32BattleTotal;
				}
			}


			//여기서 전투 결과를 보고도 전투 보상 정보가 표시되지 않아 때문/ 

			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_RST_PL_DLG))
			{
				// The result dialog is relinked only when it is shown, so data from this later end
				// reply reaches an already open result screen.
				Battle_ResultPlunderDlg kPlunder = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_RST_PL_DLG) as Battle_ResultPlunderDlg;
				if (kPlunder != null)
				{
					kPlunder.LinkData();
				}
			}
		}


		public static void GS_INFIBATTLE_REWARDINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_REWARDINFO_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_REWARDINFO_ACK>();

			InfiBattleRankDlg kPlunderDlg = null;

			// The rank dialog is loaded when hidden and fetched when shown, so both cases give the
			// same dialog to fill.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INFIBATTLERANK_DLG) == false)
			{
				kPlunderDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INFIBATTLERANK_DLG) as InfiBattleRankDlg;		
			}
			else
			{
				kPlunderDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INFIBATTLERANK_DLG) as InfiBattleRankDlg;			
			}

			if (kPlunderDlg != null)
			{
				// The player's own previous entry is set from MyRankData before the top list is
				// filled.
				kPlunderDlg.SetMyOldRankInfo(cPacket.MyRankData.i32TopRank, TKString.NEWString(cPacket.MyRankData.szCharName), cPacket.MyRankData.i32CharLevel, cPacket.MyRankData.i32BattleCnt, cPacket.MyRankData.i32WinCnt);
				// The top rank rows are bracketed by SetTopRankStart and SetTopRankEnd. Each row
				// is passed with its loop index i, and i8SubDataCount records are read from the
				// stream.
				kPlunderDlg.SetTopRankStart();
				for (int i = 0; i < cPacket.i8SubDataCount; ++i)
				{
					PROTOCOL.GAME.INFIBATTLE_TOPRANK stToprank = kDeserializePacket.GetPacket<PROTOCOL.GAME.INFIBATTLE_TOPRANK>();
					kPlunderDlg.SetTopRank(i, stToprank.i32TopRank, TKString.NEWString(stToprank.szCharName), stToprank.i32CharLevel, stToprank.i32BattleCnt, stToprank.i32WinCnt);
				}
					
				kPlunderDlg.SetTopRankEnd();
				// The reward dialog is closed only when the rank dialog was obtained. If it was
				// not, the top rank records are left unread.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INFIBATTLEREWARD_DLG);
			}
		}


		public static void GS_INFIBATTLE_GET_REWARDINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_GET_REWARDINFO_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_GET_REWARDINFO_ACK>();

			InfiBattleReward kReward = null;

			// This uses the same load-or-get choice as the rank dialog above. The whole packet is
			// then handed to the reward dialog.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INFIBATTLEREWARD_DLG) == false)
			{
				kReward = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INFIBATTLEREWARD_DLG) as InfiBattleReward;
			}
			else
			{
				kReward = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INFIBATTLEREWARD_DLG) as InfiBattleReward;
			}

			if (kReward != null)
			{
				kReward.SetRewardInfo(cPacket);
			}
		}


		public static void GS_INFIBATTLE_GETREWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_GETREWARD_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_GETREWARD_ACK>();

			TsLog.LogWarning("!!!! GS_INFIBATTLE_GETREWARD_ACK {0} : {1} , {2} , {3}", cPacket.i32Result, cPacket.i32OldRank, cPacket.i32RewardUnique, cPacket.i32RewardNum);

			if (cPacket.i32Result == 0)
			{

				// A negative item position shows text 705 instead of the item message. Otherwise
				// text 400 gets the item name, looked up by i32RewardUnique, and the reward count.
				if (cPacket.i32itempos < 0)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("705"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
				}
				else
				{
					string strMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"),
												"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(cPacket.i32RewardUnique),
												"count", cPacket.i32RewardNum);


					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.GAME_ERROR);
				}

				//  보상
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleReward = 1;

				// 메뉴선택  버튼 대화상자
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDER_MAIN))
				{
					// The main dialog is marked only when it is already shown. A hidden main
					// dialog is left alone.
					PlunderMainDlg kMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDER_MAIN) as PlunderMainDlg;
					if (kMainDlg != null)
					{
						kMainDlg.SetRewardMark();
					}
				}


				// 랭크 대화상자
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INFIBATTLERANK_DLG))
				{
					// The rank dialog texture is updated only when that dialog is shown.
					InfiBattleRankDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INFIBATTLERANK_DLG) as InfiBattleRankDlg;
					if (kDlg != null)
					{
						kDlg.SetRewardTexutre();
					}
				}

				// On success, the bookmark notice for the BATTLE type is updated as well.
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
			}
			else if (cPacket.i32Result == -10) // 실패
			{
				// Result -10 shows text 199, result -40 shows text 214, and every other non-zero
				// result shows text 178.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}
			else if (cPacket.i32Result == -40) // 레벨체크 실패
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("214"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("178"), SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}
		}

		public static void GS_INFIBATTLE_RANK_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_RANK_GET_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_RANK_GET_ACK>();
			
			TsLog.LogWarning("!!!! GS_INFIBATTLE_RANK_GET_ACK Reward {0} :  {1} , {2} , {3}",cPacket.i32Result,  cPacket.i32InfinityBattle_Rank, cPacket.i32InfinityBattle_OldRank, cPacket.i8GetReward);

			

			if (cPacket.i32Result == 0)
			{
				// On success, all six fields are copied even when zero, unlike the end handler,
				// which skips values that are not positive.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_Rank = cPacket.i32InfinityBattle_Rank;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfinityBattle_OldRank = cPacket.i32InfinityBattle_OldRank;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleStraightWin = cPacket.i32InfiBattleStraightWin;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InfiBattleReward = cPacket.i8GetReward;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InifBattle_TotalCount = cPacket.i32InfinityBattle_TotalCount;
                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.InifBattle_WinCount = cPacket.i32InfinityBattle_WinCount;

				// When the achievement dialog is shown, only its rank display is refreshed.
				// Otherwise the plunder main dialog is opened if it is not already shown.
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ACHIEVE_MAIN_DLG))
				{
					AchieveMent_Main_DLG kMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
					if (kMainDlg != null)
					{
						kMainDlg.SetInfiBattleRank();
					}
				}
				else
				{
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDER_MAIN) == false)
					{
						PlunderMainDlg kMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDER_MAIN) as PlunderMainDlg;
						if (kMainDlg != null)
						{
							kMainDlg.Show();
						}
					}
				}
			}
			else if (cPacket.i32Result == -1)
			{
				// For result -1 while the achievement dialog is open, the method returns with no
				// message.
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.ACHIEVE_MAIN_DLG))
				{
					// 정복전에 들어가 있음
					return;
				}
				// Other -1 replies show text 129 with the INFIMIN_CALCUL_POW value as the level.
				// Result codes other than 0 and -1 do nothing.
				int powerLmt = COMMON_CONSTANT_Manager.GetInstance().GetValue(global::GAME.eCOMMON_CONSTANT.INFIMIN_CALCUL_POW);
				string desc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129");

				string mesg = string.Empty;

				// The limit is passed here as a string, while the match handler passes the same
				// parameter as an int.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref mesg, desc, "level", powerLmt.ToString());

				Main_UI_SystemMessage.ADDMessage(mesg, SYSTEM_MESSAGE_TYPE.GAME_ERROR);
			}


		}




		public static void GS_INFIBATTLE_BATCH_RESET_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_INFIBATTLE_BATCH_RESET_ACK cPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_INFIBATTLE_BATCH_RESET_ACK>();


			// A successful reset clears IB_MAXSTRAIGHTWIN on soldiers in three places: the first
			// six entries of the soldier list, the ready list, and the soldier warehouse list.
			if (cPacket.i32Result == 0)
			{

				// Both the person info under key 1 and the own-character info must exist before
				// any soldier is touched.
				NrPersonInfoUser kPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (kPerson == null || NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null)
				{
					return;
				}

				NrSoldierList pkSoldierList = kPerson.GetSoldierList();
				NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				List<NkSoldierInfo> solwarehouselist = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSolWarehouseList();

				// Exactly six slot indexes are checked. Null or invalid slots are skipped.
				for (int i = 0; i < 6; ++i)
				{
					NkSoldierInfo pkSoldierInfo = pkSoldierList.GetSoldierInfo(i);

					if (pkSoldierInfo == null || pkSoldierInfo.IsValid() == false)
					{
						continue;
					}

					// Only a positive value is written back as 0, so soldiers already at zero or
					// below are not written.
					if (pkSoldierInfo.GetSolSubData(global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN) > 0)
					{
						pkSoldierInfo.SetSolSubData((int)global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN, 0);					
					}
				}

				// The ready list is walked through the values of the collection that GetList
				// returns, skipping null or invalid entries.
				foreach (NkSoldierInfo info in kReadySolList.GetList().Values)
				{
					if (info == null || info.IsValid() == false)
					{
						continue;
					}

					if (info.GetSolSubData(global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN) > 0)
					{
						info.SetSolSubData((int)global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN, 0);
					}
				}


				foreach (NkSoldierInfo info in solwarehouselist)
				{
					if (info == null || info.IsValid() == false)
					{
						continue;
					}

					if (info.GetSolSubData(global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN) > 0)
					{
						info.SetSolSubData((int)global::GAME.eSOL_SUBDATA.IB_MAXSTRAIGHTWIN, 0);
					}
				}
			}
		}




		public static void GS_LOAD_INVEN_NFY(NkDeserializePacket kDeserializePacket)
		{
            GS_LOAD_INVEN_NFY cPacket = kDeserializePacket.GetPacket<GS_LOAD_INVEN_NFY>();

            // The inventory is cleared before filling, which makes this notify the start of a full
            // reload. The acknowledgements that follow add to it without clearing.
            NkUserInventory.GetInstance().Clear();

            // m_shCount sets how many ITEM records follow the header. Each is routed through
            // SetUserInventory.
            for (int i = 0; i < cPacket.m_shCount; ++i)
            {
                global::GAME.ITEM itemInfo = kDeserializePacket.GetPacket<global::GAME.ITEM>();

                SetUserInventory(itemInfo);
            }

            NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (kCharUser == null)
                return;

            // After the items are placed, the leader soldier is marked as having received
            // equipment, and its stats are recomputed.
            NkSoldierInfo pkSoldierInfo = kCharUser.GetPersonInfo().GetLeaderSoldierInfo();
            if (pkSoldierInfo != null)
            {
                pkSoldierInfo.SetReceivedEquipItem(true);
                pkSoldierInfo.UpdateSoldierStatInfo();
            }


            // Requesting position type 1 starts the chain that GS_LOAD_INVEN_ACK continues.
            GS_LOAD_INVEN_REQ stReq = new GS_LOAD_INVEN_REQ();
            stReq.m_nPosType = 1;
            SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LOAD_INVEN_REQ, stReq);
        }

        public static void GS_LOAD_INVEN_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_LOAD_INVEN_ACK cPacket = kDeserializePacket.GetPacket<GS_LOAD_INVEN_ACK>();

            // Items are added to what the earlier replies loaded, and nothing is cleared here.
            for (int i = 0; i < cPacket.Cnt; ++i)
            {
                global::GAME.ITEM itemInfo = kDeserializePacket.GetPacket<global::GAME.ITEM>();

                SetUserInventory(itemInfo);
            }

            NrCharUser kCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
            if (kCharUser == null)
                return;

            NkSoldierInfo pkSoldierInfo = kCharUser.GetPersonInfo().GetLeaderSoldierInfo();
            if (pkSoldierInfo != null)
            {
                pkSoldierInfo.SetReceivedEquipItem(true);
                pkSoldierInfo.UpdateSoldierStatInfo();
            }


            // Types 1 through 6 ask for the next type, so a reply for type 3 requests type 4. A
            // reply for type 7 ends the chain with SetReadyPartInfo. Any other type does neither.
            if (1 <= cPacket.m_nPosType && cPacket.m_nPosType < 7)
            {
                GS_LOAD_INVEN_REQ stReq = new GS_LOAD_INVEN_REQ();
                // The pre-increment changes the packet's own field and sends the new value.
                stReq.m_nPosType = ++cPacket.m_nPosType;
                SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LOAD_INVEN_REQ, stReq);
            }
            else if (cPacket.m_nPosType == 7)
            {
                kCharUser.SetReadyPartInfo();
            }
        }


        /// <summary>
        /// Items with a null value, a position type of -1 or an item position of -1 are ignored.
        /// </summary>
        public static void SetUserInventory(global::GAME.ITEM l_cInfo)
        {
                if (l_cInfo == null)
                    return;

                global::GAME.ITEM itemInfo = l_cInfo;

                if (itemInfo == null)
                    return;

                if (itemInfo.m_nPosType == -1)
                    return;

                if (itemInfo.m_nItemPos == -1)
                    return;

                // Position type 10 goes to the leader soldier through SetItem instead of the
                // inventory. All other types are stored with SetInfo, using -1 as the second
                // argument.
                if (itemInfo.m_nPosType != 10)
                {
                    NkUserInventory.GetInstance().SetInfo(itemInfo, -1);
                }
                else
                {
                    // A type 10 item is dropped when the character under key 1 is not an
                    // NrCharUser, and it is not stored when there is no leader soldier.
                    NrCharUser kChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;

                    if (kChar == null)
                        return;

                    NkSoldierInfo skSoldierInfo = kChar.GetPersonInfo().GetLeaderSoldierInfo();
                    if (skSoldierInfo != null)
                        skSoldierInfo.SetItem(itemInfo);
                }
	    }
	}
}
