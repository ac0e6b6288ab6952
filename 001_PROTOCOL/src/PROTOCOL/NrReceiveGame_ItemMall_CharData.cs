/*
 * Handles game-server acknowledgements and notifications for the item mall, free recruiting,
 * pop-up shops and banners, character sub, detail, month and week data, activity points, path
 * finding and movement, and soldier compose results. Each handler reads a header packet from the
 * NkDeserializePacket and then reads, one after another, the sub-records whose counts that header
 * carries, so the read order has to match the order the records were written in. The records go
 * into singleton managers or the player's NrMyCharInfo, and then any dialog FormsManager reports
 * as existing is refreshed. The item mall list can span several packets: the packet flagged bStart
 * clears the stored data, and the packet flagged bEnd triggers RefreshItemMallData.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{

		/// <summary>
		/// 아이템 상점 리스트 정보 Acknoledge
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_ITEMMALL_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The header comes first, and every later GetPacket call takes the next record from
			// the same stream. The six loops below read base data, mall data, buy counts, voucher
			// data, regular shop data and open data in that order, so reordering or skipping a
			// loop would misread every record after it.
			GS_ITEMMALL_INFO_ACK GS_PACKET = kDeserializePacket.GetPacket<GS_ITEMMALL_INFO_ACK>();
			// Only the first packet of a batch clears the stores, so the batch replaces the
			// earlier contents. Packets without bStart add to what earlier packets in the batch
			// already stored.
			if (GS_PACKET.bStart == true)
			{
				NrTSingleton<ItemMallItemManager>.Instance.ClearItemMallData();

				NrTSingleton<ItemMallItemManager>.Instance.ClearItemMallItemBaseData();

				// The voucher refill time is taken from the header only on a bStart packet, and
				// the voucher list is emptied there so the voucher records later in the batch
				// start from nothing.
				NrTSingleton<ItemMallItemManager>.Instance.VoucherRefillTime = GS_PACKET.i32VoucherRefillTime;
				NrTSingleton<ItemMallItemManager>.Instance.ClearItemVoucherData();

				// 상시상점 정보 초기화
				NrTSingleton<ItemMallItemManager>.Instance.ClearItemMallOpenData();

				// 상시상점 아이템 정보 초기화.
				NrTSingleton<ItemMallItemManager>.Instance.ClearItemRegularData();
			}

			int i = 0;
			// A count of zero skips the loop and reads nothing for this section. The counter is
			// shared by all the loops and reset by each one.
			for (i = 0; i < GS_PACKET.i16BaseCount; i++)
			{
				ITEMMALL_ITEM_BASE_DATA ITEMMALL_ITEM_BASE_DATA = kDeserializePacket.GetPacket<ITEMMALL_ITEM_BASE_DATA>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemMallItemBaseData(ITEMMALL_ITEM_BASE_DATA);
			}

			// RefreshItemMallData runs once the base records of this packet are added but before
			// its ITEMMALL_DATA records are read below.
			if (GS_PACKET.bEnd == true)
			{
				NrTSingleton<ItemMallItemManager>.Instance.RefreshItemMallData();
			}

			for (i = 0; i < GS_PACKET.i16Count; i++)
			{
				ITEMMALL_DATA ITEMMALL_INFO = kDeserializePacket.GetPacket<ITEMMALL_DATA>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemMallData(ITEMMALL_INFO);
			}

			// Buy counts are cleared only when this is the first packet of a batch and i8Login is
			// 1. In every other case the buy count records below are added to the counts already
			// held.
			if (GS_PACKET.bStart == true && GS_PACKET.i8Login == 1)
			{
				NrTSingleton<ItemMallItemManager>.Instance.ClearItemMallBuyCount();
			}

			// Each buy count record is passed on as its mall id and count, not as the whole
			// record.
			for (i = 0; i < GS_PACKET.i16BuyCount; i++)
			{
				ITEMMALLBUYCOUNT_INFO kBuyCountInfo = kDeserializePacket.GetPacket<ITEMMALLBUYCOUNT_INFO>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemMallBuyCountInfo(kBuyCountInfo.i64ItemMallID, kBuyCountInfo.i32BuyCount);
			}

			for (i = 0; i < GS_PACKET.i16ItemVoucherDataCount; i++)
			{
				ITEM_VOUCHER_DATA kItemVoucherData = kDeserializePacket.GetPacket<ITEM_VOUCHER_DATA>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemVoucherData(kItemVoucherData);
			}

			for (i = 0; i < GS_PACKET.i16ItemRegularDataCount; i++)
			{
				ITEM_REGULARSHOP_DATA kItemRegularData = kDeserializePacket.GetPacket<ITEM_REGULARSHOP_DATA>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemRegularData(kItemRegularData);
			}

			for (i = 0; i < GS_PACKET.i16OpenCount; i++)
			{
				ITEMMALL_OPEN_DATA kItemMallOpenData = kDeserializePacket.GetPacket<ITEMMALL_OPEN_DATA>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemMallOpenData(kItemMallOpenData);
			}

			// An already visible mall dialog is only re-rendered with SetShowData. When it is not
			// visible, it is loaded and shown only if the server set bShowDLG. A nonzero
			// i32ItemMallMode wins over the type: with mode 0 the dialog opens on the tab given by
			// i32ItemMallType, and with mode 2 it opens in that mode and the type is ignored.
			ItemMallDlg ItemShopDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			if (ItemShopDlg != null && ItemShopDlg.Visible == true)
			{
				ItemShopDlg.SetShowData();
			}
			else if (GS_PACKET.bShowDLG == true)
			{
				ItemShopDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
				if (ItemShopDlg != null)
				{
					if (GS_PACKET.i32ItemMallMode != 0)
					{
						ItemShopDlg.SetShowMode((ItemMallDlg.eMODE)GS_PACKET.i32ItemMallMode, false);
					}
					else
					{
						ItemShopDlg.SetShowType((global::GAME.eITEMMALL_TYPE)GS_PACKET.i32ItemMallType);
					}
					ItemShopDlg.Show();
				}
			}

			//의상실은 창이 열려 있으면 뒤에 캐릭터 보이지 않게
			CostumeRoom_Dlg CostumeRoom_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
			// Each link of the chain is checked because the costume dialog can exist before its
			// viewer or character setter has been created.
			if (CostumeRoom_Dlg != null && CostumeRoom_Dlg._costumeViewerSetter != null && CostumeRoom_Dlg._costumeViewerSetter._costumeCharSetter != null)
			{
				CostumeRoom_Dlg._costumeViewerSetter._costumeCharSetter.VisibleChar(false);
			}

			// RKT의상 창이 열려 있으면 뒤에 캐릭터 보이지 않게
			CharFlyDlg RKT_CostumeRoom_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
			// The fly dialog is handled the same way as the costume room: its character is hidden
			// only when its view processor exists.
			if (RKT_CostumeRoom_Dlg != null && RKT_CostumeRoom_Dlg.m_charViewProcessor != null)
			{
				RKT_CostumeRoom_Dlg.m_charViewProcessor.SetVisibleChar(false);
			}

			// The guild and character change dialogs are closed on every item mall info packet,
			// whether or not the mall dialog was shown.
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.GUILD_DLG);
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.CHARCHANGE_MAIN_DLG);
		}


		/// <summary>
		/// 부대 무료 가챠 요청 Acknoledge
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_ITEMMALL_FREE_TRADE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The recruit buttons are re-enabled and the Trading flag cleared before the result is
			// checked, so a failed trade also unlocks the recruit UI.
			GS_ITEMMALL_FREE_TRADE_ACK GS_PACKET = kDeserializePacket.GetPacket<GS_ITEMMALL_FREE_TRADE_ACK>();

			// 가챠 연출 완료 후 성공시까자
			SolRecruitDlg solRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_RECRUIT_DLG) as SolRecruitDlg;
			if (solRecruitDlg != null)
			{
				solRecruitDlg.SetRecruitButtonEnable(true);
			}

			// 한정 UR 소환
			SpecialRecruitDlg specialRecruitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;
			if (specialRecruitDlg != null)
			{
				specialRecruitDlg.SetRecruitButtonEnable(true);
				// The limited-recruit data is refreshed here and again at the end on success, so a
				// failed result still gets one refresh.
				specialRecruitDlg.RefreshSpecialRecruitData();
			}

			// The result and recruit type are logged only when running in the editor.
			if (NrTSingleton<NrPlatform>.Instance.IsEditor == true)
				TsLog.LogWarning(" GS_ITEMMALL_FREE_TRADE_ACK ==== [ {0} ] [ {1} ] ", GS_PACKET.m_nResult, GS_PACKET.RecruitType);

			NrTSingleton<ItemMallItemManager>.Instance.Trading = false;

			// On any failure, ticket opening is allowed again. Only the two result codes below
			// show a notify message, and other failures return without a message. In every failure
			// case the soldier record is never read.
			if (GS_PACKET.m_nResult != (int)eRESULT.R_SUCCESS)
			{
				//Result false 로 메세지가 나갈경우 처리를 해주도록 한다. 
				NrTSingleton<NkClientLogic>.Instance.SetCanOpenTicket(true);

				switch (GS_PACKET.m_nResult)
				{
					case (int)eRESULT.R_ADMIN_USER_BLAME_ITEM_SHOP_NEWCASH_CASH:
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507"));
						break;

					case (int)eRESULT.R_ADMIN_USER_BLAME_ITEM_SHOP_NEWCASH_EVENT_CASH:
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
						break;
				}

				return;
			}

			// Without the ally person info there is nowhere to place the recruited soldier, so the
			// handler stops after the flags above have been reset.
			NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)GameServerCharType.GSCT_ALLY);
			if (userInfo == null)
			{
				return;
			}

			global::GAME.SOLDIER_INFO SOLDIER_KIND = new global::GAME.SOLDIER_INFO();
			// On success the full soldier record comes right after the header, ahead of the
			// sub-data records.
			global::GAME.SOLDIER_TOTAL_INFO SOLDIER_INFO = kDeserializePacket.GetPacket<global::GAME.SOLDIER_TOTAL_INFO>();

			// A soldier placed in the guild position goes into the slot at SolPosIndex. The slot
			// is filled from the packet only when it is not already valid, but it is marked as
			// having received equipment and its stats are recalculated either way. A soldier in
			// any other position is added to the ready list.
			if (SOLDIER_INFO.SOLINFO.SolPosType == (int)global::GAME.eSOLPOS_TYPE.GUILD)
			{
				NkSoldierInfo SoldierInfo = userInfo.GetSoldierInfo(SOLDIER_INFO.SOLINFO.SolPosIndex);
				if (SoldierInfo != null)
				{
					if (!SoldierInfo.IsValid())
					{
						SoldierInfo.Set(SOLDIER_INFO.SOLINFO);
						SoldierInfo.SetBattleSkillInfo(SOLDIER_INFO.BATTLESKILLINFO);
					}

					SoldierInfo.SetReceivedEquipItem(true);
					SoldierInfo.UpdateSoldierStatInfo();
				}
			}
			else
			{
				NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				kReadySolList.AddSolInfo(SOLDIER_INFO.SOLINFO, SOLDIER_INFO.BATTLESKILLINFO, true);
			}

			// SOLDIER_KIND takes a copy of the soldier info that is handed to SolRecruitAfter
			// below.
			SOLDIER_KIND.Set(ref SOLDIER_INFO.SOLINFO);

			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			// 병종 도감 갱신
			myCharInfo.SetCharSolGuide(SOLDIER_INFO.SOLINFO.CharKind);

			// Every sub-data record is read even when its soldier is not found, which keeps the
			// stream aligned for the account-level values that follow in the header.
			for (int i = 0; i < GS_PACKET.SolSubDataCount; i++)
			{
				global::GAME.SOLDIER_SUBDATA pkSubData = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();

				// The soldier is looked up by its id here, not by slot, so the records can update
				// any soldier the user owns.
				NkSoldierInfo soldierInfo = userInfo.GetSoldierInfoFromSolID(pkSubData.nSolID);
				if (soldierInfo == null)
				{
					continue;
				}

				soldierInfo.SetSolSubData(pkSubData.nSubDataType, pkSubData.nSubDataValue);
			}

			// This reports one recruited soldier of the given recruit type, and the other optional
			// arguments are left empty.
			SolRecruitAfter(SOLDIER_KIND, null, 1, GS_PACKET.RecruitType, null, false, null);

			// 계정 공용 SubData 셋팅
			myCharInfo.SetCharSubData(GS_PACKET.SubDataType, GS_PACKET.SubDataValue);

			// The refresh runs again so the limited-recruit dialog picks up the account sub-data
			// set just above.
			if (specialRecruitDlg != null)
			{
				specialRecruitDlg.RefreshSpecialRecruitData();
			}
		}




		/// <summary>
		/// GS_ITEMMALL_PERIOD_ITEM_GET_ACK (최근 아이템. 기간제 아이템 얻기)
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_ITEMMALL_PERIOD_ITEM_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Only failures are handled here. Two known codes produce an error log, a missing item
			// shows notify text 1071 without a log, and the other results are logged only when
			// greater than R_SUCCESS.
			GS_ITEMMALL_PERIOD_ITEM_GET_ACK GS_PACKET = kDeserializePacket.GetPacket<GS_ITEMMALL_PERIOD_ITEM_GET_ACK>();
			if (GS_PACKET.iResult != (int)eRESULT.R_SUCCESS)
			{
				string sOutLog = string.Empty;

				if(GS_PACKET.iResult == (int)eRESULT.R_FAIL_PERIOD_MAXCOUNT_OVER)
				{
					sOutLog = "R_FAIL_PERIOD_MAXCOUNT_OVER";
				}
				else if(GS_PACKET.iResult == (int)eRESULT.R_FAIL_PERIOD_TIME_CHECK)
				{
					sOutLog = "R_FAIL_PERIOD_TIME_CHECK";
				}
				else if(GS_PACKET.iResult == (int)eRESULT.R_FAIL_PERIOD_NOT_EXIST_ITEM)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1071"));
				}
				else
				{
					// A value above R_SUCCESS is logged with the result number as an item
					// position. Values below R_SUCCESS leave sOutLog empty, so nothing is logged.
					if( GS_PACKET.iResult > (int)eRESULT.R_SUCCESS)
						sOutLog = string.Format("SUCCESS Itme Pos : {0}", GS_PACKET.iResult);
				}

				if( string.IsNullOrEmpty(sOutLog) == false)
				{
					Debug.LogError("Period Item Get Result : " + sOutLog);
				}
			}
		}





		/// <summary>
		/// 다중팝업 상점
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_ITEMMALL_POPUPSHOP_MULTI_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// A failed result or a disabled multi pop-up content returns before any sub-record is
			// read, so the pop-up manager stays as it was.
			GAME.GS_ITEMMALL_POPUPSHOP_MULTI_INFO_ACK pktInfoAck = kDeserializePacket.GetPacket<GAME.GS_ITEMMALL_POPUPSHOP_MULTI_INFO_ACK>();
			if (pktInfoAck.i32Result != (int)eRESULT.R_SUCCESS)
			{
				return;
			}

			if (NrTSingleton<ContentsLimitManager>.Instance.IsItemPopupShopMulti() == false)
				return;

			for (int i = 0; i < pktInfoAck.i32DataCount; ++i)
			{
				ITEMMALL_POPUPSHOP_MULTI popupInfo = kDeserializePacket.GetPacket<ITEMMALL_POPUPSHOP_MULTI>();
				// A null record is skipped, and the loop still counts it toward i32DataCount.
				if (popupInfo == null)
				{
					continue;
				}

                NrTSingleton<ItemMallPoPupShopManager>.Instance.Add_MultiValue(popupInfo);
			}

            // When the first-buy content is on and a multi pop-up item has already been bought,
            // the package layer is not opened.
            if (NrTSingleton<ContentsLimitManager>.Instance.IsItemPopupShopMulti_FirstBuy() == true &&
                NrTSingleton<ItemMallPoPupShopManager>.Instance.IsItemMall_Multi_Buy() == true)
            {
                return;
            }

            // The PACKAGE layer is shown only if the character info dialog already exists; this
            // handler never loads it.
            MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
            if (dlg != null)
                dlg.SetShowLayer(MyCharInfoDlg.eMYCHARINFO_LAYER.PACKAGE, true);
		}

		/// <summary>
		/// 상시 상점 요청 Acknoledge
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_REGULARSHOP_ITEM_INIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Each listed record registers its mall id with a buy count of 0 through the same call
			// used for the mall's buy counts.
			GS_REGULARSHOP_ITEM_INIT_ACK recvPacket = kDeserializePacket.GetPacket<GS_REGULARSHOP_ITEM_INIT_ACK>();

			//상시상점구매내역 갱신
			for (int i = 0; i < recvPacket.i32RecordCount; i++)
			{
				REGULARSHOP_ITEM_INIT_SUB info = kDeserializePacket.GetPacket<REGULARSHOP_ITEM_INIT_SUB>();
				NrTSingleton<ItemMallItemManager>.Instance.AddItemMallBuyCountInfo(info.i64ItemMallID, 0);
			}

			// The mall dialog is switched to normal mode and the regular shop tab whenever it
			// exists, visible or not.
			ItemMallDlg ItemShopDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
			if (ItemShopDlg != null)
			{
				ItemShopDlg.SetShowMode(ItemMallDlg.eMODE.eMODE_NORMAL, true);
				ItemShopDlg.SetShowType(global::GAME.eITEMMALL_TYPE.ITEMMALL_REGULAR);
			}
		}



		/// <summary>
		/// 팝업상점 배너 응답 정보
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// A failed result returns before InitItemMallBannerData, so the banner data already
			// stored is kept.
			GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK pktInfoAck = kDeserializePacket.GetPacket<GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK>();
			if (pktInfoAck.i32Result != (int)eRESULT.R_SUCCESS)
			{
				return;
			}

			// The banner store is initialised before the records are added, so the banners come
			// from this packet alone.
			NrTSingleton<ItemMallPoPupShopManager>.Instance.InitItemMallBannerData();

			for (int i = 0; i < pktInfoAck.i32DataCount; ++i)
			{
				// A null banner record is skipped and still uses up one of the i32DataCount
				// iterations.
				ITEMMALL_BANNER popupInfo = kDeserializePacket.GetPacket<ITEMMALL_BANNER>();
				if (popupInfo == null)
				{
					continue;
				}

				NrTSingleton<ItemMallPoPupShopManager>.Instance.Add_ItemMallBannerData(popupInfo);
			}
		}

		/// <summary>
		/// GS_CHARACTER_SUBDATA_ACK
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_CHARACTER_SUBDATA_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Without the player's char info no record is read and none of the dialog refreshes or
			// the name-change close below run.
			GS_CHARACTER_SUBDATA_ACK recvPacket = kDeserializePacket.GetPacket<GS_CHARACTER_SUBDATA_ACK>();

			NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if (pkMyCharInfo != null)
			{
				// lOldValue is declared outside the loop and is updated only for the two types
				// below. For any other type, ResultCharSubData receives 0 or the old value picked
				// up by an earlier record in the same packet. For example, with records
				// CHARACTER_SUBDATA then X, record X is handed the previous CHARACTER_SUBDATA
				// value.
				long lOldValue = 0L;
				for (int i = 0; i < recvPacket.nDataCount; i++)
				{
					CHARACTER_SUBDATA kCharSubDataInfo = kDeserializePacket.GetPacket<CHARACTER_SUBDATA>();

					if (kCharSubDataInfo.nSubDataType == (int)global::GAME.eCHAR_SUBDATA.CHARACTER_SUBDATA)
					{
						// The old value is read before SetCharSubData overwrites it, so
						// ResultCharSubData can compare the old and new values.
						lOldValue = pkMyCharInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.CHARACTER_SUBDATA);
					}
					else if (kCharSubDataInfo.nSubDataType == (int)global::GAME.eCHAR_SUBDATA.LEADER_SOLID)
					{
						// For LEADER_SOLID, the value is the id of the new leader soldier, whose
						// char kind is passed to the military group dialog if both exist.
						long lChangeSolID = kCharSubDataInfo.nSubDataValue;

						NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)GameServerCharType.GSCT_ALLY);
						NkSoldierInfo SoldierInfo = userInfo.GetSoldierInfoFromSolID(lChangeSolID);

						SolMilitaryGroupRenew_DLG SolMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
						if (SolMilitaryGroupRenew_DLG != null && SoldierInfo != null)
						{
							SolMilitaryGroupRenew_DLG.SetLaderChangeInfo(SoldierInfo.GetCharKind());
						}
						lOldValue = pkMyCharInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.LEADER_SOLID);
					}

					// The value is stored first and then handed to ResultCharSubData with the old
					// value captured above.
					pkMyCharInfo.SetCharSubData(kCharSubDataInfo.nSubDataType, kCharSubDataInfo.nSubDataValue);
					pkMyCharInfo.ResultCharSubData(kCharSubDataInfo.nSubDataType, kCharSubDataInfo.nSubDataValue, lOldValue);

					// [2015/09/23 추가]: 어드벤처 VIP 시스템
					if (kCharSubDataInfo.nSubDataType == (int)global::GAME.eCHAR_SUBDATA.ADVENTURE_VIP)
					{
						// A change to the VIP sub-data refreshes the mall through the static
						// UpdateForm, without looking up the dialog here.
						ItemMallDlg.UpdateForm();

					}

                    // 히든보상 상품 변경
                    if (kCharSubDataInfo.nSubDataType == (int)global::GAME.eCHAR_SUBDATA.BABELTOWER_HIDDENSTATE_ID)
					{
						// A change to the hidden-reward state refreshes both the tower and
						// adventure dialogs when they exist.
						BabelTowerMainDlg babelTowerMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
						if (babelTowerMainDlg != null)
						{
							babelTowerMainDlg.UpdateBabelTowerHidden_State();
						}
						AdventureDlg adventureDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
						if (adventureDlg != null)
						{
							adventureDlg.RefreshBabelTowerHidden_State();
						}
					}
				}

				// The achievement dialogs are refreshed once after all records are applied, not
				// once per record.
				MyCharInfoDlg MyCharInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
				if (MyCharInfoDlg != null)
				{
					MyCharInfoDlg.SetAchieveMentData();
				}

				AchieveMent_Main_DLG AchieveMent_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
				if (AchieveMent_Main_DLG != null)
				{
					AchieveMent_Main_DLG.RefreshData();
				}




				// Any open name-change dialog is closed after every sub-data packet.
				if (NrTSingleton<FormsManager>.Instance.IsForm(G_ID.NAME_CHANGE_DLG) == true)
				{
					NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NAME_CHANGE_DLG);
				}
			}
		}

		/// <summary>
		/// Name:GS_CHAR_DETAIL_INFO_NFY, Explain: 캐릭터의 변경된 상세정보 데이터 NFY
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_CHAR_DETAIL_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Each detail record is stored and then passed to ResultCharDetail, and only the types
			// in the switch also refresh UI.
			GS_CHAR_DETAIL_INFO_NFY recvPacket = kDeserializePacket.GetPacket<GS_CHAR_DETAIL_INFO_NFY>();

			NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if (pkMyCharInfo != null)
			{
				for (int i = 0; i < recvPacket.nCount; i++)
				{
					CHAR_DETAIL_INFO kCharDetailInfo = kDeserializePacket.GetPacket<CHAR_DETAIL_INFO>();

					pkMyCharInfo.SetCharDetail(kCharDetailInfo.nType, kCharDetailInfo.nValue);
					pkMyCharInfo.ResultCharDetail(kCharDetailInfo.nType, kCharDetailInfo.nValue);

					switch (kCharDetailInfo.nType)
					{
						//이벤트 던전 남은 입장권 UI 갱신
						case (int)global::GAME.eCHAR_DETAIL.EXPLORATION_EVENT_ENTRANCE_LIMIT:
							{
								// The event dungeon dialog reloads both its info and its floor
								// list so the remaining entry count shows up.
								NewExplorationMainDlg kNewExplorationMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
								if (kNewExplorationMainDlg != null)
								{
									kNewExplorationMainDlg.SetInfo();
									kNewExplorationMainDlg.SetFloorList();
								}
							}
							break;

						// [2015/09/23 추가]: 어드벤처 VIP 시스템
						case (int)global::GAME.eCHAR_DETAIL.CHARACTER_VIP_LEVEL:
							{
								// A VIP level change updates the tower bonus and the adventure VIP
								// display when those dialogs exist.
								BabelTowerMainDlg ctrl = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
								if (ctrl != null)
								{
									ctrl.UpdateVipBonus();
								}

								AdventureDlg adventureDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ADVENTURE_DLG) as AdventureDlg;
								if (adventureDlg != null)
								{
									adventureDlg.SetAdventureVipInfo();
								}
							}
							break;

						case (int)global::GAME.eCHAR_DETAIL.CHARACTER_SERVER_TIME:
							// The server time detail triggers the static mall UpdateForm.
							ItemMallDlg.UpdateForm();
							break;

						// 업데이트 땜에 시간 값 임시 세팅..
						case (int)global::GAME.eCHAR_DETAIL.CHARACTER_ACTIVITY_UPDATE_TIME:
							{
								// The activity update time is stored on the drop-item period event
								// entry of type TIME with parameter 1, using integer division by
								// 60. For example, a value of 150 stores 2. If that entry does not
								// exist, nothing is stored.
								PERIOD_EVENT_USER_DATA pkUserData = pkMyCharInfo.GetPeriodEventUserData().GetUserData(global::GAME.ePERIOD_EVENT_INIT_TYPE.PERIODEVENT_DROPITEM, (int)global::GAME.ePERIOD_EVENT_ITEMTYPE.TIME, 1);
								if (pkUserData == null)
									break;

								pkUserData.i32ParamValue = (int)(kCharDetailInfo.nValue / 60L);
							}
							break;

						// [2016/9/8 제작]: 성장 가챠 갱신
						case (int)global::GAME.eCHAR_DETAIL.CHARACTER_BOXGACHA_PAY_CNT:
							{
								// A change to the growth gacha pay count refreshes the box gacha
								// purchase display if that dialog exists.
								BoxGacha_DLG BoxPopup_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOXGACHA_DLG) as BoxGacha_DLG;
								if (BoxPopup_DLG != null)
								{
									BoxPopup_DLG.UpdateBoxGachaBuy();
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Name:GS_CHAR_MONTHDATA_NFY, Explain: 캐릭터의 변경된 월간 데이터 통지
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_CHAR_MONTHDATA_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Month data records are stored one by one with no UI refresh.
			GS_CHAR_MONTHDATA_NFY recvPacket = kDeserializePacket.GetPacket<GS_CHAR_MONTHDATA_NFY>();

			NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if (pkMyCharInfo != null)
			{
				for (int i = 0; i < recvPacket.nCount; i++)
				{
					CHAR_MONTHDATA_INFO kCharMonthDataInfo = kDeserializePacket.GetPacket<CHAR_MONTHDATA_INFO>();

					pkMyCharInfo.SetCharMonthData(kCharMonthDataInfo.nType, kCharMonthDataInfo.nValue);
				}
			}
		}

		/// <summary>
		/// Name:GS_CHAR_WEEKDATA_NFY, Explain: 캐릭터의 변경된 주간 데이터 통지
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_CHAR_WEEKDATA_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Week data records are stored, and the server-group join type also passes
			// nParamValue, not nValue, to the daily gift manager.
			GS_CHAR_WEEKDATA_NFY recvPacket = kDeserializePacket.GetPacket<GS_CHAR_WEEKDATA_NFY>();

			NrMyCharInfo pkMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if (pkMyCharInfo != null)
			{
				for (int i = 0; i < recvPacket.nCount; i++)
				{
					CHAR_WEEKDATA_INFO kCharWeekDataInfo = kDeserializePacket.GetPacket<CHAR_WEEKDATA_INFO>();

					pkMyCharInfo.SetCharWeekData(kCharWeekDataInfo.nType, kCharWeekDataInfo.nValue);

					switch (kCharWeekDataInfo.nType)
					{
						case (int)global::GAME.eCHAR_WEEKDATA.WEEKDATA_JOIN_SERVER_GROUP:
							{
								NrTSingleton<NrDailyGiftManager>.Instance.SetServerGroupUnique(kCharWeekDataInfo.nParamValue);
							}
							break;
					}
				}
			}
		}




		/// <summary>
		/// 활동력 감소/증가 통지
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_CHAR_ACTIVITY_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
		{
			// The activity point and its maximum are set together, then the VIP activity add time.
			GS_CHAR_ACTIVITY_UPDATE_NFY recvPacket = kDeserializePacket.GetPacket<GS_CHAR_ACTIVITY_UPDATE_NFY>();

			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetActivityPointMax(recvPacket.ActivityPoint, recvPacket.ActivityPointMax);
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetVipActivityAddTime(recvPacket.VipActivityAddTime);
		}



		/// <summary>
		/// Name : NkCharProcess::GS_CHAR_FINDPATH_ACK
		/// Desc : 경로찾기 성공 알림
		/// </summary>
		/// <param name="kDeserializePacket">Deserialize Packet</param>
		public static void GS_CHAR_FINDPATH_ACK(NkDeserializePacket kDeserializePacket)
		{
			// An unknown char unique returns before the path records are read.
			GS_CHAR_FINDPATH_ACK recvPacket = kDeserializePacket.GetPacket<GS_CHAR_FINDPATH_ACK>();
			NrCharBase charBase = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(recvPacket.CharUnique);
			if (charBase == null)
			{
				return;
			}

			// 루트를 추가한다
			charBase.m_kCharMove.ClearPath();

			// With the GM nav-path display on, the drawn path is hidden and the current position
			// is added as the first nav point. The path is drawn again after the new points are
			// added.
			if(GMCommand_Dlg.m_bShowNavPath == true)
			{
				charBase.m_kCharMove.ShowPath(false);
				charBase.m_kCharMove.m_NavPath.Add(new Vector3(recvPacket.CurPos.x, recvPacket.CurPos.y, recvPacket.CurPos.z));
			}

			// The old route was cleared above, so the route is made only of the points in this
			// packet, in the order received.
			for (int i = 0; i < recvPacket.PathCount; i++)
			{
				GS_CHAR_PATH kCmd = kDeserializePacket.GetPacket<GS_CHAR_PATH>();
				charBase.m_kCharMove.AddPath(new Vector3(kCmd.Pos.x, kCmd.Pos.y, kCmd.Pos.z));
			}

			if(GMCommand_Dlg.m_bShowNavPath == true)
			{
				charBase.m_kCharMove.ShowPath(true);
			}

			// When the client does not allow movement, the path is kept but the character is
			// stopped, and no move is started.
			if( !NrTSingleton<NkClientLogic>.Instance.IsMovable())
			{
				charBase.m_kCharMove.MoveStop(false, false);
				return;
			}

			// 이동
			charBase.m_kCharMove.ProcessCharMove(true);
		}

		/// <summary>
		/// Name : NkCharProcess::GS_CHAR_MOVE_ACK
		/// Desc : 캐릭터 이동 알림
		/// </summary>
		/// <param name="kDeserializePacket">Deserialize Packet</param>
		public static void GS_CHAR_MOVE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The single move and the group move both go through Update_GS_CHAR_MOVE_ACK.
			GS_CHAR_MOVE_ACK recvPacket = kDeserializePacket.GetPacket<GS_CHAR_MOVE_ACK>();

			Update_GS_CHAR_MOVE_ACK(recvPacket);
		}

		/// <summary>
		/// Name : NkCharProcess::GS_CHAR_GROUP_MOVE_ACK
		/// Desc : 복수 캐릭터 이동 알림
		/// </summary>
		/// <param name="kDeserializePacket">Deserialize Packet</param>
		public static void GS_CHAR_GROUP_MOVE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Each group entry is copied into a new GS_CHAR_MOVE_ACK so the single-move handler
			// can be reused. Only move type, char unique, start, destination and speed are copied.
			GS_CHAR_GROUP_MOVE_ACK recvPacket = kDeserializePacket.GetPacket<GS_CHAR_GROUP_MOVE_ACK>();

			for (int i = 0; i < recvPacket.MoveCount; i++)
			{
				global::GAME.CHAR_MOVE_INFO Pos = kDeserializePacket.GetPacket<global::GAME.CHAR_MOVE_INFO>();

				GS_CHAR_MOVE_ACK GS_CHAR_MOVE_ACK = new GS_CHAR_MOVE_ACK();
				GS_CHAR_MOVE_ACK.MoveType = Pos.MoveType;
				GS_CHAR_MOVE_ACK.CharUnique = Pos.CharUnique;
				GS_CHAR_MOVE_ACK.PosStart = Pos.PosStart;
				GS_CHAR_MOVE_ACK.PosDest = Pos.PosDest;
				GS_CHAR_MOVE_ACK.Speed = Pos.Speed;

				Update_GS_CHAR_MOVE_ACK(GS_CHAR_MOVE_ACK);
			}
		}

		/// <summary>
		/// Name : NkCharProcess::GS_CHAR_LASTMOVE_CHECK_ACK
		/// Desc : 유저 이동 체크 패킷 응답
		/// </summary>
		/// <param name="kDeserializePacket">Deserialize Packet</param>
		public static void GS_CHAR_LASTMOVE_CHECK_ACK(NkDeserializePacket kDeserializePacket)
		{
		}


		/// <summary>
		/// 부대 합성 결과
		/// </summary>
		/// <param name="kDeserializePacket">판독 패킷</param>
		public static void GS_SOLDIERS_UPGRADE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Only a positive i32Result is handled, and a zero or negative result does nothing.
			GAME.GS_SOLDIERS_UPGRADE_ACK recvPacket = kDeserializePacket.GetPacket<GAME.GS_SOLDIERS_UPGRADE_ACK>();

			if (0 < recvPacket.i32Result)
			{
				// 부대합성 후 자동설정 SA 설정
				PlayerPrefs.SetString(NrPrefsKey.LATEST_SOLID, recvPacket.i64BaseSolID.ToString());

				// Missing ally info or a missing base soldier returns after the latest soldier id
				// has already been saved to PlayerPrefs.
				NkSoldierInfo upSoldierInfo = null;
				NrPersonInfoUser userInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)GameServerCharType.GSCT_ALLY);
				if (userInfo == null)
				{
					return;
				}

				upSoldierInfo = userInfo.GetSoldierInfoFromSolID(recvPacket.i64BaseSolID);
				if (upSoldierInfo == null)
				{
					return;
				}

				// 합성하기 전 부대의 레벨
				short nOldLevel = upSoldierInfo.GetLevel();
				// The old level and grade are captured before the setters below overwrite them,
				// for the success dialog.
				byte nOldGrade = upSoldierInfo.GetGrade();

				int nResult = recvPacket.i32Result;

				// A result of 2 that also raised the level becomes 3. For example, old level 6,
				// new level 7 and result 2 gives 3, and a leader crossing level 7 also shows the
				// menu down button.
				if (nOldLevel < recvPacket.i16Level)
				{
					// 합성 결과가 경험치 상승의 의한 진화라면
					if (nResult == 2)
					{
						nResult = 3;

						// 엘리트 레벨 달성시 2차진급 버튼 노티
						if (upSoldierInfo.IsLeader() == true)
						{
							if (nOldLevel < 7 && recvPacket.i16Level >= 7)
							{
								MenuIconDlg menuIconDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MENUICON_DLG) as MenuIconDlg;
								if (menuIconDlg != null)
									menuIconDlg.ShowDownButton(true);
							}
						}
					}
				}

				// The server's experience, level, grade, evolution experience and trade count
				// replace the local values.
				upSoldierInfo.SetExp(recvPacket.i64Exp);
				upSoldierInfo.SetLevel(recvPacket.i16Level);
				upSoldierInfo.SetGrade(recvPacket.ui8Grade);
				upSoldierInfo.SetSolSubData((int)global::GAME.eSOLDIER_SUBDATA.T_EVERLUTION, recvPacket.nEvolutionExp);
				upSoldierInfo.SetSolSubData((int)global::GAME.eSOLDIER_SUBDATA.TRADE_COUNT, recvPacket.i32TradeCount);

				NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (myCharInfo == null)
					return;

				// On a level change for a user char kind with IsWillSpend on, the activity maximum
				// is recalculated and the point is raised to that maximum if below it, never
				// lowered. A leader also updates the guide and bookmark, and the event is sent
				// only when crossing 15, for example from 14 to 15.
				if (nOldLevel != upSoldierInfo.GetLevel())
				{
					if (NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind(upSoldierInfo.GetCharKindInfo()) == true &&
						NrTSingleton<ContentsLimitManager>.Instance.IsWillSpend())
					{
						myCharInfo.SetActivityMax();
						if (myCharInfo.m_nActivityPoint < myCharInfo.m_nMaxActivityPoint)
						{
							myCharInfo.SetActivityPoint(myCharInfo.m_nMaxActivityPoint);
						}
					}

					if (upSoldierInfo.IsLeader())
					{
						NrTSingleton<GameGuideManager>.Instance.Update(GameGuideCheck.LEADER_LEVEL);

						BookmarkDlg BookmarkDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BOOKMARK_DLG) as BookmarkDlg;
						if (BookmarkDlg != null)
						{
							BookmarkDlg.SetBookmarkInfo();
						}

						//for honor event etu - 히오스ETU/15레벨-2016/9/27
						if (nOldLevel < 15 && upSoldierInfo.GetLevel() >= 15)
						{
							NrTSingleton<MATEventManager>.Instance.MeasureEvent("Level15");
						}
					}
				}

				SolRecruitSuccessGroupDlg solRecruitSuccessGroupDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLRECRUIT_SUCCESS_GROUP_DLG) as SolRecruitSuccessGroupDlg;

				// i8Cnt is the number of material soldiers, each taken from i64SubSolID. Each is
				// removed from exploration, reported to the success group dialog and deleted from
				// the ready list.
				for (int i = 0; i < recvPacket.i8Cnt; ++i)
				{
					NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();

					NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(recvPacket.i64SubSolID[i]);

					if (solRecruitSuccessGroupDlg != null)
					{
						solRecruitSuccessGroupDlg.UpdateData(recvPacket.i64SubSolID[i], true);
					}

					kReadySolList.DelSol(recvPacket.i64SubSolID[i]);
				}

				// 부대합성 재료 리롤
				if (SolComposeMainDlg.Instance != null)
				{
					// The compose dialog recalculates its data after the materials are gone.
					SolComposeMainDlg.Instance.CalcumData();
				}

				// Stats are recalculated once every new value and material removal has been
				// applied.
				upSoldierInfo.UpdateSoldierStatInfo();

				// A soldier in a knight or reserve knight position also updates its main knight,
				// looked up by i64KnightMainSolID, and the knights manager.
				if ((upSoldierInfo.GetSolPosType() == (byte)global::GAME.eSOLPOS_TYPE.KNIGHT) || (upSoldierInfo.GetSolPosType() == (byte)global::GAME.eSOLPOS_TYPE.RESERVE_KNIGHT))
				{
					NkSoldierInfo KnightMain = userInfo.GetSoldierInfoFromSolID(recvPacket.i64KnightMainSolID);
					if (KnightMain != null)
					{
						KnightMain.SetKnightsInfoFromSolInfo(upSoldierInfo, false);
						KnightMain.UpdateSoldierStatInfo();
					}

					NrTSingleton<NrKnightsManager>.Instance.Set_KnightsSoldierInfo(upSoldierInfo);
				}

				SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (solMilitaryGroupRenew_DLG != null)
				{
					solMilitaryGroupRenew_DLG.RefereshSelectSolInfo(upSoldierInfo);
					solMilitaryGroupRenew_DLG.RefreshSolList();
				}

				KnightMain_DLG KnightMain_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHTSMAIN_DLG) as KnightMain_DLG;
				if (KnightMain_DLG != null)
				{
					KnightMain_DLG.Refresh_KnightsInfo();
				}

				KnightsChain_DLG KnightsChain_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
				if (KnightsChain_DLG != null)
				{
					KnightsChain_DLG.UpdateKinghtInfo();
				}

				// The number of materials used is reported to the event manager.
				NrTSingleton<FiveRocksEventManager>.Instance.SolCompose(recvPacket.i8Cnt);

				// 장비 클래스 승급 가이드
				NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();

				// A soldier in the warehouse is added to the warehouse info again with its updated
				// values.
				if (upSoldierInfo.GetSolPosType() == (byte)global::GAME.eSOLPOS_TYPE.WAREHOUSE)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddSolWarehouseInfo(upSoldierInfo);
				}

				if (solRecruitSuccessGroupDlg != null)
				{
					// The auto compose request is sent only after all local data above has been
					// updated.
					solRecruitSuccessGroupDlg.SendAutoSolCompose();
				}

				// If the direction dialog cannot be loaded, the handler returns here and the
				// success dialog below is never set up.
				SolComposeDirection kSolComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
				if (kSolComposeDirection == null)
				{
					return;
				}

				// With more than one material, the image is set from the upgraded soldier and
				// result only. The loop below covers the single-material case.
				if (1 < recvPacket.i8Cnt)
				{
					kSolComposeDirection.SetImage(upSoldierInfo, nResult);
				}

				NkSoldierInfo oldSoldierInfo = null;
				// The base soldier is looked up by i64BaseSolID on each pass. Only when i8Cnt is
				// 1, which means a single pass, is it passed together with upSoldierInfo.
				for (int i = 0; i < recvPacket.i8Cnt; ++i)
				{
					if (userInfo != null) oldSoldierInfo = userInfo.GetSoldierInfoFromSolID(recvPacket.i64BaseSolID);

					if (1 == recvPacket.i8Cnt && oldSoldierInfo != null)
					{
						kSolComposeDirection.SetImage(upSoldierInfo, oldSoldierInfo, nResult);
					}
				}

				// The success dialog is loaded hidden and given the old grade and level captured
				// earlier, along with the added experience and evolution values.
				SolComposeSuccessDlg kSolComposeSuccessDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_SUCCESS_DLG) as SolComposeSuccessDlg;
				if (kSolComposeSuccessDlg != null)
				{
					kSolComposeSuccessDlg.Hide();
					kSolComposeSuccessDlg.SetData(nOldGrade, nOldLevel, recvPacket.i64AddExp, upSoldierInfo, recvPacket.nAddEvolutionExp, recvPacket.nMaxLevelEvolution);
				}

				// The military group dialog refreshes its list again and re-sorts it after the
				// compose.
				SolMilitaryGroupRenew_DLG SolMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (SolMilitaryGroupRenew_DLG != null)
				{
					SolMilitaryGroupRenew_DLG.RefreshSolList();
					SolMilitaryGroupRenew_DLG.MakeSolListAndSort();
				}
			}
		}
	}
}
