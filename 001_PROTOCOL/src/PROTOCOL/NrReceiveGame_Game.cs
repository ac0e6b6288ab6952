using System;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using ICSharpCode.SharpZipLib.Zip;
using PROTOCOL;
using GAME;
using TsBundle;
using UnityForms;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		public static void GS_SOLDIER_RECRUIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 모병
			PROTOCOL.GAME.GS_SOLDIER_RECRUIT_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_RECRUIT_ACK>();

			SolRecruitDlg recruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_RECRUIT_DLG) as SolRecruitDlg;

			if (recruitDlg != null)
			{
				recruitDlg.SetRecruitButtonEnable(true);
			}

			SpecialRecruitDlg specialRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;

			if (specialRecruitDlg != null)
			{
				specialRecruitDlg.SetRecruitButtonEnable(true);
				specialRecruitDlg.FinishRecuitState();
			}

			ItemMallDlg.UpdateForm();

			if (recv.i8bPosted == 1)
			{
				NkUserInventory.GetInstance().SetInfo(recv.kItem, -1);
				NoticeIconDlg.SetIcon(ICON_TYPE.TICKET, true);

				if (recruitDlg != null)
				{
					recruitDlg.SetTicketList();
				}

				if (specialRecruitDlg != null)
				{
					specialRecruitDlg.RefreshSpecialRecruitData();
					specialRecruitDlg.FinishRecuitState();
				}

				if (recv.SolCount == 0)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("685"), SYSTEM_MESSAGE_TYPE.WARNING_1);   //"사용 가능한 유닛이 없습니다"
				}
			}

			if (recv.Result != (int)RESULT.RESULT_SUCCESS)
			{
				NrTSingleton<NkClientLogic>.Instance.SetCanOpenTicket(true);

				SolRecruitDlg solRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_RECRUIT_DLG) as SolRecruitDlg;
				if (solRecruitDlg != null)
				{
					solRecruitDlg.DeleteFrontBoxCollider();
				}

				SpecialRecruitDlg specialSolRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
				if (specialSolRecruitDlg != null)
				{
					specialSolRecruitDlg.DeleteFrontBoxCollider();
				}

				ItemMallDlg itemMallDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
				if (itemMallDlg != null) 
					itemMallDlg.DeleteFrontBoxCollider();

				Debug.LogError(string.Format("SOLDIER RECRUIT ERROR ERROR_CODE : {0}", recv.Result));
				return;
			}

			NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if (kPersonInfo == null) return;

			SOLDIER_INFO Item1 = new SOLDIER_INFO();

			SOLDIER_INFO[] SolInfo = new SOLDIER_INFO[recv.SolCount];

			for (int i = 0; i < recv.SolCount; i++)
			{
				SOLDIER_TOTAL_INFO info = kDeserializePacket.GetPacket<SOLDIER_TOTAL_INFO>();

				if (info.SOLINFO.SolPosType == (int)eSLOT_POS.PARTY_SOLDIER)
				{
					NkSoldierInfo kSoldierInfo = kPersonInfo.GetSoldierInfo(info.SOLINFO.SolPosIndex);
					if (kSoldierInfo != null)
					{
						if (kSoldierInfo.IsValid() == false)
						{
							kSoldierInfo.Set(info.SOLINFO);
							kSoldierInfo.SetBattleSkillInfo(info.BATTLESKILLINFO);
						}

						kSoldierInfo.SetReceivedEquipItem(true);
						kSoldierInfo.UpdateSoldierStatInfo();
					}
				}
				else if (info.SOLINFO.SolPosType == (int)eSLOT_POS.SOLDIER_LIST)
				{
					NkReadySolList kSoldierInfoList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					kSoldierInfoList.AddSolInfo(info.SOLINFO, info.BATTLESKILLINFO, true);
				}

				Item1.Set(ref info.SOLINFO);

				if (SolInfo[i] == null)
				{
					SolInfo[i] = new SOLDIER_INFO();
				}

				SolInfo[i].Set(ref info.SOLINFO);

				NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				myChar.SetCharSolGuide(info.SOLINFO.CharKind);
			}

			for (int i = 0; i < recv.SolSubDataCount; i++)
			{
				SOLDIER_SUBDATA subData = kDeserializePacket.GetPacket<SOLDIER_SUBDATA>();
				NkSoldierInfo kSoldierInfo = kPersonInfo.GetSoldierInfoFromSolID(subData.nSolID);

				if (kSoldierInfo == null)
					continue;

				kSoldierInfo.SetSolSubData(subData.nSubDataType, subData.nSubDataValue);
			}

			SolRecruitAfter(Item1, SolInfo, (int)recv.SolCount, (int)recv.RecruitType, recv.kItem, 1 == recv.i8bPosted);

			COMMON_CONSTANT_Manager common_constant = COMMON_CONSTANT_Manager.GetInstance();
			if (common_constant == null)
				return;

			switch (recv.RecruitType)
			{
				case 0: NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.RECRUIT_SOLDIER, common_constant.GetValue(eCOMMON_CONSTANT.RECRUIT_SOL_GOLD));
					break;
				case 1: NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.RECRUIT_SOLDIER, common_constant.GetValue(eCOMMON_CONSTANT.RECRUIT_SOL_HEART));
					break;
				case (int)RECRUIT_TYPE.SPECIAL_RECRUIT:
					{
						if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.WEEKLY_RECRUIT_TIME) == true)
						{
							NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.WEEKLY_RECRUIT_TIME);
						}

						if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.INVENTORY_TICKET_BOX_DLG) == true)
						{
							NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.INVENTORY_TICKET_BOX_DLG);
						}
					}
					break;
			}

			if(NrTSingleton<ItemMallItemManager>.Instance.IsItemVoucherType((eVOUCHER_TYPE)recv.ui8VoucherType) == true)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetVoucherRefreshTime((eVOUCHER_TYPE)recv.ui8VoucherType, recv.i64ItemMallID, recv.i64RefreshTime);
			}
		}
		
		public static void GS_SOLDIER_EQUIPITEM_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 장비장착
			PROTOCOL.GAME.GS_SOLDIER_EQUIPITEM_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_EQUIPITEM_NFY>();			

			if (recv.Result == (int)RESULT.RESULT_FAIL)
				return;

			const int nSoldierSlotMax = 20;

			int nTotalItemCount = 0;
			for (int i = 0; i < nSoldierSlotMax; ++i)
				nTotalItemCount += recv.nItemCount[i];

			ITEM[] kItemInfo = new ITEM[nTotalItemCount];		// 선택된 아이템들

			for (int i = 0; i < nTotalItemCount; ++i)
			{
				kItemInfo[i] = kDeserializePacket.GetPacket<ITEM>();
			}

			int nItemCount = 0;
			int nStartItemIndex = 0;
			NrCharUser chUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
			if (chUser != null)
			{
				for (int i = 0; i < nSoldierSlotMax; i++)
				{	// 실제 사냥에 참그된 유닛이 아니라면 아이템 장착 되었다라고 보고 받은 아이템을 소모시킨다
					if (recv.SolID[i] == 0)
					{
						nStartItemIndex += recv.nItemCount[i];
						continue;
					}

					bool bEquip = false;		// 착용해야할 장비가 착용되었을경우 다시 ui셋팅해야함.

					NkSoldierInfo kSoldierInfo = chUser.GetPersonInfo().GetSoldierInfoFromSolID(recv.SolID[i]);
					if (kSoldierInfo == null)
					{
						nStartItemIndex += recv.nItemCount[i];
						continue;
					}
					for (int j = 0; j < recv.nItemCount[i]; j++)
					{
						nItemCount = j + nStartItemIndex;

						if (nItemCount < 0 || nItemCount >= nTotalItemCount) break;

						if (kSoldierInfo.SetItem(kItemInfo[nItemCount]) == true)
							bEquip = true;
					}

					nStartItemIndex += recv.nItemCount[i];

					kSoldierInfo.SetReceivedEquipItem(true);
					kSoldierInfo.UpdateSoldierStatInfo();

					if (bEquip)
					{
						if (chUser.GetPersonInfo().GetLeaderSoldierInfo().GetSolID() == recv.SolID[i])
						{
							//로컬유저 대장이라면 대표 캐릭터 외관 변경
							chUser.ChangeEquipItem();
						}

#if UNITY_EDITOR
						Debug.LogWarning("ITEM EQUIP SUCCESS SOLDIER NAME :: " + kSoldierInfo.GetSolName());
#endif
						if (bEquip)
						{
							SolMilitaryGroupRenew_DLG soldierMilitaryGroup = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
							if (soldierMilitaryGroup != null)
							{
								soldierMilitaryGroup.RefreshEquipItem(kSoldierInfo);
							}
						}
					}
				}
			}
		}

		public static void GS_SOLDIER_EQUIPITEM_DURA_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 유닛장비 내구도변경
			PROTOCOL.GAME.GS_SOLDIER_EQUIPITEM_DURA_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SOLDIER_EQUIPITEM_DURA_NFY>();

			int nItemCount = recv.Cnt;

			NkItemDuration[] kItemDuration = new NkItemDuration[nItemCount];

			for (int i = 0; i < nItemCount; i++)
			{
				kItemDuration[i] = kDeserializePacket.GetPacket<NkItemDuration>();
			}

			NrPersonInfoUser kPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

			const int nEquipSlotMax = 6;

			for (int i = 0; i < nItemCount; i++)
			{
				NkSoldierInfo kSoldierInfo = kPersonInfo.GetSoldierInfoFromSolID(kItemDuration[i].m_nSolID);

				if (kSoldierInfo == null)
					continue;

				for (int j = 0; j < nEquipSlotMax; j++)
				{
					if (kSoldierInfo.GetEquipItemInfo().m_kItem[j].GetItemID() <= 0)
						continue;

					if (kSoldierInfo.GetEquipItemInfo().m_kItem[j].GetItemID() != kItemDuration[i].m_nItemID)
						continue;

					kSoldierInfo.GetEquipItemInfo().m_kItem[j].SetDurability(kItemDuration[i].m_nItemDuration);
				}
			}
		}

		public static void GS_ITEM_EQUIP_DURA_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 장착아이템 내구도 변경
			PROTOCOL.GAME.GS_ITEM_EQUIP_DURA_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ITEM_EQUIP_DURA_NFY>();

			ITEM kItem = NkUserInventory.GetInstance().GetItem(recv.i8PosType, recv.i16PosItem);

			if (kItem != null)
			{
				kItem.m_nDurability = recv.i32Durability;
			}

			NkUserInventory.GetInstance().Inventory_Refresh(recv.i8PosType, recv.i16PosItem);
		}

		public static void GS_CLOSE_SESSION_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 접속종료 응답
			kDeserializePacket.GetPacket<PROTOCOL.GAME.CLOSE_SESSION_ACK>();
			BaseNet_Game.GetInstance().Quit();
		}

		public static void GS_NOTICE_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 전체공지
			PROTOCOL.GAME.GS_NOTICE_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_NOTICE_NFY>();
			string textColor = TKString.NEWString(recv.szTextColor);
			string szMsg = TKString.NEWString(recv.Msg);
			string szForWardText = TKString.NEWString(recv.szForWardText);

			if (TKString.StringLength(textColor) == 0)
			{
				if (TKString.StringLength(szForWardText) == 0)
				{
					NrTSingleton<ChatManager>.Instance.PushSystemMsg(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1841"), szMsg, "303");
				}
				else
				{
					//[%NAME] %TEXT 형식
					string kMsg = string.Format("[{0}]", szForWardText);
					NrTSingleton<ChatManager>.Instance.PushSystemMsg(kMsg, szMsg, "303");	//노란색
				}

				//STCONNECTION을 파싱하는 코드 
				if (szMsg.Contains("{@"))
				{
					szMsg = szMsg.Replace("{@U", string.Empty);
					szMsg = szMsg.Replace("}", string.Empty);
				}

				if (Battle.BATTLE != null && Battle.BATTLE.ColosseumObserver == true)
				{//콜로세움 관전에서는 이벤트 공지, 시스템 메세지 제거!
					return;
				}

				if (recv.byChatOnly == 1)
				{
					EventLabel_DLG.Add_EventMessage(szMsg, "1306");
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(szMsg, SYSTEM_MESSAGE_TYPE.WARNING_0);
				}
			}
			else
			{
				if (TKString.StringLength(szForWardText) == 0)
				{
					NrTSingleton<ChatManager>.Instance.PushSystemMsg(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1841"), szMsg, textColor);
				}
				else
				{
					//[%NAME] %TEXT 형식
					string kMsg = string.Format("[{0}]", szForWardText);
					NrTSingleton<ChatManager>.Instance.PushSystemMsg(kMsg, szMsg, textColor);
				}

				//STCONNECTION을 파싱하는 코드 
				if (szMsg.Contains("{@"))
				{
					szMsg = szMsg.Replace("{@U", string.Empty);
					szMsg = szMsg.Replace("}", string.Empty);
				}

				if (Battle.BATTLE != null && Battle.BATTLE.ColosseumObserver == true)
				{//콜로세움 관전에서는 이벤트 공지, 시스템 메세지 제거!
					return;
				}

				if (recv.byChatOnly == 1)
				{
					EventLabel_DLG.Add_EventMessage(szMsg, textColor);
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(szMsg, SYSTEM_MESSAGE_TYPE.WARNING_0, textColor);
				}
			}
		}
		public static void GS_NOTICE_ICON_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 알림 아이콘 표시
			PROTOCOL.GAME.GS_NOTICE_ICON_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_NOTICE_ICON_NFY>();
			NoticeIconDlg.SetIcon((ICON_TYPE)recv.Type, true);

			if (recv.Type == (int)ICON_TYPE.MINE_GIVE_WORKER_REWARD_ITEM)
			{
				MineGuildCurrentStatusInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG) as MineGuildCurrentStatusInfoDlg;

				if (dlg != null)
					dlg.RefreshList();
			}
		}
		
		public static void GS_ENHANCEITEM_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 아이템 강화
			PROTOCOL.GAME.GS_ENHANCEITEM_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ENHANCEITEM_ACK>();			

			bool bShow = true;

			ReduceMainDlg frm2 = null;

			if( recv.Result == (int)eRESULT.SUCC )
			{
				bShow = false;

				switch ((eITEM_UPGRADE_TYPE)recv.UpgradeType)
				{
					case eITEM_UPGRADE_TYPE.ITEM_ENHANCE:
						{
							NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.LeftMoney;

							ItemSkill_Dlg frm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_SKILL_DLG) as ItemSkill_Dlg;
							if (frm != null)
							{
								frm.RefrshData();
							}

							ItemSkillResult_Dlg frm1 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_SKILLRESULT_DLG) as ItemSkillResult_Dlg;
							if (frm1 != null)
							{
								frm1.SetData(recv);
							}
						}
						break;
					case eITEM_UPGRADE_TYPE.ITEM_RELOAD:	//재련
						{
							ReforgeResultDlg frm1 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGE_RESULT) as ReforgeResultDlg;
							frm1.SetData(recv);
						}
						break;
					case eITEM_UPGRADE_TYPE.ITEM_REPAIR:	//수리
						{
							ReduceResultDlg frm1 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGEREPAIR_DLG) as ReduceResultDlg;
							if (frm1 != null)
								frm1.SetResult(recv);

							frm2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.REFORGEREPAIR_MAIN_DLG) as ReduceMainDlg;
							if (frm2 != null)
								frm2.RefreshSelectItemInfo(recv);
						}					
						break;
				}

				NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();
			}

			if (bShow == true)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("9"), SYSTEM_MESSAGE_TYPE.WARNING_1);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ENHANCE", "FAILURE", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
				ReforgeSelectDlg frm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.REFORGESELECT_DLG) as ReforgeSelectDlg;
				if (frm != null)
				{
					frm.closeButton.Visible = true;
				}
			}

			frm2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.REFORGEREPAIR_MAIN_DLG) as ReduceMainDlg;
			if (frm2 != null)
				frm2.SetEnable(true);
		}

		public static void GS_ITEMSKILL_REINFORCE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 룬진화
			PROTOCOL.GAME.GS_ITEMSKILL_REINFORCE_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ITEMSKILL_REINFORCE_ACK>();

			if (recv.RessultType == -100)	// SYSTEM_ERROR
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("9"), SYSTEM_MESSAGE_TYPE.WARNING_1);
			}
			else
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.LeftMoney;

				if (recv.RepairType == (int)DURBILITY_REPAIR_TYPE.RUNE_UPGRADE)
				{
					if (recv.i8AutoMode == 0)
					{
						RuneEvolution_Result_Dlg frm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RUNEEVO_RESULT) as RuneEvolution_Result_Dlg;

						if (frm != null)
						{
							frm.SetItemSkillReinforceData(recv);
						}
					}	
					else
					{
						RuneEvolution_Progress_Dlg frm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RUNEEVOLUTION_PROGRESS_DLG) as RuneEvolution_Progress_Dlg;

						if (frm != null)
						{
							frm.AddResult(recv);
						}
					}			
				}
				else
				{
					ReduceResultDlg frm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.REFORGEREPAIR_DLG) as ReduceResultDlg;
					if (frm != null)
					{
						frm.SetItemrepairResult(recv);
					}

					ReduceMainDlg frm1 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.REFORGEREPAIR_MAIN_DLG) as ReduceMainDlg;
					if (frm1 != null)
					{
						frm1.InitRepairData();
					}
				}
			}
		}

		public static void GS_ACTIVESKILL_REINFORCE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 스킬 진화
			PROTOCOL.GAME.GS_ACTIVESKILL_REINFORCE_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ACTIVESKILL_REINFORCE_ACK>();

			if (recv.RessultType != (int)eACTIVESKILL_REINFORCE_ERROR.SUCCESS)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("9"), SYSTEM_MESSAGE_TYPE.WARNING_1);
			}
			else
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.LeftMoney;

				ActiveSkillReforgeMainDlg mainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACTIVESKILL_REINFORCE) as ActiveSkillReforgeMainDlg;
				if (mainDlg != null)
				{
					mainDlg.UpdateData(recv);
				}

				RuneEvolution_Result_Dlg resultDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RUNEEVO_RESULT) as RuneEvolution_Result_Dlg;
				if (resultDlg != null)
				{
					resultDlg.SetActiveSkillReinforceData(recv);
				}
			}
		}

		public static void GS_REPAIRITEM_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 아이템 수리
			PROTOCOL.GAME.GS_REPAIRITEM_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_REPAIRITEM_ACK>();

			// 성공
			if (recv.Result == (int)eRESULT.SUCC)
			{
			}

		}

		public static void GS_ITEMEVOLUTION_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 아이템 진화 ACK
			PROTOCOL.GAME.GS_ITEMEVOLUTION_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ITEMEVOLUTION_ACK>();

            ItemEvolution_Dlg kItemEvolution_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_EVOLUTION_DLG) as ItemEvolution_Dlg;
			if (kItemEvolution_DLG != null)
			{
				kItemEvolution_DLG.RefreshData();
			}

			if (recv.Result != (int)eRESULT.SUCC)
			{
				if (recv.Result == (int)eRESULT.ITEMEVOLUTION_ZEN)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1096"));
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(string.Format("{0} - {1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("9"), recv.Result), SYSTEM_MESSAGE_TYPE.WARNING_1);
				}
			}
			else
			{
				//인벤
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.LeftMoney;

				//아이템
				CompleteBox_DLG frm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMPLETE_BOX_DLG) as CompleteBox_DLG;
				if (frm != null)
				{
					frm.SetEvolutionResultData(recv);
				}
			}
		}

		public static void GS_SELLITEM_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 아이템 판매
			PROTOCOL.GAME.GS_SELLITEM_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_SELLITEM_ACK>();

			if (recv.Result == (int)eRESULT.SUCC)
			{
				string szInfoMegsval = string.Empty;
				string szNameval = string.Empty;

				string szName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(recv.m_SellItemUnique);

				szNameval = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("354");

				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "DISASSEMBLE", "SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

				long nMyZen = recv.m_lMoney - NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money;

				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.m_lMoney;

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szInfoMegsval, szNameval,
					  "targetname", szName, "count", ANNUALIZED.Convert(nMyZen));
				
				Main_UI_SystemMessage.ADDMessage(szInfoMegsval, SYSTEM_MESSAGE_TYPE.WARNING_4);
			}
		}

		public static void GS_DISASSEMBLEITEM_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 아이템분해
			PROTOCOL.GAME.GS_DISASSEMBLEITEM_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_DISASSEMBLEITEM_ACK>();

			// 성공
			if (recv.Result == (int)eRESULT.SUCC)
			{
				ItemBreakResult_Dlg frm = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BREAKRESULT_DLG) as ItemBreakResult_Dlg;		

				if (frm != null)
				{
					frm.SetResult(recv);
				}				
			}
			else if (recv.Result == (int)eRESULT.EQUIPITEM)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("487"));
			}			
		}

		public static void GS_ITEM_COMPOSE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 유물제작 응답
			PROTOCOL.GAME.GS_ITEM_COMPOSE_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ITEM_COMPOSE_ACK>();

			ItemComposeDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_COMPOSE_DLG) as ItemComposeDlg;

			if (kDlg != null)
			{
				if (recv.m_nResult == (int)RESULT.RESULT_SUCCESS)
				{
					int _Count = kDlg.m_NowSelectItemCount;
					kDlg.ActionCompose(recv.m_CreateItemUnique, _Count);
				}

				kDlg.InitData();
			}			
		}

		public static void GS_CURRENT_MONEY_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Title : 현재 소지금
			PROTOCOL.GAME.GS_CURRENT_MONEY_NFY recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_CURRENT_MONEY_NFY>();

			if (recv.i32Result == (int)eRESULT.SUCC)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = recv.i64CurrnetMoney;

				if (recv.i8CreateType == (int)eCREATE_TYPE.CREATE_TYPE_CHAR_EQUIP_SELL)
				{
					NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().SetEquipSellMoney(0);
				}

				if (recv.i8CreateType == (int)eCREATE_TYPE.CT_SHOP_ITEM_BUY)
				{//아이템 구매 재화 차감
					TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "MARKET", "BUY", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
				}
			}
		}

		public static void GS_CURRENT_CASHINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
		}

		public static void GS_OTHERCHAR_INFO_PERMIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Title : 상대유저정보 ACK
			PROTOCOL.GAME.GS_OTHERCHAR_INFO_PERMIT_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_OTHERCHAR_INFO_PERMIT_ACK>();

			if (recv.Result != (int)eRESULT.SUCC)
			{
				Debug.LogError("NrReceiveGame_Game.cs--GS_OTHERCHAR_INFO_PERMIT_ACK Fail" + recv.Result);
				return;
			}

			DLG_OtherCharDetailInfo otherPersonInfoDlg =
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.OTHER_CHAR_DETAIL_INFO_DLG) as DLG_OtherCharDetailInfo;

			if (otherPersonInfoDlg == null)
				return;
			
			Int64 nPersonId = recv.i64TargetPersonID;
			string strCharName = TKString.NEWString(recv.Name);
			string strIntroMsg = TKString.NEWString(recv.szIntroMsg);
			otherPersonInfoDlg.SetPersonID(nPersonId, strCharName, strIntroMsg);

		}

		public static void GS_LOAD_OTHERCHAR_SOLDIER_BASEINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 상대편 유닛 기본정보 요청에 대한 ACK
			PROTOCOL.GAME.GS_LOAD_OTHERCHAR_SOLDIER_BASEINFO_ACK recv = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_LOAD_OTHERCHAR_SOLDIER_BASEINFO_ACK>();

			if (recv.Result != (int)eRESULT.SUCC)
				return;

			NrSoldierList viewbleSoldierList = new NrSoldierList();

			SOLDIER_INFO sInfo;
			for (int i = 0, loop_cnt = recv.i16SoldierCnt; i < loop_cnt; i++)
			{
				sInfo = kDeserializePacket.GetPacket<SOLDIER_INFO>();
				viewbleSoldierList.SetSoldierInfo(i, sInfo);
			}

			for (int i = 0; i < recv.NumSolSubData; ++i)
			{
				SOLDIER_SUBDATA subData = kDeserializePacket.GetPacket<SOLDIER_SUBDATA>();
				viewbleSoldierList.SetSolSubData(subData);
			}

			DLG_OtherCharDetailInfo otherPersonInfoDlg =
				NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.OTHER_CHAR_DETAIL_INFO_DLG) as DLG_OtherCharDetailInfo;

			if (otherPersonInfoDlg == null)
				return;

			otherPersonInfoDlg.SetSoldierList(viewbleSoldierList);
		}
	}
}
