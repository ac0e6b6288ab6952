/*
 * Handles server replies and notices for guild names and marks, contribution level, guild boss
 * rooms and rewards, guild mail, and the guild agit (NPCs, level, fund, merchant). Each handler
 * first reads its fixed header struct from the deserializer; list packets then pull their counted
 * sub-records, in order, from the same stream. On success a handler writes into shared singleton
 * state (NewGuildManager, the local NrMyCharInfo, SoldierBatch.GUILDBOSS_INFO) and then refreshes
 * whichever dialog FormsManager holds. Nonzero result codes are mostly mapped to notify texts
 * shown as system messages. For guild bosses, the room check stores floor, current player and boss
 * HP in GUILDBOSS_INFO, and later start-battle notices compare against that stored floor.
 */
using UnityEngine;
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		/// <summary>
		/// Applies a guild name notice. When the notice is about the local player and their own
		/// guild, it also updates the image flag and the admin menu mark. The displayed name is set
		/// on whichever loaded character has the PersonID, local or not.
		/// </summary>
		public static void GS_NEWGUILD_NAME_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_NAME_NFY vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_NAME_NFY>();

			NrMyCharInfo kMyinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			// Both checks are needed because the notice can concern any character, while the image
			// flag and admin dialog belong only to the local player's guild.
			if (kMyinfo.m_PersonID == vNetData.PersonID && vNetData.GuildNameInfo.IsMyGuild())
			{
				// 길드 이름과 설정유무 정보 갱신
				NrTSingleton<NewGuildManager>.Instance.SetImage(vNetData.GuildNameInfo.bIsSetImg);

				NewGuildAdminMenuDlg kDlg = (NewGuildAdminMenuDlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_ADMIN_MENU_DLG);
				if (kDlg != null)
				{
					kDlg.SetLoadGuildMark();
				}
			}

			// Runs whether or not the branch above did. The lookup is null when no character with
			// this PersonID is loaded, and the cast assumes an NrCharUser.
			NrCharUser kChar = (NrCharUser)NrTSingleton<NkCharManager>.Instance.GetCharByPersonID(vNetData.PersonID);
			if (kChar != null)
			{
				kChar.SetUserGuildName(vNetData.GuildNameInfo.GetGuildNameInfoClient());
			}
		}

		/// <summary>
		/// Removes the WebFileCache entry keyed by the portrait URL that NkCharManager builds from
		/// i64GuildID. No other state changes.
		/// </summary>
		public static void GS_NEWGUILD_MARK_RESET_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_MARK_RESET_NFY vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_MARK_RESET_NFY>();

			Teldetec.Memory.WebFileCache.RemoveEventItem(NrTSingleton<NkCharManager>.Instance.GetGuildPortraitURL(vNetData.i64GuildID));
		}

		/// <summary>
		/// Only informs the player: the notify text has its "count" parameter replaced with the new
		/// level. Nothing is stored.
		/// </summary>
		public static void GS_NEWGUILD_CHANGE_LEVEL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_CHANGE_LEVEL_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_CHANGE_LEVEL_ACK>();

			string strMessage = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify ("399"),
				"count", vNetData.i16Level);
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
		}

		/// <summary>
		/// The level is stored in NewGuildManager before RefreshInfo, so the agit main dialog is
		/// redrawn after the manager already holds the new value. If that dialog is not open, only
		/// the store happens.
		/// </summary>
		public static void GS_NEWGUILD_CHANGE_GUILD_CONTRIBUTE_LEVEL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_CHANGE_GUILD_CONTRIBUTE_LEVEL_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_CHANGE_GUILD_CONTRIBUTE_LEVEL_ACK>();

			NrTSingleton<NewGuildManager>.Instance.SetWeeklyContributeLevel(vNetData.i8ContributeLevel);
			Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if (dlg != null)
				dlg.RefreshInfo();
		}

		/// <summary>
		/// Result 0 needs no action here. Nonzero codes listed below each pick a notify text; an
		/// unlisted code leaves the string empty.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_OPENROOM_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_OPENROOM_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_OPENROOM_ACK>();
			if (vNetData.i32Result == 0)
			{
			}
			else
			{
				string strMessage = string.Empty;
				if (vNetData.i32Result == 1)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("596");
				}
				else if (vNetData.i32Result == 2)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("475");
				}
				else if (vNetData.i32Result == 3)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("554");
				}
				else if (vNetData.i32Result == 11)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("561");
				}
				else if (vNetData.i32Result == 15)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("599");
				}
				else if (vNetData.i32Result == 17)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1051");
				}
				// An unlisted result code stays silent in this handler, because strMessage is
				// still empty.
				if (strMessage != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
			}
		}

		/// <summary>
		/// On success the dialog comes from LoadForm. It is reset with InitInfo, filled with the
		/// boss header, then with the player records, and shown only after all of them are added.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_ROOMINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_ROOMINFO_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_ROOMINFO_ACK>();

			if (vNetData.i32Result == 0)
			{
				BabelGuildBossInfoDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GUILD_BOSS_INFO_DLG) as BabelGuildBossInfoDlg;
				if (dlg != null)
				{
					dlg.InitInfo();
					dlg.SetBossInfo(vNetData.i16Floor, vNetData.byRoomState, vNetData.i64BossHP, vNetData.byReward, vNetData.i64ClearPersonID);
					// Player records follow the header in the same packet stream and are read one
					// GetPacket at a time in order. An i32Count of 0 shows the dialog with no
					// players.
					for (int i = 0; i < vNetData.i32Count; ++i)
					{
						NEWGUILD_BOSS_PLAYER_INFO vTmp = kDeserializePacket.GetPacket<NEWGUILD_BOSS_PLAYER_INFO>();
						dlg.AddPlayerInfo(vTmp);
					}
					dlg.Show();
				}
			}
			else
			{
				string strMessage = string.Empty;
				if (vNetData.i32Result == 4)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("596");
				}
				else if (vNetData.i32Result == 16)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("609");
				}
				// Codes other than 4 and 16 leave strMessage empty, and nothing is shown.
				if (strMessage != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
			}
		}

		/// <summary>
		/// A successful check copies floor, current player and boss HP into the shared
		/// GUILDBOSS_INFO, which GS_NEWGUILD_BOSS_STARTBATTLE_ACK later matches by floor.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_ROOMCHECK_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_ROOMCHECK_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_ROOMCHECK_ACK>();

			if (vNetData.i32Result == 0)
			{
				SoldierBatch.GUILDBOSS_INFO.m_i16Floor = vNetData.i16Floor;
				SoldierBatch.GUILDBOSS_INFO.m_i64CurPlayer = vNetData.i64CurPlayPersonID;
				SoldierBatch.GUILDBOSS_INFO.m_i64BossHP = vNetData.i64BossHP;
				// The mode is set and the makeup stage pushed only when that scene is not already
				// current, so a repeated check reply does not push the same stage again.
				if (!Teldetec.Framework.Stage.Scene.IsCurScene(Teldetec.Framework.Stage.Scene.Type.MOVE_GUILDBOSS_MAKEUP))
				{
					SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP;
					GameMessage.Private.FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.MOVE_GUILDBOSS_MAKEUP);
				}
			}
			else
			{
				string strMessage = string.Empty;
				if (vNetData.i32Result == 1)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("596");
				}
				else if (vNetData.i32Result == 5)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("558");
				}
				else if (vNetData.i32Result == 6)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("605");
				}
				else if (vNetData.i32Result == 9)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("558");
				}
				else if (vNetData.i32Result == 10)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("592");
				}

				if (strMessage != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
				else
				{
					strMessage = string.Format("Reslut {0}", vNetData.i32Result);
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
			}
		}

		/// <summary>
		/// On success this only tracks other players starting on the stored floor. A start by the
		/// local player's own PersonID falls through with no change.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_STARTBATTLE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_STARTBATTLE_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_STARTBATTLE_ACK>();

			if (vNetData.i32Result == 0)
			{
				if (vNetData.i64PersonID != NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID)
				{
					// Without stored room info from a prior room check there is no floor to
					// compare, so the notice is dropped.
					if (SoldierBatch.GUILDBOSS_INFO == null)
						return;

					// Example: stored floor 5 and a notice for floor 5 from another PersonID
					// replaces m_i64CurPlayer; a notice for floor 6 is ignored. The name label is
					// refreshed only in makeup mode and only when PLUNDERSOLNUM_DLG exists.
					if (SoldierBatch.GUILDBOSS_INFO.m_i16Floor == vNetData.i16Floor)
					{
						SoldierBatch.GUILDBOSS_INFO.m_i64CurPlayer = vNetData.i64PersonID;
						if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP)
						{
							if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) != null)
							{
								PlunderSolNumDlg dlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg);
								dlg.GuildBossBattleUserName();
							}
						}
					}
				}
			}
			else
			{
				string strMessage = string.Empty;
				if (vNetData.i32Result == 1)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("596");
				}
				else if (vNetData.i32Result == 10)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("592");
				}
				else if (vNetData.i32Result == 8)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("559");
				}
				else if (vNetData.i32Result == 5)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("556");
				}
				else if (vNetData.i32Result == 9)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("558");
				}
				else if (vNetData.i32Result == 16)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("609");
				}
				if (strMessage != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
				else
				{
					strMessage = string.Format("Reslut {0}", vNetData.i32Result);
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
			}
		}

		/// <summary>
		/// On success the money balance, reward messages and reward flags are updated. Failure
		/// codes always produce a message, because every branch below assigns text.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_GETREWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_GETREWARD_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_GETREWARD_ACK>();

			string strMessage = string.Empty;
			string strTmp = string.Empty;

			if (vNetData.i32Result == 0)
			{
				// Overwritten with the server's after-value, not incremented, so the client
				// balance matches the server regardless of earlier local changes.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = vNetData.i64AfterMoney;

				BABEL_GUILDBOSS vBaelGuildBoss = NrTSingleton<BabelTowerManager>.Instance.GetBabelGuildBossinfo(vNetData.i16Floor);
				if (vBaelGuildBoss != null)
				{
					// 보상 아이템 우편
					if (0 < vNetData.i32MailType)
					{
						// Shown only when i32MailType is positive: one message for each of the two
						// base reward items and counts configured on the floor's BABEL_GUILDBOSS
						// entry.
						strTmp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("855");
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strTmp,
							"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(vBaelGuildBoss.m_nBaseReward_ItemUnique),
							"count", vBaelGuildBoss.m_nBaseReward_ItemNum);
						Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.EVENT_MESSAGE);

						strTmp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("855");
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strTmp,
							"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(vBaelGuildBoss.m_nBaseReward_ItemUnique2),
							"count", vBaelGuildBoss.m_nBaseReward_ItemNum2);
						Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.EVENT_MESSAGE);
					}

					// The money message uses i64AddMoney formatted by ANNUALIZED.Convert, which is
					// separate from the after-money value stored above.
					strTmp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("600");
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strTmp,
						"count", ANNUALIZED.Convert(vNetData.i64AddMoney));
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.EVENT_MESSAGE);
				}

				// These run even when the floor has no BABEL_GUILDBOSS entry, so the reward state
				// and the NEWGUILD bookmark notice still update without any messages.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddGuildBossRewardInfo(false);
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.NEWGUILD);
			}
			else
			{
				// Codes 12, 13, 14, 40 and -10 are mapped explicitly; any other nonzero code falls
				// to the same text as 12.
				if (vNetData.i32Result == 12)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("593");
				}
				else if (vNetData.i32Result == 13)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("594");
				}
				else if (vNetData.i32Result == 14)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("595");
				}
				else if (vNetData.i32Result == 40)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("915");
				}
				else if (vNetData.i32Result == -10)
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("593");
				}
				else
				{
					strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("593");
				}

				if (strMessage != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				}
			}
		}

		/// <summary>
		/// On success the balance is overwritten with i64AfterMoney. On failure the notify text
		/// gets the raw code appended, e.g. -3 gives "...Fail: -3".
		/// </summary>
		public static void GS_MAILBOX_SEND_GUILD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MAILBOX_SEND_GUILD_ACK vNetData = kDeserializePacket.GetPacket<GS_MAILBOX_SEND_GUILD_ACK>();

			if (vNetData.i32Result == 0)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = vNetData.i64AfterMoney;

				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("510"), SYSTEM_MESSAGE_TYPE.INVEN_MESSAGE);
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508") + string.Format("Fail: {0}", vNetData.i32Result), SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
			}
		}

		/// <summary>
		/// Stores the local player's boss room entries and refreshes their floors on the guild boss
		/// dialog if it exists.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_MY_ROOMINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_MY_ROOMINFO_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_MY_ROOMINFO_ACK>();

			NrMyCharInfo kMyinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			// A floor of 0 or below clears the stored room info first; otherwise the records below
			// are added on top of what is already held.
			if (vNetData.i16Floor <= 0)
			{
				kMyinfo.InitGuildBossMyRoomInfo();
			}

			BabelGuildBossDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABEL_GUILDBOSS_DLG) as BabelGuildBossDlg;

			// Each record is read from the stream and stored even when no dialog is open. Only the
			// dialog update depends on dlg.
			for (short i = 0; i < vNetData.i16NumMyGuildBossInfo; ++i)
			{
				NEWGUILD_MY_BOSS_ROOMINFO vTmp = kDeserializePacket.GetPacket<NEWGUILD_MY_BOSS_ROOMINFO>();
				kMyinfo.AddGuildBossMyRoomInfo(vTmp);

				if (dlg != null)
				{
					// Entries with floor 0 or below are stored but trigger no floor update.
					if (vTmp.i16Floor > 0)
					{
						dlg.UpdateFloor(vTmp.i16Floor);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the room state info from scratch on each notice and decides whether guild boss
		/// notices and dialogs need refreshing.
		/// </summary>
		public static void GS_NEWGUILD_BOSS_JOININFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_BOSS_JOININFO_NFY vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_BOSS_JOININFO_NFY>();

			bool bFlag = false;

			NrMyCharInfo kMyinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (kMyinfo == null)
				return;

			// Cleared before refilling, so floors from an earlier notice do not linger.
			kMyinfo.InitGuildBossRoomStateInfo();

			// Result 0 records reward info as true and also seeds bFlag, so a zero result alone is
			// enough to trigger the refresh below.
			if (vNetData.i32Result == 0)
			{
				bFlag = true;
				kMyinfo.AddGuildBossRewardInfo(bFlag);
			}
			else
			{
				bFlag = false;
				kMyinfo.AddGuildBossRewardInfo(bFlag);
			}

			// Walks 17 fixed slots of the parallel arrays i16Floor and i64PersonContribute.
			// Example: result 1, slot floor 3 with contribute -1 adds nothing and leaves bFlag
			// false; the same slot with contribute 200 adds floor 3 and sets bFlag.
			for (short i = 0; i < 17; ++i)
			{
				if (vNetData.i16Floor[i] != 0)
				{
					if (vNetData.i64PersonContribute[i] == -1)
						continue;

					kMyinfo.AddGuildBossRoomStateInfo(vNetData.i16Floor[i]);
					bFlag = true;
				}
			}

			// Refreshes the NEWGUILD bookmark notice, the member dialog's boss check and every
			// floor 1 through 17 on the boss dialog, not only the floors that were added.
			if (bFlag)
			{
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.NEWGUILD);

				NewGuildMemberDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_MEMBER_DLG) as NewGuildMemberDlg;
				if (kDlg != null)
				{
					kDlg.GuildBossCheck();
				}

				BabelGuildBossDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABEL_GUILDBOSS_DLG) as BabelGuildBossDlg;
				if (dlg != null)
				{
					for (short i = 1; i <= 17; ++i)
					{
						dlg.UpdateFloor(i);
					}
				}
			}
		}

		/// <summary>
		/// Result 0 converts strGuildName with TKString.NEWString, stores it in NewGuildManager and
		/// shows a message. Codes 1 and -20 show their own texts, and any other code shows nothing.
		/// </summary>
		public static void GS_NEWGUILD_CHANGE_NAME_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_CHANGE_NAME_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_CHANGE_NAME_ACK>();

			switch (vNetData.i32Result)
			{
				case 0: { string strGuildName = TKString.NEWString(vNetData.strGuildName);
						NrTSingleton<NewGuildManager>.Instance.ChangeGuildName(strGuildName);
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("661"), SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE); } break;
				case 1: Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("660"), SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE); break;
				case -20: Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("90"), SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE); break;
			}
		}

		/// <summary>
		/// On success the notice text is stored in NewGuildManager and the admin menu is refreshed.
		/// A nonzero result has no effect here.
		/// </summary>
		public static void GS_NEWGUILD_NOTICE_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_NOTICE_SET_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_NOTICE_SET_ACK>();

			if (vNetData.i32Result == 0)
			{
				string strGuildNotice = TKString.NEWString(vNetData.strGuildNotice);
				// 길드 공지사항 갱신
				NrTSingleton<NewGuildManager>.Instance.ChangeGuildNotice(strGuildNotice);

				// The IsShow check means a loaded but hidden admin menu is not refreshed. It picks
				// the notice up from the manager only if it reads it there later.
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWGUILD_ADMIN_MENU_DLG))
				{
					NewGuildAdminMenuDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_ADMIN_MENU_DLG) as NewGuildAdminMenuDlg;
					if (kDlg != null)
					{
						kDlg.RefreshGuildNotice(strGuildNotice);
					}
				}
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("92"));
			}
			else
			{
			}
		}

		/// <summary>
		/// A nonzero result returns early with the raw code in the message, for example "error
		/// result: 3". Past that point the result is always 0.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_ADD_NPC_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_ADD_NPC_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_ADD_NPC_ACK>();
			if (vNetData.i32Result != 0)
			{
				Main_UI_SystemMessage.ADDMessage(string.Format("error result: {0}", vNetData.i32Result), SYSTEM_MESSAGE_TYPE.REWARD_ERROR_MESSAGE);
				return;
			}

			if (vNetData.i32Result == 0)
			{
				// 내 길드 값 세팅
				NrTSingleton<NewGuildManager>.Instance.Set_GS_NEWGUILD_AGIT_ADD_NPC_ACK(vNetData);

				// NPC type 1 also resets character sub data index 34 to 0 on the local player.
				if (vNetData.ui8NPCType == 1)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.SetCharSubData(34, 0L);
				}

				Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
				if (dlg != null)
					dlg.RefreshInfo();

				// The NPC object is created in the world only when the current map index is 12; on
				// other maps only the stored data and the dialog change.
				if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kCharMapInfo.MapIndex == 12)
				{
					NrTSingleton<NewGuildManager>.Instance.MakeAgitNPC(vNetData.ui8NPCType);
				}
			}
			else
			{
				NrTSingleton<NewGuildManager>.Instance.Set_Agit_Resut(vNetData.i32Result);
			}
		}

		/// <summary>
		/// On success the fund, the exists flag, the agit level and the agit experience are all
		/// stored before the member dialog runs SetLayerState and CheckAgitEnter, so both see the
		/// created agit. A nonzero result is silent here.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_CREATE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_CREATE_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_CREATE_ACK>();

			if (vNetData.i32Result == 0)
			{
				// 내 길드 값 세팅
				NrTSingleton<NewGuildManager>.Instance.SetFund(vNetData.i64AfterGuildFund);
				NrTSingleton<NewGuildManager>.Instance.SetExitAgit(true);
				NrTSingleton<NewGuildManager>.Instance.SetAgitLevel(vNetData.i16AgitLevel);
				NrTSingleton<NewGuildManager>.Instance.SetAgitExp(vNetData.i64AgitExp);

				NewGuildMemberDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILD_MEMBER_DLG) as NewGuildMemberDlg;
				if (dlg != null)
				{
					dlg.SetLayerState();
					dlg.CheckAgitEnter();
				}

				string strText = string.Empty;
				// The "guildname" parameter is filled from NewGuildManager's stored name, not from
				// the packet.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("766"),
									 "guildname", NrTSingleton<NewGuildManager>.Instance.GetGuildName());

				Main_UI_SystemMessage.ADDMessage(strText);
			}
			else
			{
			}
		}

		/// <summary>
		/// On success the manager removes the NPC of that type and the agit dialog refreshes; any
		/// failure code goes to Set_Agit_Resut.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_DEL_NPC_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_DEL_NPC_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_DEL_NPC_ACK>();

			if (vNetData.i32Result == 0)
			{
				NrTSingleton<NewGuildManager>.Instance.DelAgitNPC(vNetData.ui8NPCType);

				Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
				if (dlg != null)
					dlg.RefreshInfo();
			}
			else
			{
				NrTSingleton<NewGuildManager>.Instance.Set_Agit_Resut(vNetData.i32Result);
			}
		}

		public static void GS_NEWGUILD_AGIT_LEVEL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_LEVEL_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_LEVEL_ACK>();

			if (vNetData.i32Result == 0)
			{
				// Compares against the stored level before it is overwritten below, so this must
				// stay ahead of SetAgitLevel. Example: stored 2 and after-level 3 shows the
				// message; stored 0 or stored 3 shows nothing.
				if (NrTSingleton<NewGuildManager>.Instance.GetAgitLevel() != 0 && NrTSingleton<NewGuildManager>.Instance.GetAgitLevel() < vNetData.i16AfterAgitLevel)
				{
					string strMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("767"),
											"level", vNetData.i16AfterAgitLevel);
					Main_UI_SystemMessage.ADDMessage(strMessage);
				}

				NrTSingleton<NewGuildManager>.Instance.SetFund(vNetData.i64AfterGuildFund);
				NrTSingleton<NewGuildManager>.Instance.SetAgitLevel(vNetData.i16AfterAgitLevel);
				NrTSingleton<NewGuildManager>.Instance.SetAgitExp(vNetData.i64AfterAgitExp);

				Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
				if (dlg != null)
					dlg.RefreshInfo();
			}
			else
			{
				NrTSingleton<NewGuildManager>.Instance.Set_Agit_Resut(vNetData.i32Result);
			}
		}

		/// <summary>
		/// The fund update applies for any donor, but the balance and messages apply only when the
		/// donor is the local player. Failures go to Set_Agit_Resut.
		/// </summary>
		public static void GS_NEWGUILD_DONATION_FUND_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_DONATION_FUND_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_DONATION_FUND_ACK>();

			if (vNetData.i32Result != 0)
			{
				NrTSingleton<NewGuildManager>.Instance.Set_Agit_Resut(vNetData.i32Result);
				return;
			}

			// 길드 자금 갱신
			NrTSingleton<NewGuildManager>.Instance.SetFund(vNetData.i64AfterGuildFund);

			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID == vNetData.i64PersonID)
			{
				// 보유 돈 갱신
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = vNetData.i64AfterCharMoney;

				string strMessage = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("768"),
									"count", ANNUALIZED.Convert(vNetData.i64AddGuildFund));
				Main_UI_SystemMessage.ADDMessage(strMessage);

				// A bonus item message is shown only when the reply carries a positive item count.
				if (vNetData.i32ItemNum > 0)
				{
					string strItemMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strItemMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
										"targetname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(vNetData.i32ItemUnique),
										 "count", vNetData.i32ItemNum);
					Main_UI_SystemMessage.ADDMessage(strItemMessage);
				}
			}

			Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if (dlg != null)
				dlg.RefreshInfo();

			// The daily reset record is updated only if the manager already holds one; otherwise
			// the coin count from this reply is not kept.
			MEMBER_DAILYRESET_INFO vInfo = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();
			if (vInfo != null)
				vInfo.ui8GetTodayGuildCoin = vNetData.i8GetGuildCountByFund;
		}

		/// <summary>
		/// Obtains the agit dialog with LoadForm, clears its fund history, adds i16Count records
		/// and redraws the gold info. Records are consumed from the stream even when no dialog is
		/// available.
		/// </summary>
		public static void GS_NEWGUILD_FUND_USE_HISTORY_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_FUND_USE_HISTORY_GET_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_FUND_USE_HISTORY_GET_ACK>();

			Agit_MainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if (dlg != null)
				dlg.ClearFundUseInfo();

			for (int i = 0; i < (int)vNetData.i16Count; i++)
			{
				NEWGUILD_FUND_USE_INFO vTmp = kDeserializePacket.GetPacket<NEWGUILD_FUND_USE_INFO>();
				if (dlg != null)
					dlg.AddFundUseInfo(vTmp);
			}

			if (dlg != null)
				dlg.RefreshInfoGold();
		}

		/// <summary>
		/// Same pattern as the fund history: the merchant list is cleared, refilled with i16Count
		/// records read in order, then refreshed. The reads happen whether or not the dialog
		/// loaded.
		/// </summary>
		public static void GS_NEWGUILD_AGIT_MERCHANT_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_MERCHANT_INFO_ACK vNetData = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_MERCHANT_INFO_ACK>();

			Agit_MerchantDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.AGIT_MERCHANT_DLG) as Agit_MerchantDlg;
			if (dlg != null)
				dlg.ClearMerchantItem();

			for (int i = 0; i < (int)vNetData.i16Count; i++)
			{
				AGIT_MERCHANT_SUB_INFO vTmp = kDeserializePacket.GetPacket<AGIT_MERCHANT_SUB_INFO>();
				if (dlg != null)
					dlg.AddMerchantItem(vTmp);
			}

			if (dlg != null)
				dlg.RefreshInfo();
		}
	}
}
