/*
 * Handles server packets for guild hall NPCs, the golden egg reward, the guild inventory and its
 * logs, and the returning-user guild recommendation. Each handler first reads its header struct
 * from the shared NkDeserializePacket. Several handlers then read a counted run of sub-records
 * from the same deserializer, so reads must follow the order and count the header gives. Results
 * are written into singletons (NkCharManager, NewGuildManager, GameGuideManager) and into any
 * dialog currently open. A nonzero result is turned into a notify text, handed to NewGuildManager,
 * or passed to NewGuildInventory.ShowErrorMessage.
 */
using System;
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		/// <summary>
		/// Result 0 applies the NPC effect to the player's data: it sets the returned subdata,
		/// updates money when gold was charged, refreshes an open merchant dialog and posts a
		/// quest-style message. Result 9500 posts its own centered notice. Every other result is
		/// passed to NewGuildManager, which decides how to present it.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_NPC_USE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_NPC_USE_ACK gS_NEWGUILD_AGIT_NPC_USE_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_NPC_USE_ACK>();
			if (gS_NEWGUILD_AGIT_NPC_USE_ACK.i32Result == 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetCharSubData(gS_NEWGUILD_AGIT_NPC_USE_ACK.i32SubdataType, gS_NEWGUILD_AGIT_NPC_USE_ACK.i64SubdataValue);
				// m_Money is overwritten with i64AfterMoney, not reduced by the price, so the
				// server total wins. A use with a price of 0 leaves the current money untouched.
				if (gS_NEWGUILD_AGIT_NPC_USE_ACK.i64PriceGold > 0L)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = gS_NEWGUILD_AGIT_NPC_USE_ACK.i64AfterMoney;
				}
				Agit_MerchantDlg agit_MerchantDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MERCHANT_DLG) as Agit_MerchantDlg;
				if (agit_MerchantDlg != null)
				{
					agit_MerchantDlg.RefreshInfo();
				}
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("195"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
				return;
			}
			if (gS_NEWGUILD_AGIT_NPC_USE_ACK.i32Result == 9500)
			{
				string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("785");
				Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT);
				return;
			}
			NrTSingleton<NewGuildManager>.Instance.Set_GS_NEWGUILD_AGIT_NPC_USE_ACK(gS_NEWGUILD_AGIT_NPC_USE_ACK.i32Result);
		}

		public static void GS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK gS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK>();
			// The stored NPC data is cleared first, so the manager holds only this packet's
			// entries. A count of 0 leaves it empty.
			NrTSingleton<NewGuildManager>.Instance.ClearAgit();
			int num = 0;
			// i16Count is widened to int. A negative count runs no iterations and reads no
			// sub-records.
			for (num = 0; num < (int)gS_NEWGUILD_AGIT_NPC_SUB_INFO_ACK.i16Count; num++)
			{
				AGIT_NPC_SUB_DATA info = kDeserializePacket.GetPacket<AGIT_NPC_SUB_DATA>();
				NrTSingleton<NewGuildManager>.Instance.AddAgitNPCData(info);
			}
		}

		/// <summary>
		/// Updates the golden egg state. The get count is always stored. Reward-person sub-records
		/// are read and merged into the manager's list only while the golden egg dialog is open,
		/// and then the dialog receives the point total and the can-reward flag.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK>();
			// This is the manager's own list instance, so Clear and Add below change
			// NewGuildManager's state directly.
			List<AGIT_GOLDENEGG_INFO_SUB_DATA> rewardPersonInfoList = NrTSingleton<NewGuildManager>.Instance.GetRewardPersonInfoList();
			// A change in the get count starts a new reward round, so earlier names are dropped.
			// For example, a stored count of 3 with a packet count of 4 clears the list, while a
			// packet count of 3 keeps it and appends to it.
			if (NrTSingleton<NewGuildManager>.Instance.GetGoldenEggGetCount() != gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK.i32GoldenEggGetCount)
			{
				rewardPersonInfoList.Clear();
			}
			NrTSingleton<NewGuildManager>.Instance.SetGoldenEggGetCount(gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK.i32GoldenEggGetCount);
			Agit_GoldenEggDlg agit_GoldenEggDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_GOLDEN_EGG_DLG) as Agit_GoldenEggDlg;
			if (agit_GoldenEggDlg != null)
			{
				for (int i = 0; i < (int)gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK.i16Count; i++)
				{
					AGIT_GOLDENEGG_INFO_SUB_DATA aGIT_GOLDENEGG_INFO_SUB_DATA = kDeserializePacket.GetPacket<AGIT_GOLDENEGG_INFO_SUB_DATA>();
					// A linear search by i64PersonID skips people already in the list, so a
					// repeated info packet does not add duplicate rows.
					bool flag = false;
					using (List<AGIT_GOLDENEGG_INFO_SUB_DATA>.Enumerator enumerator = rewardPersonInfoList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							AGIT_GOLDENEGG_INFO_SUB_DATA current = enumerator.Current;
							if (current.i64PersonID == aGIT_GOLDENEGG_INFO_SUB_DATA.i64PersonID)
							{
								flag = true;
								break;
							}
						}
					}
					if (!flag)
					{
						rewardPersonInfoList.Add(aGIT_GOLDENEGG_INFO_SUB_DATA);
					}
				}
				agit_GoldenEggDlg.SetInfo(gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK.i32GoldenEggPoint, gS_NEWGUILD_AGIT_GOLDENEGG_INFO_ACK.bCanGetReward);
			}
		}

		public static void GS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK>();
			// On success the drama dialog gets the item and egg type. The can-reward flag is
			// cleared even if that dialog could not be loaded.
			if (gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result == 0)
			{
				Agit_GoldenEggDramaDlg agit_GoldenEggDramaDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.AGIT_GOLDEN_EGG_DRAMA_DLG) as Agit_GoldenEggDramaDlg;
				if (agit_GoldenEggDramaDlg != null)
				{
					agit_GoldenEggDramaDlg.SetItem(gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.kItem);
					agit_GoldenEggDramaDlg.SetEggType((int)gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i8GoldenEggType);
				}
				NrTSingleton<NewGuildManager>.Instance.SetCanGoldenEggReward(false);
			}
			else if (gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result == 31)
			{
				string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
				Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.GUILD_IMPORTANT);
			}
			else if (gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result == 9500)
			{
				string textFromNotify2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("785");
				Main_UI_SystemMessage.ADDMessage(textFromNotify2, SYSTEM_MESSAGE_TYPE.GUILD_IMPORTANT);
			}
			else if (gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result == -10)
			{
				string textFromNotify3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199");
				Main_UI_SystemMessage.ADDMessage(textFromNotify3, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT);
			}
			else if (gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result == 9400)
			{
				string textFromNotify4 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("593");
				Main_UI_SystemMessage.ADDMessage(textFromNotify4, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT);
			}
			else
			{
				// Any result not handled above is shown raw; for example, result 7 displays
				// "result 7".
				string message = string.Format("result {0}", gS_NEWGUILD_AGIT_GOLDENEGG_GET_ACK.i32Result);
				Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT);
			}
		}

		public static void GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY gS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY>();
			// The flag is stored whether it is true or false, but the manager's reward
			// notification runs only when it is true.
			NrTSingleton<NewGuildManager>.Instance.SetCanGoldenEggReward(gS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY.bCanGet);
			if (gS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY.bCanGet)
			{
				NrTSingleton<NewGuildManager>.Instance.GS_NEWGUILD_AGIT_GOLDENEGG_REWARD_NFY();
			}
		}

		/// <summary>
		/// Applies one guild inventory slot change. It needs both the agit main dialog and its
		/// inventory; if either is missing, the packet is ignored.
		/// </summary>
		public static void GS_NEWGUILD_ITEM_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_SET_ACK gS_NEWGUILD_ITEM_SET_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_SET_ACK>();
			Agit_MainDlg agit_MainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if (agit_MainDlg == null)
			{
				return;
			}
			NewGuildInventory inven = agit_MainDlg.GetInven();
			if (inven == null)
			{
				return;
			}
			int num = 0;
			ITEM item = inven.GetItem((int)gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nPosType, (int)gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nItemPos);
			if (item != null)
			{
				num = (int)item.m_nItemUnique;
			}
			else
			{
				num = (int)gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nItemUnique;
				item = gS_NEWGUILD_ITEM_SET_ACK.kItem;
			}
			// An m_nItemUnique of 0 or less marks an emptied slot, so the item at that position
			// type and slot is removed instead of set.
			if (gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nItemUnique > 0)
			{
				inven.SetInfo(gS_NEWGUILD_ITEM_SET_ACK.kItem, gS_NEWGUILD_ITEM_SET_ACK.i32SetType);
			}
			else
			{
				inven.ItemRemove((int)gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nPosType, (int)gS_NEWGUILD_ITEM_SET_ACK.kItem.m_nItemPos);
			}
			// The give dialog is refreshed after the inventory changes, so its selected item
			// reflects the new slot contents.
			NewGuildInventoryGiveDlg newGuildInventoryGiveDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_INVENTORY_GIVE) as NewGuildInventoryGiveDlg;
			if (newGuildInventoryGiveDlg != null)
			{
				newGuildInventoryGiveDlg.RefleshSelectItem();
			}
		}

		public static void GS_NEWGUILD_INVEN_OPEN_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_INVEN_OPEN_ACK gS_NEWGUILD_INVEN_OPEN_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_INVEN_OPEN_ACK>();
			Agit_MainDlg agit_MainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			NewGuildInventory newGuildInventory = (agit_MainDlg == null) ? null : agit_MainDlg.GetInven();
			// Every sub-record is read even when no inventory is open, so the loop consumes the
			// whole packet. Items are applied with a set type of -1.
			for (int i = 0; i < (int)gS_NEWGUILD_INVEN_OPEN_ACK.i16ItemCount; i++)
			{
				GS_NEWGUILD_INVEN_OPEN_ACK_SUB gS_NEWGUILD_INVEN_OPEN_ACK_SUB = kDeserializePacket.GetPacket<GS_NEWGUILD_INVEN_OPEN_ACK_SUB>();
				if (newGuildInventory != null)
				{
					newGuildInventory.SetInfo(gS_NEWGUILD_INVEN_OPEN_ACK_SUB.item, -1);
				}
			}
		}

		public static void GS_NEWGUILD_ITEM_ADD_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_ADD_NFY gS_NEWGUILD_ITEM_ADD_NFY = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_ADD_NFY>();
			// Only failures are handled here; on result 0 nothing happens in this handler.
			if (gS_NEWGUILD_ITEM_ADD_NFY.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(gS_NEWGUILD_ITEM_ADD_NFY.i32Result);
			}
		}

		public static void GS_NEWGUILD_ITEM_NOTI_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_NOTI_NFY gS_NEWGUILD_ITEM_NOTI_NFY = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_NOTI_NFY>();
			if (gS_NEWGUILD_ITEM_NOTI_NFY.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(gS_NEWGUILD_ITEM_NOTI_NFY.i32Result);
			}
		}

		/// <summary>
		/// Same pattern as the two notifications above: a nonzero result goes to the shared
		/// inventory error display.
		/// </summary>
		public static void GS_NEWGUILD_ITEM_GIVE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_GIVE_ACK gS_NEWGUILD_ITEM_GIVE_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_GIVE_ACK>();
			if (gS_NEWGUILD_ITEM_GIVE_ACK.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(gS_NEWGUILD_ITEM_GIVE_ACK.i32Result);
			}
		}

		public static void GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK gS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK>();
			if (gS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK.i32Result != 0)
			{
				NewGuildInventory.ShowErrorMessage(gS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK.i32Result);
			}
			else
			{
				// On success the weekly reward level is stored before the dialog rebuilds its
				// reward list, so the list is built from the new level.
				NrTSingleton<NewGuildManager>.Instance.SetWeeklyContributeRewardLevel((int)gS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK.i8ContributeRewardLevel);
				Agit_MainDlg agit_MainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
				if (agit_MainDlg != null)
				{
					agit_MainDlg.SetContributeRewardList();
				}
				string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("631");
				Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.GUILD_IMPORTANT);
				// When bIsGuildItemLog is set, exactly one log sub-record follows the header. It
				// is read whether or not the dialog is open, and appended to the inventory log
				// only when the dialog exists.
				if (gS_NEWGUILD_GUILD_CONTRIBUTE_REWARD_ACK.bIsGuildItemLog)
				{
					GS_NEWGUILD_ITEM_LOG_ACK_SUB gS_NEWGUILD_ITEM_LOG_ACK_SUB = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_LOG_ACK_SUB>();
					if (agit_MainDlg != null)
					{
						agit_MainDlg.AddInvenLogData(gS_NEWGUILD_ITEM_LOG_ACK_SUB);
						agit_MainDlg.SetList();
					}
				}
			}
		}

		public static void GS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK gS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK>();
			// CheckGameGuide runs before GetGuide. The guild name is set only if the returned
			// guide is a GameGuide_GuildRecommand.
			NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.RETURNING_USER_GUILD);
			GameGuide_GuildRecommand gameGuide_GuildRecommand = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.RETURNING_USER_GUILD) as GameGuide_GuildRecommand;
			if (gameGuide_GuildRecommand != null)
			{
				gameGuide_GuildRecommand.SetInfo(gS_NEWGUILD_RURRY_RECOMMEND_GUILD_FOR_USER_ACK.GuildName);
			}
			// Only the day of the month is stored, so the 15th of any month saves 15. It is saved
			// even when no recommendation guide was found.
			PlayerPrefs.SetInt(NrPrefsKey.RECOMMENC_GUILD_DAY, DateTime.Now.Day);
		}

		public static void GS_NEWGUILD_ITEM_LOG_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_LOG_ACK gS_NEWGUILD_ITEM_LOG_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_LOG_ACK>();
			Agit_MainDlg agit_MainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			// With bIsReset the existing log is cleared, so this packet replaces it. Without it,
			// entries are appended to what the dialog already holds.
			if (gS_NEWGUILD_ITEM_LOG_ACK.bIsReset && agit_MainDlg != null)
			{
				agit_MainDlg.ClearGuildInvenLog();
			}
			for (int i = 0; i < (int)gS_NEWGUILD_ITEM_LOG_ACK.i8Count; i++)
			{
				GS_NEWGUILD_ITEM_LOG_ACK_SUB gS_NEWGUILD_ITEM_LOG_ACK_SUB = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_LOG_ACK_SUB>();
				if (agit_MainDlg != null)
				{
					agit_MainDlg.AddInvenLogData(gS_NEWGUILD_ITEM_LOG_ACK_SUB);
				}
			}
			// SetList runs once after all entries are added, not once per entry.
			if (agit_MainDlg != null)
			{
				agit_MainDlg.SetList();
			}
		}

		public static void GS_NEWGUILD_ITEM_DETAIL_LOG_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_ITEM_DETAIL_LOG_ACK gS_NEWGUILD_ITEM_DETAIL_LOG_ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_DETAIL_LOG_ACK>();
			string text = string.Empty;
			// Builds a string of bracketed character names, each followed by a space. For example,
			// two names give "[A] [B] ", and a count of 0 gives an empty string.
			for (int i = 0; i < (int)gS_NEWGUILD_ITEM_DETAIL_LOG_ACK.i8Count; i++)
			{
				GS_NEWGUILD_ITEM_DETAIL_LOG_ACK_SUB gS_NEWGUILD_ITEM_DETAIL_LOG_ACK_SUB = kDeserializePacket.GetPacket<GS_NEWGUILD_ITEM_DETAIL_LOG_ACK_SUB>();
				text = text + "[" + TKString.NEWString(gS_NEWGUILD_ITEM_DETAIL_LOG_ACK_SUB.szCharName) + "] ";
			}
			// The message box is shown even when no names were read, with interface text "4673"
			// and the name string.
			MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (msgBoxUI != null)
			{
				msgBoxUI.SetMsg(null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4673"), text, eMsgType.RANDOM_ITEM_BOX_USE, 2);
				msgBoxUI.Show();
			}
		}
	}
}
