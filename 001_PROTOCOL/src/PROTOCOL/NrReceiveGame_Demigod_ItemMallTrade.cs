/*
 * Handles server packets for demigod battle summons, demigod info and stats, adventure results and
 * item-mall purchases. Each handler reads its header with GetPacket and then pulls any trailing
 * records from the same stream in a fixed order. The demigod handlers rewrite a battle character's
 * soldier data in place and pass the change to whichever battle dialog suits the room type. The
 * mall handlers form a two-step flow: a trade-check reply sets ItemMallItemManager.Trading and
 * starts the trade, and the trade reply settles money, counts, store consumption and tracking,
 * then clears Trading and the billing flag whatever the result. Handlers share state only through
 * singletons, forms and PlayerPrefs keys.
 */
using UnityEngine;
using UnityForms;
using System.Collections.Generic;
using System;
using System.Text;

using GAME;

using GameMessage;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
        /// <summary>
        /// Applies a demigod summon. A nonzero i32Result only shows a notice, while zero turns the
        /// battle character with i16BUID into the summoned soldier. The battle control dialog
        /// refreshes its skills on every path that does not return early.
        /// </summary>
        public static void GS_BATTLE_DEMIGOD_ADVENT_NFY(NkDeserializePacket DeserializePacket)
        {
            GS_BATTLE_DEMIGOD_ADVENT_NFY kPacket = DeserializePacket.GetPacket<GS_BATTLE_DEMIGOD_ADVENT_NFY>();

            if (kPacket.i32Result != 0)
            {
                // Result codes not listed here fall through with no message, and on these error
                // paths none of the trailing records are read from the packet.
                switch ((eBATTLE_DEMIGOD_ADVENT_RESULT)kPacket.i32Result)
                {
                    case eBATTLE_DEMIGOD_ADVENT_RESULT.BATTLE_DEMIGOD_ADVENT_RESULT_FULL_TEAM:
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4612"), SYSTEM_MESSAGE_TYPE.NOTIFY_1);
                        break;

                    case eBATTLE_DEMIGOD_ADVENT_RESULT.BATTLE_DEMIGOD_ADVENT_RESULT_NO_ADD:
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1142"), SYSTEM_MESSAGE_TYPE.NOTIFY_1 );
                        break;

                    // This result shows no message.
                    case eBATTLE_DEMIGOD_ADVENT_RESULT.BATTLE_DEMIGOD_ADVENT_RESULT_COLOSSEUM_BATCH_END_TERM:
                        break;

                    case eBATTLE_DEMIGOD_ADVENT_RESULT.BATTLE_DEMIGOD_ADVENT_RESULT_OVERLAP:
                        // For an overlap, the first option value is used as a char kind id; an
                        // unknown kind returns before the skill refresh at the end.
                        NrCharKindInfo kCharInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kPacket.i32OptionValue[0]);
                        if (kCharInfo == null)
                            return;

                        string strDisplay = ""; 
                        // The notify text's sol parameter is replaced with the soldier's display
                        // name.
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strDisplay, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1141"), "sol", kCharInfo.GetName());

                        Main_UI_SystemMessage.ADDMessage(strDisplay, SYSTEM_MESSAGE_TYPE.NOTIFY_1);
                        break;
                }
            }
            else
            {
                // A missing character, person info or soldier slot 0 returns before the trailing
                // records are read, leaving them unread.
                NkBattleChar pkBattleChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(kPacket.i16BUID);

                if (pkBattleChar == null)
                    return;

                NrPersonInfoBase personInfo = pkBattleChar.GetPersonInfo();
                if (personInfo == null)
                    return;

                // Slot 0 is the soldier that is replaced below.
                NkSoldierInfo pkSoldierInfo = personInfo.GetSoldierInfo(0);

                if (pkSoldierInfo == null)
                    return;

                // i32SubNatureCount nature records follow the header and must be read before
                // BATTLE_SOLDIER_INFO, because GetPacket consumes the stream in order; a count of
                // zero or less reads none.
                List<SOLDIER_NATUREUPDATE_INFO> kSubNature = new List<SOLDIER_NATUREUPDATE_INFO>();
                for (int i = 0; i < kPacket.i32SubNatureCount; ++i)
                {
                    SOLDIER_NATUREUPDATE_INFO Info = DeserializePacket.GetPacket<SOLDIER_NATUREUPDATE_INFO>();
                    kSubNature.Add(Info);
                }

                BATTLE_SOLDIER_INFO kBattleSoldier = DeserializePacket.GetPacket<BATTLE_SOLDIER_INFO>();

                if (kBattleSoldier == null)
                    return;

                // Used only as an existence check: an unknown base kind aborts before any soldier
                // data is changed.
                CHARKIND_INFO pCharInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetBaseCharKindInfo((int)kBattleSoldier.CharKind);
                if (pCharInfo == null)
                    return;

                // Builds a minimal SOLDIER_INFO from the battle record to hand to
                // DemiGodSoldierInfoChange.
                SOLDIER_INFO kInfo = new SOLDIER_INFO();

                kInfo.Exp = kBattleSoldier.Exp;
                kInfo.SolID = kBattleSoldier.SolID;
                kInfo.Grade = kBattleSoldier.Grade;
                kInfo.Level = kBattleSoldier.Level;
                kInfo.CharKind = (int)kBattleSoldier.CharKind;
                // Initiative is read from the character's current soldier info before SetKind
                // below swaps the kind, so the summoned soldier keeps the existing value.
                kInfo.nInitiativeValue = pkBattleChar.GetSoldierInfo().GetInitiativeValue();

                // Costume, level and grade are then set directly from the packet after the soldier
                // info change.
                pkSoldierInfo.DemiGodSoldierInfoChange(kInfo, kSubNature, kBattleSoldier.BattleSkillData);
                pkSoldierInfo.GetBaseAndDemiGodSolInfo().m_DemiGodCostume = kPacket.i32CostumeUnique;
                pkSoldierInfo.SetLevel((int)kBattleSoldier.Level);
                pkSoldierInfo.SetGrade((int)kBattleSoldier.Grade);

                // Person info slot 0, the character name and the character kind are all switched
                // to the summoned soldier.
                personInfo.SetCharKind(0, kBattleSoldier.CharKind);

                personInfo.SetCharName(TKString.NEWString(kBattleSoldier.CharName));
                pkBattleChar.IsDemiGodSoldier = true;
                pkBattleChar.SetKind(kBattleSoldier.CharKind, false);
                // Stats are recomputed after the kind change and before the HP step below, which
                // reads GetMaxHP.
                pkSoldierInfo.UpdateSoldierStatInfo();

                if (personInfo.GetSoldierInfo(0) != null)
                {
                    // Six battle skill slots are copied by index, so BattleSkillData must hold at
                    // least six entries.
                    for (int i = 0; i < 6; ++i)
                    {
                        personInfo.GetSoldierInfo(0).SetBattleSkillData(i, ref kBattleSoldier.BattleSkillData[i]);
                    }
                }
                
                // Rebuilds the model for the new kind before HP is set.
                pkBattleChar.Create3DGrahpicData();

                // AddHP bridges the server's max HP and the client-computed max: with HP_Max 1200
                // and GetMaxHP() 1000, AddHP is 200 and SetHP gets the current HP with that 200
                // bonus; a lower server max gives a negative bonus.
                pkBattleChar.AddHP = kBattleSoldier.HP_Max - pkBattleChar.GetMaxHP();
                pkBattleChar.GetSoldierInfo().SetHP(kBattleSoldier.HP, pkBattleChar.AddHP);

                // Which part of the UI records the summon depends on the room type: the batch
                // colosseum team manager, the arena dialogs split by side, or the boss aggro
                // dialog for any other room.
                if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.BR_BATCH_COLOSSEUM)
                {
                    Battle_NewColosseumBatchTeamManager.Instance.SetAdventSoldier(kBattleSoldier.SolID, kBattleSoldier.CharKind);
                }
                else if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.BR_ARENA)
                {
                    // Ally 1 goes to the top control dialog and Ally 0 to the active soldier
                    // dialog; any other Ally value updates neither.
                    if (kBattleSoldier.Ally == 1)
                    {
                        Battle_Arena_Control_TopDlg pDlgArenaTop = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;
                        if (pDlgArenaTop != null)
                            pDlgArenaTop.SetAdventSoldier(kBattleSoldier.SolID, kBattleSoldier.CharKind);
                    }

                    if (kBattleSoldier.Ally == 0)
                    {
                        Battle_Arena_BatchSolDlg pDlgArenaSol = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ARENA_BATTLE_ACTIVE_SOL_DLG) as Battle_Arena_BatchSolDlg;
                        if (pDlgArenaSol != null)
                            pDlgArenaSol.SetAdventSoldier(kBattleSoldier.SolID, kBattleSoldier.CharKind);
                    }
                }
                else
                {
                    // Unlike the other branches, this one keys the entry by BUID instead of SolID.
                    Battle_BossAggro_DLG aggro = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_BOSS_AGGRO_DLG) as Battle_BossAggro_DLG;
                    if (aggro != null)
                        aggro.SetAdventSoldier(kBattleSoldier.BUID, kBattleSoldier.CharKind);
                }

                // Solation Data
                pkSoldierInfo.SetSolSubData((long)eSolSubData0.SSDCUT_INVEN_COSTUME_UNIQUE, (long)kPacket.i32CostumeUnique);
            }

            // 기존 데이타로 스킬 업데이트.
            Battle_Control_Dlg pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;
            // Runs after both result branches unless one of them returned early.
            if (pDlg != null)
            {
                pDlg.UpdateBattleSkillData();
            }
        }

        /// <summary>
        /// Feeds demigod info entries to the room's UI: each of the i32SubCount records after the
        /// header goes to the colosseum team manager or to the arena top dialog. Other room types,
        /// a missing battle or an arena replay leave the records unread.
        /// </summary>
        public static void GS_BATTLE_DEMIGOD_INFO_NFY(NkDeserializePacket DeserializePacket)
        {
            GS_BATTLE_DEMIGOD_INFO_NFY kPacket = DeserializePacket.GetPacket<GS_BATTLE_DEMIGOD_INFO_NFY>();

            if (Battle.BATTLE == null)
                return;

            if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.BR_BATCH_COLOSSEUM)
            {
                for (int i = 0; i < kPacket.i32SubCount; ++i)
                {
                    GS_BATTLE_DEMIGOD_INFO_SUB demiGodInfo = DeserializePacket.GetPacket<GS_BATTLE_DEMIGOD_INFO_SUB>();

                    Battle_NewColosseumBatchTeamManager.Instance.AddDemiGodInfo(demiGodInfo);
                }
            }
            else if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.BR_ARENA)
            {
                // Arena replays leave the records unread and change no dialog.
                if (Battle.Replay)
                    return;

                Battle_Arena_Control_TopDlg pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;
                // The arena top dialog is loaded hidden when absent, so the info entries can be
                // stored in it before it is shown.
                if (pDlg == null)
                {
                    pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;
                    pDlg.Visible = false;
                }

                for (int i = 0; i < kPacket.i32SubCount; ++i)
                {
                    GS_BATTLE_DEMIGOD_INFO_SUB demiGodInfo = DeserializePacket.GetPacket<GS_BATTLE_DEMIGOD_INFO_SUB>();

                    pDlg.AddDemiGodInfo(demiGodInfo);
                }
            }
        }

        /// <summary>
        /// Shows a demigod stat board. ui8Type 2 reads a SOLDIER_SPECIAL_STAT after the header; any
        /// other value reads a SOLDIER_STAT and passes the type along. The board is loaded if it is
        /// not open, and if it still cannot be obtained the stat record is left unread.
        /// </summary>
        public static void GS_DEMIGOD_STATINFO_NFY(NkDeserializePacket DeserializePacket)
        {
            GS_DEMIGOD_STATINFO_NFY kPacket = DeserializePacket.GetPacket<GS_DEMIGOD_STATINFO_NFY>();

            DLG_Board pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG_BOARD_SINGLE) as DLG_Board;

            if (pDlg == null)
            {
                pDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG_BOARD_SINGLE) as DLG_Board;
            }
            
            if (pDlg != null)
            {
                if (kPacket.ui8Type != 2)
                {
                    SOLDIER_STAT pkCommon = DeserializePacket.GetPacket<SOLDIER_STAT>();
                    pDlg.ShowDemiGodSoldierCommonState(kPacket.ui8Type, pkCommon);
                }
                else
                {
                    SOLDIER_SPECIAL_STAT pkSpecial = DeserializePacket.GetPacket<SOLDIER_SPECIAL_STAT>();
                    pDlg.ShowDemiGodSoldierSpecialState(pkSpecial);
                }
            }
        }

        /// <summary>
        /// Re-enables the camera under the UI Camera object, then brings up the repeat adventure
        /// result dialog, which reads the rest of the packet through ReceiveBattleResult when this
        /// handler loads it.
        /// </summary>
        public static void GS_BATTLE_ADVENTURE_RESULT_NFY(NkDeserializePacket DeserializePacket)
        {
            GameObject goCameraObject = GameObject.Find("UI Camera");
            if (null != goCameraObject)
            {
                // GetComponentInChildren also searches the object itself, and only a camera that
                // is currently disabled is toggled.
                Camera _Camera = goCameraObject.GetComponentInChildren<Camera>();
                if (null != _Camera && false == _Camera.enabled)
                {
                    _Camera.enabled = true;
                }
            }

            Battle_Adventure_ResultDlg pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
            if ( pDlg == null )
            {
                pDlg = NrTSingleton<FormsManager>.Instance.LoadForm( G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG ) as Battle_Adventure_ResultDlg;
                if ( pDlg != null ) 
                {
                    pDlg.ReceiveBattleResult( DeserializePacket );
                }
            }
        }

        /// <summary>
        /// Special reward data is passed on only when the result dialog is already open; otherwise
        /// the packet body is not read.
        /// </summary>
        public static void GS_BATTLE_SREWARD_ACK(NkDeserializePacket DeserializePacket)
        {
            Battle_Adventure_ResultDlg pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
            if (pDlg != null)
            {
                pDlg.ReceiveSpecialRewardData(DeserializePacket);
            }
        }

        public static void GS_BUY_ITEM_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_BUY_ITEM_ACK kPacket = kDeserializePacket.GetPacket<GS_BUY_ITEM_ACK>();

            if (kPacket.m_nResult == 0)
            {

            }
        }
        /// <summary>
        /// Only writes the purchase type and money amount to the log, separated by a pipe.
        /// </summary>
        public static void GS_BUY_ITEM_MONEY_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_BUY_ITEM_MONEY_NFY kPacket = kDeserializePacket.GetPacket<GS_BUY_ITEM_MONEY_NFY>();
            TsLog.Log(kPacket.m_nType.ToString() + "|" + kPacket.m_lBuyMoney.ToString());
        }
        /// <summary>
        /// First step of a mall trade. On result 0 it sets Trading before calling TradeItem, and
        /// GS_ITEMMALL_TRADE_ACK clears the flag at its end. Any other result goes to
        /// TradeCheckFail together with the decoded receiver name.
        /// </summary>
        public static void GS_ITEMMALL_CHECK_CAN_TRADE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_ITEMMALL_CHECK_CAN_TRADE_ACK kPacket = kDeserializePacket.GetPacket<GS_ITEMMALL_CHECK_CAN_TRADE_ACK>();
            // The receiver name is decoded before the result check because the failure path also
            // needs it.
            string strReceivers = TKString.NEWString(kPacket.strGiftUserName);

            if (kPacket.m_nResult == 0)
            {
                NrTSingleton<ItemMallItemManager>.Instance.Trading = true;    //이제 상점 Disable을 막는다..
                NrTSingleton<ItemMallItemManager>.Instance.TradeItem();

                if (strReceivers != string.Empty)
                {
                    //전체선물하기의 경우는 메세지를 조각모음에서 받음
                }
            }
            else
            {
                NrTSingleton<ItemMallItemManager>.Instance.TradeCheckFail(kPacket.m_nResult, strReceivers);
            }
        }

        /// <summary>
        /// Second step of a mall trade. The buy confirmation popups are closed before the packet is
        /// read, so they close on both success and failure. Trading and m_bIsBilling are reset at
        /// the end on every result, since no branch here returns.
        /// </summary>
        public static void GS_ITEMMALL_TRADE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // ItemShop Dlg - 구매진행 안되도록 구조개선 dlg  파괴는 대기 gameobject..
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BUY_POPUP_CHECK_DLG);
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BUY_POPUP_HEART_DLG);

			GS_ITEMMALL_TRADE_ACK kPacket = kDeserializePacket.GetPacket<GS_ITEMMALL_TRADE_ACK>();

            if (kPacket.m_nResult == 0)
            {
                NrMyCharInfo kInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

                // Money is replaced with the server's total rather than adjusted, and the server's
                // purchase count for this mall index is recorded.
                kInfo.m_Money = kPacket.i64Money;
                NrTSingleton<ItemMallItemManager>.Instance.AddItemMallBuyCountInfo(kPacket.m_MallIndex, kPacket.i32BuyCount);

                // If the mall index is unknown locally, the messages, store consumption and
                // per-group effects are skipped, but the code after this block still runs.
                ITEM_MALL_ITEM ITMItem = NrTSingleton<ItemMallItemManager>.Instance.GetItem(kPacket.m_MallIndex);
                if (ITMItem != null)
                {
                    string strText = TKString.NEWString(kPacket.strGiftCharName);
                    // Only one message is chosen, in this order: a gift notice naming the receiver
                    // and product, an inventory-full notice plus the present icon, a recruit
                    // dialog refresh for normal-recruit vouchers, or the generic notice.
                    if (strText != string.Empty)
                    {
                        string strMsg = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("706"),
                            "targetname", strText, "Product", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(ITMItem.m_strTextKey));

                        Main_UI_SystemMessage.ADDMessage(strMsg);
                    }
                    else if (kPacket.bIsInvenFull)
                    {
                        string temp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("874");
                        Main_UI_SystemMessage.ADDMessage(temp);

                        NoticeIconDlg.SetIcon(ICON_TYPE.PRESENT_BUTTON, true);
                    }
                    else if (kPacket.VoucherData.ui8VoucherType == (byte)eVOUCHER_TYPE.eVT_NORMAL_RECRUIT)
                    { 
						SpecialRecruitDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INITHIRE_DLG) as SpecialRecruitDlg;

						if( dlg != null )
						{
							dlg.RefreshSpecialRecruitData();
						}
					}
					else
					{
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("195"));
                    }   



                    #region 유료화 관련코드
                    // Money type 1, which the tracking block below reports as usd revenue, is the
                    // only type that finalizes the pending platform store purchase and logs the
                    // purchase events.
                    if (1 == ITMItem.m_nMoneyType)
                    {
                        if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_Google)
                        {
                            BillingManager_Google Market = BillingManager_Google.Instance.GetComponent<BillingManager_Google>();
                            if (Market != null)
                            {
                                // The Google flow consumes the bought store item; the TStore and
                                // NStore flows below use ClearData and Consume instead.
                                Market.ConsumeProduct(ITMItem.GetStoreItem());

                                // In public mode the saved order id is reported as a completed
                                // charge and then blanked so the same id is not reported again.
                                if (NrTSingleton<NrGlobalReference>.Instance.GetPublicmode())
                                {
                                    string strOrderID = PlayerPrefs.GetString(NrPrefsKey.BUY_ORDERID);

                                    TDGAVirtualCurrency.OnChargeSuccess(strOrderID);

                                    PlayerPrefs.SetString(NrPrefsKey.BUY_ORDERID, string.Empty);
                                }
                            }
                        }
                        else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_TStore)
                        {
                            
                            BillingManager_TStore Market = BillingManager_TStore.Instance.GetComponent<BillingManager_TStore>();
                            if (Market != null)
                            {
                                if (NrTSingleton<NrGlobalReference>.Instance.GetPublicmode())
                                {
                                    string strOrderID = PlayerPrefs.GetString(NrPrefsKey.BUY_ORDERID);

                                    TDGAVirtualCurrency.OnChargeSuccess(strOrderID);

                                    PlayerPrefs.SetString(NrPrefsKey.BUY_ORDERID, string.Empty);
                                }
                                Market.ClearData();
                            }                            
                        }
                        else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_NStore)
                        {
                            BillingManager_NStore Market = BillingManager_NStore.Instance.GetComponent<BillingManager_NStore>();
                            if (Market != null)
                            {   
                                if (NrTSingleton<NrGlobalReference>.Instance.GetPublicmode())
                                {
                                    string strOrderID = PlayerPrefs.GetString(NrPrefsKey.BUY_ORDERID);

                                    TDGAVirtualCurrency.OnChargeSuccess(strOrderID);

                                    PlayerPrefs.SetString(NrPrefsKey.BUY_ORDERID, string.Empty);
                                }
                                Market.Consume();
                            }                            
                        }
                        else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_IOS)
                        {

                        }

                        string productName = NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(ITMItem.m_strTextKey);
                        var facebookParams = new Dictionary<string, object>();
                        // Two app events are logged: payment info added, then a purchase valued at
                        // m_nPrice for one item with a fixed currency code.
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_SUCCESS, AppEventsConstants.EVENT_PARAM_VALUE_YES);
                        NmFacebookManager.instance.LogEvent(AppEventsConstants.EVENT_NAME_ADDED_PAYMENT_INFO, facebookParams);
                        facebookParams = new Dictionary<string, object>();
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_CONTENT_ID, productName);          // The content id of the purchased product
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_CURRENCY, "KRW");                // The 3 letter currency code used for the transaction
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_NUM_ITEMS, 1);                // The number of products in this transaction
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_CONTENT_TYPE, "CASH"); // Category of products
                        facebookParams.Add(AppEventsConstants.EVENT_PARAM_PAYMENT_INFO_AVAILABLE, AppEventsConstants.EVENT_PARAM_VALUE_YES); //Whether user has Payment Info associated with their account
                        NmFacebookManager.instance.LogEvent(AppEventsConstants.EVENT_NAME_PURCHASED, ITMItem.m_nPrice, facebookParams);


                        // The saved receipt and product keys are cleared only when the saved
                        // product id matches this mall index as text, e.g. a saved "1203" for
                        // m_MallIndex 1203; a pending purchase of another product keeps its keys.
                        if (PlayerPrefs.GetString(NrPrefsKey.SHOP_PRODUCT_ID).Equals(kPacket.m_MallIndex.ToString()))
                        {
                            PlayerPrefs.SetString(NrPrefsKey.SHOP_RECEIPT, string.Empty);
                            PlayerPrefs.SetString(NrPrefsKey.SHOP_PRODUCT_ID, string.Empty);
                            PlayerPrefs.SetString(NrPrefsKey.BUY_PRODUCT_ID, string.Empty);
                        }
                    }
                    #endregion

                    // Per-group feedback is a sound plus tracking, with extra money refreshes for
                    // hearts and a costume count update for costumes; groups not listed do nothing
                    // here.
                    switch (ITMItem.m_nGroup)
                    {
                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_HEART:

                            NrTSingleton<FiveRocksEventManager>.Instance.Placement("get_money");

                            TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                            NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.HEART_CONSUME_PRODUCT_BUY, ITMItem.m_nPrice);

                            #region 변형 갱신
                            // Open money displays are refreshed so they show the new balance.
                            if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.REFORGE_MAIN_DLG))
                            {
                                ReforgeMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.REFORGE_MAIN_DLG) as ReforgeMainDlg;
                                if (dlg != null)
                                {
                                    dlg.UpdateMoney();
                                }
                            }
                            #endregion

                            if (SolComposeMainDlg.Instance != null)
                            {
                                SolComposeMainDlg.Instance.RefreshMoney();
                            }

                            break;


                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_ITEM:
                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_PRODUCT:
                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_BOX:
                            NrTSingleton<FiveRocksEventManager>.Instance.Placement("get_item");

                            TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "MARKET", "BUY", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

                            // Only product-group items bought with money type 2 are counted as
                            // heart spending.
                            if (ITMItem.m_nMoneyType == 2 && ITMItem.m_nGroup == (int)eITEMMALL_TYPE.ITEMMALL_TYPE_PRODUCT)
                                NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.HEART_CONSUME_ENCANT, ITMItem.m_nPrice);
                            break;



                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_GOLD:
                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_GOODS:
                            TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
                            // Gold and goods purchases are reported as inflow of m_nItemNum rather
                            // than of the price.
                            NrTSingleton<FiveRocksEventManager>.Instance.HeartsInflow(eHEARTS_INFLOW.HEART_INFLOW_SHOP, ITMItem.m_nItemNum);
                            break;


                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_FRIENDP:
                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_ARENAP:
                            TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-SUCCESS", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

                            if( ITMItem.m_nGroup == (int)eITEMMALL_TYPE.ITEMMALL_TYPE_ARENAP)
                            {
                                NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.HEART_CONSUME_ARENA_POINT, ITMItem.m_nPrice);
							}

							if( ITMItem.m_nGroup == (int)eITEMMALL_TYPE.ITEMMALL_TYPE_FRIENDP)
							{
								NrTSingleton<FiveRocksEventManager>.Instance.HeartsConsume(eHEARTS_CONSUME.HEART_CONSUME_COLISEUM_POINT, ITMItem.m_nPrice);
							}
                            break;



                        case (int)eITEMMALL_TYPE.ITEMMALL_TYPE_COSTUME:
                            
                            // The costume index is looked up by mall index, and one copy is added
                            // in the not-applied state.
                            int iDemiIdx = NrTSingleton<NrCharCostumeTableManager>.Instance.GetCostumeIdx((int)kPacket.m_MallIndex);

                            NrTSingleton<NrCharCostumeTableManager>.Instance.UpdateCostumeCount(iDemiIdx , 1, (byte)eCostumeState.NOT_APPLIED );

                            CostumeRoom_Dlg pDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
                            if (pDlg != null)
                            {
                                pDlg.Refresh(false, true);
                            } // if (pDlg != null) 끝

                            Debug.LogError("BuyItem : " + iDemiIdx);
                            break;
                    }
                }
                // Runs for every successful trade, even when the mall item was not found locally.
                NrTSingleton<FiveRocksEventManager>.Instance.PurchaseItem((int)kPacket.m_MallIndex);


                // Voucher data is stored on the character only for voucher types that the manager
                // treats as item vouchers.
                if (NrTSingleton<ItemMallItemManager>.Instance.IsItemVoucherType((eVOUCHER_TYPE)kPacket.VoucherData.ui8VoucherType))
                {
                    //! 바우처 데이타 세팅
                    NrMyCharInfo sMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                    sMyCharInfo.AddVoucherData(kPacket.VoucherData);
                }

                // 구매 가능한 아이템 목록에서 구매 제한 상황을 반영해준다.
                ItemMallDlg.UpdateForm();


                ITEMMALL_POPUPSHOP mItem = NrTSingleton<ItemMallPoPupShopManager>.Instance.GetPoPupShop_AfterItemBuyLimit(kPacket.m_MallIndex);
                if (mItem != null)
                {
                }


                // The item is fetched again with the index cast to int; the tracking below reads
                // its name and m_fPrice.
                ITEM_MALL_ITEM purchasedItem = NrTSingleton<ItemMallItemManager>.Instance.GetItem((int)kPacket.m_MallIndex);



                #region Omniata

                // A missing tracker object is created, but a freshly created GameObject carries no
                // tracker component, so the event is sent only when one is already attached.
                GameObject goOmniataManager = GameObject.Find("OmniataManager");

                if (goOmniataManager == null)
                {
                    goOmniataManager = new GameObject("OmniataManager");
                }

                if (goOmniataManager != null)
                {
                    omniata.OmniataComponent omniataComponent = goOmniataManager.GetComponent<omniata.OmniataComponent>();

                    if (omniataComponent)
                    {

                        // The timestamp is whole seconds since the Unix epoch, with both ends in
                        // local time, truncated to int; e.g. 90061.7 seconds becomes 90061.
                        DateTime dtNow = System.DateTime.Now.ToLocalTime();
                        TimeSpan tsTimeStamp = dtNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                        int iTimeStamp = (int)tsTimeStamp.TotalSeconds;


                        String strCurrency = string.Empty;
                        string strEventType = string.Empty;

                        // Money type picks the currency and event: 1 reports revenue in usd, 2 and
                        // 3 report item sales in heart and gold, and any other type leaves both
                        // strings empty.
                        if (1 == ITMItem.m_nMoneyType)
                        {
                            strCurrency = "usd";
                            strEventType = "om_revenue";
                        }
                        else if (2 == ITMItem.m_nMoneyType)
                        {
                            strCurrency = "heart";
                            strEventType = "om_itemsale";
                        }
                        else if (3 == ITMItem.m_nMoneyType)
                        {
                            strCurrency = "gold";
                            strEventType = "om_itemsale";
                        }

                        Dictionary<string, string> options = new Dictionary<string, string>();

                        // Level and account serial come from the character info fetched at the
                        // start of the success path; total is the item's float price.
                        options.Add("ts", iTimeStamp.ToString());
                        options.Add("level", kInfo.GetLevel().ToString());
                        options.Add("purchased", NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(purchasedItem.m_strTextKey));
                        options.Add("account_id", kInfo.m_SN.ToString());
                        options.Add("total", purchasedItem.m_fPrice.ToString());
                        options.Add("currency_code", strCurrency);


                        omniataComponent.Track(strEventType, options);

                        Adjust.trackRevenue(1);
                    }
                }
                #endregion

                // Purchase measurement runs last on the success path.
                NrTSingleton<MATEventManager>.Instance.Measure_Purchase((int)kPacket.m_MallIndex);
            }
            else
            {
                // Every failure shows the generic failure notice and sound; a few codes add a
                // specific notice below.
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("211"));

                TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "ETC", "COMMON-FAIL", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);

                // For result 802, 819 or any negative result, the pending store purchase is
                // released on each platform: Google consumes only when a recovery item is held,
                // TStore clears its data and NStore consumes.
                if (kPacket.m_nResult == 802 || kPacket.m_nResult == 819 || kPacket.m_nResult < 0)
                {
                    //보류
                    if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_Google)
                    {
                        BillingManager_Google Market = BillingManager_Google.Instance.GetComponent<BillingManager_Google>();
                        if (Market != null)
                            if (Market.m_RecoveryItem != null)
                            {
                                Market.ConsumeProduct();
                            }
                    }
                    else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_TStore)
                    {
                        BillingManager_TStore Market = BillingManager_TStore.Instance.GetComponent<BillingManager_TStore>();
                        if (Market != null)
                            Market.ClearData();
                    }else if (BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_NStore)
                    {
                        BillingManager_NStore Market = BillingManager_NStore.Instance.GetComponent<BillingManager_NStore>();
                        if (Market != null)
                            Market.Consume();
                    } 
                }
                switch (kPacket.m_nResult)
                {
                    case 9200: Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("755")); break; //클라이언트에서 보낸 강화석 개수 에러
                    case 31: Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46")); break; //보유 골드 부족
                    case 77: Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773")); break; //캐시 부족
                    default: break;
                }
            }

            // Cleared on every result, success or failure.
            NrTSingleton<NrMainSystem>.Instance.m_bIsBilling = false;

            // Only the TStore flow re-enables closing the item mall dialog here.
            if(BillingManager.eBillingType == BillingManager.eBillingManager_Type.BillingManager_TStore)
            {
                BillingManager_TStore Market = BillingManager_TStore.Instance.GetComponent<BillingManager_TStore>();
                if (Market != null)
                    Market.EnableCloseItemMallDlg();
            }

            NrTSingleton<ItemMallItemManager>.Instance.Trading = false;    //이제 상점 Disable을 다시 지운다..
        }

    }
}
