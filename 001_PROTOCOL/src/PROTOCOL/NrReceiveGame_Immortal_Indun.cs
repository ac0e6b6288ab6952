/*
 * Turns server acknowledgments and notifications for guild war rewards, soldier evolution and
 * extraction, and instanced dungeons into client-side updates of the character managers, soldier
 * lists, effects, camera and open dialogs. Each handler reads its typed packet from the given
 * NkDeserializePacket with GetPacket and then writes into singletons reached through NrTSingleton.
 * The count-prefixed handlers read a header packet and then one more packet per entry from the
 * same deserializer, so the number and order of GetPacket calls must match what was sent. Dungeon
 * event notifications choose between ProcessTrigger and ProcessAction, which read their settings
 * by position from an integer parameter array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;
namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		/// <summary>
		/// On result 0 the reward flag is cleared, the money total is replaced, two notify messages
		/// are shown and the reward button is disabled. Each nonzero code in the listed pairs and
		/// singles shows its own notify text. Any other code falls through to a formatted failure
		/// line that carries the raw number.
		/// </summary>
		public static void GS_GUILDWAR_REWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_REWARD_ACK ack = kDeserializePacket.GetPacket<GS_GUILDWAR_REWARD_ACK>();
			if (ack.i32Result == 0)
			{
				NrTSingleton<GuildWarManager>.Instance.SetCanGetGuildWarReward(false);
				// The server sends the current total, so it is assigned rather than added to.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = ack.i64CurMoney;
				string message = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("804"),
					"count",
					ANNUALIZED.Convert(ack.i32RewardGold)
				});
				Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.NOTIFY_SYSTEM);
				// The same message variable is passed by ref again, this time with the item name
				// and count placeholders.
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("798"),
					"itemname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ack.kRewarditem.m_nItemUnique),
					"count",
					ack.kRewarditem.m_nItemNum
				});
				Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.NOTIFY_SYSTEM);
				NewGuildWarRewardInfoDlg newGuildWarRewardInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWGUILDWAR_INFO_REWARD_DLG) as NewGuildWarRewardInfoDlg;
				// The dialog may not be open; the reward state above is already updated either
				// way.
				if (newGuildWarRewardInfoDlg != null)
				{
					newGuildWarRewardInfoDlg.SetRewardButtonEnable(false);
				}
			}
			else if (ack.i32Result == -2 || ack.i32Result == 21)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("199"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
			else if (ack.i32Result == 9561)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("805"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
			else if (ack.i32Result == 9562)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("214"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
			else if (ack.i32Result == -30 || ack.i32Result == 31)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("633"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
			else if (ack.i32Result == 9500)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("846"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
			else if (ack.i32Result == 9563)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("848"), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
				// The due-date line is added only for a positive time; zero or negative shows just
				// the first message.
				if (ack.CanGetRewardTime > 0L)
				{
					string message = string.Empty;
					// The month, day, hour and minute are taken from the DateTime that
					// PublicMethod.GetDueDate returns for this value.
					System.DateTime dueDate = PublicMethod.GetDueDate(ack.CanGetRewardTime);
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("847"),
						"month",
						dueDate.Month,
						"day",
						dueDate.Day,
						"hour",
						dueDate.Hour,
						"min",
						dueDate.Minute
					});
					Main_UI_SystemMessage.ADDMessage(message, SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
				}
			}
			else
			{
				Main_UI_SystemMessage.ADDMessage(string.Format("GUILDWAR_REWARD Fail: {0}", ack.i32Result), SYSTEM_MESSAGE_TYPE.IMPORTANT_SYSTEM);
			}
		}
		/// <summary>
		/// Resets the position type of every soldier in the ready list to zeros on the person info
		/// of character 1. It stops early if that person info or the ready list is null.
		/// </summary>
		public static void GS_GUILDWAR_GUILDINFO_INIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_GUILDWAR_GUILDINFO_INIT_ACK gS_GUILDWAR_GUILDINFO_INIT_ACK = kDeserializePacket.GetPacket<GS_GUILDWAR_GUILDINFO_INIT_ACK>();
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if (charPersonInfo == null)
			{
				return;
			}
			SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			if (readySolList == null)
			{
				return;
			}
			using (Dictionary<long, NkSoldierInfo>.ValueCollection.Enumerator enumerator = readySolList.GetList().Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					NkSoldierInfo nkSoldierInfo = enumerator.Current;
					// The reset runs even when the dialog is closed, so local data stays in step
					// with the server.
					charPersonInfo.ChangeSolPosType(nkSoldierInfo.GetSolID(), 0, 0, 0, 0);
					if (solMilitaryGroupRenew_DLG != null)
					{
						solMilitaryGroupRenew_DLG.SetSoldierUpdate(nkSoldierInfo);
					}
				}
			}
			// CheckSkillUpSolNum runs once after all soldiers are updated, not once per soldier.
			if (solMilitaryGroupRenew_DLG != null)
			{
				solMilitaryGroupRenew_DLG.CheckSkillUpSolNum();
			}
		}
		/// <summary>
		/// The dialog is closed before the result is checked, so it closes on failure as well.
		/// </summary>
		public static void GS_ADVENT_IMMORTAL_ACK(NkDeserializePacket kDeserializePacket)
		{
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ADVENT_IMMORTAL_DLG);
			GS_ADVENT_IMMORTAL_ACK packet = kDeserializePacket.GetPacket<GS_ADVENT_IMMORTAL_ACK>();
			if (packet.i32Result != 0)
			{
				return;
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myCharInfo == null)
			{
				return;
			}
			// The gold field from the packet replaces the money total.
			myCharInfo.m_Money = packet.i64ResultGold;
			NkSoldierInfo baseSolInfo = myCharInfo.GetSoldierInfoBySolID(packet.i64BaseSolID);
			NkSoldierInfo materialSolInfo = myCharInfo.GetSoldierInfoBySolID(packet.i64MaterialSolID);
			if (baseSolInfo != null)
			{
				// The success dialog is loaded before the setters below, so GetGrade still returns
				// the old grade. For an old grade of 3 and a new grade of 4 it receives 4 and 5.
				// The byte casts wrap a value of 255 plus one to 0.
				Immortal_Evolution_Success_DLG immortal_Evolution_Success_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.IMMORTAL_EVOLUTION_SUCCESS_DLG) as Immortal_Evolution_Success_DLG;
				if (immortal_Evolution_Success_DLG != null)
				{
					immortal_Evolution_Success_DLG.LoadImmortal_Evolurion(baseSolInfo, (byte)(baseSolInfo.GetGrade() + 1), (byte)(packet.ui8BaseSolChangeGrade + 1));
				}
				baseSolInfo.SetExp(packet.i64BaseSolChangeExperience);
				baseSolInfo.SetGrade(packet.ui8BaseSolChangeGrade);
				baseSolInfo.SetLevel(packet.i16BaseSolChangeSoldierLevel);
				// The artifact record is rebuilt entirely from packet fields and handed to
				// SetArtifactData.
				SOL_ARTIFACTSINFO artifactInfo = new SOL_ARTIFACTSINFO();
				artifactInfo.i64SolID = packet.i64BaseSolID;
				artifactInfo.i32ArtifactsUnique = packet.i32ArtifactsUnique;
				artifactInfo.i8ArtifactsLevel = packet.i8ArtifactLevel;
				artifactInfo.i64ArtifactsEXP = packet.i64ArtifactsEXP;
				artifactInfo.i8ArtifactsParam = packet.i8ArtifactsParam;
				artifactInfo.i32ArtifactBonus = packet.i32ArtifactBonus;
				baseSolInfo.SetArtifactData(artifactInfo);
				// The dialog refresh happens after grade, level, experience and artifact are set,
				// but before the sub data and skill levels below.
				SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (solMilitaryGroupRenew_DLG != null)
				{
					solMilitaryGroupRenew_DLG.RefereshSelectSolInfo(baseSolInfo);
				}
				baseSolInfo.SetSolSubData(17, packet.i64BaseSolLimitBreakSubData);
				baseSolInfo.SetSolSubData(18, packet.i64BaseSolExPlusSubData);
				// Scans six battle skill slots. Every non-null slot whose unique equals the
				// packet's skill unique gets the new level. If m_kBattleSkill is null, no slot
				// changes.
				for (int i = 0; i < 6; i++)
				{
					if (!(baseSolInfo.m_kBattleSkill == null))
					{
						if (!(baseSolInfo.m_kBattleSkill.BattleSkillData[i] == null))
						{
							if (packet.i32BaseSolChangeActiveSkillUnique == baseSolInfo.m_kBattleSkill.BattleSkillData[i].BattleSkillUnique)
							{
								baseSolInfo.m_kBattleSkill.BattleSkillData[i].BattleSkillLevel = packet.i32BaseSolChangeActiveSkillLevel;
							}
						}
					}
				}
			}
			if (materialSolInfo != null)
			{
				// The consumed soldier is removed from the list that matches its position type.
				// Battle soldiers are removed from the soldier list of character 1. Any other
				// position type leaves the lists unchanged.
				switch ((global::GAME.eSOL_POSTYPE)materialSolInfo.GetSolPosType())
				{
				case global::GAME.eSOL_POSTYPE.POSTYPE_BATTLE:
				{
					NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
					if (charPersonInfo != null)
					{
						charPersonInfo.GetSoldierList().Remove(materialSolInfo.GetSolID());
					}
					break;
				}
				case global::GAME.eSOL_POSTYPE.POSTYPE_READY:
					myCharInfo.GetReadySolList().DelSol(materialSolInfo.GetSolID());
					break;
				case global::GAME.eSOL_POSTYPE.POSTYPE_WAREHOUSE:
					myCharInfo.GetWarehouseSolList().RemoveSolWarehouse(materialSolInfo.GetSolID());
					break;
				}
			}
		}
		public static void GS_EXTRACT_IMMORTAL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_EXTRACT_IMMORTAL_ACK packet = kDeserializePacket.GetPacket<GS_EXTRACT_IMMORTAL_ACK>();
			if (packet.i32Result != 0)
			{
				// On failure the raw code is appended in parentheses after the notify text, for
				// example "(5)".
				string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + packet.i32Result.ToString() + ")";
				Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.NAGATIVE_MESSAGE);
				return;
			}
			NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetReadySolList();
			if (readySolList == null)
			{
				return;
			}
			// The extracted soldier is removed from the ready list before the dialogs are
			// refreshed, so RefreshSolList no longer shows it.
			readySolList.DelSol(packet.i64ExtractSolID);
			SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			if (solMilitaryGroupRenew_DLG != null)
			{
				solMilitaryGroupRenew_DLG.RefreshSolList();
			}
			NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();
			SolComposeDirection solComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
			// Without the direction form, the compose main dialog is not reinitialised either.
			if (solComposeDirection == null)
			{
				return;
			}
			// SetExtractData takes ten-slot arrays. Only slot 0 is filled from the packet, and the
			// rest stay false and 0.
			bool[] isGreat = new bool[10];
			isGreat[0] = packet.bIsGreat;
			int[] itemNums = new int[10];
			itemNums[0] = packet.i32ExtractItemNum;
			solComposeDirection.SetExtractData(isGreat, itemNums, packet.i32ExtractItemUnique);
			if (SolComposeMainDlg.Instance != null)
			{
				SolComposeMainDlg.Instance.InitExtract();
			}
		}
		public static void GS_INDUN_OPEN_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_OPEN_ACK packet = kDeserializePacket.GetPacket<GS_INDUN_OPEN_ACK>();
			// Stores the dungeon index and unique sent in the open acknowledgment.
			NrTSingleton<NkIndunManager>.Instance.SetIndunInfo(packet.nIndunIDX, packet.nIndunUnique);
		}
		public static void GS_INDUN_TIME_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_TIME_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_TIME_NFY>();
			// The remaining time is passed to the manager as is and also written to the Unity log.
			NrTSingleton<NkIndunManager>.Instance.SetIndunTime(packet.m_fTime);
			Debug.Log("Remain Indun time : " + packet.m_fTime);
		}
		public static void GS_INDUN_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_INFO_ACK packet = kDeserializePacket.GetPacket<GS_INDUN_INFO_ACK>();
			// Any room state up to 4, negatives included, refreshes the info and the dialog. State
			// 5 clears the manager. States above 5 are ignored.
			if (packet.m_nRoomState <= 4)
			{
				NrTSingleton<NkIndunManager>.Instance.SetIndunInfo(packet.m_nIndunIDX, packet.m_nIndunUnique);
				NrTSingleton<NkIndunManager>.Instance.SetIndunInfoDlg(packet.m_fTime, packet.m_nUserNum);
				return;
			}
			if (packet.m_nRoomState == 5)
			{
				NrTSingleton<NkIndunManager>.Instance.Clear();
			}
		}
		public static void GS_INDUN_RESULT_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_RESULT_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_RESULT_NFY>();
			NrTSingleton<NkIndunManager>.Instance.SetResult(packet.nIndunUnique, packet.bWin, (eINDUN_CLOSE_REASON)packet.nReason, packet.RewardGold);
		}
		public static void GS_INDUN_EXCEPT_AREA_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_EXCEPT_AREA_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_EXCEPT_AREA_NFY>();
			// A zero or negative count reads no further packets.
			if (packet.m_nCount <= 0)
			{
				return;
			}
			// Each entry follows the header in the same deserializer and must be read in order,
			// one GetPacket per counted entry.
			GS_INDUN_EXCEPT_AREA_INFO[] areaInfos = new GS_INDUN_EXCEPT_AREA_INFO[packet.m_nCount];
			for (sbyte index = 0; index < packet.m_nCount; index += 1)
			{
				areaInfos[(int)index] = kDeserializePacket.GetPacket<GS_INDUN_EXCEPT_AREA_INFO>();
				// m_bMode chooses whether the area is added to NrNpcPosManager or removed from it.
				if (areaInfos[(int)index].m_bMode)
				{
					NrTSingleton<NrNpcPosManager>.Instance.AddIndunExceptArea(areaInfos[(int)index]);
				}
				else
				{
					NrTSingleton<NrNpcPosManager>.Instance.DelIndunExceptArea(areaInfos[(int)index]);
				}
			}
		}
		public static void GS_INDUN_CHAR_ATB_TOTAL(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_CHAR_ATB_TOTAL packet = kDeserializePacket.GetPacket<GS_INDUN_CHAR_ATB_TOTAL>();
			if (packet.m_nCount <= 0)
			{
				return;
			}
			// Same header-then-entries layout as the except-area handler, read one entry per
			// count.
			GS_INDUN_CHAR_ATB_INFO_NFY[] atbInfos = new GS_INDUN_CHAR_ATB_INFO_NFY[packet.m_nCount];
			for (int i = 0; i < packet.m_nCount; i++)
			{
				atbInfos[i] = kDeserializePacket.GetPacket<GS_INDUN_CHAR_ATB_INFO_NFY>();
				// The attribute goes to the character only if it is currently found.
				NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(atbInfos[i].m_nCharUnique);
				if (charByCharUnique != null)
				{
					charByCharUnique.SetIndunCharATB(atbInfos[i].m_nATB);
				}
				// The reservation is recorded whether or not the character was found.
				NrTSingleton<NkCharManager>.Instance.SetIndunATBReservation(atbInfos[i].m_nCharUnique, atbInfos[i].m_nATB);
			}
		}
		public static void GS_INDUN_CHAR_ATB_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			// Single-entry form of the total handler above, with the same two updates.
			GS_INDUN_CHAR_ATB_INFO_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_CHAR_ATB_INFO_NFY>();
			NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.m_nCharUnique);
			if (charByCharUnique != null)
			{
				charByCharUnique.SetIndunCharATB(packet.m_nATB);
			}
			NrTSingleton<NkCharManager>.Instance.SetIndunATBReservation(packet.m_nCharUnique, packet.m_nATB);
		}
		public static void GS_INDUN_EVENT_TRIGGER_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_EVENT_TRIGGER_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_EVENT_TRIGGER_NFY>();
			// i32Type picks the dispatcher, and i32Code is cast to that dispatcher's kind enum.
			// Other type values do nothing.
			switch ((IndunTriggerClient.INDUNTRIGGERTYPE)packet.i32Type)
			{
			case IndunTriggerClient.INDUNTRIGGERTYPE.INDUNTRIGGERTYPE_TRIGGER:
				PROTOCOL.NrReceiveGame.ProcessTrigger((IndunTriggerClient.INDUN_TRIGGERKIND)packet.i32Code, packet.i32Params);
				break;
			case IndunTriggerClient.INDUNTRIGGERTYPE.INDUNTRIGGERTYPE_ACTION:
				PROTOCOL.NrReceiveGame.ProcessAction((IndunTriggerClient.INDUN_ACTIONKIND)packet.i32Code, packet.i32Params);
				break;
			}
		}
		public static void GS_INDUN_EVENT_ACTION_EFFECT_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_EVENT_ACTION_EFFECT_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_EVENT_ACTION_EFFECT_NFY>();
			// Type 0 deletes the effect with the packet's name and creates nothing.
			if (packet.nType == 0)
			{
				NrTSingleton<NkEffectManager>.Instance.DeleteEffectFromName(TKString.NEWString(packet.szEffectName));
				return;
			}
			// A nonzero character kind attaches the effect to matching characters. Kind 0 places
			// it at a map position instead.
			if (packet.nCharKind != 0)
			{
				ArrayList charUniques = new ArrayList();
				charUniques.Clear();
				NrCharBase[] chars = NrTSingleton<NkCharManager>.Instance.Get_Char();
				if (chars == null)
				{
					return;
				}
				for (int i = 0; i < chars.Length; i++)
				{
					NrCharBase nrCharBase = chars[i];
					if (nrCharBase != null)
					{
						// 9999 selects every character whose kind IsUserCharKind accepts. Any
						// other value requires an exact kind match.
						if (packet.nCharKind == 9999)
						{
							if (!NrTSingleton<NrCharKindInfoManager>.Instance.IsUserCharKind(nrCharBase.GetPersonInfo().GetKind(0)))
							{
								continue;
							}
						}
						else if (nrCharBase.GetPersonInfo().GetKind(0) != packet.nCharKind)
						{
							continue;
						}
						if (!charUniques.Contains(nrCharBase.GetID()))
						{
							charUniques.Add(nrCharBase.GetCharUnique());
						}
					}
				}
				if (charUniques.Count > 0)
				{
					for (int i = 0; i < charUniques.Count; i++)
					{
						NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique((int)((short)charUniques[i]));
						if (charByCharUnique != null)
						{
							// Characters that are not ready for action are skipped and get no
							// effect.
							if (charByCharUnique.IsReadyCharAction())
							{
								Vector3 centerPosition = charByCharUnique.GetCenterPosition();
								uint effectID = NrTSingleton<NkEffectManager>.Instance.AddEffect(TKString.NEWString(packet.szEffectCode), centerPosition);
								if (effectID != 0u)
								{
									NkEffectUnit effectUnit = NrTSingleton<NkEffectManager>.Instance.GetEffectUnit(effectID);
									// Type 1 sets an infinite lifetime. For other types the 0 is
									// only handed to a reservation, and an existing unit keeps its
									// own lifetime.
									float fLifeTime = 0f;
									if (packet.nType == 1)
									{
										fLifeTime = float.PositiveInfinity;
									}
									// For a nonzero effect id whose unit GetEffectUnit does not
									// return, the name, lifetime and rotation are handed to
									// SetReservationEffectData under that id.
									if (effectUnit == null)
									{
										NrTSingleton<NkEffectManager>.Instance.SetReservationEffectData(effectID, TKString.NEWString(packet.szEffectName), fLifeTime, packet.nHorizon);
									}
									else
									{
										effectUnit.EffectName = TKString.NEWString(packet.szEffectName);
										if (packet.nType == 1)
										{
											effectUnit.LifeTime = fLifeTime;
										}
										effectUnit.SetRotate(packet.nHorizon);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				Vector3 position = new Vector3(packet.fPosX, 0f, packet.fPosZ);
				// The height comes from the terrain at the packet's x and z, so the packet only
				// needs a 2D position.
				position = NrTSingleton<NrTerrain>.Instance.GetWorldHeight(new Vector3(position.x, 0f, position.z));
				uint effectID = NrTSingleton<NkEffectManager>.Instance.AddEffect(TKString.NEWString(packet.szEffectCode), position);
				if (effectID != 0u)
				{
					NkEffectUnit effectUnit = NrTSingleton<NkEffectManager>.Instance.GetEffectUnit(effectID);
					float fLifeTime = 0f;
					if (packet.nType == 1)
					{
						fLifeTime = float.PositiveInfinity;
					}
					// Same reservation-or-apply step as in the per-character branch.
					if (effectUnit == null)
					{
						NrTSingleton<NkEffectManager>.Instance.SetReservationEffectData(effectID, TKString.NEWString(packet.szEffectName), fLifeTime, packet.nHorizon);
					}
					else
					{
						effectUnit.EffectName = TKString.NEWString(packet.szEffectName);
						if (packet.nType == 1)
						{
							effectUnit.LifeTime = fLifeTime;
						}
						effectUnit.SetRotate(packet.nHorizon);
					}
				}
			}
		}
		public static void GS_INDUN_EVENT_DRAMA_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_INDUN_EVENT_DRAMA_NFY packet = kDeserializePacket.GetPacket<GS_INDUN_EVENT_DRAMA_NFY>();
			string text = TKString.NEWString(packet.szDramaCode);
			// All character 3D models are reinitialised before the movie starts.
			NrTSingleton<NkCharManager>.Instance.InitChar3DModelAll();
			// The movie file is the drama code plus ".mp4". When localWWW is set, it is read from
			// the local protocol root if useCache is true and from a fixed remote address
			// otherwise. When localWWW is not set, it is read from basePath.
			if (NrTSingleton<NrGlobalReference>.Instance.localWWW)
			{
				if (NrTSingleton<NrGlobalReference>.Instance.useCache)
				{
					string dramaRoot = string.Format("{0}GameDrama/", TsBundle.Option.GetProtocolRootPath(TsBundle.Protocol.LOCAL));
					NmMainFrameWork.PlayMovieURL(dramaRoot + text + ".mp4", true, false, true);
					return;
				}
				NmMainFrameWork.PlayMovieURL("http://patch.example/at2mobile_android/GameDrama/" + text + ".mp4", true, false, true);
				return;
			}
			else
			{
				string dramaRoot = string.Format("{0}GameDrama/", NrTSingleton<NrGlobalReference>.Instance.basePath);
				NmMainFrameWork.PlayMovieURL(dramaRoot + text + ".mp4", true, false, true);
				return;
			}
		}
		private static void ProcessTrigger(IndunTriggerClient.INDUN_TRIGGERKIND eKind, int[] i32Params)
		{
		}
		/// <summary>
		/// Reads the parameter array by position for each action kind, without checking its length.
		/// Kinds not listed here are ignored.
		/// </summary>
		private static void ProcessAction(IndunTriggerClient.INDUN_ACTIONKIND eKind, int[] i32Params)
		{
			switch (eKind)
			{
			case IndunTriggerClient.INDUN_ACTIONKIND.INDUN_ACTIONKIND_DIALOGUE:
			{
				int talkUnique = i32Params[0];
				// The second parameter is divided by 100 before it is passed on, so 250 becomes
				// 2.5.
				float talkTime = (float)i32Params[1];
				int charKind = i32Params[2];
				Indun_HeadUpTalk indun_HeadUpTalk = NrTSingleton<FormsManager>.Instance.LoadGroupForm(G_ID.INDUN_HEADUPTALK_DLG, false) as Indun_HeadUpTalk;
				NrCharBase nrCharBase = null;
				string charName = string.Empty;
				// 9999 targets character 1, whose name comes from its user person info. Other
				// values look up the first character of that kind.
				if (charKind == 9999)
				{
					nrCharBase = NrTSingleton<NkCharManager>.Instance.GetChar(1);
					if (nrCharBase != null)
					{
						NrPersonInfoUser nrPersonInfoUser = nrCharBase.GetPersonInfo() as NrPersonInfoUser;
						if (nrPersonInfoUser != null)
						{
							charName = nrPersonInfoUser.GetCharName();
						}
					}
				}
				else
				{
					nrCharBase = NrTSingleton<NkCharManager>.Instance.GetCharByCharKind(charKind);
					if (nrCharBase != null)
					{
						charName = nrCharBase.GetCharName();
					}
				}
				// The talk is shown only when both the form and the character exist.
				if (indun_HeadUpTalk != null && nrCharBase != null)
				{
					indun_HeadUpTalk.Set(nrCharBase, charName, talkTime / 100f, talkUnique);
				}
				break;
			}
			case IndunTriggerClient.INDUN_ACTIONKIND.INDUN_ACTIONKIND_CHAR_ANIMATION:
			{
				int charKind = i32Params[0];
				global::GAME.eCharAnimationType animationType = (global::GAME.eCharAnimationType)i32Params[1];
				int loopCount = i32Params[2];
				global::GAME.eCharAnimationType eOrgAnimationType = (global::GAME.eCharAnimationType)i32Params[3];
				NrCharBase nrCharBase = null;
				if (charKind == 9999)
				{
					nrCharBase = NrTSingleton<NkCharManager>.Instance.GetChar(1);
				}
				else
				{
					nrCharBase = NrTSingleton<NkCharManager>.Instance.GetCharByCharKind(charKind);
				}
				if (nrCharBase == null)
				{
					return;
				}
				// A positive count is used as is. Zero becomes int.MaxValue, which in effect loops
				// the animation. A negative count plays once. For example 3 gives 3, 0 gives
				// 2147483647 and -1 gives 1.
				if (loopCount > 0)
				{
					nrCharBase.SetIndunTriggerAnimation(true, animationType, loopCount, eOrgAnimationType);
				}
				else if (loopCount == 0)
				{
					nrCharBase.SetIndunTriggerAnimation(true, animationType, 2147483647, eOrgAnimationType);
				}
				else
				{
					nrCharBase.SetIndunTriggerAnimation(true, animationType, 1, eOrgAnimationType);
				}
				break;
			}
			case IndunTriggerClient.INDUN_ACTIONKIND.INDUN_ACTIONKIND_CHAR_STOP:
			{
				int stopMode = i32Params[0];
				// Mode 0 turns input off and stops every character that is in the CHARACTION step
				// and is moving. Any other value only turns input back on.
				if (stopMode == 0)
				{
					NrTSingleton<NkCharManager>.Instance.InputControl = false;
					NrCharBase[] chars = NrTSingleton<NkCharManager>.Instance.Get_Char();
					for (int i = 0; i < chars.Length; i++)
					{
						NrCharBase character = chars[i];
						if (character != null)
						{
							if (character.m_e3DCharStep == NrCharBase.e3DCharStep.CHARACTION)
							{
								if (character.m_kCharMove.IsMoving())
								{
									character.m_kCharMove.MoveStop(false, false);
								}
							}
						}
					}
				}
				else
				{
					NrTSingleton<NkCharManager>.Instance.InputControl = true;
				}
				break;
			}
			case IndunTriggerClient.INDUN_ACTIONKIND.INDUN_ACTIONKIND_CAMERACONT:
			{
				int cameraMode = i32Params[0];
				int charKind = i32Params[1];
				// Position parameters are divided by 100, so 150 becomes 1.5. The time parameter
				// is passed without scaling.
				float fx = (float)i32Params[2] / 100f;
				float fy = (float)i32Params[3] / 100f;
				float fz = (float)i32Params[4] / 100f;
				float time = (float)i32Params[5];
				Vector3 position = new Vector3(fx, fy, fz);
				// Modes 1, 2 and 4 pass the packet position to the camera unchanged. Other modes
				// do nothing.
				if (cameraMode == 1)
				{
					maxCamera component = Camera.main.GetComponent<maxCamera>();
					if (component == null)
					{
						return;
					}
					component.SetCameraMode(1, position, time);
					return;
				}
				else if (cameraMode == 2)
				{
					maxCamera component = Camera.main.GetComponent<maxCamera>();
					if (component == null)
					{
						return;
					}
					component.SetCameraMode(2, position, time);
					return;
				}
				else
				{
					// Mode 3 replaces the position with the target character's camera position and
					// does nothing if that character is not found.
					if (cameraMode == 3)
					{
						NrCharBase targetChar = null;
						if (charKind == 9999)
						{
							targetChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
							if (targetChar != null)
							{
								position = targetChar.GetCameraPosition();
							}
						}
						else
						{
							targetChar = NrTSingleton<NkCharManager>.Instance.GetCharByCharKind(charKind);
							if (targetChar != null)
							{
								position = targetChar.GetCameraPosition();
							}
						}
						if (targetChar != null)
						{
							maxCamera charCamera = Camera.main.GetComponent<maxCamera>();
							if (charCamera == null)
							{
								return;
							}
							charCamera.SetCameraMode(3, position, time);
						}
						return;
					}
					if (cameraMode != 4)
					{
						return;
					}
					maxCamera component = Camera.main.GetComponent<maxCamera>();
					if (component == null)
					{
						return;
					}
					component.SetCameraMode(4, position, time);
					return;
				}
			}
			default:
				return;
			}
		}
	}
}
