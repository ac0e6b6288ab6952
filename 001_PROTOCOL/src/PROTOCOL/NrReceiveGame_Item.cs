/*
 * Handles server replies about items on the client. Each static handler reads its packet from the
 * deserializer with GetPacket and then takes one of two routes. Some pass the packet, or the
 * deserializer itself, to a manager singleton (JewelryManager, ItemGachaManager,
 * ItemSocketManager). Others update the player's NrMyCharInfo (money, sub-data, debt state) and
 * refresh whichever dialogs FormsManager returns. Where extra records follow the header in the
 * same stream, they must be read in packet order. Result codes decide between success updates and
 * system messages looked up by notify text key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using ITEM = GAME.ITEM;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		/// <summary>
		/// Reads a header that carries a count, then that many ITEM_EXCHANGE_LIMIT records, and
		/// passes them to the event-item exchange dialog and the time-shop exchange dialog.
		/// </summary>
		public static void GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK kPacket =
				kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK>();

			// Every record is read into a list before any dialog is looked up. The records follow
			// the header in the stream, so they are consumed whether or not a dialog exists. A
			// count of 0 or less reads nothing and adds nothing.
			List<ITEM_EXCHANGE_LIMIT> kLimits = new List<ITEM_EXCHANGE_LIMIT>();
			for (int i = 0; i < kPacket.i16Count; i++)
			{
				kLimits.Add(kDeserializePacket.GetPacket<ITEM_EXCHANGE_LIMIT>());
			}

			// The as cast gives null if GetForm returns nothing or a form of another type. In that
			// case this dialog is skipped, but the time-shop dialog below is still fed.
			EventItem_ExchangDlg form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENTITEM_EXCHANGE_DLG) as EventItem_ExchangDlg;

			if (form != null)
			{
				// The entries read above are handed to the dialog.
				for (int i = 0; i < kPacket.i16Count; i++)
				{
					ITEM_EXCHANGE_LIMIT pPacket = kLimits[i];
					form.AddLimitData(pPacket);
				}

				// ShowUI runs only after every entry has been added, so the dialog opens with the
				// full set.
				form.ShowUI();
			}

			// When both dialogs are open, each gets the same entries read above.
			TimeShopExChange_DLG form2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TIMESHOPEXCHANGE_DLG) as TimeShopExChange_DLG;

			if (form2 != null)
			{
				for (int i = 0; i < kPacket.i16Count; i++)
				{
					ITEM_EXCHANGE_LIMIT limit = kLimits[i];
					// The time-shop dialog takes only the event unique and the limit value, not
					// the whole record.
					form2.AddLimitData(limit.i32EventUnique, limit.i32ExchangeLimit);
				}
			}
		}
		
		/// <summary>
		/// Applies the result of using a material item: it stores the returned sub-data and,
		/// depending on the use mode, refreshes the myth evolution or legend dialog.
		/// </summary>
		public static void GS_ITEM_MATERIAL_USE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ITEM_MATERIAL_USE_ACK kPacket = kDeserializePacket.GetPacket<GS_ITEM_MATERIAL_USE_ACK>();

			// The result is logged on every reply, success or not.
			TsLog.LogWarning("=== GS_ITEM_MATERIAL_USE_ACK - {0}", kPacket.m_i32Result);
			// Only result 0 changes state. Any other result is logged above and nothing is shown
			// to the player.
			if (kPacket.m_i32Result == 0)
			{
				// 0 : 성공
				NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (null == charinfo)
				{
					return;
				}
				else
				{
					// The sub-data type and value from the server are written to the character
					// before any dialog is touched.
					charinfo.SetCharSubData(kPacket.m_i32CharSubDataType, kPacket.m_i32CharSubDataValue);

					if (kPacket.m_bType == (byte)ITEM_MATERIAL_USE_MODE.MODE_MYTH_EVOLUTION)
					{
						// LoadForm is used here rather than GetForm, and the dialog is only used
						// if it comes back as Myth_Evolution_Main_DLG.
						Myth_Evolution_Main_DLG myth_Evolution_Main_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
						if (myth_Evolution_Main_DLG != null)
						{							
							myth_Evolution_Main_DLG.SetEvolution();
													
							// The soldier is looked up in the dialog first.
							NkSoldierInfo sol = myth_Evolution_Main_DLG.GetSoldierInfo(kPacket.i64SolID);

							// The character's own soldier list is used as a fallback only while
							// the gift dialog is showing. Otherwise sol can stay null, and that
							// null is passed to SetBaseSol.
							if (sol == null && NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLGIFT_DLG))
							{
								sol = charinfo.GetSoldierInfoBySolID(kPacket.i64SolID);
							}

							myth_Evolution_Main_DLG.SetBaseSol(sol);
						}
					}
					else if(kPacket.m_bType == (byte)ITEM_MATERIAL_USE_MODE.MODE_MYTH_GRADEUP)
					{						
						// For the grade-up mode, the legend dialog is given the character kind
						// from the packet.
						Myth_Legend_Info_DLG legend = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MYTH_LEGEND_INFO_DLG) as Myth_Legend_Info_DLG;
						if (legend != null)
						{							
							legend.InitSetCharKind(kPacket.i32CharKind);
						}
					}

					// This notice is shown after every successful use, whatever the mode,
					// including modes other than the two handled above.
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("911"), SYSTEM_MESSAGE_TYPE.DAMAGE_HEALTH);
				}
			}

			return;
		}

		//---------------------------------------------------------------------------------------------
		// 상점 구입한 아이템 -> Agit 생산품 교환 받는 버튼 select 회신
		public static void GS_EXCHANGE_AGIT_PRODUCTION_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Character info is checked before the packet is read. If it is null, the handler
			// returns with the packet still unread.
			NrMyCharInfo charinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (null == charinfo)
				return;

			// ReplaceParam fills strResult through ref, so it starts empty.
			string strResult = string.Empty;

			// 패킷
			GS_EXCHANGE_AGIT_PRODUCTION_ACK kPacket = kDeserializePacket.GetPacket<GS_EXCHANGE_AGIT_PRODUCTION_ACK>();

			if (kPacket.i32Result == 0)
			{
				// Only the Select type applies the new money and shows the gained item. Result 0
				// with any other type is only logged.
				if (kPacket.nType == (byte)PROTOCOL.GAME.GS_EXCHANGE_AGIT_PRODUCTION_ACK.eResult.Select)
				{
					// 남은 Money 셋팅
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kPacket.i64AfterMoney;

					// Reflash Msg
					Agit_ProductionDlg hAgitProductionDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_PRODUCTION_DLG) as Agit_ProductionDlg;

					// The production dialog is refreshed only if it is open, with the character
					// unique, item unique and item count from the packet.
					if (hAgitProductionDlg != null)
					{
						// Reflash
						hAgitProductionDlg.ReflashData(kPacket.i32CharUnique, kPacket.itemunique, kPacket.itemnum);
					}

					// 획득 Item 출력
					string strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kPacket.itemunique);
					// The "targetname" and "count" placeholders in the notify text are replaced
					// with the item's name and kPacket.itemnum. For example, an itemnum of 3 puts
					// 3 where the count goes.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("997"),
									  "targetname", strItemName,
									  "count", kPacket.itemnum);
					Main_UI_SystemMessage.ADDMessage(strResult, SYSTEM_MESSAGE_TYPE.NORMAL_MSG);
				}
				else
				{
					TsLog.LogError("GS_EXCHANGE_AGIT_PRODUCTION_ACK : Not Missing");
				}
			}
			else
			{
				TsLog.LogError("GS_EXCHANGE_AGIT_PRODUCTION_ACK : Item Exchang Fail");
			}

			return;
		}
		//---------------------------------------------------------------------------------------------


		//---------------------------------------------------------------------------------------------
		// 주얼 승급
		public static void GS_JEWELRYUPGRADE_EXCHANGE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 패킷
			GS_JEWELRYUPGRADE_EXCHANGE_ACK kPacket = kDeserializePacket.GetPacket<GS_JEWELRYUPGRADE_EXCHANGE_ACK>();

			// The whole packet goes to JewelryManager, which handles the result itself.
			NrTSingleton<JewelryManager>.Instance.Send_GS_JEWELRYUPGRADE_EXCHANGE_ACK(kPacket);
			return;
		}

		//---------------------------------------------------------------------------------------------
		/// 결혼 양피지 수령 버튼 응답
		public static void GS_EXCHANGE_WEDDINGITEM_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 패킷
			GS_EXCHANGE_WEDDINGITEM_ACK kPacket = kDeserializePacket.GetPacket<GS_EXCHANGE_WEDDINGITEM_ACK>();

			// Success refreshes the wedding dialog, if open, and shows the item name and count.
			// Two specific failure codes each show their own notice. Any other result shows
			// nothing.
			if (kPacket.i32Result == (int)MsgResult.ERR_SUCCESS)
			{
				Exchange_WeddingDLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EXCHANGE_WEDDING_DLG) as Exchange_WeddingDLG;
				if (form != null)
				{
					form.Refresh();
				}

				string strResult = string.Empty;
				// The same targetname/count substitution as in the agit handler is used, with the
				// item unique and count from this packet.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
								 "targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kPacket.i32ItemUnique),
								 "count", kPacket.i32ItemNum);
				Main_UI_SystemMessage.ADDMessage(strResult);
			}
			else if (kPacket.i32Result == (int)MsgResult.Marriage_Present_none_received_DATE)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("606"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			}
			else if (kPacket.i32Result == (int)MsgResult.Marriage_Present_none_received_DATE_IS_NOT)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1076"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			}

			return;
		}

		//---------------------------------------------------------------------------------------------

		public static void GS_POPUP_EVENT_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 패킷
			GS_POPUP_EVENT_INFO_GET_ACK kPacket = kDeserializePacket.GetPacket<GS_POPUP_EVENT_INFO_GET_ACK>();

			// A direct cast is used here, so a form of another type throws instead of giving null
			// as the as casts elsewhere do.
			EventPopUp_Dlg dlg = (EventPopUp_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_POPUP_DLG);

			// Returning here leaves the trailing Challenge_Data records unread; they are only read
			// while the dialog exists.
			if (dlg == null)
				return;

			// The registration date is set before any challenge record is added.
			dlg.SetMyDatePoints(kPacket.i64RegDate);

			// i32SubCount Challenge_Data records follow the header. Each is read and handed to the
			// dialog in stream order.
			for (int i = 0; i < kPacket.i32SubCount; ++i)
			{
				Challenge_Data challengeData = kDeserializePacket.GetPacket<Challenge_Data>();

				dlg.SetChallengeData(challengeData);
			}
		}

		//---------------------------------------------------------------------------------------------


		public static void GS_ITEMEXCHANGE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ITEMEXCHANGE_ACK kGS_ITEMXCHANGE_ACK = kDeserializePacket.GetPacket<GS_ITEMEXCHANGE_ACK>();

			// The exchange dialog is refreshed before the result is looked at, so it refreshes on
			// success, on failure and even when the packet is null.
			ItemExchange_Dlg itemexchange_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMEXCHANGE_DLG) as ItemExchange_Dlg;
			if (itemexchange_dlg != null)
			{
				itemexchange_dlg.RefreshData();
			}

			if (kGS_ITEMXCHANGE_ACK == null)
			{
				return;
			}

			// Money and full-inventory failures each get their own notice. Any other failure shows
			// a generic text followed by the raw code, for example "text - 5" for code 5.
			if (kGS_ITEMXCHANGE_ACK.Result != (byte)eRESULT.SUCC)
			{
				if (kGS_ITEMXCHANGE_ACK.Result == (byte)eRESULT.R_FAIL_MONEY)
				{
					Main_UI_SystemMessage.ADDMessage(string.Format("{0}", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46")), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				}
				else if (kGS_ITEMXCHANGE_ACK.Result == (byte)eRESULT.R_FAIL_INVENTORY_FULL)
				{
					Main_UI_SystemMessage.ADDMessage(string.Format("{0}", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("606")), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(string.Format("{0} - {1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("678"), kGS_ITEMXCHANGE_ACK.Result), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				}
			}
			else
			{
				// Money is replaced with the LeftMoney value sent by the server, not worked out
				// locally from a price.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kGS_ITEMXCHANGE_ACK.LeftMoney;

				// The completion box gets the whole packet to show what the exchange produced.
				CompleteBox_DLG completeBox_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COMPLETE_BOX_DLG) as CompleteBox_DLG;
				if (completeBox_Dlg != null)
					completeBox_Dlg.SetExchangeResultData(kGS_ITEMXCHANGE_ACK);
			}
		}

		public static void GS_ITEMJEWELRYBREAK_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 패킷
			GS_ITEMJEWELRYBREAK_ACK kPacket = kDeserializePacket.GetPacket<GS_ITEMJEWELRYBREAK_ACK>();

			// The packet is forwarded unchanged and JewelryManager handles its result.
			NrTSingleton<JewelryManager>.Instance.Send_GS_ITEMJEWELRYBREAK_ACK(kPacket);
			return;
		}
		
		public static void GS_JEWELRY_SKILLREINFORCE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// 패킷
			GS_JEWELRY_SKILLREINFORCE_ACK kPacket = kDeserializePacket.GetPacket<GS_JEWELRY_SKILLREINFORCE_ACK>();

			// As with the other jewelry replies, the packet is forwarded without any checks here.
			NrTSingleton<JewelryManager>.Instance.Send_GS_JEWELRY_SKILLREINFORCE_ACK(kPacket);
			return;
		}

		// 재정난 아이템 사용으로 인한 재정난 상태
        public static void GS_PERSON_DEBT_STATE_NFY(NkDeserializePacket kDeserializePacket)
        {			
			// 패킷
			GS_PERSON_DEBT_STATE_NFY kPacket = kDeserializePacket.GetPacket<GS_PERSON_DEBT_STATE_NFY>();

			// A null packet or missing character info leaves the current debt state as it is.
			if (kPacket == null)
				return;

			NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (MyCharInfo == null)
				return; 

			// The byte is cast straight to eDEBT_STATE with no range check, so any value the
			// server sends is stored as is. The update handler below applies the same assignment.
			MyCharInfo.DebtState = (global::GAME.eDEBT_STATE)kPacket.i8DebtState;
        }

		// 재정난 아이템 사용으로 인한 재정난 상태
        public static void GS_PERSON_DEBT_STATE_UPDATE_ACK(NkDeserializePacket kDeserializePacket)
        {
			// 패킷
			GS_PERSON_DEBT_STATE_UPDATE_ACK kPacket = kDeserializePacket.GetPacket < GS_PERSON_DEBT_STATE_UPDATE_ACK>();

			if (kPacket == null)
				return;
			
			NrMyCharInfo MyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (MyCharInfo == null)
				return;

			// Applies the same debt-state assignment as the notify handler, here in reply to an
			// update request.
			MyCharInfo.DebtState = (global::GAME.eDEBT_STATE)kPacket.i8DebtState;
        }

		public static void GS_ITEM_GACHA_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The deserializer itself is passed, so ItemGachaManager reads the packet; each of the
			// three gacha handlers works this way.
			NrTSingleton<ItemGachaManager>.Instance.Recv_GS_ITEM_GACHA_ACK(kDeserializePacket);
		}

		public static void GS_ITEM_GACHA_RANKING_ACK(NkDeserializePacket kDeserializePacket)
		{
			NrTSingleton<ItemGachaManager>.Instance.Recv_GS_ITEM_GACHA_RANKING_ACK(kDeserializePacket);
		}

		public static void GS_GACHA_MILEAGE_ACK(NkDeserializePacket kDeserializePacket)
		{
			NrTSingleton<ItemGachaManager>.Instance.Recv_GS_GACHA_MILEAGE_ACK(kDeserializePacket);
		}

		// 소켓 장착/해제 요청 응답
		public static void GS_ITEMSOCKET_EQUIP_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_ITEMSOCKET_EQUIP_ACK kPacket = DeserializePacket.GetPacket<GS_ITEMSOCKET_EQUIP_ACK>();

			// Equip, unequip and unlock replies are all forwarded unchanged to ItemSocketManager.
			NrTSingleton<ItemSocketManager>.Instance.Send_GS_ITEMSOCKET_EQUIP_ACK(kPacket);
		}

		// 소켓 슬롯 해제 요청 응답
		public static void GS_ITEMSOCKET_UNEQUIP_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_ITEMSOCKET_UNEQUIP_ACK kPacket = DeserializePacket.GetPacket<GS_ITEMSOCKET_UNEQUIP_ACK>();

			NrTSingleton<ItemSocketManager>.Instance.Send_GS_ITEMSOCKET_UNEQUIP_ACK(kPacket);
		}

		// 소켓 슬롯 잠금 요청 응답
		public static void GS_ITEMSOCKET_UNLOCK_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_ITEMSOCKET_UNLOCK_ACK kPacket = DeserializePacket.GetPacket<GS_ITEMSOCKET_UNLOCK_ACK>();

			NrTSingleton<ItemSocketManager>.Instance.Send_GS_ITEMSOCKET_UNLOCK_ACK(kPacket);
		}


		/// <summary>
		/// Handles the reply to opening a box item. It picks a result dialog from the box's item
		/// attributes and type, or on failure shows a message for the result code, then closes the
		/// box dialogs.
		/// </summary>
		public static void GS_BOX_USE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_BOX_USE_ACK kGS_BOX_USE_ACK = kDeserializePacket.GetPacket<GS_BOX_USE_ACK>();
			if (kGS_BOX_USE_ACK.m_nResult == 0)
			{
				// Finds the first of the 12 added-item slots whose item unique is 0 or less. If
				// that is slot 0, nothing was added: the box dialog closes, a notice is shown, and
				// the return skips the closes at the end. Otherwise the loop stops at the first
				// empty slot; for example, slots 0 and 1 filled and slot 2 empty stops at i = 2.
				// If all 12 slots are filled, the loop simply runs out.
				for (int i = 0; i < 12; ++i)
				{
					if (0 < kGS_BOX_USE_ACK.m_caAddItem[i].m_nItemUnique)
						continue;
					if (i == 0)
					{
						// 사용하면 사라지는 주머나 상자를 처리합니다.
						NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_DLG);

						string strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("44");
						Main_UI_SystemMessage.ADDMessage(strResult, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						return;
					}
					break;
				}

				// The branch is chosen from the used box's own item unique (m_lUnique), not from
				// the items it gave.
				ITEMINFO iteminfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(kGS_BOX_USE_ACK.m_lUnique);
				if (null != iteminfo)
				{
					if (iteminfo.IsItemATB(16L))
					{
						// Within the 16 attribute, the 16384 attribute selects the rare-random
						// dialog. Otherwise only the POSSESSION_ALL open mode updates dialogs, and
						// other modes do nothing here.
						if (iteminfo.IsItemATB(16384L))
						{
							Item_Box_RareRandom_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_BOX_RESULT_POSSESSION_DLG) as Item_Box_RareRandom_Dlg;
							if (null != dlg)
							{
								// The rare-random dialog gets only the first added item and its
								// count, along with the item count from the packet.
								dlg.Set_Item_Complete(kGS_BOX_USE_ACK.m_caAddItem[0], kGS_BOX_USE_ACK.m_naAddItemNum[0], kGS_BOX_USE_ACK.m_nItemNum);
							}
						}
						else
						{
							if (kGS_BOX_USE_ACK.m_byAllOpen == (byte)GACHA_POSSESSION_TYPE.POSSESSION_ALL)
							{
								// 소유형
								ItemBoxContinue_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMBOXCONTINUE_DLG) as ItemBoxContinue_Dlg;
								if (null != dlg)
								{
									dlg.RefreshData(kGS_BOX_USE_ACK);
								}

								Item_Box_Random_Result_Dlg dlg2 = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BOX_RESULT_RANDOM_DLG) as Item_Box_Random_Result_Dlg;
								if (null != dlg2)
								{
									dlg2.SetData(kGS_BOX_USE_ACK);
								}
							}
						}
					}
					else if (NrTSingleton<ItemManager>.Instance.isItemInstantExchange(kGS_BOX_USE_ACK.m_lUnique))
					{
						// The instant-exchange and gacha branches build the same result list and
						// differ only in the SHOW_TYPE passed to the continue dialog.
						Item_Box_Random_Result_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BOX_RESULT_RANDOM_DLG) as Item_Box_Random_Result_Dlg;
						if (null != dlg)
						{
							List<ITEM> kList = new List<ITEM>();
							for (int i = 0; i < 12; ++i)
							{
								// Slots with a unique or a count of 0 or less are skipped, so the
								// list holds only granted items and may be empty.
								if (0 >= kGS_BOX_USE_ACK.m_nGetItemUnique[i] ||
									0 >= kGS_BOX_USE_ACK.m_nGetItemNum[i])
									continue;

								ITEM temp = new ITEM();
								temp.m_nItemUnique = kGS_BOX_USE_ACK.m_nGetItemUnique[i];
								temp.m_nItemNum = kGS_BOX_USE_ACK.m_nGetItemNum[i];

								kList.Add(temp);
							}

							dlg.SetData(kList.ToArray());
						}

						// The request item is rebuilt from the box's unique, count and inventory
						// position. If IsValid accepts it, the continue dialog is set up with it;
						// otherwise the continue dialog is closed.
						ITEM tempRequestItem = new ITEM();
						tempRequestItem.m_nItemUnique = kGS_BOX_USE_ACK.m_lUnique;
						tempRequestItem.m_nItemNum = kGS_BOX_USE_ACK.m_nItemNum;
						tempRequestItem.m_nPosType = kGS_BOX_USE_ACK.m_byPosType;
						tempRequestItem.m_nItemPos = kGS_BOX_USE_ACK.m_shPosItem;

						ItemBoxContinue_Dlg itemBoxDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMBOXCONTINUE_DLG) as ItemBoxContinue_Dlg;
						if (null != itemBoxDlg)
						{
							if (tempRequestItem.IsValid())
							{
								itemBoxDlg.SetItemData(tempRequestItem, ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_INSTANTEXCHANGE);
							}
							else
							{
								itemBoxDlg.Close();
							}
						}
					}
					else if(NrTSingleton<ItemManager>.Instance.IsItemGacha(kGS_BOX_USE_ACK.m_lUnique)) //아이템 가챠
					{		
						// Same flow as the instant-exchange branch, but the continue dialog is
						// given ITEM_ITEMGACHA.
						Item_Box_Random_Result_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_BOX_RESULT_RANDOM_DLG) as Item_Box_Random_Result_Dlg;
						if (null != dlg)
						{
							List<ITEM> kList = new List<ITEM>();
							for (int i = 0; i < 12; ++i)
							{
								if (0 >= kGS_BOX_USE_ACK.m_nGetItemUnique[i] ||
									0 >= kGS_BOX_USE_ACK.m_nGetItemNum[i])
									continue;

								ITEM temp = new ITEM();
								temp.m_nItemUnique = kGS_BOX_USE_ACK.m_nGetItemUnique[i];
								temp.m_nItemNum = kGS_BOX_USE_ACK.m_nGetItemNum[i];

								kList.Add(temp);
							}

							dlg.SetData(kList.ToArray());
						}

						ITEM tempRequestItem = new ITEM();
						tempRequestItem.m_nItemUnique = kGS_BOX_USE_ACK.m_lUnique;
						tempRequestItem.m_nItemNum = kGS_BOX_USE_ACK.m_nItemNum;
						tempRequestItem.m_nPosType = kGS_BOX_USE_ACK.m_byPosType;
						tempRequestItem.m_nItemPos = kGS_BOX_USE_ACK.m_shPosItem;

						ItemBoxContinue_Dlg itemBoxDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMBOXCONTINUE_DLG) as ItemBoxContinue_Dlg;
						if (null != itemBoxDlg)
						{
							if (tempRequestItem.IsValid())
							{
								itemBoxDlg.SetItemData(tempRequestItem, ItemBoxContinue_Dlg.SHOW_TYPE.ITEM_ITEMGACHA);
							}
							else
							{
								itemBoxDlg.Close();
							}
						}									
					}
				}
			}
			else
			{
				// Each failure code maps to its own notice.
				switch ((eRESULT)kGS_BOX_USE_ACK.m_nResult)
				{
					case eRESULT.R_FAIL_ITEM:
						string strResult = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2060");
						Main_UI_SystemMessage.ADDMessage(strResult, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						break;
					case eRESULT.R_ITEM_LOW_LEVEL:
						string strResult2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("356");
						Main_UI_SystemMessage.ADDMessage(strResult2, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						break;
					case eRESULT.R_ITEM_HIGH_LEVEL:
						string strResult3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("483");
						Main_UI_SystemMessage.ADDMessage(strResult3, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						break;
					case eRESULT.R_BOX_NOT_ARRAY_INDEX:
						// This code and unknown codes are shown as debug messages, not as notify
						// text.
						string strResult4 = "Box Item Not Array Index";
						Main_UI_SystemMessage.ADDMessage(strResult4, SYSTEM_MESSAGE_TYPE.DEBUG_MSG);
						break;
					case eRESULT.R_FAIL_INVENTORY_FULL:
						string strResult5 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
						Main_UI_SystemMessage.ADDMessage(strResult5, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						break;                    
					case eRESULT.R_FAIL_INVENTORY_FULL_TICKET:
						string strFail = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773");
						Main_UI_SystemMessage.ADDMessage(strFail, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
						break;
					case eRESULT.R_ITEM_NUM:
						// 아이템 개수가 조건에 부합하지않습니다.
						NrTSingleton<ItemManager>.Instance.CheckBoxNeedItem(kGS_BOX_USE_ACK.m_lUnique, false, true);
						break;
					case eRESULT.R_FAIL_INVENTORY_FULL_SENDMAIL_REWARD:	// 아이템 인벤이 꽉차서 보상을 지급받지 못했다
						string strResult6 = string.Empty;
						// Fills the box's name and m_nItemNum into the mail-reward notice.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strResult6, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("601"),
							"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kGS_BOX_USE_ACK.m_lUnique),
							"count", kGS_BOX_USE_ACK.m_nItemNum);
						Main_UI_SystemMessage.ADDMessage(strResult6, SYSTEM_MESSAGE_TYPE.REWARD_IMPORTENT);
						break;
					default:
						// The raw code is appended to the text, for example "Box Item Result = 7".
						string strResult7 = "Box Item Result = " + kGS_BOX_USE_ACK.m_nResult;
						Main_UI_SystemMessage.ADDMessage(strResult7, SYSTEM_MESSAGE_TYPE.DEBUG_MSG);
						break;
				}
				// On failure, three box dialogs are closed once the message is queued.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_DLG);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_POSSESSION_DLG);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_RANDOM_DLG);
			}

			// 아이템 박스
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_POSSESSION_DLG);
			// On both paths, unless the early return in the scan was taken, the possession and
			// random box dialogs are closed last.
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ITEM_BOX_RANDOM_DLG);
			return;
		}

		public static void GS_ITEMMALL_BOX_TRADE_ACK(NkDeserializePacket kDeserializePacket)
		{

		}

	}
}
