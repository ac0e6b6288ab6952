/*
 * Handlers in this part of NrReceiveGame turn server acknowledgement and notification packets into
 * client state and dialog updates. They cover banners, GM soldier copy and reset, transcendence
 * growth, ring slot opening, artifacts, nature upgrades and story chat. Each handler first reads
 * its header struct from the deserializer. Where the header carries counts, it then reads that
 * many sub-records one after another, so the read order must match the order the server writes
 * them. Shared state is reached through singletons: NkCharManager for the player's character,
 * soldier lists and money, FormsManager for dialogs, and PlayerPrefs for the last story chat IDs
 * seen.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME.ID;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;
using PROTOCOL;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		// 홈페이지 배너 정보 전송.
		public static void GS_BANNER_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 특별모병 배너가 넘어왔다!
			SpecialRecruitDlg kSpecialRecruitBannerDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
			// No header is read here; the same deserializer object is passed to each open banner
			// dialog, and each dialog's SetBannerInfo does its own reading.
			if(kSpecialRecruitBannerDlg != null)
			{
				kSpecialRecruitBannerDlg.SetBannerInfo(kDeserializePacket);
			}

			// 연합 이벤트 배너가 넘어왔다!
			SpecialRecruit_Dlg_ChallengeQuest kSpecialRecruit_Dlg_ChallengeQuest = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SPECIALRECRUIT_CHALLENGEQUEST_DLG) as SpecialRecruit_Dlg_ChallengeQuest;
			// This second dialog receives the same deserializer instance after the first dialog
			// has used it, if the first dialog was open.
			if(kSpecialRecruit_Dlg_ChallengeQuest != null)
			{
				kSpecialRecruit_Dlg_ChallengeQuest.SetBannerInfo(kDeserializePacket);
			}
		}
		
		// 특별모병 마크 변경
		public static void GS_SPECIALRECRUIT_MARK_ACK( NkDeserializePacket kDeserializePacket )
		{
			// Only the mark image index is used from this packet.
			GS_SPECIALRECRUIT_MARK_ACK kPacket = kDeserializePacket.GetPacket<GS_SPECIALRECRUIT_MARK_ACK>();
			MyCharInfoDlg kMyCharInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.MYCHARINFO_DLG ) as MyCharInfoDlg;
			// The mark update is applied only when the form lookup returns a MyCharInfoDlg.
			if( null != kMyCharInfoDlg )
				kMyCharInfoDlg.SetSpecialRecruit_MarkUpdate( kPacket.i16MarkImageIndex );
		}

		// GM 용병 복사 전송
		public static void GS_GMCOMMAND_COPY_SOL_NFY(NkDeserializePacket kDeserializePacket)
		{
			// The header holds five counts: soldiers, skills, items, sub-data and knight links.
			// The body then holds that many records of each kind, in exactly that order, and the
			// loops below read them in the same sequence.
			GS_GMCOMMAND_COPY_SOL_NFY kPacket = kDeserializePacket.GetPacket<GS_GMCOMMAND_COPY_SOL_NFY>();
			List <NkSoldierInfo> lstSoldierInfo = new List <NkSoldierInfo>();

			// Each soldier record is copied field by field into a SOLDIER_INFO. That is wrapped in
			// an NkSoldierInfo, and only soldiers whose IsValid returns true are kept.
			for (int i = 0; i < kPacket.i32SolCount; ++i)
			{
				global::GAME.SOLDIER_INFO kSolInfo = new global::GAME.SOLDIER_INFO();
				kSolInfo.Init ();

				GMCOMMAND_COPY_SOLDIER_SUB kSoldierData = kDeserializePacket.GetPacket<GMCOMMAND_COPY_SOLDIER_SUB> ();
				kSolInfo.SolID = kSoldierData.m_i64SolID;
				kSolInfo.Exp = kSoldierData.m_i64exp;
				kSolInfo.Level = kSoldierData.m_i16level;
				kSolInfo.Grade = kSoldierData.m_ui8grade;
				kSolInfo.CharKind = kSoldierData.m_i32CharKind;
				kSolInfo.BattlePos = kSoldierData.m_i16BattlePos;
				kSolInfo.SolPosType = kSoldierData.m_ui8SolPosType;
				kSolInfo.SolPosIndex = kSoldierData.m_ui8SolPosIndex;
				kSolInfo.MilitaryUnique = kSoldierData.m_ui8MilitaryUnique;
				kSolInfo.nInitiativeValue = kSoldierData.m_i32InitiativeValue;
				
				NkSoldierInfo kSoldierInfo = new NkSoldierInfo();
				kSoldierInfo.Init ();

				kSoldierInfo.Set(kSolInfo);

				// A soldier that fails IsValid is left out of the list. Its later skill, item,
				// sub-data and knight records are still read and then skipped, because their Find
				// calls return null.
				if( kSoldierInfo.IsValid() == true )
				{
					lstSoldierInfo.Add(kSoldierInfo);
				}
			}

			for (int i = 0; i < kPacket.i32SkillCount; ++i)
			{
				GMCOMMAND_COPY_SOLDIER_SKILL_SUB SolSkillData = kDeserializePacket.GetPacket<GMCOMMAND_COPY_SOLDIER_SKILL_SUB>();
				// The record is read before the lookup on purpose. Even when no matching soldier
				// exists, the stream still advances past this record, so the next record starts at
				// the right place.
				NkSoldierInfo SoldierInfo = lstSoldierInfo.Find ( Lhs => Lhs.GetSolID() == SolSkillData.m_i64SolID );
				if (SoldierInfo == null)
					continue;

				// The skill is stored on the owning soldier at the slot given by the record's
				// battle skill index.
				SoldierInfo.SetBattleSkillData(SolSkillData.m_ui8BattleSKillIndex, SolSkillData.m_i32BattleSkillUnique, SolSkillData.m_i32BattleSkillLevel);
			}

			for (int i = 0; i < kPacket.i32ItemCount; ++i)
			{
				GMCOMMAND_COPY_SOLDIER_ITEM_SUB SolItemData = kDeserializePacket.GetPacket<GMCOMMAND_COPY_SOLDIER_ITEM_SUB>();
				NkSoldierInfo SoldierInfo = lstSoldierInfo.Find ( Lhs => Lhs.GetSolID() == SolItemData.m_i64SolID );
				if (SoldierInfo == null)
					continue;

				// A fresh ITEM is initialised and filled from the record, then attached to its
				// soldier by SetItem.
				ITEM kItem = new ITEM();
				kItem.Init();
				
				kItem.m_nLock = SolItemData.m_i32SealInfo;
				kItem.m_nRank = SolItemData.m_i32ItemRank;
				kItem.m_nItemID = SolItemData.m_i64ItemID;
				kItem.m_nPosType = SolItemData.m_i32PosType;
				kItem.m_nItemPos = SolItemData.m_i32ItemPos;
				kItem.m_nEndTime = SolItemData.m_i32EndTime;
				kItem.m_nItemNum = SolItemData.m_i32ItemNum;
				kItem.m_nDurability = SolItemData.m_i32ItemDur;
				kItem.m_nItemUnique = SolItemData.m_i32ItemUnique;
				// Array.CopyTo writes the received option and socket arrays into the item's own
				// arrays starting at index 0. It throws if a destination array is shorter than the
				// source.
				SolItemData.m_i32OPTIONID.CopyTo(kItem.m_nOption, 0);
				SolItemData.m_i32SocketID.CopyTo(kItem.m_nSocketValue, 0);

				SoldierInfo.SetItem(kItem);
			}

			for (int i = 0; i < kPacket.i32SubDataCount; ++i)
			{
				GMCOMMAND_COPY_SOLDIER_SUBDATA_SUB SolSubData = kDeserializePacket.GetPacket<GMCOMMAND_COPY_SOLDIER_SUBDATA_SUB>();
				NkSoldierInfo SoldierInfo = lstSoldierInfo.Find ( Lhs => Lhs.GetSolID() == SolSubData.m_i64SolID );
				if (SoldierInfo == null)
					continue;

				// Each sub-data record is stored as a type/value pair on the soldier it names.
				SoldierInfo.SetSolSubData(SolSubData.m_i32SubDataType, SolSubData.m_i64SubDataValue);
			}

			for (int i = 0; i < kPacket.i32KnightCount; ++i)
			{
				GMCOMMAND_COPY_SOLDIER_KNIGHT_SUB SolKnightData = kDeserializePacket.GetPacket<GMCOMMAND_COPY_SOLDIER_KNIGHT_SUB>();

				// A knight link is applied only when both the master and the knight are in this
				// packet's valid soldier list. Links to any other soldier are dropped.
				NkSoldierInfo kMasterSolInfo = lstSoldierInfo.Find ( Lhs => Lhs.GetSolID() == SolKnightData.m_i64MasterSolID );
				NkSoldierInfo kKnightSolInfo = lstSoldierInfo.Find ( Lhs => Lhs.GetSolID() == SolKnightData.m_i64KnightSolID );
				if (kMasterSolInfo == null || kKnightSolInfo == null)
					continue;

				kMasterSolInfo.SetKnightsData(SolKnightData.m_ui8SlotIndex, kKnightSolInfo);
			}

			// By this point every record has been read. Without the player's character info, the
			// built list is simply discarded.
			NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (null == kMyInfo)
				return;

			// Each copied soldier is marked as fully loaded and as having its equipment received
			// before its stats are recomputed from the skills, items and sub-data set above.
			for (int i = 0; i < lstSoldierInfo.Count; ++i)
			{
				lstSoldierInfo[i].SetLoadAllInfo(true);
				lstSoldierInfo[i].SetReceivedEquipItem(true);
				lstSoldierInfo[i].UpdateSoldierStatInfo();

				// The ready list is fetched again on each pass. If it is null, the loop stops, and
				// soldiers from this index on get no stat update.
				NkReadySolList kReadySolList = kMyInfo.GetReadySolList();
				if (kReadySolList == null)
					break;

				// Only soldiers whose position type is ready-sol are added to the ready list. The
				// rest were built but are not stored anywhere by this handler.
				if (lstSoldierInfo[i].GetSolPosType() == (byte)SoldierPosType.PosType_ReadySol)
				{
					kReadySolList.AddSolInfo(lstSoldierInfo[i]);
				}
			}
		}

		// GM 출전준비병 항목 리셋
		public static void GS_GMCOMMAND_RESET_READY_SOL_NFY(NkDeserializePacket kDeserializePacket)
		{
			// The header gives how many soldier IDs follow; each ID is removed from the ready list
			// in turn.
			GS_GMCOMMAND_RESET_READY_SOL_NFY kPacket = kDeserializePacket.GetPacket<GS_GMCOMMAND_RESET_READY_SOL_NFY>();

			NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			// If the character info or ready list is missing, the handler returns before the
			// sub-records are read.
			if (null == kMyInfo)
				return;

			NkReadySolList kReadySolList = kMyInfo.GetReadySolList();
			if (kReadySolList == null)
				return;

			for (int i = 0; i < kPacket.i32SubCount; ++i)
			{
				GMCOMMAND_RESET_READY_SOL_SUB kSubData = kDeserializePacket.GetPacket<GMCOMMAND_RESET_READY_SOL_SUB>();
				kReadySolList.DelSol(kSubData.i64SolID);
			}
		}

		// 신 초월성장 전송
		public static void GS_EXPLUS_EVOLUTION_ACK(NkDeserializePacket _kDeserializePacket)
		{
			// 패킷 생성
			GS_EXPLUS_EVOLUTION_ACK kPacket = _kDeserializePacket.GetPacket<GS_EXPLUS_EVOLUTION_ACK>();
			// The handler stops silently if the packet, person info or character info is missing.
			// In that case no soldier or dialog is touched.
			if (kPacket == null)
				return;

			// 내 캐릭터 정보 검색
			NrPersonInfoUser kMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if (kMyPersonInfo == null)
				return;

			// 내 캐릭터 정보 검색
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (kMyCharInfo == null)
				return;

			// 재료용병 제거
			NkSoldierInfo kSoldierInfoSearch = null;
			// Each material soldier is looked for in three places, in order: the owned soldier
			// list, then the ready list, then the warehouse. The first place that holds it handles
			// the removal, and the continue statements skip the later searches.
			for (int i = 0; i < kPacket.i32MaterialCount; ++i)
			{
				// 패킷 생성
				EXPLUS_EVOLUTION_SUB kEXPLUS_EVOLUTION_SUB = _kDeserializePacket.GetPacket<EXPLUS_EVOLUTION_SUB>();
				if (kEXPLUS_EVOLUTION_SUB == null)
					continue;

				// 용병 검색
				{
					// 보유 용병 리스트 찾기.
					NrSoldierList kList = kMyPersonInfo.GetSoldierList();
					if (kList != null)
					{
						// An owned soldier is not taken out of the list. Its entry is reset in
						// place with Init.
						kSoldierInfoSearch = kList.GetSoldierInfoBySolID(kEXPLUS_EVOLUTION_SUB.i64MaterialSolID);
						if(kSoldierInfoSearch != null)
						{
							// 리스트에서 해당용병을 제거해준다.
							kSoldierInfoSearch.Init();
							continue;
						}
					}
				}

				// 용병 검색
				{
					// 출전준비용병 정보 검색.
					NkReadySolList kList = kMyCharInfo.GetReadySolList();
					if( null != kList )
					{
						kSoldierInfoSearch = kList.GetSolInfo(kEXPLUS_EVOLUTION_SUB.i64MaterialSolID);
						if( kSoldierInfoSearch != null )
						{
							// A ready soldier is deleted from the ready list by its ID.
							kList.DelSol(kEXPLUS_EVOLUTION_SUB.i64MaterialSolID);
							continue;
						}
					}
				}

				// 용병 검색
				{
					// 창고용병 찾아낸다.
					List <NkSoldierInfo> lstSoldierInfo = kMyCharInfo.GetSolWarehouseList();
					if(lstSoldierInfo != null)
					{
						kSoldierInfoSearch = lstSoldierInfo.Find( Lhs => Lhs.GetSolID() == kEXPLUS_EVOLUTION_SUB.i64MaterialSolID );
						if( null != kSoldierInfoSearch )
						{
							// A warehouse soldier is removed through the character info, using the
							// ID of the entry found.
							kMyCharInfo.RemoveSolWarehouse(kSoldierInfoSearch.GetSolID());
						}
					}
				}
			}	// END 재료용병 제거

			// 기본용병 검색
			{
				// The base soldier is looked up by ID. If it is not found, the handler returns
				// after the materials have already been removed, and no dialog is updated.
				kSoldierInfoSearch = kMyPersonInfo.GetSoldierInfoFromSolID(kPacket.i64BaseSolID);
				if (kSoldierInfoSearch == null)
					return;
			}

			// 기본용병 초월성장 정보 세팅
			byte btNowGrade = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(kSoldierInfoSearch);
			uint dwExpNowLevel = NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionExperience(kSoldierInfoSearch);

			// 기본용병 데이터 세팅
			kSoldierInfoSearch.SetSolSubData((int)global::GAME.eSOLDIERSUBDATA.EXGRADE, kPacket.i64SubDataValue);
			// The new transcendence value and the new fight power come straight from the packet.
			// Stats are then recomputed from them.
			kSoldierInfoSearch.SetSolSubData((int)global::GAME.eSOLDIERSUBDATA.FIGHTPOWERVALUE, kPacket.i64BaseSolFightPower);

			// 기본용병 정보 세팅
			kSoldierInfoSearch.UpdateSoldierStatInfo();
			
			// 기본용병 레벨 정보 세팅
			short beforeLevel = kSoldierInfoSearch.GetLevel();
			// beforeLevel is captured first. Experience is then added, and the level is set to the
			// server's value rather than derived locally.
			kSoldierInfoSearch.AddExp(kPacket.i64BaseSolAddExp);
			kSoldierInfoSearch.SetLevel(kPacket.i16BaseSolLv);

			// 합성방향 초월연출 호출
			{
				// 합성방향 찾기
				SolComposeDirection kSolComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
				if (kSolComposeDirection != null)
				{
					// 초월연출 조건 체크
					int index = 2;
					if (beforeLevel < kSoldierInfoSearch.GetLevel())
						index = 3;
					if (btNowGrade < NrTSingleton<ExPlusEvolutionManager>.Instance.Get_ExPlusEvolutionGrade(kSoldierInfoSearch))
						index = 1;

					// 합성방향 연출 주기
					kSolComposeDirection.SetImage(null, index);
				}
			}

			// 합성 메인 찾기, 세팅
			{
				// The main compose dialog clears its list and recalculates before the result is
				// applied, in that order.
				SolComposeMainDlg kSolComposeMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLCOMPOSEMAIN_DLG) as SolComposeMainDlg;
				if (null != kSolComposeMainDlg)
				{
					kSolComposeMainDlg.ClearList();
					kSolComposeMainDlg.CalcData();
					kSolComposeMainDlg.SetExPlusEvolutionResult(kPacket);
				}
			}

			// 용병 상세정보 찾기, 갱신
			{
				// The detail dialog is refreshed with the updated base soldier.
				SolDetailinfoDlg kSolDetailinfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
				if (null != kSolDetailinfoDlg)
				{
					kSolDetailinfoDlg.RefreshSolDetailData(kSoldierInfoSearch);
				}
			}

			// 합성 성공 다이얼로그 찾기, 초월성장 정보 갱신
			{
				SolComposeSuccessDlg kSolComposeSuccessDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_SUCCESS_DLG) as SolComposeSuccessDlg;
				if (kSolComposeSuccessDlg != null)
				{
					// SetData receives the new grade and the level before the gain.
					// InitExPlusEvolution then receives the grade and experience captured before
					// the update, so the dialog can show the change.
					kSolComposeSuccessDlg.SetData(kSoldierInfoSearch.GetGrade(), beforeLevel, kPacket.i64BaseSolAddExp, kSoldierInfoSearch);
					kSolComposeSuccessDlg.InitExPlusEvolution(kSoldierInfoSearch, btNowGrade, dwExpNowLevel);
				}
			}
		}

		//! 12차 콘텐츠 개방
		// 진형 반지
		public static void GS_RINGSLOT_OPEN_ACK(NkDeserializePacket _kDeserializePacket)
		{
			// A result of 0 means success, and -1155 is handled as its own failure case with
			// messages. Any other result leaves the ring-open state to be rechecked by the
			// military group dialog, if it is open.
			GS_RINGSLOT_OPEN_ACK kPacket = _kDeserializePacket.GetPacket<GS_RINGSLOT_OPEN_ACK>();

			// 성공
			if(kPacket.i32Result == 0)
			{
				NrPersonInfoUser kMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (kMyPersonInfo == null)
					return;

				// 용병 리스트 찾기.
				NrSoldierList kList = kMyPersonInfo.GetSoldierList();

				// 용병 검색
				NkSoldierInfo kSoldierInfo = kList.GetSoldierInfoBySolID(kPacket.i64SolID);
				// If the soldier is not among the owned soldiers, it is looked for among ready
				// soldiers. If neither holds it, only the money and the notice are applied.
				if( kSoldierInfo == null )
				{
					// 출전준비용병 정보 검색.
					kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySoldierInfoBySolID(kPacket.i64SolID);
				}

				// 패킷에 돈이 사용이 되어 있다면 정보를 갱신해준다.
				if(kPacket.useMoney == true)
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kPacket.i64CurMoney;

				// 서브 데이터 세팅
				if( kSoldierInfo != null)
					kSoldierInfo.SetSolSubData(kPacket.i32SolSubDataType, kPacket.i64SolSubDataValue);

				// 공지
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1154" ), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			}
			// 실패
			else if(kPacket.i32Result == -1155)
			{
				// Which notify text is shown depends on whether the content limit for ring slot
				// money is active.
				if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitRingSlotOpenMoneyLimit() == true)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1160" ), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1155" ), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				}
			}
			// 에러처리
			else
			{
				// For other results no message is shown here; only the open dialog re-evaluates
				// its ring slot state.
				SolMilitaryGroupRenew_DLG kDLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (kDLG != null)
				{
					kDLG.ReCheckRingOpen();
				}
			}
		}

		//보물 전달 
		public static void GS_ARTIFACT_INFO_SET_ACK(NkDeserializePacket _kDeserializePacket)
		{
			// All artifact handlers only decode the header struct and pass it to ArtifactsManager,
			// which does the actual handling.
			GS_ARTIFACT_INFO_SET_ACK kPacket = _kDeserializePacket.GetPacket<GS_ARTIFACT_INFO_SET_ACK>();
			NrTSingleton<ArtifactsManager>.Instance.Recv_GS_ARTIFACT_INFO_SET_ACK(kPacket);

		}
		/// <summary>
		/// The info-get reply is forwarded to the same manager.
		/// </summary>
		public static void GS_ARTIFACT_INFO_GET_ACK(NkDeserializePacket _kDeserializePacket)
		{
			GS_ARTIFACT_INFO_GET_ACK kPacket = _kDeserializePacket.GetPacket<GS_ARTIFACT_INFO_GET_ACK>();
			NrTSingleton<ArtifactsManager>.Instance.Recv_GS_ARTIFACT_INFO_GET_ACK(kPacket);
		}

		/// <summary>
		/// The experience-up reply is forwarded to the same manager.
		/// </summary>
		public static void GS_ARTIFACT_EXPUP_ACK(NkDeserializePacket _kDeserializePacket)
		{
			GS_ARTIFACT_EXPUP_ACK kPacket = _kDeserializePacket.GetPacket<GS_ARTIFACT_EXPUP_ACK>();
			NrTSingleton<ArtifactsManager>.Instance.Recv_GS_ARTIFACT_EXPUP_ACK(kPacket);

		}
		/// <summary>
		/// The level-up reply is forwarded to the same manager.
		/// </summary>
		public static void GS_ARTIFACT_LEVELUP_ACK(NkDeserializePacket _kDeserializePacket)
		{
			GS_ARTIFACT_LEVELUP_ACK kPacket = _kDeserializePacket.GetPacket<GS_ARTIFACT_LEVELUP_ACK>();
			NrTSingleton<ArtifactsManager>.Instance.Recv_GS_ARTIFACT_LEVELUP_ACK(kPacket);

		}
		 

		// 신수 강화 답변
		public static void GS_SOLDIER_NATUREUPDATE_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The result code is cast to eRESULT. Zero is success, and two named failure codes
			// each show a notice. Any other code is ignored.
			GS_SOLDIER_NATUREUPDATE_SET_ACK kPacket = kDeserializePacket.GetPacket<GS_SOLDIER_NATUREUPDATE_SET_ACK>();
			
			eRESULT eResult = (eRESULT)kPacket.i32Result;
			if(eResult == 0)
			{
				// 내 캐릭터 정보 찾기.
				NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
				// On success the item count and gold are updated from the packet even if the
				// soldier lookup that follows finds nothing.
				if (null == kMyInfo)
					return;

				// 신수강화정보
				NkUserInventory.GetInstance().SetInfo(kPacket.tNeedItem, -1);

				// 소모골드 갱신
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kPacket.i64AfterGold;			

				// Only when the soldier is found is its nature slot updated, its stats recomputed
				// and the related dialogs refreshed.
				NkSoldierInfo pkSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(kPacket.i64SolID);
				if( null != pkSoldierInfo )
				{
					// 용병에 대한 변경정보
					SOLDIER_NATUREUPDATE_INFO kSolNatureUpdateInfo = new SOLDIER_NATUREUPDATE_INFO();

					kSolNatureUpdateInfo.i32SlotID = kPacket.i32SlotID;
					kSolNatureUpdateInfo.i64SolID = kPacket.i64SolID;
					kSolNatureUpdateInfo.i32NatureID = kPacket.i32NatureID;
					kSolNatureUpdateInfo.i32NatureLevel = kPacket.i32NatureLevel;

					// The slot, nature ID and level are wrapped in a SOLDIER_NATUREUPDATE_INFO and
					// applied before UpdateSoldierStatInfo, so the recomputed stats include the
					// new level.
					pkSoldierInfo.SetNatureUpdateInfo(kSolNatureUpdateInfo);
					pkSoldierInfo.UpdateSoldierStatInfo();

					SolNatureUpdateDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLNATUREUPDATE_DLG) as SolNatureUpdateDlg;
					if( null != kDlg )
					{
						kDlg.SetData(pkSoldierInfo, kSolNatureUpdateInfo.i32SlotID);						
					}

					// 신수강화 창을 갱신해 준다.
					SolNatureUpdateMainDlg kMainDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NATURE_UPDATE_MAIN_DLG) as SolNatureUpdateMainDlg;
					if (null != kMainDlg)
					{
						kMainDlg.Refresh(pkSoldierInfo);
					}

					// 용병 교체창 출력 정보 세팅
					SolMilitaryGroupRenew_DLG kMilitaryGRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
					if (null != kMilitaryGRenewDlg)
					{
						// When Get_DemigodMainSoldier returns a soldier for this ID, the renew
						// dialog shows that soldier instead of the upgraded one.
						NkSoldierInfo kMasterSolInfo = kMyInfo.Get_DemigodMainSoldier(pkSoldierInfo.GetSolID());
						if (null != kMasterSolInfo)
							kMilitaryGRenewDlg.ChangeShowSoldier(kMasterSolInfo);
						else
							kMilitaryGRenewDlg.ChangeShowSoldier(pkSoldierInfo);
					}

					// 용병 상세창 정보 세팅
					SolDetailinfoDlg kSolDetailinfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
					if (null != kSolDetailinfoDlg)
						kSolDetailinfoDlg.RefreshSolDetailData(pkSoldierInfo);
				}
			}
			else if(eResult == eRESULT.R_FAIL_SOLDIER_NATUREUPDATE_GOLD)
			{
				// 골드
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1137" ), SYSTEM_MESSAGE_TYPE.EXCLAMATION_MSG);
			}
			else if(eResult == eRESULT.R_FAIL_SOLDIER_NATUREUPDATE_ITEM)
			{
				// %itemname%을 먼저 획득하여야 합니다.
				string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1138");
				// ReplaceParam writes into strFormat the notify text with its itemname parameter
				// replaced by the required item's name.
				string strFormat = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, strText, "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kPacket.i32NeedItemUnique));
				
				Main_UI_SystemMessage.ADDMessage(strFormat, SYSTEM_MESSAGE_TYPE.EXCLAMATION_MSG);
			}
		}
		
		// 신수강화 초기화
		public static void GS_SOLDIER_NATUREUPDATE_RESET_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Only a zero result resets the soldier's nature update list. Other results do
			// nothing.
			GS_SOLDIER_NATUREUPDATE_RESET_NFY kPacket = kDeserializePacket.GetPacket<GS_SOLDIER_NATUREUPDATE_RESET_NFY>();
			if(kPacket.i32Result == 0)
			{
				// 해당용병이 강화리스트를 초기화...

				// 용병 찾기
				NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID( kPacket.i64SolID );
				// The reset is passed the default value of the nature update type enum.
				if( null != kSoldierInfo )
				{
					// 용병 초기화
					kSoldierInfo.InitNatureUpdateInfoList(default(global::GAME.eNATUREUPDATE_TYPE));
				}
			}
		}

		/// <summary>
		/// A positive total means that many records follow and are all read first. Otherwise the
		/// open dialog's list for the requested type is cleared. Type 3 is the battle list; types 0
		/// and 1 also record the newest ID seen.
		/// </summary>
		public static void GS_STORYCHAT_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 스토리 리스트 요청에 대한 답이야~
			GS_STORYCHAT_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCHAT_GET_ACK>();

			int nTotal = kPacket.nTotalNum;
			if(0 < nTotal)
			{
				// Records are read into an array even when the dialog is not open, so the whole
				// packet is consumed either way.
				StoryChat_Info[] kStoryChatInfo = new StoryChat_Info[nTotal];
				for(int i = 0; i < nTotal; ++i)
				{
					kStoryChatInfo[i] = kDeserializePacket.GetPacket<StoryChat_Info>();
				}
				// 갱신된 리스트가 있으염
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					// Only the first record's ID is compared with the stored one, and the larger
					// value is kept.
					if(kPacket.nType == 3)
					{
						// 전투 스토리 리스트
						kStoryChatDlg.SetBattleStoryChatList(kStoryChatInfo);

						// The battle key has no character name in it. Example: stored "120", first
						// record 125 stores "125"; first record 118 leaves "120".
						string LastStoryChatIDKey = "ReplayStoryChatID";
						if(!PlayerPrefs.HasKey(LastStoryChatIDKey))
						{
							PlayerPrefs.SetString(LastStoryChatIDKey, kStoryChatInfo[0].nStoryChatID.ToString());
						}
						else
						{
							string savedLastStoryChatID = PlayerPrefs.GetString(LastStoryChatIDKey);
							// long.Parse expects the decimal string that this handler writes with
							// ToString.
							long savedLastStoryChatIDValue = long.Parse(savedLastStoryChatID);
							if(kStoryChatInfo[0].nStoryChatID > savedLastStoryChatIDValue)
							{
								PlayerPrefs.SetString(LastStoryChatIDKey, kStoryChatInfo[0].nStoryChatID.ToString());
							}
						}
					}
					else
					{
						// 일반, 친구, 길드.	
						kStoryChatDlg.SetStoryChatList(kPacket.nType, kStoryChatInfo);

						if(kPacket.nType == 0)
						{
							// 일반 == 소식
							NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
							if(pkMyPersonInfo == null)
								return;

							string strName = pkMyPersonInfo.GetCharName();
							// The key is prefixed with the character name, so each character on
							// the device keeps its own newest-ID mark.
							string LastStoryChatIDKey = strName + "NewStoryChatID";
							if(!PlayerPrefs.HasKey(LastStoryChatIDKey))
							{
								PlayerPrefs.SetString(LastStoryChatIDKey, kStoryChatInfo[0].nStoryChatID.ToString());
							}
							else
							{
								string savedLastStoryChatID = PlayerPrefs.GetString(LastStoryChatIDKey);
								long savedLastStoryChatIDValue = long.Parse(savedLastStoryChatID);
								if(kStoryChatInfo[0].nStoryChatID > savedLastStoryChatIDValue)
								{
									PlayerPrefs.SetString(LastStoryChatIDKey, kStoryChatInfo[0].nStoryChatID.ToString());
								}
							}
						}
						else if(kPacket.nType == 1)
						{
							// 친구
							NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
							if(pkMyPersonInfo == null)
								return;

							string strName = pkMyPersonInfo.GetCharName();
							// The type-1 key is the character name followed by the guild name,
							// with no suffix. A guild name change therefore starts a new mark.
							strName = strName + NrTSingleton<NewGuildManager>.Instance.GetGuildName();
							if(!PlayerPrefs.HasKey(strName))
							{
								PlayerPrefs.SetString(strName, kStoryChatInfo[0].nStoryChatID.ToString());
							}
							else
							{
								string savedLastStoryChatID = PlayerPrefs.GetString(strName);
								long savedLastStoryChatIDValue = long.Parse(savedLastStoryChatID);
								if(kStoryChatInfo[0].nStoryChatID > savedLastStoryChatIDValue)
								{
									PlayerPrefs.SetString(strName, kStoryChatInfo[0].nStoryChatID.ToString());
								}
							}
						}
					}
				}
			}
			else
			{
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					kStoryChatDlg.InitStoryChatList(kPacket.nType);
				}
			}
		}

		/// <summary>
		/// A non-negative new comment ID is saved per character, and page 1 is re-requested for the
		/// type echoed in the packet. Otherwise, a positive story chat ID re-requests page 1 for
		/// the dialog's current tab and shows a notice.
		/// </summary>
		public static void GS_STORYCHAT_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_STORYCHAT_SET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCHAT_SET_ACK>();
		
			if(0 <= kPacket.nNewLastCommentID)
			{
				NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if(pkMyPersonInfo == null)
					return;

				string strName = pkMyPersonInfo.GetCharName();
				string LastSeenCommentIDKey = strName + "NewCommentID";
				// The last seen comment ID is overwritten unconditionally, unlike the
				// compare-and-keep logic used for story chat IDs.
				PlayerPrefs.SetString(LastSeenCommentIDKey, kPacket.nNewLastCommentID.ToString());

				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					// The page is reset to 1 to match the refresh request sent below.
					kStoryChatDlg.m_nCurrentPage = 1;
				}

				GS_STORYCHAT_GET_REQ kPacket2 = new GS_STORYCHAT_GET_REQ();
				kPacket2.nPersonID = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetPersonID();
				kPacket2.nType = (byte)kPacket.m_nType;
				kPacket2.nPage = 1; // 현재 페이지(갱신이 필요한 경우 1) 
				kPacket2.nPageSize = 4; // 스토리챗번호 내림차순(1), 페이지내 글 수 줄여서(모르고 넘어가는 경우 발생), 좋아요 순서 문제
				kPacket2.nFirstStoryChatID = 0;
				kPacket2.nLastStoryChatID = 0; // 페이지 딱 떨어지게 맞춰주자할때 써주면 됨
				kPacket2.bNextRequest = (byte)0; // 갱신이 필요한 경우 0, 다음 페이지 로딩이 필요한 경우 1

				SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_STORYCHAT_GET_REQ, kPacket2);
			}
			else if(0 < kPacket.m_nStoryChatID)
			{
				// If the story chat dialog is closed, type stays 0.
				byte type = 0;	
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					type = (byte)kStoryChatDlg.m_nCurrentTabInex;
				}
				
				GS_STORYCHAT_GET_REQ kPacket2 = new GS_STORYCHAT_GET_REQ();
				kPacket2.nPersonID = NrTSingleton<NkCharManager>.Instance.GetChar(1).GetPersonID();
				kPacket2.nType = type;
				kPacket2.nPage = 1; // 현재 페이지(갱신이 필요한 경우 1) 
				kPacket2.nPageSize = 4; // 스토리챗번호 내림차순(1), 페이지내 글 수 줄여서(모르고 넘어가는 경우 발생), 좋아요 순서 문제
				kPacket2.nFirstStoryChatID = 0;
				kPacket2.nLastStoryChatID = 0; // 페이지 딱 떨어지게 맞춰주자할때 써주면 됨
				kPacket2.bNextRequest = (byte)0; // 갱신이 필요한 경우 0, 다음 페이지 로딩이 필요한 경우 1
				
				SendPacket.GetInstance().SendObject( eGAME_PACKET_ID.GS_STORYCHAT_GET_REQ, kPacket2);
			
				// The notice is shown after the refresh request has been sent.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "1089" ), SYSTEM_MESSAGE_TYPE.EXCLAMATION_MSG);
			}

		}

		public static void GS_STORYCOMMENT_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_STORYCOMMENT_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCOMMENT_GET_ACK>();

			// A positive total reads that many comment records. Otherwise null is passed, so the
			// detail dialog receives the like flag with no comment list.
			int nTotal = kPacket.nTotalNum;
			if(0 < nTotal)
			{
				StoryComment_Info[] kStoryCommentInfo = new StoryComment_Info[nTotal];
				for(int i = 0; i < nTotal; ++i)
				{
					kStoryCommentInfo[i] = kDeserializePacket.GetPacket<StoryComment_Info>();
				}

				// The comment array is built before the dialog check, so the packet is fully read
				// even when the detail dialog is closed.
				StoryChatDetailDlg kStoryChatDetailDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHATDETAIL_DLG) as StoryChatDetailDlg;
				if(kStoryChatDetailDlg != null)
				{
					kStoryChatDetailDlg.SetStoryCommentList(kPacket.bCanLike, kStoryCommentInfo);
				}
			}
			else
			{
				StoryChatDetailDlg kStoryChatDetailDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHATDETAIL_DLG) as StoryChatDetailDlg;
				if(kStoryChatDetailDlg != null)
				{
					kStoryChatDetailDlg.SetStoryCommentList(kPacket.bCanLike, null);
				}
			}
		}

		public static void GS_STORYCOMMENT_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_STORYCOMMENT_SET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCOMMENT_SET_ACK>();
		
			//상세화면이면 마지막으로 새로고침
			if(0 <= kPacket.nNewLastCommentID)
			{
				// A non-negative new comment ID updates the comment counts with true and reloads
				// the detail list up to that ID. A positive comment ID alone updates the counts
				// with false.
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					kStoryChatDlg.UpdateCommentNumText(true);
				}

				StoryChatDetailDlg kStoryChatDetailDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHATDETAIL_DLG) as StoryChatDetailDlg;
				if(kStoryChatDetailDlg != null)
				{
					kStoryChatDetailDlg.UpdateCommentNumText(true);
					kStoryChatDetailDlg.SetCommentList(kPacket.nNewLastCommentID);
				}
			}
			else if(0 < kPacket.m_nStoryCommentID)
			{
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					kStoryChatDlg.UpdateCommentNumText(false);
				}

				StoryChatDetailDlg kStoryChatDetailDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHATDETAIL_DLG) as StoryChatDetailDlg;
				if(kStoryChatDetailDlg != null)
				{
					kStoryChatDetailDlg.UpdateCommentNumText(false);
				}
			}
		}

		public static void GS_STORYCHATLIKE_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 리스트 요청에 대한 답이야~
			GS_STORYCHATLIKE_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCHATLIKE_GET_ACK>();

			// Unlike the other list handlers, there is no positive-total check here. A total of
			// zero builds an empty array and still passes it to the dialog.
			int nTotal = kPacket.nTotalNum;

			StoryChatLike_Info[] kStoryChatLikeInfo = new StoryChatLike_Info[nTotal];
			for(int i = 0; i < nTotal; ++i)
			{
				kStoryChatLikeInfo[i] = kDeserializePacket.GetPacket<StoryChatLike_Info>();
			}


			// 갱신된 리스트가 있으염
			StoryChatLikeListDlg kStoryChatLikeListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.STORYCHATLIST_DLG) as StoryChatLikeListDlg;
			if(kStoryChatLikeListDlg != null)
			{
				kStoryChatLikeListDlg.SetStoryChatLikeList(kStoryChatLikeInfo);
			}
		}

		public static void GS_STORYCHATLIKE_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_STORYCHATLIKE_SET_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCHATLIKE_SET_ACK>();
		
			// Like counts are refreshed in both story chat dialogs only when the result is 0.
			// Other results are ignored.
			if(kPacket.nResult == 0)
			{
				StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(kStoryChatDlg != null)
				{
					kStoryChatDlg.UpdateLikeNumText();
				}

				StoryChatDetailDlg kStoryChatDetailDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHATDETAIL_DLG) as StoryChatDetailDlg;
				if(kStoryChatDetailDlg != null)
				{
					kStoryChatDetailDlg.UpdateLikeNumText();
				}
			}
		}

		public static void GS_STORYCOMMENT_NEWCOUNT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 기존 카운트와 비교
			GS_STORYCOMMENT_NEWCOUNT_ACK kPacket = kDeserializePacket.GetPacket<GS_STORYCOMMENT_NEWCOUNT_ACK>();

			// The person info is only checked for presence here; its data is not used.
			NrPersonInfoUser pkMyPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if(pkMyPersonInfo == null)
				return;
			
			StoryChatDlg kStoryChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
			if(kStoryChatDlg != null)
			{
				// The friend, guild and replay counts are passed to the open story chat dialog,
				// each together with its matching ID.
				kStoryChatDlg.SetTabNoticeCount(kPacket.nFriendChatCount, kPacket.nFriendChatID, kPacket.nGuildChatCount, kPacket.nGuildChatID, kPacket.nReplayChatCount, kPacket.nReplayChatID);
			}
		}


	}//class NrReceiveGame

}//namespace PROTOCOL
