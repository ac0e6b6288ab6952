/*
 * Handles game server acknowledgements. Each handler reads a header struct from the
 * NkDeserializePacket and, where the header carries a count, reads that many follow-on records
 * from the same stream in order. The handlers write the results into process-wide singletons, such
 * as content limits, common constants, the player's money and soldier lists, and the time shop
 * table. They then refresh, load or close whichever forms are affected. SolRecruitAfter is a
 * shared helper that picks which result dialogs to show from the recruit type, the soldier count
 * and whether the soldiers arrived by post. Most handlers treat a result of 0 as success.
 */
using System.Collections.Generic;
using Global;
using PROTOCOL;
using PROTOCOL.GAME;
using TsBundle;
using UnityForms;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		// 콘텐츠 제한
		public static void GS_CONTENTSLIMIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The header is read first and the CONTENTSLIMIT_DATA records follow it in the stream,
			// so these GetPacket calls must keep this order.
			GS_CONTENTSLIMIT_ACK gS_CONTENTSLIMIT_ACK = kDeserializePacket.GetPacket<GS_CONTENTSLIMIT_ACK>();

			// The stored limits are cleared only when at least one record arrives, so a count of 0
			// or less keeps the previous limits instead of wiping them.
			if (0 < gS_CONTENTSLIMIT_ACK.i16Count)
			{
				NrTSingleton<ContentsLimitManager>.Instance.Clear();
			}

			for (int i = 0; i < gS_CONTENTSLIMIT_ACK.i16Count; ++i)
			{
				// Each iteration consumes one record; with i16Count = 3, exactly three records are
				// read and appended in arrival order.
				CONTENTSLIMIT_DATA packet = kDeserializePacket.GetPacket<CONTENTSLIMIT_DATA>();
				NrTSingleton<ContentsLimitManager>.Instance.AddLimitData(packet);
			}

			// 모두 불러온 후

			if (gS_CONTENTSLIMIT_ACK.i8Reload == 1)
			{
				// The steps in this block run only when i8Reload is 1. With any other value, the
				// handler only stores the data and goes on to the combination and evolution checks
				// below.
				NrTSingleton<ContentsLimitManager>.Instance.SetReload();

				// 용병 등급과 컨텐츠 제한을 비교하여 스킬 다시 불러오기
				NrTSingleton<ContentsLimitManager>.Instance.LeaderSkillReLoad();

				// 현상수배
				// 용병 등급과 컨텐츠 제한을 비교하여 닫기
				if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewBountyLimit())
				{
					// Only one of the two bounty forms is closed, chosen by IsLimitNewBountyLimit:
					// the new bounty dialog when it returns true, the bounty hunting dialog
					// otherwise.
					NewBountyMain form = (NewBountyMain)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWBOUNTY_DLG);
					if (form != null)
						form.Close();
				}
				else
				{
					BountyHuntingDlg form = (BountyHuntingDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOUNTYHUNTING_DLG);
					if (form != null)
						form.Close();
				}

				// These two forms are closed on every reload, whatever the limits are.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.RIGHTMENUINVASION_DLG);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.WORLDMAP_CAMPAIGN_DLG);

				AdventureDlg Advform = (AdventureDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG);
				if(null != Advform)
				{
					Advform.DrawAdventure();
				}

				// The episode check form copies AdventureMode from the adventure form, so it is
				// refreshed only while that form is open and is closed otherwise.
				NewEpisodeCheckDlg newEpCheckForm = (NewEpisodeCheckDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_EPISODE_CHECK_DLG);
				if (null != newEpCheckForm)
				{
					if (null != Advform)
					{
						newEpCheckForm.AdventureMode = Advform.AdventureMode;
						newEpCheckForm.Refresh();
					}
					else
					{
						NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEW_EPISODE_CHECK_DLG);
					}
				}
				LobbyMain_DLG lobbyMainDlg = (LobbyMain_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG);
				// The lobby's event dungeon display is reset only if the lobby form exists.
				if (lobbyMainDlg != null)
					lobbyMainDlg.SetEventDungeon();
			}

			// 합체기 체크
			List<KeyValuePair<long, SolCombinationInfo_Data>> combilist = NrTSingleton<NrSolCombinationSkillInfoManager>.Instance.GetCombinationInfoSortedSorList();
			// This check runs on every packet, reload or not. For each combination, every member
			// code is mapped to a char kind, and if any member passes IsSoldierRecruit,
			// m_nCombinationIsShow is set to 0. Nothing here sets it back to a nonzero value.
			SolCombinationInfo_Data tempdata = null;
			foreach (KeyValuePair<long, SolCombinationInfo_Data> data in combilist)
			{
				tempdata = data.Value;
				if (null != tempdata)
				{
					List<string> codelist = tempdata.GetSolCombinationCharCodeList();				
					foreach (string code in codelist)
					{
						int charkind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(code);
						if (NrTSingleton<ContentsLimitManager>.Instance.IsSoldierRecruit(charkind))
						{
							// data.Value and tempdata are the same object, so this write changes
							// the entry held in the sorted list.
							data.Value.m_nCombinationIsShow = 0;
						}
					}
				}
			}

			// 강화 / 진화
			NrTSingleton<ITEMEVOLUTION_Manager>.Instance.SetEvolutionLimit();
			// Both calls come after the new limit records have been stored, so they run against
			// the updated ContentsLimitManager.
			NrTSingleton<CNpcUIManager>.Instance.Initialize();

			// 용병 퀘스트._
			MissionDlg MissionForm = (MissionDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MISSION_DLG);			
			if(null != MissionForm)
			{
				// The mission form reloads its data only if it is already present.
				MissionForm.InitData();			
			}

			// LoadForm is used here rather than GetForm, unlike the other lookups in this handler;
			// the null check still guards QuestUpdate.
			RightMenuQuestUI QuestForm = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
			if(null != QuestForm)
			{
				QuestForm.QuestUpdate();
			}
		}

		// 공통상수 수신
		public static void GS_COMMONCONSTANT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The constants arrive as one fixed array inside the header, indexed by
			// eCOMMON_CONSTANT value.
			GS_COMMONCONSTANT_ACK ack = kDeserializePacket.GetPacket<GS_COMMONCONSTANT_ACK>();

			// if문으로 비교해서 넣으면 constant enum이랑 mgr Initalize 순서 맞는지 확인해야함
			// 그래서 1 부터 Max까지 강제로 본다.
		
			for (int i = 1; i < 259; ++i)
			{
				// Indexes 1 through 258 are copied and index 0 is skipped, so i32Constant needs at
				// least 259 entries. Each index is cast straight to the enum, so the array order
				// and the enum order must agree.
				COMMON_CONSTANT_Manager.GetInstance().SetData((global::GAME.eCOMMON_CONSTANT)i, ack.i32Constant[i]);
			}
		}

		// 지니 교환권
		public static void GS_COUPON_USE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COUPON_USE_ACK ack = kDeserializePacket.GetPacket<GS_COUPON_USE_ACK>();

			// A result of 0 shows one interface and message box text pair; every nonzero result
			// shows the other pair, with no difference between error codes.
			if (ack.i32Result == 0)
			{
				NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("917"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("84"), eMsgType.MB_OK);
			}
			else
			{
				NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("923"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("85"), eMsgType.MB_OK);
			}
		}

		/// <summary>
		/// On result 0, updates money, the soldier's char kind and its six battle skill slots, then
		/// refreshes forms; if the soldier is the leader, it also updates the user character.
		/// Result 9831 adds a notice, and any other result does nothing.
		/// </summary>
		public static void GS_CHANGE_CLASS_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CHANGE_CLASS_ACK ack = kDeserializePacket.GetPacket<GS_CHANGE_CLASS_ACK>();

			if (ack.i32Result == 0)
			{
				// The money is replaced with the server's total rather than reduced by a cost.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = ack.i64Money;

				// Index 1 is passed directly here and to GetChar below, while the element handlers
				// look the person up through FormsManager.GetCharUserPIdx().
				NrPersonInfoUser pPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (null != pPerson)
				{
					NkSoldierInfo soldierInfo = pPerson.GetSoldierInfoFromSolID(ack.i64SolID);
					if (null != soldierInfo)
					{
						// SetCharKind runs before the skill slots are written. Slots 0 to 5 each
						// take the matching entries of i32SkillUnique and i16SkillLevel, so both
						// arrays need at least six elements.
						soldierInfo.SetCharKind(ack.i32CharKind);

						// 최초 2스킬 학습완료
						soldierInfo.SetBattleSkillData(0, ack.i32SkillUnique[0], (int)ack.i16SkillLevel[0]);
						soldierInfo.SetBattleSkillData(1, ack.i32SkillUnique[1], (int)ack.i16SkillLevel[1]);

						// 신규 스킬 추가
						soldierInfo.SetBattleSkillData(2, ack.i32SkillUnique[2], (int)ack.i16SkillLevel[2]);
						soldierInfo.SetBattleSkillData(3, ack.i32SkillUnique[3], (int)ack.i16SkillLevel[3]);
						soldierInfo.SetBattleSkillData(4, ack.i32SkillUnique[4], (int)ack.i16SkillLevel[4]);
						soldierInfo.SetBattleSkillData(5, ack.i32SkillUnique[5], (int)ack.i16SkillLevel[5]);

						SolMilitaryGroupRenew_DLG dlg = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
						if (null != dlg)
						{
							dlg.RefreshSolList();
						}

						// 리더병일 경우
						if (soldierInfo.IsLeader())
						{
							NrCharUser pUserChar = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
							if (null != pUserChar)
							{
								// A face char kind of 0 or less goes through SetClassChage; any
								// positive value goes through SetCharKind instead.
								if (pUserChar.GetFaceCharKind() <= 0)
								{
									pUserChar.SetClassChage(ack.i32CharKind);
								}
								else
								{
									pUserChar.SetCharKind(ack.i32CharKind);
								}
							}

							MyCharInfoDlg MycharForm = (MyCharInfoDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG);
							if (null != MycharForm)
							{
								MycharForm.SetUserPortrait();
							}
						}
					}
				}

				// 직업변경 팝업
				CharChangeMainDlg charChangeDlg = (CharChangeMainDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHARCHANGE_MAIN_DLG);
				// This runs whenever the result is 0, even if the soldier or person lookup above
				// found nothing. The controls are disabled before the result effect for the new
				// kind is played.
				if (null != charChangeDlg)
				{
					// 컨트롤 비활성화
					charChangeDlg.SetEnableControl(false);

					// 직업변경 결과 연출 + 결과 이펙트
					charChangeDlg.ShowResultEffect(ack.i32CharKind);
				}
			}
			else if (ack.i32Result == 9831)
			{
				// Any nonzero result other than 9831 falls through with no message.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1157"));
			}
		}

		// 용병소환/기간제용병 소환에 따른 용병소환 성공 처리 코드 분기
		public static void SolRecruitAfter(global::GAME.SOLDIER_INFO solinfo, global::GAME.SOLDIER_INFO[] solArray, int iSolCount, int RecruitType, global::GAME.ITEM _item, bool bRcvRemainSolPost = false, NkSoldierInfo paramSolinfo = null)
		{
			// The direct display path below runs only when bRcvRemainSolPost is false. The post
			// path is handled further down, and only for types 11, 1 and 24.
			if (bRcvRemainSolPost == false)
			{
				SolRecruitSuccessDlg solRecruitSuccessDlg = (SolRecruitSuccessDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_DLG);
				SolRecruitSuccessDlg.eBundleIndexType bundleIndexType = SolRecruitSuccessDlg.eBundleIndexType.MAX_BI;
				// The bundle index from CheckBundleIndex steers the multi-soldier branch below,
				// where the value 0 routes to the group dialog.
				bundleIndexType = solRecruitSuccessDlg.CheckBundleIndex(RecruitType);

				if (solRecruitSuccessDlg != null)
				{
					// With one soldier: types 0, 1 and 22 use the renewal dialog, 24 uses the card
					// open dialog, and 27 uses the myth path. Type 10 and every other type use the
					// standard bundle animation with SetImage on solinfo and paramSolinfo.
					if (iSolCount == 1)
					{
						if (RecruitType == 0 || RecruitType == 1 || RecruitType == 22)
						{
							SolRecruitSuccess_RenewalDlg solRecruitSuccessDlgRenew = (SolRecruitSuccess_RenewalDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_RENEWAL_DLG);
							if (solRecruitSuccessDlgRenew != null)
							{
								solRecruitSuccessDlgRenew.SetList(solinfo, RecruitType);
							}
						}
						else if (RecruitType == 24)
						{
							CardOpendlg cardOpenDlg = (CardOpendlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CARDOPEN_DLG);
							if (cardOpenDlg != null)
							{
								cardOpenDlg.SetData(solinfo, solArray, iSolCount, RecruitType);
							}
						}
						else if (RecruitType == 10)
						{
							solRecruitSuccessDlg.StartSoldierGetBundle(RecruitType, iSolCount);
							solRecruitSuccessDlg.SetImage(solinfo, paramSolinfo);
						}
						// 신화 진화권 합성(100% 확률로 신화 진화 소환)
						else if (RecruitType == 27)
						{
							//5성이상은 드랍 연출, 5성 미만은 소환 연출
							if (solinfo.Grade >= 18)
							{
								// Grade 18 or higher uses the immortal evolution dialog and passes
								// Grade + 1 as both byte arguments; for Grade 18, that is 19 and
								// 19. Lower grades use StartSoldierGetBundle_Myth.
								Immortal_Evolution_Success_DLG Item = (Immortal_Evolution_Success_DLG)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.IMMORTAL_EVOLUTION_SUCCESS_DLG);
								if (null != Item)
								{
									Item.LoadImmortal_Gacha(solinfo, (byte)(solinfo.Grade + 1), (byte)(solinfo.Grade + 1));
								}
							}
							else
							{
								solRecruitSuccessDlg.StartSoldierGetBundle_Myth(RecruitType);
								solRecruitSuccessDlg.SetImage(solinfo, paramSolinfo);
							}
						}
						else
						{
							solRecruitSuccessDlg.StartSoldierGetBundle(RecruitType, iSolCount);
							solRecruitSuccessDlg.SetImage(solinfo, paramSolinfo);
						}
					}
					else if (iSolCount > 1)
					{
						// With several soldiers the first matching branch wins, in this order: 11
						// goes to the card dialog, 26 to the group dialog, a bundle index of 0
						// (except types 1 and 11) also to the group dialog, 1 to the renewal list,
						// and any other type except 11 to the bundle animation. A count of 0 or
						// less shows no result dialog.
						if (RecruitType == 11 && !bRcvRemainSolPost)
						{
							CardOpendlg cardOpenDlg = (CardOpendlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CARDOPEN_DLG);
							if (cardOpenDlg != null)
							{
								cardOpenDlg.SetData(solinfo, solArray, iSolCount, RecruitType);
							}
						}
						else if (RecruitType == 26 && !bRcvRemainSolPost)
						{
							// An open group dialog is closed first, and SetList then runs on the
							// form returned by a new LoadForm call, with this batch and the item's
							// name.
							SolRecruitSuccessGroupDlg form = (SolRecruitSuccessGroupDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG);
							if (form != null)
							{
								form.Close();
							}

							form = (SolRecruitSuccessGroupDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG);
							if (form != null)
							{
								form.SetList(solArray, NrTSingleton<ItemManager>.Instance.GetName(_item));
							}
						}
						else if (bundleIndexType == 0 && RecruitType != 1 && RecruitType != 11)
						{
							SolRecruitSuccessGroupDlg form = (SolRecruitSuccessGroupDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG);
							if (form != null)
							{
								form.Close();
							}

							form = (SolRecruitSuccessGroupDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG);
							if (form != null)
							{
								form.SetList(solArray, NrTSingleton<ItemManager>.Instance.GetName(_item));
							}
						}
						else if (RecruitType == 1)
						{
							SolRecruitSuccess_RenewalDlg solRecruitSuccessDlgRenew = (SolRecruitSuccess_RenewalDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_RENEWAL_DLG);
							if (solRecruitSuccessDlgRenew != null)
							{
								solRecruitSuccessDlgRenew.SetList(solArray);
							}
						}
						else if (RecruitType != 11)
						{
							solRecruitSuccessDlg.StartSoldierGetBundle(RecruitType, iSolCount);
							solRecruitSuccessDlg.SetImage(solArray);
						}
					}

					// Types 13 and 26 close the continue dialog. For every other type, an open
					// continue dialog is given the item again as an ITEM_TICKET.
					if (RecruitType == 13 || RecruitType == 26)
					{
						NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEMBOXCONTINUE_DLG);
					}
					else
					{
						ItemBoxContinue_Dlg form = (ItemBoxContinue_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMBOXCONTINUE_DLG);
						if (form != null)
						{
							form.SetItemData(_item, ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_TICKET);
						}
					}

					// The success dialog is told whether these soldiers came through the
					// remaining-soldier post.
					solRecruitSuccessDlg.SetNotifyByRemainSolPost(bRcvRemainSolPost);
				}
			}

			// Post path for types 11 and 1: an important notice is added and the result dialogs
			// are reopened. With one soldier, only types 0, 1 and 22 pass the inner test, and
			// since the type here is 11 or 1, only type 1 reaches the renewal dialog.
			if (RecruitType == 11 || RecruitType == 1)
			{
				if (bRcvRemainSolPost)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("685"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
					SolRecruitSuccessDlg solRecruitSuccess = (SolRecruitSuccessDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_DLG);
					SolRecruitSuccessDlg.eBundleIndexType bundleIndexType = SolRecruitSuccessDlg.eBundleIndexType.MAX_BI;
					bundleIndexType = solRecruitSuccess.CheckBundleIndex(RecruitType);

					if (iSolCount == 1)
					{
						if (RecruitType == 0 || RecruitType == 1 || RecruitType == 22)
						{
							SolRecruitSuccess_RenewalDlg solRecruitSuccessDlgRenew = (SolRecruitSuccess_RenewalDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_RENEWAL_DLG);
							if (solRecruitSuccessDlgRenew != null)
							{
								solRecruitSuccessDlgRenew.SetList(solinfo, RecruitType);
							}
						}
					}
					else if (iSolCount > 1)
					{
						if (RecruitType == 11)
						{
							CardOpendlg cardOpenDlg = (CardOpendlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CARDOPEN_DLG);
							if (cardOpenDlg != null)
							{
								cardOpenDlg.SetData(solinfo, solArray, iSolCount, RecruitType);
							}
						}
						// This is a separate if rather than an else-if, but the type cannot be
						// both 11 and 1, so at most one of the two blocks runs.
						if (RecruitType == 1)
						{
							SolRecruitSuccess_RenewalDlg solRecruitSuccessDlgRenew = (SolRecruitSuccess_RenewalDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_RENEWAL_DLG);
							if (solRecruitSuccessDlgRenew != null)
							{
								solRecruitSuccessDlgRenew.SetList(solArray);
							}
						}
					}
				}
			}

			if (RecruitType == 24 && bRcvRemainSolPost)
			{
				// Type 24 by post always ends in the card open dialog, whatever iSolCount is.
				SolRecruitSuccessDlg solRecruitSuccess = (SolRecruitSuccessDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLRECRUIT_SUCCESS_DLG);
				SolRecruitSuccessDlg.eBundleIndexType bundleIndexType = SolRecruitSuccessDlg.eBundleIndexType.MAX_BI;
				bundleIndexType = solRecruitSuccess.CheckBundleIndex(RecruitType);

				CardOpendlg cardOpenDlg = (CardOpendlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CARDOPEN_DLG);
				if (cardOpenDlg != null)
				{
					cardOpenDlg.SetData(solinfo, solArray, iSolCount, RecruitType);
				}
			}

			SolMilitaryGroupRenew_DLG dlg = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
			// This refresh runs on every path, including when no result dialog was shown.
			if (null != dlg)
			{
				dlg.RefreshSolList();
			}

			// FiveRocksEvent RecruitSol
			NrTSingleton<FiveRocksEventManager>.Instance.SolRecruit(iSolCount);
		}

		// GS_ELEMENT_SOL_GET_ACK < 연금 > 수신
		public static void GS_ELEMENT_SOL_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The body holds the header, then SolCount SOLDIER_TOTAL_INFO records, then
			// SolSubDataCount SOLDIER_SUBDATA records. The two loops below must read them in that
			// order.
			GS_ELEMENT_SOL_GET_ACK ack = kDeserializePacket.GetPacket<GS_ELEMENT_SOL_GET_ACK>();

			// On any nonzero result only a warning is logged: no state or form changes, and the
			// follow-on records are left unread.
			if (ack.i32Result != 0)
			{
				TsLog.LogWarning(" GS_ELEMENT_SOL_GET_ACK Error ===> {0}", ack.i32Result);
				return;
			}

			NrPersonInfoUser pPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(FormsManager.GetCharUserPIdx());
			if (pPerson == null) return;

			byte i = 0;
			// Each of the five IDs in i64SolID is removed from the ready list before the new
			// soldiers are added, so the array needs at least five entries.
			for (i = 0; i < 5; ++i)
			{
				NkReadySolList Readylist = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				Readylist.DelSol(ack.i64SolID[i]);
			}

			SolMilitaryGroupRenew_DLG MilitaryForm = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
			if (null != MilitaryForm)
			{
				MilitaryForm.RefreshSolList();
			}

			// The money is replaced with the server's current total.
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = ack.i64CurrentMoney;

			// reSolInfo is overwritten on every record, so after the loop it holds the last
			// soldier received, and that soldier is what the result dialogs below show.
			global::GAME.SOLDIER_INFO reSolInfo = new global::GAME.SOLDIER_INFO();
			global::GAME.SOLDIER_INFO[] reSolElementArray = new global::GAME.SOLDIER_INFO[ack.SolCount];

			for (i = 0; i < ack.SolCount; ++i)
			{
				global::GAME.SOLDIER_TOTAL_INFO pkSolInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_TOTAL_INFO>();
				// 리얼
				if (pkSolInfo.SOLINFO.SolPosType == (byte)GAME.SOLDIER_POSTYPE.SOLDIER_POSTYPE_PERSONINFO)
				{
					// Person info soldiers go to the slot given by SolPosIndex; any other position
					// type is added to the ready list instead.
					NkSoldierInfo pSoldierInfo = pPerson.GetSoldierInfo(pkSolInfo.SOLINFO.SolPosIndex);
					if (null != pSoldierInfo)
					{
						// An already valid slot keeps its data and only gets the equip-received
						// flag and the stat update; only an invalid slot is overwritten from the
						// packet.
						if (!pSoldierInfo.IsValid())
						{
							pSoldierInfo.Set(pkSolInfo.SOLINFO);
							pSoldierInfo.SetBattleSkillInfo(pkSolInfo.BATTLESKILLINFO);
						}
						pSoldierInfo.SetReceivedEquipItem(true);
						pSoldierInfo.UpdateSoldierStatInfo();
					}
				}
				// 준비병
				else
				{
					NkReadySolList pReadySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					pReadySol.AddSolInfo(pkSolInfo.SOLINFO, pkSolInfo.BATTLESKILLINFO);
				}

				reSolInfo.Set(ref pkSolInfo.SOLINFO);

				if (reSolElementArray[i] == null)
				{
					reSolElementArray[i] = new global::GAME.SOLDIER_INFO();
				}
				reSolElementArray[i].Set(ref pkSolInfo.SOLINFO);

				NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				// The soldier guide entry is set for every received char kind, whatever its
				// position type.
				charInfo.SetCharSolGuide(pkSolInfo.SOLINFO.CharKind);
			}

			for (i = 0; i < ack.SolSubDataCount; ++i)
			{
				global::GAME.SOLDIER_SUBDATA pkSolInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();
				// Sub data rows are matched by nSolID against the person's soldiers only, and rows
				// whose ID is not found are skipped.
				NkSoldierInfo pSoldierInfo = pPerson.GetSoldierInfoFromSolID(pkSolInfo.nSolID);
				if (null == pSoldierInfo)
					continue;

				pSoldierInfo.SetSolSubData(pkSolInfo.nSubDataType, pkSolInfo.nSubDataValue);
			}

			SoldierAlchemy_DLG solEvolutionForm = (SoldierAlchemy_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_ALCHEMY_DLG);
			// The result dialog is loaded only while the alchemy form is open, and it shows the
			// last soldier read above.
			if (null != solEvolutionForm)
			{
				solEvolutionForm.Refresh();

				SolElementSuccessDlg ResultForm = (SolElementSuccessDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLELEMENT_SUCCESS_DLG);
				if(null != ResultForm)
				{
					ResultForm.LoadSolCompleteElement(reSolInfo);
				}
			}

			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDETAIL_INFO_DLG))
			{
				SolDetail_Info_Dlg form = (SolDetail_Info_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDETAIL_INFO_DLG);
				form.ElementSolSuccess(reSolInfo, false);
			}
		}

		// GS_ELEMENT_LEGENDSOL_GET_ACK < 레전드용병 최종진화 > 수신
		public static void GS_ELEMENT_LEGENDSOL_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Follows the same packet layout and flow as GS_ELEMENT_SOL_GET_ACK, with a failure
			// notice and a third branch for knights slots.
			GS_ELEMENT_LEGENDSOL_GET_ACK ack = kDeserializePacket.GetPacket<GS_ELEMENT_LEGENDSOL_GET_ACK>();

			if (ack.i32Result != 0)
			{
				TsLog.LogWarning(" GS_ELEMENT_LEGENDSOL_GET_ACK Error ===> {0}", ack.i32Result);
				// On failure a notice is added and the handler returns before reading any soldier
				// records.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("463"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG); // 진화에 실패하였습니다.
				return;
			}

			NrPersonInfoUser pPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(FormsManager.GetCharUserPIdx());
			if (pPerson == null) return;

			byte i = 0;
			for (i = 0; i < 5; ++i)
			{
				NkReadySolList Readylist = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				Readylist.DelSol(ack.i64SolID[i]);
			}

			SolMilitaryGroupRenew_DLG MilitaryForm = (SolMilitaryGroupRenew_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
			if (null != MilitaryForm)
			{
				MilitaryForm.RefreshSolList();
			}

			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = ack.i64CurrentMoney;

			global::GAME.SOLDIER_INFO reSolInfo = new global::GAME.SOLDIER_INFO();
			global::GAME.SOLDIER_INFO[] reSolElementArray = new global::GAME.SOLDIER_INFO[ack.SolCount];

			for (i = 0; i < ack.SolCount; ++i)
			{
				global::GAME.SOLDIER_TOTAL_INFO pkSolInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_TOTAL_INFO>();
				// 리얼
				if (pkSolInfo.SOLINFO.SolPosType == (byte)GAME.SOLDIER_POSTYPE.SOLDIER_POSTYPE_PERSONINFO)
				{
					NkSoldierInfo pSoldierInfo = pPerson.GetSoldierInfo(pkSolInfo.SOLINFO.SolPosIndex);
					if (null != pSoldierInfo)
					{
						if (!pSoldierInfo.IsValid())
						{
							pSoldierInfo.Set(pkSolInfo.SOLINFO);
							pSoldierInfo.SetBattleSkillInfo(pkSolInfo.BATTLESKILLINFO);
						}
						pSoldierInfo.SetReceivedEquipItem(true);
						pSoldierInfo.UpdateSoldierStatInfo();
					}
				}
				else if (pkSolInfo.SOLINFO.SolPosType == (byte)GAME.SOLDIER_POSTYPE.SOLDIER_POSTYPE_KNIGHTS)
				{
					// Unlike person info slots, knights slots are always overwritten. The main
					// soldier named by i64KnightMainSolID then copies the knights info from this
					// soldier and recalculates its stats.
					NkSoldierInfo pSoldierInfo = NrTSingleton<NrKnightsManager>.Instance.Get_knightSoldierInfoFromSlotIndex(pkSolInfo.SOLINFO.SolPosIndex);
					if(null != pSoldierInfo)
					{
						pSoldierInfo.Set(pkSolInfo.SOLINFO);
						pSoldierInfo.SetBattleSkillInfo(pkSolInfo.BATTLESKILLINFO);
						pSoldierInfo.SetReceivedEquipItem(true);
						pSoldierInfo.UpdateSoldierStatInfo();
					}
					NkSoldierInfo mainSol = pPerson.GetSoldierInfoFromSolID(ack.i64KnightMainSolID);
					if (null != mainSol)
					{
						mainSol.SetKnightsInfoFromSolInfo(pSoldierInfo);
						mainSol.UpdateSoldierStatInfo();						
					}
					NrTSingleton<NrKnightsManager>.Instance.Set_KnightsSoldierInfo(pSoldierInfo);
				}
				// 준비병
				else
				{
					NkReadySolList pReadySol = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					// The extra true argument is passed here but not in GS_ELEMENT_SOL_GET_ACK.
					pReadySol.AddSolInfo(pkSolInfo.SOLINFO, pkSolInfo.BATTLESKILLINFO, true);
				}

				reSolInfo.Set(ref pkSolInfo.SOLINFO);

				if (reSolElementArray[i] == null)
				{
					reSolElementArray[i] = new global::GAME.SOLDIER_INFO();
				}
				reSolElementArray[i].Set(ref pkSolInfo.SOLINFO);

				NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				charInfo.SetCharSolGuide(pkSolInfo.SOLINFO.CharKind);
			}

			for (i = 0; i < ack.SolSubDataCount; ++i)
			{
				global::GAME.SOLDIER_SUBDATA pkSolInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();
				NkSoldierInfo pSoldierInfo = pPerson.GetSoldierInfoFromSolID(pkSolInfo.nSolID);
				if (null == pSoldierInfo)
					continue;

				pSoldierInfo.SetSolSubData(pkSolInfo.nSubDataType, pkSolInfo.nSubDataValue);
			}

			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MYTH_LEGEND_INFO_DLG))
			{
				Myth_Legend_Info_DLG form = (Myth_Legend_Info_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTH_LEGEND_INFO_DLG);
				form.ElementSolSuccess(reSolInfo);
			}

			// The myth evolution form is switched to its legend view only while it is shown.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MYTH_EVOLUTION_MAIN_DLG))
			{
				Myth_Evolution_Main_DLG form = (Myth_Evolution_Main_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTH_EVOLUTION_MAIN_DLG);
				form.SetLegend();
			}

			// 기사단 UI 갱신
			KnightMain_DLG knightMainUI = (KnightMain_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG);
			// Both knights forms are refreshed whenever the result is 0, even if no knights record
			// was received.
			if (null != knightMainUI)
			{
				knightMainUI.Refresh_KnightsInfo();
			}

			KnightsChain_DLG knightChainUI = (KnightsChain_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG);
			if (null != knightChainUI)
			{
				knightChainUI.UpdateKinghtInfo();
			}
		}

		// 강화프로토콜
		public static void GS_ENHANCEITEM_EXTRA_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ENHANCEITEM_EXTRA_ACK ack = kDeserializePacket.GetPacket<GS_ENHANCEITEM_EXTRA_ACK>();

			// failure starts true and is cleared only when Result is 0, so every nonzero result
			// takes the failure path.
			bool failure = true;

			if (ack.Result == 0)
			{
				failure = false;

				ItemSkill_Dlg dlg = (ItemSkill_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_SKILL_DLG);
				if (null != dlg)
				{
					dlg.RefrshData();

					// A source position type of 10 skips UpdateData, so only RefrshData runs for
					// it.
					if (ack.SrcPosType != 10)
					{
						dlg.UpdateData(ack.SrcItemPos, ack.SrcPosType);
					}
				}
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("736"));	//강화에 성공했습니다.
			}

			if (failure)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("9"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);		//강화에 실패하였습니다.
				// On failure, the failure sound clip is requested and played when its download
				// completes.
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ENHANCE", "FAILURE", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
			}
		}

		// 타임샵 데이터
		public static void GS_TIMESHOP_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_TIMESHOP_ACK ack = kDeserializePacket.GetPacket<GS_TIMESHOP_ACK>();

			// The records are collected first and then handed to the table manager in one call,
			// together with i8Type.
			List<TIMESHOP_SERVERDATA> ServerDataList = new List<TIMESHOP_SERVERDATA>();
			for (int i = 0; i < ack.i16Count; ++i)
			{
				TIMESHOP_SERVERDATA signData = kDeserializePacket.GetPacket<TIMESHOP_SERVERDATA>();
				ServerDataList.Add(signData);
			}
			NrTSingleton<NrTableTimeShopManager>.Instance.Load_ServerValue(ack.i8Type, ServerDataList);

			// The refresh count and end time are stored only when i8Reload is 0. A null character
			// info ends the handler here, after the table has already been loaded.
			if (ack.i8Reload == 0)
			{
				if(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo == null) return;				
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.Set_UserTimeShopInfo(ack.i16RefreshCount, ack.i64RefreshEndTime);
			}
		}

		// Push Setting
		public static void GS_PUSH_BLOCK_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// push setting
			GS_PUSH_BLOCK_GET_ACK ack = kDeserializePacket.GetPacket<GS_PUSH_BLOCK_GET_ACK>();

			// The push flags are shown only on result 0 and only if the option form exists.
			if (ack.i32Result == 0)
			{
				System_Option_Dlg form = (System_Option_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_OPTION_DLG);
				if (null != form)
				{
					form.SetPushSetting(ack.byNotice, ack.byFriend, ack.byGuild);
				}
			}

		}

		/// <summary>
		/// Works the same way as GS_PUSH_BLOCK_GET_ACK, except that SetPushSetting receives a
		/// fourth argument of true.
		/// </summary>
		public static void GS_PUSH_BLOCK_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// push setting
			GS_PUSH_BLOCK_SET_ACK ack = kDeserializePacket.GetPacket<GS_PUSH_BLOCK_SET_ACK>();

			if (ack.i32Result == 0)
			{
				System_Option_Dlg form = (System_Option_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_OPTION_DLG);
				if (null != form)
				{
					form.SetPushSetting(ack.byNotice, ack.byFriend, ack.byGuild, true);
				}
			}
		}

		public static void GS_LUCKYBOX_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_LUCKYBOX_NFY ack = kDeserializePacket.GetPacket<GS_LUCKYBOX_NFY>();

			// Result 0 shows a notice and 9791 a caution message; 9790 and every other code show
			// nothing.
			if (ack.i32Result == 0)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("924"), SYSTEM_MESSAGE_TYPE.NOTICE_MSG);
			}
			else if (ack.i32Result == 9790)
			{
				return;
			}
			else if(ack.i32Result == 9791)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("925"), SYSTEM_MESSAGE_TYPE.CAUTION_MSG); //회수된 지니입니다.
			}
		}
	}
}
