/*
 * Server packet handlers for lucky boxes, player and leader skills, soldier placement and limit
 * break, GM item counts, time dungeons and guild war. Each static method reads its fixed header
 * struct from the NkDeserializePacket with GetPacket<T>, updates client state held in NrTSingleton
 * managers and the local character info, and then refreshes any affected dialogs. Handlers that
 * carry repeated records call GetPacket again in a loop, so the header must be read first and the
 * records in order. Dialogs fetched with GetForm are null-checked, so a dialog that is not present
 * is skipped. LoadForm is used where a handler needs the dialog whether or not it was already
 * there.
 */
using UnityEngine;
using GAME;
using PROTOCOL.GAME;
using UnityForms;


namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		public static void GS_LUCKYBOX_SEND_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_LUCKYBOX_SEND_NFY kPacket = kDeserializePacket.GetPacket<GS_LUCKYBOX_SEND_NFY>();
			
			// If the lucky box content is limited off, the notification is dropped before any
			// option or dialog work.
			if (NrTSingleton<ContentsLimitManager>.Instance.IsLuckyBox() == false)
				return;
						
			// The on/off option defaults to on. When the key is missing it is written as 1 and the
			// handler carries on; a stored 0 ends the handler. The result handler below runs the
			// same check, so either packet can create the key.
			if (PlayerPrefs.HasKey(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF) == false)
				PlayerPrefs.SetInt(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF, 1);
			else if (PlayerPrefs.GetInt(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF) == 0)
				return;

			NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (kMyChar == null)
				return;

			// The count of lucky boxes already received, kept in a character detail slot, is
			// compared with the VIP-level limit. For example, with a limit of 3, a count of 3
			// returns without a dialog, while a count of 2 goes on to show it.
			if (kMyChar.GetCharDetail((int)NrCharInfoDetail.ePLAYERINFO_LUCKY_BOX) >= NrTSingleton<NrTableVipManager>.Instance.GetLuckyBoxReceiveLimitByVipLevel(kMyChar.VipLevel))
				return;

			LuckyBoxEnter_DLG dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.LUCKYBAG_ENTER_DLG) as LuckyBoxEnter_DLG;
			if (dlg != null)
			{
				// The entry dialog is keyed by the person id of whoever opened the box, taken from
				// the packet.
				dlg.Set_LuckyBox(kPacket.i64OpenPersonID);
			}
		}

		/// <summary>
		/// Unlike the send handler, this one checks only the player option and not
		/// ContentsLimitManager before announcing who opened a box and who won it.
		/// </summary>
		public static void GS_LUCKYBOX_RESULT_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_LUCKYBOX_RESULT_NFY kPacket = kDeserializePacket.GetPacket<GS_LUCKYBOX_RESULT_NFY>();

			if (PlayerPrefs.HasKey(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF) == false)
				PlayerPrefs.SetInt(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF, 1);
			else if (PlayerPrefs.GetInt(NrPrefsKey.OPTION_LUCKYBOX_ON_OFF) == 0)
				return;
			
			string str = string.Empty;
			// ReplaceParam fills str from the notify template "926", whose parameters are given as
			// name/value pairs. The two packet names are turned into strings with
			// TKString.NEWString before substitution.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("926"), "charname1", TKString.NEWString(kPacket.szOpenCharName), "charname2", TKString.NEWString(kPacket.szWinCharName) });

			EventLabel_DLG.Add_EventMessage(str, "1107");
		}

		public static void GS_SET_CHAR_PLAYERSKILL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SET_CHAR_PLAYERSKILL_ACK kPacket = kDeserializePacket.GetPacket<GS_SET_CHAR_PLAYERSKILL_ACK>();
			// A zero result means success. Any other value is shown to the player as notify text
			// "270" together with the code.
			if (kPacket.nReult == 0)
			{
				NrMyCharInfo kCharStoreUserInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (kCharStoreUserInfo == null)
					return;


				// The skill and its new level are stored on the local character first, so the
				// dialogs refreshed below read the updated values.
				kCharStoreUserInfo.SetUserPlayerSkill(kPacket.PlayerSkillUnique, kPacket.PlayerSkillLevel);
				// Usable points are derived as total minus used and narrowed to byte. For example,
				// TotalPoint 10 and UsePoint 4 give 6 usable points.
				NrTSingleton<PlayerAchievement_Manager>.Instance.SetPlayerSkillPoint(kPacket.TotalPoint, (byte)(kPacket.TotalPoint - kPacket.UsePoint));
				
				string strMassge = string.Empty;
				
				// Notify template "340" receives the skill name, looked up by unique, and the
				// level as text. The myth skill level-up handler uses the same template.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMassge, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("340"),
																								"skillname", NrTSingleton<PlayerSkillManager>.Instance.GetPlayerSkillName(kPacket.PlayerSkillUnique),
																								"skilllevel", kPacket.PlayerSkillLevel.ToString() });

				Main_UI_SystemMessage.ADDMessage(strMassge, SYSTEM_MESSAGE_TYPE.OBTAINED_OK_CANCLE);
				
				AchieveMent_PlayerSkillUpdate_DLG kPlayerSkillUpdateDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVEMENT_SKILLUPDATE_DLG) as AchieveMent_PlayerSkillUpdate_DLG;
				if ( kPlayerSkillUpdateDlg != null)
				{
					kPlayerSkillUpdateDlg.SetPlayerSkillDetail();
				}

				AchieveMent_Main_DLG kAchieveMentDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
				if (kAchieveMentDlg != null)
				{
					kAchieveMentDlg.RefreshData();
				}
				
				// Stat initialisation runs last, after the skill and points are stored. The reset
				// handler calls the same method with true instead of false.
				kCharStoreUserInfo.PlayerSkillStatInit(false);
			}
			else
			{
				string strMassge = string.Empty;
				// The failure code is appended in parentheses, so result 5 gives "<text> ( 5)".
				strMassge = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + " ( " + kPacket.nReult.ToString() + ")";
				Main_UI_SystemMessage.ADDMessage(strMassge, SYSTEM_MESSAGE_TYPE.OBTAINED_OK_CANCLE);
			}
		}
		

		public static void GS_SET_CHAR_PLAYERSKILL_RESET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SET_CHAR_PLAYERSKILL_RESET_ACK kPacket = kDeserializePacket.GetPacket<GS_SET_CHAR_PLAYERSKILL_RESET_ACK>();
			if (kPacket.i32Result == 0)
			{
				NrMyCharInfo kCharStoreUserInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (kCharStoreUserInfo == null)
					return;

				// Every player skill is removed locally. The total and usable points are then
				// taken directly from the packet instead of being derived.
				kCharStoreUserInfo.DelUserPlayerSkillAll();
				NrTSingleton<PlayerAchievement_Manager>.Instance.SetPlayerSkillPoint(kPacket.i8PlayerTotalPoint, kPacket.i8PlayerUsablePoint);

				AchieveMent_Main_DLG kAchieveMentDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
				
				if (kAchieveMentDlg != null)
					kAchieveMentDlg.RefreshData();

				// Stats are re-initialised with true after the skills are cleared, before the
				// confirmation message is shown.
				kCharStoreUserInfo.PlayerSkillStatInit(true);
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1030"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK_CANCLE);
			}
			else if (kPacket.i32Result == (int)eRESULT.NOT_FIND_ITEM)
			{
				// A missing item has its own message, notify "366". All other failures show "270"
				// followed by the raw code.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("366"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
			}
			else
			{
				// The code is appended with no separator here, unlike the set handler: "270" text
				// followed by 7 gives "<text>7".
				string strMassge = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + kPacket.i32Result.ToString();
				Main_UI_SystemMessage.ADDMessage(strMassge, SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
			}
		}

		public static void GS_PLUNDER_BATCH_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_PLUNDER_BATCH_ACK kPacket = kDeserializePacket.GetPacket< GS_PLUNDER_BATCH_ACK >();

			// On success each returned soldier is moved to its new position. Any failure is
			// logged, but the dialogs below are refreshed on both paths.
			if (kPacket.i32Result == (int)eRESULT.R_SUCCESS)
			{
				NrPersonInfoUser myCharInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (myCharInfo == null) return;

				// The packet carries 12 parallel slot arrays indexed together. A soldier id of 0
				// marks an empty slot, which is skipped: ids {123, 0, …} apply only slot 0.
				for (int i = 0; i < 12; ++i)
				{
					if (kPacket.i64SolID[i] == 0)
						continue;

					// The battle position arrives as an int and is narrowed to short for
					// ChangeSolPosType.
					myCharInfo.ChangeSolPosType(kPacket.i64SolID[i], kPacket.i8SolPosType[i], kPacket.i8SolPosIndex[i], kPacket.i8MilitaryUnique[i], (short)kPacket.i32BattlePos[i]);
				}

				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1161"));
			}
			else
			{
				if( kPacket.i32Result == (int)eRESULT.R_DONT_HAVE_FIRST_SOLDIER )
				{
					Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("118"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK );
				}

				// Every failure is logged, including the missing-first-soldier case, which also
				// shows the player notify "118".
				Debug.LogError(string.Format("Plunder Batch Result Error : {0}", kPacket.i32Result));
			}

			// The military group dialog first rebuilds its battle list, then rebuilds and sorts
			// the soldier list, then recounts soldiers that can upgrade skills.
			var sol_group_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			if (sol_group_dlg != null)
			{
				sol_group_dlg.RefreshBattleSolList();
				sol_group_dlg.MakeSolListAndSort();
				sol_group_dlg.CheckSkillUpSolNum();
			}

			var mil_select_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
			if (mil_select_dlg != null)
			{
				mil_select_dlg.Refresh();
			}

			NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.HERO);

			var batch_save_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
			if (batch_save_dlg != null)
			{
				// The grid-save dialog finishes its batch step for the slot id currently held by
				// SoldierGridSave_CurrentInfo.
				batch_save_dlg.OnClickBatchPostProcess(SoldierGridSave_CurrentInfo.GetCurrentSlotID());
			}
		}

		public static void GS_SOLDIER_LIMIT_BREAK_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIER_LIMIT_BREAK_ACK kPacket = kDeserializePacket.GetPacket<GS_SOLDIER_LIMIT_BREAK_ACK>();
			if (kPacket.i32Result == (int)eRESULT.R_SUCCESS)
			{
				// The result dialog receives the target soldier, the soldier consumed as material
				// and the new limit-break sub-data value.
				SoldierLimitBreakResultDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDIER_LIMITBREAK_RESULT_DLG) as SoldierLimitBreakResultDlg;
				if (kDlg != null)
					kDlg.SetData(kPacket.i64SolID, kPacket.i64UseSolID, kPacket.i64SubDataValue);

				NkSoldierInfo kSoldierInfo = NrTSingleton<NkCharManager>.Instance.GetCharSoldierInfo(1, kPacket.i64SolID);
				// The new limit-break index is written to the local soldier's sub data, provided
				// the soldier is found.
				if (kSoldierInfo != null)
					kSoldierInfo.SetSolSubData((short)NrSoldierSubData.eSub_LIMITBREAK_INDEX, kPacket.i64SubDataValue);

				NkReadySolList kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();

				// The consumed soldier is removed from exploration tracking and then from the
				// ready list.
				NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo( kPacket.i64UseSolID );
				kMyChar.DelSol(kPacket.i64UseSolID);

				// Gold is overwritten with the server's current amount rather than reduced by a
				// cost on the client.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = kPacket.i64Gold_Cur;

				// The compose dialog is loaded and recalculated so it reflects the removed
				// material and the changed gold.
				SolComposeMainDlg kCompose = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLCOMPOSEMAIN_DLG) as SolComposeMainDlg;
				if (kCompose != null)
					kCompose.CalcData();
			}
			else if (kPacket.i32Result == (int)eRESULT.USER_SOLDIER_LIMITBREAK_MAX)
			{
				// Reaching the limit-break maximum and lacking gold each have their own message.
				// Any other code is only logged.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1062"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
			}
			else if (kPacket.i32Result == (int)eRESULT.USER_SOLDIER_LIMITBREAK_ENOUGH_GOLD)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1063"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
			}
			else
			{
				Debug.LogError("GS_SOLDIER_LIMIT_BREAK_ACK RESULT : " + kPacket.i32Result);
			}
		}

		public static void GS_GMCOMMAND_ITEMBYCOUNT_CHANGE_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_GMCOMMAND_ITEMBYCOUNT_CHANGE_NFY kPacket = kDeserializePacket.GetPacket<GS_GMCOMMAND_ITEMBYCOUNT_CHANGE_NFY>();
			if (kPacket.i32Result == (int)eRESULT.R_SUCCESS)
			{
				// The buy-count change is recorded only while the item mall dialog is present.
				// When it is absent, nothing is stored.
				ItemMallDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
				if (kDlg != null)
				{
					NrTSingleton<ItemMallItemManager>.Instance.AddItemMallBuyCountInfo(kPacket.i32ShopIdx, kPacket.i32ChangeCnt);
					// After the count is added, the mall is put into normal mode and switched to
					// the future-item listing.
					kDlg.SetShowMode(ItemMallDlg.eMODE.eMODE_NORMAL, false);
					kDlg.SetShowType(eITEMMALL_TYPE.eITEMMALL_FUTUREITEM);
				}

			}
			else
			{
				Debug.LogError("GS_GMCOMMAND_ITEMBYCOUNT_CHANGE_NFY RESULT : " + kPacket.i32Result);
			}
		}

		public static void GS_LEADERSOLDIER_SKILL_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_LEADERSOLDIER_SKILL_SET_ACK kPacket = kDeserializePacket.GetPacket<GS_LEADERSOLDIER_SKILL_SET_ACK>();

			// On success the local leader skill list and the leader soldier's battle skill slots
			// are brought in line with the server. The failure cases in the switch below take no
			// action.
			if (kPacket.Result == (int)eRESULT.R_SUCCESS)
			{
				NrMyCharInfo kCharStoreUserInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (kCharStoreUserInfo != null)
				{
					// A positive OldSkillUniq means a skill is being replaced. The old cached
					// entry is flagged as unused before the new one is flagged as in use.
					if (kPacket.OldSkillUniq > 0)
					{
						LEADER_SOLDIER_SKILL_DATA OldleaderSkillData = kCharStoreUserInfo.GET_LEADERSKLL(kPacket.OldSkillUniq);
						if (OldleaderSkillData != null)
						{
							OldleaderSkillData.u8IsUse = 0;
						}
					}

					// If the new skill is not cached yet, an entry is created with its unique and
					// level and flagged as in use. Otherwise the existing entry is only flagged.
					LEADER_SOLDIER_SKILL_DATA leaderSkillData = kCharStoreUserInfo.GET_LEADERSKLL(kPacket.SkillUniq);
					if (leaderSkillData == null)
					{
						leaderSkillData = new LEADER_SOLDIER_SKILL_DATA();
						leaderSkillData.i32SkillUnq = kPacket.SkillUniq;
						leaderSkillData.i32SkillLevel = kPacket.SkillLevel;
						leaderSkillData.u8IsUse = 1;
						kCharStoreUserInfo.ADD_LEADERSKLL(leaderSkillData);
					}
					else
					{
						leaderSkillData.u8IsUse = 1;
					}

					NrPersonInfoUser kOtherUserInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
					if (kOtherUserInfo != null)
					{
						NkSoldierInfo kSolinfo = kOtherUserInfo.GetLeaderSoldierInfo();
						if (kSolinfo != null)
						{
							// The slot is the one held by the replaced skill, or the first empty
							// slot when nothing is replaced. For example, if old skill 501 sits in
							// slot 2, the new skill is written to slot 2.
							int skillIdx = 0;
							if (kPacket.OldSkillUniq > 0)
							{
								skillIdx = kSolinfo.GetBattleSkillIndexByUnique(kPacket.OldSkillUniq);
							}
							else
							{
								skillIdx = kSolinfo.GetEmptyBattleSkillIndex();
							}

							kSolinfo.SetBattleSkillData(skillIdx, kPacket.SkillUniq, kPacket.SkillLevel);
							// Stats are recomputed right after the slot write, so the dialogs
							// refreshed next see the new skill's effect.
							kSolinfo.UpdateSoldierStatInfo();

							SolMilitaryGroupRenew_DLG kSolMilitaryGroupRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
							if (kSolMilitaryGroupRenewDlg != null)
							{
								kSolMilitaryGroupRenewDlg.RefreshSkillInfo(kSolinfo);
							}
							SolSkillUpdateDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_SKILLUPDATE_DLG) as SolSkillUpdateDlg;
							if (kDlg != null)
							{
								BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(kPacket.SkillUniq);
								// A myth skill type of 1 makes SetData receive true; any other
								// type gives false.
								if (skillBase.m_nMythSkillType == 1)
								{
									kDlg.SetData(ref kSolinfo, kPacket.SkillUniq, true);
								}
								else
								{
									kDlg.SetData(ref kSolinfo, kPacket.SkillUniq, false);
								}
							}
						}

						// The hero bookmark notice and the skill-up count are updated whenever the
						// person info exists, even if no leader soldier was found.
						NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.HERO);

						SolMilitaryGroupRenew_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
						if (dlg != null)
							dlg.CheckSkillUpSolNum();

						if (kSolinfo != null)
						{
							kSolinfo.UpdateSoldierStatInfo();
						}

						SolDetailinfoDlg solDetailInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
						if (solDetailInfoDlg != null)
						{
							solDetailInfoDlg.RefreshSolDetailData( kSolinfo );
						}
					}
				}
			}
			else
			{
				// Every failure code falls through to a break, so a rejected change shows no
				// message and leaves local state untouched.
				switch ((eRESULT)kPacket.Result)
				{
					case eRESULT.R_FAIL_LEADERSKILL_EXISTS_USE_SKILL:
						break;
					case eRESULT.R_FAIL_LEADERSKILL_NO_LEADERSKILL:
						break;
					case eRESULT.R_FAIL_LEADERSKILL_NO_SOLDIER:
						break;
					default:
						break;
				}
			}
		}

		public static void GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_ACK kPacket = kDeserializePacket.GetPacket<GS_SET_LEADER_MYTH_BATTLESKILL_LEVELUP_ACK>();

			// The skill name is looked up before the result branch so that both the success
			// message and the failure messages can use it. If the skill base is missing, the name
			// stays empty, and the messages that need it are left out.
			BATTLESKILL_BASE skillBase = NrTSingleton<BattleSkill_Manager>.Instance.GetBattleSkillBase(kPacket.nBattleSkillUnique);
			string strBattleSkillKey = string.Empty;
			if (skillBase != null)
			{
				strBattleSkillKey = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(skillBase.m_strTextKey);
			}

			if (kPacket.nReult == (int)eRESULT.R_SUCCESS)
			{
				NrPersonInfoUser myCharInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo((int)PERSON_TYPE.MY_TYPE);
				if (myCharInfo != null)
				{
					string strMassge = string.Empty;

					// The level-up message and sound play only when the name is known and the
					// server has set the show flag.
					if (strBattleSkillKey != string.Empty && kPacket.bBattleSkillMessageShow)
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMassge, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("340"), "skillname", strBattleSkillKey, "skilllevel", kPacket.nBattleSkillLevel });
						Main_UI_SystemMessage.ADDMessage(strMassge, SYSTEM_MESSAGE_TYPE.OBTAINED_OK_CANCLE);

						NrSound.ImmedatePlay("UI_SFX", "PRODUCTION", "GET_SKILL");
					}

					NrMyCharInfo kCharStoreUserInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
					if (kCharStoreUserInfo != null)
					{
						// The cached leader skill level is updated to match the server, if the
						// skill is cached.
						LEADER_SOLDIER_SKILL_DATA leaderSkillData = kCharStoreUserInfo.GET_LEADERSKLL(kPacket.nBattleSkillUnique);
						if (leaderSkillData != null)
						{
							leaderSkillData.i32SkillLevel = kPacket.nBattleSkillLevel;
						}
					}

					NkSoldierInfo kSolinfo = myCharInfo.GetSoldierInfoFromSolID(kPacket.nSolID);
					if (kSolinfo != null)
					{
						// The slot index comes from the packet, unlike the leader skill set
						// handler, which chooses the slot on the client.
						kSolinfo.SetBattleSkillData(kPacket.nBattleSkillIndex, kPacket.nBattleSkillUnique, kPacket.nBattleSkillLevel);
						kSolinfo.UpdateSoldierStatInfo();

						SolMilitaryGroupRenew_DLG kSolMilitaryGroupRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
						if (kSolMilitaryGroupRenewDlg != null)
						{
							kSolMilitaryGroupRenewDlg.RefreshSkillInfo(kSolinfo);
						}
						SolSkillUpdateDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_SKILLUPDATE_DLG) as SolSkillUpdateDlg;
						if (kDlg != null)
						{
							if (skillBase.m_nMythSkillType == 1)
							{
								kDlg.SetData(ref kSolinfo, kPacket.nBattleSkillUnique, true);
							}
							else
							{
								kDlg.SetData(ref kSolinfo, kPacket.nBattleSkillUnique, false);
							}
						}
					}

					NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.HERO);

					SolMilitaryGroupRenew_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
					if (dlg != null)
						dlg.CheckSkillUpSolNum();

					if (kSolinfo != null)
					{
						kSolinfo.UpdateSoldierStatInfo();
					}

					SolDetailinfoDlg solDetailInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
					if (solDetailInfoDlg != null)
					{
						solDetailInfoDlg.RefreshSolDetailData(kSolinfo);
					}
				}
			}
			else
			{
				// strFormat is built separately for each failure code. For same-skill and
				// slot-full failures it is filled only when the skill name is known; otherwise it
				// stays empty.
				string strMassage = string.Empty;
				string strFormat = string.Empty;

				switch (kPacket.nReult)
				{
					case (int)eRESULT.INSTALL_SKILL_FAIL_SAME_SKILL:
						{
							if (strBattleSkillKey != string.Empty)
							{
								strMassage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("341");

								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage, "skillname", strBattleSkillKey, "skilllevel", kPacket.nBattleSkillLevel });
							}
						}
						break;
					case (int)eRESULT.INSTALL_SKILL_FAIL_SLOT_FULL:
						{
							if (strBattleSkillKey != string.Empty)
							{
								strMassage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("344");

								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage, "skillname", strBattleSkillKey, "skilllevel", kPacket.nBattleSkillLevel });
							}
						}
						break;
					case (int)eRESULT.INSTALL_SKILL_FAIL_NOLV:
						{
						}
						break;
					case (int)eRESULT.INSTALL_SKILL_FAIL_ITORM:
						{
							strMassage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("343");

							// The required item unique comes from a common constant. Its name is
							// substituted, and "None-Itemname" is used when the lookup returns
							// null.
							int item_unique = COMMON_CONSTANT_Manager.GetInstance().GetValue(eCOMMON_CONSTANT.eCOMMON_CONSTANT_MYTH_SKIL_ITEM);
							string strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item_unique);

							if (strItemName != null)
							{
								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage, "itemname", strItemName, "skillname", strBattleSkillKey, "skilllevel", kPacket.nBattleSkillLevel });
							}
							else
							{
								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage, "itemname", "None-Itemname", "skillname", strBattleSkillKey, "skilllevel", kPacket.nBattleSkillLevel });
							}
						}
						break;
					case (int)eRESULT.INSTALL_SKILL_FAIL_SkILLUNIQUE:
						{
							strMassage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("345");
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage });

							Main_UI_SystemMessage.ADDMessage(strFormat, SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						}
						break;
					default:
						{
							// Unrecognised codes get notify "345" with the raw code appended.
							strMassage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("345") + kPacket.nReult;
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strFormat, new object[] { strMassage });

							Main_UI_SystemMessage.ADDMessage(strFormat, SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						}
						break;
				}

				// The cancel sound is requested by bundle path, and the downloaded callback plays
				// it immediately.
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PRODUCTION", "LEVELUP-CANCLE", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));

				Main_UI_SystemMessage.ADDMessage(strFormat, SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);

				SolSkillUpdateDlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_SKILLUPDATE_DLG) as SolSkillUpdateDlg;
				if (kDlg != null)
				{
					// The skill update dialog re-enables its refresh button so the player can try
					// again.
					kDlg.SetSkillUpdateRefreshBtn();
				}
			}
		}

		public static void GS_TIMEDUNGEON_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// A null packet is ignored. Otherwise TimeDungeonManager reads the packet contents
			// itself.
			if (kDeserializePacket == null)
			{
				return;
			}

			NrTSingleton<TimeDungeonManager>.Instance.Recv_GS_TIMEDUNGEON_INFO_ACK(kDeserializePacket);
		}

		public static void GS_TIMEDUNGEON_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Same null guard as the info handler. The start packet is read inside
			// TimeDungeonManager.
			if (kDeserializePacket == null)
			{
				return;
			}

			NrTSingleton<TimeDungeonManager>.Instance.Recv_GS_TIMEDUNGEON_START_ACK(kDeserializePacket);
		

		}

		public static void GS_GUILDWAR_MATCH_LIST_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_MATCH_LIST_ACK kPacket = kDeserializePacket.GetPacket<GS_GUILDWAR_MATCH_LIST_ACK>();

			GuildWarListDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_GUILDWAR_LIST_DLG) as GuildWarListDlg;
			if (dlg == null)
				return;

			// The list is cleared before the page and time state are set and the records are
			// added. SetList builds the view only after every record has been read.
			dlg.ClaerList();
			dlg.SetPageText(kPacket.i16CurPage, kPacket.i16MaxPage);
			dlg.SetTimeSate(kPacket.i8TimeState);
			// ui8Count records of GUILDWAR_MATCH_INFO follow the header and are read one by one
			// with GetPacket. When the dialog is absent, the handler returns before reading them.
			for (int i = 0; i < kPacket.ui8Count; i++)
			{
				GUILDWAR_MATCH_INFO kInfo = kDeserializePacket.GetPacket<GUILDWAR_MATCH_INFO>();
				dlg.AddInfo(kInfo);
			}

			dlg.SetList();

		}

		public static void GS_GUILDWAR_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_INFO_ACK kPacket = kDeserializePacket.GetPacket<GS_GUILDWAR_INFO_ACK>();

			// Mine and guild war dialogs are cleared before the guild war main dialog is loaded
			// and filled from the packet.
			NrTSingleton<MineManager>.Instance.ClearDlg();
			NrTSingleton<GuildWarManager>.Instance.ClearDlg();
			GuildWarMainDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_GUILDWAR_MAIN_DLG) as GuildWarMainDlg;
			if (dlg == null)
				return;

			dlg.SetInfo(kPacket);
		}

		public static void GS_GUILDWAR_APPLY_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_APPLY_ACK kPacket = kDeserializePacket.GetPacket<GS_GUILDWAR_APPLY_ACK>();
			if (kPacket.i32Result == (int)eRESULT.R_SUCCESS)
			{
				if (kPacket.bShowMessage)
				{
					// Apply without cancel reservation shows "828" if the guild was not yet marked
					// as in guild war and "832" if it was. Apply with cancel reservation shows
					// "829", and not applying shows "835".
					if (kPacket.bIsApply && !kPacket.bIsCancelReservation)
					{
						// bIsGuildWar is read here before it is overwritten below, so the message
						// reflects the state before this packet.
						if (!NrTSingleton<GuildWarManager>.Instance.bIsGuildWar)
						{
							Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("828"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
						}
						else
						{
							Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("832"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
						}
					}
					else if (kPacket.bIsApply && kPacket.bIsCancelReservation)
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("829"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
					}
					else if (!kPacket.bIsApply)
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("835"), SYSTEM_MESSAGE_TYPE.OBTAINED_OK);
					}
				}

				// The apply and cancel-reservation flags are stored on GuildWarManager before the
				// main dialog refreshes its apply button from them.
				NrTSingleton<GuildWarManager>.Instance.bIsGuildWar = kPacket.bIsApply;
				NrTSingleton<GuildWarManager>.Instance.bIsGuildWarCancelReservation = kPacket.bIsCancelReservation;

				GuildWarMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_GUILDWAR_MAIN_DLG) as GuildWarMainDlg;
				if (dlg != null)
					dlg.SetApplyButton();

				// The character at index 1 has its displayed guild name refreshed from
				// NewGuildManager after a successful apply or cancel.
				NrCharUser pCharUser = (NrCharUser)NrTSingleton<NkCharManager>.Instance.GetChar(1);
				if (pCharUser != null)
				{
					pCharUser.SetUserGuildName(NrTSingleton<NewGuildManager>.Instance.GetGuildNameInfo());					
				}

			}
			else
			{
				switch (kPacket.i32Result)
				{
					case (int)eRESULT.GUILD_LEADER_ONLY:
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("831"), SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						break;
					case (int)eRESULT.GUILDWAR_APPLY_REJECTION:
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("833"), SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						break;
					// Apply rejection and cancel rejection share notify "833". Unlisted codes show
					// a formatted error with the raw code.
					case (int)eRESULT.GUILDWAR_CANCEL_REJECTION:
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("833"), SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						break;
					default:
						Main_UI_SystemMessage.ADDMessage(string.Format("GuildWar Apply Error: {0}", kPacket.i32Result), SYSTEM_MESSAGE_TYPE.NEGATIVE_MESSAGE);
						break;
				}
			}
		}

		public static void GS_GUILDWAR_IS_WAR_TIME_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_IS_WAR_TIME_ACK kPacket = kDeserializePacket.GetPacket<GS_GUILDWAR_IS_WAR_TIME_ACK>();

			// The mine search dialog is loaded, and the guild war button's state is set from the
			// war-time flag.
			MineSearchDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_SEARCH_DLG) as MineSearchDlg;
			if(dlg != null)
				dlg.SetGrade((int)eBUTTON.eBUTTON_GUILDWAR, kPacket.bIsWarTime);
		}

		public static void GS_GUILDWAR_RANKINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_RANKINFO_ACK kPacket = kDeserializePacket.GetPacket<GS_GUILDWAR_RANKINFO_ACK>();

			NewGuildWarRewardInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILDWAR_INFO_REWARD_DLG) as NewGuildWarRewardInfoDlg;
			if (dlg != null)
			{
				dlg.ClearGuildData();
				dlg.SetPage(kPacket.i16CurPage, kPacket.i16MaxPage);
				dlg.SetRewardButtonEnable( kPacket.bCanGetReward );
			}

			int nCount = 0;
			// i16GuildDataCount rank records follow the header and are read even when the dialog
			// is absent. A count of 0 skips straight to the final refresh.
			for (nCount = 0; nCount < kPacket.i16GuildDataCount; ++nCount)
			{
				GUILDWAR_RANK_DATA kInfo = kDeserializePacket.GetPacket<GUILDWAR_RANK_DATA>();

				if (dlg != null)
				{
					dlg.AddGuildData(kInfo);
				}
			}

			if (dlg != null)
				dlg.RefreshRankInfo();
		}
	}
}
