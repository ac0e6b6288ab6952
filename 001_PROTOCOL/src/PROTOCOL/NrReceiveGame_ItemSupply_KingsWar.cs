/*
 * Turns server packets into client reactions for supply-item use and the kings-war feature. Each
 * public static handler first pulls its typed header from the NkDeserializePacket. It then updates
 * shared singletons (NkCharManager, KingsWarManager, SoldierBatch state) and opens, refreshes or
 * closes forms through FormsManager. Several handlers then read a counted run of follow-up records
 * from the same deserializer, one GetPacket call per record, after the header. Failures show
 * notify-table text through Main_UI_SystemMessage, and kings-war result codes are routed through
 * the shared KingsWarErrMessage switch. Messages with placeholders are built by
 * CTextParser.ReplaceParam from a template followed by key/value pairs.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using TsBundle;
using UnityForms;
using UnityEngine;

namespace PROTOCOL
{
    internal partial class NrReceiveGame
    {
        /// <summary>
        /// Handles the answer to using a supply item. Result 0 applies the effect chosen by the
        /// item's supply function and then plays the item's use sound. The listed nonzero codes
        /// each show their own notice. For any other nonzero code, only the teleport and friendship
        /// functions show failure text; every remaining code shows nothing.
        /// </summary>
        public static void GS_ITEM_SUPPLY_USE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_ITEM_SUPPLY_USE_ACK packet = kDeserializePacket.GetPacket<GS_ITEM_SUPPLY_USE_ACK>();
            // The function is resolved before the result check because the last two failure
            // branches also test it, not only the success switch.
            eITEM_SUPPLY_FUNCTION itemSupplyFunction = Protocol_Item.Get_Item_Supplies_Function_Index(packet.m_nItemUnique);
            if (packet.m_nResult == 0)
            {
                // Character slot 1 is the one whose soldiers and money this handler changes; the
                // teleport case below also moves GetChar(1).
                NrPersonInfoUser myCharPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                NkSoldierInfo nkSoldierInfo = myCharPersonInfo.GetSoldierInfoFromSolID(packet.m_nDestSolID);
                // A missing target soldier ends the handler before any effect, message or sound,
                // even for functions that never use the soldier, such as money add or teleport.
                if (nkSoldierInfo == null)
                {
                    return;
                }
                NrSoldierList myCharSoldierList = NrTSingleton<NkCharManager>.Instance.GetCharSoldierList(1);
                switch (itemSupplyFunction)
                {
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_HP_RECOVER:
                        // Passes m_shPara2 and m_nParaArray1 unchanged to the soldier list; how
                        // they map to soldiers and amounts is decided inside AddHP.
                        myCharSoldierList.AddHP(packet.m_shPara2, packet.m_nParaArray1);
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_MOVE_SPEED_UP:
                        // No client-side action for this function; after the switch the use sound
                        // is still requested.
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_ATTACK_PER_ADD:
                        {
                            // Makes the same AddHP call with the same packet fields as the
                            // HP-recovery case.
                            myCharSoldierList.AddHP(packet.m_shPara2, packet.m_nParaArray1);
                        }
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_DELAY_ATTACK_PER:
                        {
                            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(packet.m_nItemUnique);
                            if (itemInfo != null)
                            {
                                // ReplaceParam writes the filled text into this variable through
                                // ref. The array holds the template first, then
                                // placeholder-name/value pairs: here the soldier name and the
                                // item's first parameter.
                                string empty = string.Empty;
                                string p = itemInfo.m_nParam[0].ToString();
                                string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("359");
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
								{
									textFromNotify,
									"targetname1",
									nkSoldierInfo.GetName(),
									"targetname2",
									p
								});
                                Main_UI_SystemMessage.ADDMessage(empty);
                            }
                        }
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_FRIENDSHIP_DEGREE_UP:
                        {
                            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(packet.m_nItemUnique);
                            if (itemInfo != null)
                            {
                                string empty2 = string.Empty;
                                string textFromNotify2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("274");
                                // Integer division drops the remainder, so a parameter of 150
                                // fills the time placeholder with 2, and anything under 60 gives
                                // 0.
                                int num = itemInfo.m_nParam[0] / 60;
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty2, new object[]
								{
									textFromNotify2,
									"timestring",
									num.ToString()
								});
                                Main_UI_SystemMessage.ADDMessage(empty2);
                            }
                        }
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_MONEY_ADD:
                        {
                            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(packet.m_nItemUnique);
                            if (itemInfo != null)
                            {
                                string empty3 = string.Empty;
                                string textFromNotify3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("478");
                                // The shown gain is the server's new total minus the locally
                                // stored money, so it must be computed before the next line
                                // overwrites the stored value. For example, stored 1000 and packet
                                // 1500 show 500; swapping the two lines would always show 0.
                                long num2 = packet.m_ni64CurrnetMoney - NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money;
                                NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = packet.m_ni64CurrnetMoney;
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty3, new object[]
								{
									textFromNotify3,
									"targetname",
									NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.m_nItemUnique),
									"money",
									ANNUALIZED.Convert(num2)
								});
                                Main_UI_SystemMessage.ADDMessage(empty3);
                            }
                        }
                        break;
                    // Unlock coupon has no client-side action beyond the use sound.
                    case eITEM_SUPPLY_FUNCTION.UNLOCK_COUPON:
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_KIMEI_GO_TO_MERALBA:
                        {
                            // m_shPara1 carries the char unique of the destination character; it
                            // is widened to int and cast back to short for the lookup.
                            int para = (int)packet.m_shPara1;
                            NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique((short)para);
                            // A missing destination or player character returns early, which also
                            // skips the use sound at the end.
                            if (charByCharUnique == null)
                            {
                                return;
                            }
                            NrCharBase character = NrTSingleton<NkCharManager>.Instance.GetChar(1);
                            if (character == null)
                            {
                                return;
                            }
                            // The player moves toward the destination's world position, and the
                            // destination then becomes the picked character.
                            character.MoveTo(charByCharUnique.GetCharObject().transform.position);
                            NrTSingleton<NkClientLogic>.Instance.SetPickChar(charByCharUnique);
                        }
                        break;
                    // Adding a soldier has no client-side action here.
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_ADD_SOLDIER:
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_GUILD_REGION_POINT_RIDE:
                        {
                            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(packet.m_nItemUnique);
                            if (itemInfo != null)
                            {
                                string empty4 = string.Empty;
                                // The count placeholder takes m_shPara1 as it arrives.
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty4, new object[]
								{
									NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1168"),
									"targetname",
									NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.m_nItemUnique),
									"count",
									packet.m_shPara1
								});
                                Main_UI_SystemMessage.ADDMessage(empty4);
                            }
                        }
                        break;
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_GUILD_BUFF:
                        {
                            ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(packet.m_nItemUnique);
                            if (itemInfo != null)
                            {
                                string empty5 = string.Empty;
                                // The count is m_shPara1 times the item's first parameter; for
                                // example, 3 and 10 show 30.
                                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty5, new object[]
								{
									NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1151"),
									"count",
									(int)packet.m_shPara1 * itemInfo.m_nParam[0]
								});
                                Main_UI_SystemMessage.ADDMessage(empty5);
                            }
                        }
                        break;
                    // Store-point gain has no client-side action here.
                    case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_STORE_POINT_PLUS:
                        break;
                }
                // Reached by every success case that did not return early; without a material code
                // no sound is requested.
                string itemMaterialCode = NrTSingleton<ItemManager>.Instance.GetItemMaterialCode(packet.m_nItemUnique);
                if (!string.IsNullOrEmpty(itemMaterialCode))
                {
                    // The clip is requested by category, material code and action, and the given
                    // callback runs once the clip is downloaded.
                    TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_ITEM", itemMaterialCode, "USE", new PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
                }
            }
            else if (packet.m_nResult == 811)
            {
                // For result 811 the notice shows the item max-count constant; if the constant
                // manager is missing, no message appears.
                COMMON_CONSTANT_Manager instance2 = COMMON_CONSTANT_Manager.GetInstance();
                if (instance2 == null)
                {
                    return;
                }
                int value = instance2.GetValue(eCOMMON_CONSTANT.COMMON_CONSTANT_ITEM_MAX_COUNT);
                string empty6 = string.Empty;
                string textFromNotify4 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("801");
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty6, new object[]
				{
					textFromNotify4,
					"count",
					value
				});
                Main_UI_SystemMessage.ADDMessage(empty6);
            }
            else if (packet.m_nResult == 812)
            {
                string textFromNotify5 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1066");
                Main_UI_SystemMessage.ADDMessage(textFromNotify5);
            }
            else if (packet.m_nResult == 822)
            {
                string textFromNotify6 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1124");
                Main_UI_SystemMessage.ADDMessage(textFromNotify6);
            }
            else if (packet.m_nResult == 818)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("812"));
            }
            else if (packet.m_nResult == 815)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"));
            }
            else if (packet.m_nResult == 823)
            {
                // For result 823 the notice shows the store-point rate maximum in its count
                // placeholder.
                int value2 = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.COMMON_CONSTANT_STORE_POINT_RATE_MAX);
                string empty7 = string.Empty;
                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty7, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1152"),
					"count",
					value2
				});
                Main_UI_SystemMessage.ADDMessage(empty7);
            }
            else if (itemSupplyFunction == eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_KIMEI_GO_TO_MERALBA)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("455"));
                NrCharBase character2 = NrTSingleton<NkCharManager>.Instance.GetChar(1);
                if (character2 != null)
                {
                    character2.MakeChatText(NrTSingleton<NrTextMgr>.Instance.GetTextFromCharInfo("20223"), true);
                }
            }
            else if (itemSupplyFunction == eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_FRIENDSHIP_DEGREE_UP)
            {
                string textFromNotify7 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("314");
                // The friendship failure is shown with the CLOSEMESSAGE type, unlike the other
                // failures in this handler.
                Main_UI_SystemMessage.ADDMessage(textFromNotify7, SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
            }
        }
        /// <summary>
        /// Reads the cancel notice and switches on its function, but both listed cases do nothing,
        /// so reading the packet is the only effect.
        /// </summary>
        public static void GS_ITEM_SUPPLY_CANCEL_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_ITEM_SUPPLY_CANCEL_NFY packet = kDeserializePacket.GetPacket<GS_ITEM_SUPPLY_CANCEL_NFY>();
            eITEM_SUPPLY_FUNCTION m_nSupplyFunction = (eITEM_SUPPLY_FUNCTION)packet.m_nSupplyFunction;
            switch (m_nSupplyFunction)
            {
                case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_HP_RECOVER:
                    break;
                case eITEM_SUPPLY_FUNCTION.ITEM_SUPPLY_FUNCTION_SOLDER_DELAY_ATTACK_PER:
                    break;
            }
        }
        /// <summary>
        /// Maps a kings-war result code to a system message. Some codes share a notice, for example
        /// not-wartime and kings-guild attack time both use 971. The two reward not-master and
        /// not-win-guild codes show nothing. Any unlisted code prints the raw number, so -5 shows
        /// "Fail: -5". The text1 argument is not read by the switch.
        /// </summary>
        private static void KingsWarErrMessage(int i32Result, string text1 = "")
        {
            switch ((eRESULT)i32Result)
            {
                case eRESULT.R_FAIL_DONT_HAVE_AUTH:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("945"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_KINGSWAR_CANNOT_ATTACK:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("990"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_MILITARY_CAN_NOT_ATTACK:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("950"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_MILITARY_CAN_NOT_ATTACK_BY_MOVE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1221"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_KINGSWAR_GUILDRANK_LIMIT:
                    {
                        string empty = string.Empty;
                        // The guild-rank failure fills the count placeholder with the guild-master
                        // level limit from KingsWarManager and uses the default message type.
                        int kingsWarConstant = NrTSingleton<KingsWarManager>.Instance.GetKingsWarConstant(eKINGSWAR_CONSTANT.eKINGSWAR_CONSTANT_ATTACK_GUILDMASTER_LEVEL_LIMIT);
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
						{
							NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1038"),
							"count",
							kingsWarConstant
						});
                        Main_UI_SystemMessage.ADDMessage(empty);
                    }
                    break;
                case eRESULT.R_FAIL_MILITARY_CAN_NOT_ATTACK_BY_BACKMOVE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1032"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_KINGSWAR_NOT_WARTIME:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("971"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_INVENTORY_FULL:
                    {
                        // Both inventory-full codes use the default message type instead of
                        // CLOSEMESSAGE.
                        string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
                        Main_UI_SystemMessage.ADDMessage(textFromNotify);
                    }
                    break;
                case eRESULT.R_FAIL_INVENTORY_FULL_TICKET:
                    {
                        string textFromNotify2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773");
                        Main_UI_SystemMessage.ADDMessage(textFromNotify2);
                    }
                    break;
                case eRESULT.R_FAIL_LEGION_MILITARY_ITEM_NOTENOUGH:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("999"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_LEGION_MILITARY_ITEM_LEGION_STATE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1001"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_KINGSWAR_KINGSGUILD_ATTACK_TIME:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("971"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_MILITARY_DB_UPDATE:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                case eRESULT.R_FAIL_KINGSWAR_REWARD_RESPECT_RESULT_NOT_MASTER:
                    break;
                case eRESULT.R_FAIL_KINGSWAR_REWARD_RESPECT_RESULT_NOT_WINGUILD:
                    break;
                case eRESULT.R_FAIL_KINGSWAR_REWARD_RESPECT_RESULT_ING:
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("980"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
                default:
                    Main_UI_SystemMessage.ADDMessage(string.Format("Fail: {0}", i32Result), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                    break;
            }
        }
        /// <summary>
        /// On success, stores the castle ID and grade in SoldierBatch.KINGSWAR_INFO, switches the
        /// world batch mode, clears the military-move flag, and only then starts the soldier batch
        /// for the packet's go-military type. A nonzero result shows the error and stops before any
        /// of this.
        /// </summary>
        public static void GS_KINGSWAR_CHALLENGE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_CHALLENGE_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_CHALLENGE_ACK>();
            if (packet.i32Result != 0)
            {
                NrReceiveGame.KingsWarErrMessage(packet.i32Result, string.Empty);
                return;
            }
            KingsWarCastleInfo castleInfo = NrTSingleton<KingsWarManager>.Instance.GetCastleInfo(packet.i16CastleDataID);
            SoldierBatch.KINGSWAR_INFO.m_i16CastleID = packet.i16CastleDataID;
            // The castle grade is narrowed to a byte to fit KINGSWAR_INFO.
            SoldierBatch.KINGSWAR_INFO.m_nCastleGrade = (byte)castleInfo.DetailData.m_CastleGrade;
            StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP;
            NrTSingleton<KingsWarManager>.Instance.m_isMilitaryMove = false;
            SoldierBatch.SoldierBathProgressByGoMilitaryType(eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP, (eGO_MILITARY_TYPE)packet.i8GoMilitaryType);
        }
        /// <summary>
        /// A nonzero result shows the error, but the notice switch still runs afterward. Values 1
        /// and 2 push notice IDs 972 and 969 into the congratulation dialog and show it; other
        /// values push nothing.
        /// </summary>
        public static void GS_KINGSWAR_MESSAGE_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_MESSAGE_NFY packet = kDeserializePacket.GetPacket<GS_KINGSWAR_MESSAGE_NFY>();
            if (packet.i32Result != 0)
            {
                NrReceiveGame.KingsWarErrMessage(packet.i32Result, string.Empty);
            }
            switch (packet.i8NfyEnum)
            {
                case 1:
                    if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) is Congraturation_DLG congraturation_DLG)
                    {
                        congraturation_DLG.PushKingsWarNoti(972);
                        congraturation_DLG.Show();
                    }
                    break;
                case 2:
                    if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) is Congraturation_DLG congraturation_DLG2)
                    {
                        congraturation_DLG2.PushKingsWarNoti(969);
                        congraturation_DLG2.Show();
                    }
                    break;
            }
        }
        /// <summary>
        /// Shows the war-end notice with the king and guild names. When bStart is set, it stores
        /// the winning guild and clears appointment and respect data before reading records. The
        /// appointment records are read for any bStart value, so with bStart false they are added
        /// to the existing list. It then refreshes character names, closes the transmission and
        /// battle dialogs if open, and refreshes the achievement dialog.
        /// </summary>
        public static void GS_KINGSWAR_MESSAGE_WAREND_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_MESSAGE_WAREND_NFY packet = kDeserializePacket.GetPacket<GS_KINGSWAR_MESSAGE_WAREND_NFY>();
            if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) is Congraturation_DLG congraturation_DLG)
            {
                congraturation_DLG.PushKingsWarEndNoti(packet.szKingName, packet.szKingGuildName, 988);
                congraturation_DLG.Show();
            }
            if (packet.bStart)
            {
                // The manager gets names converted with TKString.NEWString, while the dialog above
                // received the raw packet fields.
                NrTSingleton<KingsWarManager>.Instance.SetWinGuildInfo(packet.i64KingGuildID, TKString.NEWString(packet.szKingGuildName), TKString.NEWString(packet.szKingName));
                NrTSingleton<KingsWarManager>.Instance.ClearAppointRankInfo();
                NrTSingleton<KingsWarManager>.Instance.ClearAllRespectInfo();
            }
            // Each appointment-rank record follows the header in the same deserializer and is read
            // in turn here.
            for (int i = 0; i < packet.i32AppointRankCount; i++)
            {
                KINGSWAR_REWARD_APPOINT_RANK_INFO packet2 = kDeserializePacket.GetPacket<KINGSWAR_REWARD_APPOINT_RANK_INFO>();
                NrTSingleton<KingsWarManager>.Instance.AddAppointRankUser(packet2);
            }
            NrTSingleton<NkCharManager>.Instance.RefreshCharName(true);
            KingsWar_Transmission_DLG kingsWar_Transmission_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_TRANSMISSION_DLG) as KingsWar_Transmission_DLG;
            if (kingsWar_Transmission_DLG != null)
            {
                kingsWar_Transmission_DLG.Close();
            }
            KingsWar_Battle_DLG battleForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_BATTLE_DLG) as KingsWar_Battle_DLG;
            if (battleForm != null)
            {
                battleForm.Close();
            }
            AchieveMent_Main_DLG achieveMent_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
            if (achieveMent_Main_DLG != null)
            {
                achieveMent_Main_DLG.RefreshData();
            }
        }
        /// <summary>
        /// Only the battle-result type is handled: it shows the result in the congratulation dialog
        /// and then refreshes that castle's state. Every other type returns after any error
        /// message.
        /// </summary>
        public static void GS_KINGSWAR_MESSAGE_BATTLE_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_MESSAGE_BATTLE_NFY packet = kDeserializePacket.GetPacket<GS_KINGSWAR_MESSAGE_BATTLE_NFY>();
            if (packet.i32Result != 0)
            {
                NrReceiveGame.KingsWarErrMessage(packet.i32Result, string.Empty);
            }
            switch ((eKINGSWAR_MESSAGE_TYPE)packet.i8NfyEnum)
            {
                default:
                    return;
                case eKINGSWAR_MESSAGE_TYPE.eKINGSWAR_MESSAGE_TYPE_BATTLERESULT:
                {
                    if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) is Congraturation_DLG congraturation_DLG)
                    {
                        congraturation_DLG.PushKingsWarBattleResult(packet);
                        congraturation_DLG.Show();
                    }
                    NrTSingleton<KingsWarManager>.Instance.CastleStateRefresh(packet.i16CastleID);
                    return;
                }
            }
        }
        /// <summary>
        /// If the kings-war main dialog is not open, it returns before reading any battle logs.
        /// Otherwise each log record goes to KingsWarManager, and the dialog then receives the
        /// header.
        /// </summary>
        public static void GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_CASTLE_STATE_INFO_ALL_ACK>();
            KingsWar_Main_DLG kingsWar_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
            if (kingsWar_Main_DLG == null)
            {
                return;
            }
            for (int i = 0; i < (int)packet.i16BattleLogCount; i++)
            {
                KINGSWAR_BATTLE_LOG packet2 = kDeserializePacket.GetPacket<KINGSWAR_BATTLE_LOG>();
                NrTSingleton<KingsWarManager>.Instance.SetBattleLog(packet2);
            }
            kingsWar_Main_DLG.SetAllCastleInfo(packet);
        }
        public static void GS_KINGSWAR_CASTLE_STATE_INFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_CASTLE_STATE_INFO_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_CASTLE_STATE_INFO_ACK>();
            KingsWar_Main_DLG kingsWar_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_MAIN_DLG) as KingsWar_Main_DLG;
            if (kingsWar_Main_DLG != null)
            {
                kingsWar_Main_DLG.SetCastleInfo(packet.CastleInfo);
            }
        }
        /// <summary>
        /// A count of zero or less returns at once. All records are read into the array before the
        /// form is loaded, so they are consumed even if loading fails. Each record is then set on
        /// the dialog and names are hidden afterward.
        /// </summary>
        public static void GS_BATTLE_KINGSWAR_CHARINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_BATTLE_KINGSWAR_CHARINFO_NFY packet = kDeserializePacket.GetPacket<GS_BATTLE_KINGSWAR_CHARINFO_NFY>();
            if (packet.nKingsWarCharinfoCount <= 0)
            {
                return;
            }
            BATTLE_KINGSWAR_CHARINFO[] array = new BATTLE_KINGSWAR_CHARINFO[(int)packet.nKingsWarCharinfoCount];
            // The loop variable is declared outside so that the second loop can reuse it.
            int i;
            for (i = 0; i < (int)packet.nKingsWarCharinfoCount; i++)
            {
                array[i] = kDeserializePacket.GetPacket<BATTLE_KINGSWAR_CHARINFO>();
            }
            if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_BATTLE_CHARINFO_DLG) is KingsWar_Battle_Charinfo_DLG kingsWar_Battle_Charinfo_DLG)
            {
                for (i = 0; i < (int)packet.nKingsWarCharinfoCount; i++)
                {
                    kingsWar_Battle_Charinfo_DLG.Set(array[i]);
                }
                kingsWar_Battle_Charinfo_DLG.HiddenName();
            }
        }
        public static void GS_KINGSWAR_BATTLE_ERASECHAR_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_BATTLE_KINGSWAR_ERASECHAR_NFY packet = kDeserializePacket.GetPacket<GS_BATTLE_KINGSWAR_ERASECHAR_NFY>();
            // The packet has five erase slots; a negative BUID marks an unused slot and is
            // skipped. Each character found is flagged with SetDeleteChar(1).
            for (int i = 0; i < 5; i++)
            {
                if ((int)packet.nEraseBUID[i] >= 0)
                {
                    NkBattleChar charByBUID = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID((int)packet.nEraseBUID[i]);
                    if (charByBUID != null)
                    {
                        charByBUID.SetDeleteChar(1);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the battle-wait dialog, clears it, adds one guild-name record per counted entry,
        /// and then repositions the list. If the form cannot be loaded, the records are left
        /// unread.
        /// </summary>
        public static void GS_KINGSWAR_BATTLE_WAIT_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_BATTLE_WAIT_LIST_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_BATTLE_WAIT_LIST_ACK>();
            KingsWar_BattleWait_DLG kingsWar_BattleWait_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWAR_BATTLE_WAIT_DLG) as KingsWar_BattleWait_DLG;
            if (kingsWar_BattleWait_DLG == null)
            {
                return;
            }
            kingsWar_BattleWait_DLG.Clear();
            for (int i = 0; i < (int)packet.i16WaitiListCount; i++)
            {
                GUILD_NAME_INFO packet2 = kDeserializePacket.GetPacket<GUILD_NAME_INFO>();
                kingsWar_BattleWait_DLG.AddList(packet2);
            }
            kingsWar_BattleWait_DLG.RepositionItems();
        }
        public static void GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_GUILD_CURRENTSTATUS_INFO_GET_ACK>();
            if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_CONDITION_DLG) is KingsWar_Condition_DLG kingsWar_Condition_DLG)
            {
                // Page 1 or lower resets the list, and later pages append; for example, page 1
                // clears and adds 10, then page 2 adds 10 more. If the dialog is not open, nothing
                // is read.
                if (packet.i32Page <= 1)
                {
                    kingsWar_Condition_DLG.InitList();
                }
                for (int i = 0; i < packet.i32InfoCount; i++)
                {
                    kingsWar_Condition_DLG.AddInfo(kDeserializePacket.GetPacket<KINGSWAR_GUILD_CURRENTSTATUS_INFO>());
                }
                kingsWar_Condition_DLG.Show(packet.i32Page, packet.i32TotalCount);
            }
        }
        public static void GS_KINGSWAR_BATTLE_RESULT_LIST_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_BATTLE_RESULT_LIST_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_BATTLE_RESULT_LIST_ACK>();
            if (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.KINGSWARRECORD_DLG) is KingsWar_Record_DLG kingsWar_Record_DLG)
            {
                // The dialog receives both the header and the deserializer and reads the list
                // records itself.
                kingsWar_Record_DLG.SetList(packet, kDeserializePacket);
            }
        }
        /// <summary>
        /// A negative result shows notice 489 for -10, routes any other negative code through
        /// KingsWarErrMessage, and returns. Otherwise each of the two reward slots shows a notice
        /// only when both its item unique and count are positive, and the record dialog is
        /// refreshed only when bRefresh is set.
        /// </summary>
        public static void GS_KINGSWAR_BATTLE_RESULT_TAKE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_BATTLE_RESULT_TAKE_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_BATTLE_RESULT_TAKE_ACK>();
            if (packet.i32Result < 0)
            {
                if (packet.i32Result == -10)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("489"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                }
                else
                {
                    NrReceiveGame.KingsWarErrMessage(packet.i32Result, string.Empty);
                }
                return;
            }
            string empty = string.Empty;
            for (int i = 0; i < 2; i++)
            {
                if (packet.i32ItemUnique[i] > 0 && packet.i32ItemNum[i] > 0)
                {
                    // The same output variable is passed by ref for both slots; ReplaceParam fills
                    // it from the template each time.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
						"targetname",
						NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.i32ItemUnique[i]),
						"count",
						packet.i32ItemNum[i]
					});
                    Main_UI_SystemMessage.ADDMessage(empty);
                }
            }
            if (packet.bRefresh)
            {
                KingsWar_Record_DLG kingsWar_Record_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWARRECORD_DLG) as KingsWar_Record_DLG;
                if (kingsWar_Record_DLG != null)
                {
                    kingsWar_Record_DLG.Refresh();
                }
            }
        }
        /// <summary>
        /// Unlike the single take, a failure does not return, so the record dialog is refreshed
        /// after a success or a failure, and no reward notices are shown.
        /// </summary>
        public static void GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_ACK packet = kDeserializePacket.GetPacket<GS_KINGSWAR_BATTLE_RESULT_TAKE_ALL_ACK>();
            if (packet.i32Result < 0)
            {
                if (packet.i32Result == -10)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("489"), SYSTEM_MESSAGE_TYPE.CLOSEMESSAGE);
                }
                else
                {
                    NrReceiveGame.KingsWarErrMessage(packet.i32Result, string.Empty);
                }
            }
            KingsWar_Record_DLG kingsWar_Record_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWARRECORD_DLG) as KingsWar_Record_DLG;
            if (kingsWar_Record_DLG != null)
            {
                kingsWar_Record_DLG.Refresh();
            }
        }
    }
}
