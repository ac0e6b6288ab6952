/*
 * Reads server packets from an NkDeserializePacket and applies them to client-side character and
 * soldier state held by the NkCharManager singleton, then refreshes any forms that are open. Each
 * handler first reads a header with GetPacket. Where that header carries counts, the handler reads
 * that many trailing records with further GetPacket calls, so records are taken in the order and
 * number the header gives. GS_SOLDIERS_NFY loads the local character's soldier lists and folds
 * each record's fields into the shared NrReceiveGame.checkSum. The character creation, deletion
 * and status handlers find characters by char unique, and when no character exists they act on the
 * manager's reserved make or part info instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{

		/// <summary>
		/// Fills the local character's soldier data in a fixed sequence of eight record groups:
		/// soldiers, battle skills, sub data, knight data, nature updates, demigod knights,
		/// contents initiatives and artifacts. The soldier group has to come first because every
		/// later group attaches its data to a soldier looked up by SolID. After all groups are
		/// read, the character model is rebuilt and the group dialog is refreshed.
		/// </summary>
		public static void GS_SOLDIERS_NFY(NkDeserializePacket kDeserializePacket)
		{
			// The local character is looked up with ID 1. If it is missing or is not an
			// NrCharUser, the method returns before reading even the header packet.
			NrCharUser myChar = NrTSingleton<NkCharManager>.Instance.GetChar(1L) as NrCharUser;
			if (myChar == null)
			{
				return;
			}

			NrPersonInfoBase personInfo = myChar.GetPersonInfo();
			if (personInfo == null)
			{
				return;
			}

			// The header holds only the record counts for the groups below. Each loop reads
			// exactly its own count of records.
			GAME.GS_SOLDIERS_NFY soldiersNfy = kDeserializePacket.GetPacket<GAME.GS_SOLDIERS_NFY>();
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			// Combat power is reset to zero before any soldier is added. This method does not set
			// it again.
			kMyCharInfo.DepolyCombatPower = 0L;
			NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
			NrSolWarehouse warehouse_SolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetWarehouseSolList();
			NkMilitaryList militaryList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMilitaryList();
			// Collects the SolID of every soldier record in arrival order, including duplicates.
			// It drives the dialog refresh at the end of the method.
			List<long> list = new List<long>();
			for (int i = 0; i < soldiersNfy.SolCount; i++)
			{
				global::GAME.SOLDIER_INFO soldierInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_INFO>();
				// The sum alternately adds and subtracts fields, each widened to long; unsigned
				// fields pass through ulong first. unchecked lets an overflow wrap instead of
				// throwing in a checked build. For example, with SolID 100, SolPosType 1,
				// SolPosIndex 2 and every other field 0, the sum grows by 100 - 1 + 2 = 101.
				NrReceiveGame.checkSum += unchecked(soldierInfo.SolID - (long)((ulong)soldierInfo.SolPosType) + (long)((ulong)soldierInfo.SolPosIndex) - soldierInfo.SolStatus + (long)((ulong)soldierInfo.MilitaryUnique) - (long)((ulong)soldierInfo.BattlePos) + (long)((ulong)soldierInfo.CharKind) - (long)((ulong)soldierInfo.Grade) + (long)((ulong)soldierInfo.Level) - soldierInfo.Exp + soldierInfo.nFriendPersonID + soldierInfo.nInitiativeValue);
				list.Add(soldierInfo.SolID);
				// Routing by SolPosType: 1 stores the soldier in the person-info slot at
				// SolPosIndex, and 5 sends it to the warehouse. Every other value sends it to the
				// ready list, and types 2, 6 and 8 also attach it to a military found by
				// MilitaryUnique.
				if (soldierInfo.SolPosType == 1)
				{
					personInfo.SetSoldierInfo((int)soldierInfo.SolPosIndex, soldierInfo);
				}
				else
				{
					if (soldierInfo.SolPosType == 5)
					{
						warehouse_SolList.AddSolInfo(soldierInfo, null, false);
					}
					else
					{
						readySolList.AddSolInfo(soldierInfo, (global::GAME.SOLDIER_BATTLESKILL_INFO)null, false);
					}
					if (soldierInfo.SolPosType == 2)
					{
						// Fetches the entry AddSolInfo just placed in the ready list, so the
						// military list receives the ready-list object by ref. If no military
						// matches MilitaryUnique, the soldier stays in the ready list only.
						NkSoldierInfo solInfo = readySolList.GetSolInfo(soldierInfo.SolID);
						NkMineMilitaryInfo mineMilitaryInfo = militaryList.GetMineMilitaryInfo(soldierInfo.MilitaryUnique);
						if (mineMilitaryInfo != null)
						{
							militaryList.AddMineMilitarySoldier(mineMilitaryInfo, ref solInfo);
						}
					}
					else if (soldierInfo.SolPosType == 6)
					{
						NkSoldierInfo solInfo2 = readySolList.GetSolInfo(soldierInfo.SolID);
						NkExpeditionMilitaryInfo expeditionMilitaryInfo = militaryList.GetExpeditionMilitaryInfo(soldierInfo.MilitaryUnique);
						if (expeditionMilitaryInfo != null)
						{
							militaryList.AddExpeditionMilitarySoldier(expeditionMilitaryInfo, ref solInfo2);
						}
					}
					else if (soldierInfo.SolPosType == 8)
					{
						NkSoldierInfo solInfo3 = readySolList.GetSolInfo(soldierInfo.SolID);
						NkKingsWarMilitaryInfo kingsWarMilitaryInfo = militaryList.GetKingsWarMilitaryInfo(soldierInfo.MilitaryUnique);
						if (kingsWarMilitaryInfo != null)
						{
							militaryList.AddKingsWarMilitarySoldier(kingsWarMilitaryInfo, ref solInfo3);
						}
					}
				}
			}
			// Battle skill records for SolIDs that personInfo cannot find are still read and
			// checksummed, then dropped. This keeps the packet position right for the groups that
			// follow.
			for (int j = 0; j < soldiersNfy.BattleSkillCount; j++)
			{
				global::GAME.SOLDIER_SIMPLE_BATTLESKILL_INFO battleSkillInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SIMPLE_BATTLESKILL_INFO>();
				// Uses the same add/subtract pattern. For example, SolID 100, SkillIndex 1,
				// BattleSkillUnique 10 and BattleSkillLevel 3 add 100 + 1 - 10 + 3 = 94.
				NrReceiveGame.checkSum += unchecked(battleSkillInfo.SolID + (long)((ulong)battleSkillInfo.SkillIndex) - battleSkillInfo.BattleSkillData.BattleSkillUnique + (long)((ulong)battleSkillInfo.BattleSkillData.BattleSkillLevel));
				NkSoldierInfo soldierInfoFromSolID = personInfo.GetSoldierInfoFromSolID(battleSkillInfo.SolID);
				if (soldierInfoFromSolID != null)
				{
					soldierInfoFromSolID.SetBattleSkillData((int)battleSkillInfo.SkillIndex, ref battleSkillInfo.BattleSkillData);
				}
			}
			// Each sub data record sets one typed value on one soldier, and several records may
			// target the same SolID.
			for (int k = 0; k < soldiersNfy.SolSubDataCount; k++)
			{
				global::GAME.SOLDIER_SUBDATA subData = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SUBDATA>();
				NrReceiveGame.checkSum += unchecked(subData.nSolID - (long)((ulong)subData.nSubDataType) + subData.nSubDataValue);
				NkSoldierInfo soldierInfoFromSolID2 = personInfo.GetSoldierInfoFromSolID(subData.nSolID);
				if (soldierInfoFromSolID2 != null)
				{
					soldierInfoFromSolID2.SetSolSubData(subData.nSubDataType, subData.nSubDataValue);
				}
			}
			// Knight records are written into the slot given by SlotIndex on the owning soldier.
			for (int l = 0; l < soldiersNfy.KnightDataCount; l++)
			{
				global::GAME.SOLDIER_SIMPLE_KNIGHTS_INFO knightsInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_SIMPLE_KNIGHTS_INFO>();
				NrReceiveGame.checkSum += unchecked(knightsInfo.SolID - (long)((ulong)knightsInfo.SlotIndex) + knightsInfo.KnightData.KnightSolID - (long)((ulong)knightsInfo.KnightData.CharKind) + (long)((ulong)knightsInfo.KnightData.Grade) - (long)((ulong)knightsInfo.KnightData.Level) + (long)((ulong)knightsInfo.KnightData.LevelExp) - knightsInfo.KnightData.EvolutionExp);
				NkSoldierInfo soldierInfoFromSolID3 = personInfo.GetSoldierInfoFromSolID(knightsInfo.SolID);
				if (soldierInfoFromSolID3 != null)
				{
					soldierInfoFromSolID3.SetKnightsInfoData(knightsInfo.SlotIndex, ref knightsInfo.KnightData);
				}
			}
			// The four groups that follow use 16-bit counts and are not added to checkSum.
			for (int m = 0; m < (int)soldiersNfy.i16NatureUpdateCount; m++)
			{
				global::GAME.SOLDIER_NATUREUPDATE_INFO natureUpdateInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_NATUREUPDATE_INFO>();
				NkSoldierInfo soldierInfoFromSolID4 = personInfo.GetSoldierInfoFromSolID(natureUpdateInfo.i64SolID);
				if (soldierInfoFromSolID4 != null)
				{
					soldierInfoFromSolID4.SetNatureUpdateInfo(natureUpdateInfo);
				}
			}
			// Declared outside the loop and overwritten on each iteration. It ends up holding
			// whatever the last lookup returned.
			NkSoldierInfo nkSoldierInfo = null;
			for (int n = 0; n < (int)soldiersNfy.i16DemigodKnightCount; n++)
			{
				global::GAME.SOLDIER_DEMIGOD_KNIGHT demigodKnight = kDeserializePacket.GetPacket<global::GAME.SOLDIER_DEMIGOD_KNIGHT>();
				// A null demigod record is skipped, but the loop still counts it toward
				// i16DemigodKnightCount.
				if (demigodKnight != null)
				{
					nkSoldierInfo = personInfo.GetSoldierInfoFromSolID(demigodKnight.i64SolID);
					if (nkSoldierInfo != null)
					{
						nkSoldierInfo.SetDemigodKnight(demigodKnight);
					}
				}
			}
			// Initiative records are added rather than set, so one soldier can receive several.
			for (int num = 0; num < (int)soldiersNfy.i16ContentsInitiativeCount; num++)
			{
				global::GAME.CONTENTS_INITIATIVE_INFO initiativeInfo = kDeserializePacket.GetPacket<global::GAME.CONTENTS_INITIATIVE_INFO>();
				NkSoldierInfo soldierInfoFromSolID5 = personInfo.GetSoldierInfoFromSolID(initiativeInfo.i64SolID);
				if (soldierInfoFromSolID5 != null)
				{
					soldierInfoFromSolID5.AddContentsInitiative(initiativeInfo);
				}
			}
			for (int num2 = 0; num2 < (int)soldiersNfy.i16ArtifactDataCount; num2++)
			{
				GAME.SOL_ARTIFACTSINFO artifactInfo = kDeserializePacket.GetPacket<GAME.SOL_ARTIFACTSINFO>();
				NkSoldierInfo soldierInfoFromSolID6 = personInfo.GetSoldierInfoFromSolID(artifactInfo.i64SolID);
				if (soldierInfoFromSolID6 != null)
				{
					soldierInfoFromSolID6.SetArtifactData(artifactInfo);
				}
			}
			// The face values are read back from my-char info after the soldier lists have been
			// rebuilt, and are used to rebuild the local character's model.
			int faceCharKind = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceCharKind();
			byte faceSolGrade = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceSolGrade();
			long faceSolID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceSolID();
			int faceCostumeUnique = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceCostumeUnique();
			bool faceCostumeOn = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceCostumeOn();
			int faceFlyLevel = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceFlyLevel();
			byte faceArtifactParam = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetFaceArtifactParam();
			myChar.ChangeCharModel(faceCharKind, faceSolGrade, faceSolID, faceCostumeUnique, faceCostumeOn, faceFlyLevel, faceArtifactParam);
			// Refreshes happen only when the dialog is already open. Only SolIDs that personInfo
			// can resolve are passed to it.
			SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			if (solMilitaryGroupRenew_DLG != null)
			{
				for (int num3 = 0; num3 < list.Count; num3++)
				{
					NkSoldierInfo soldierInfoFromSolID7 = personInfo.GetSoldierInfoFromSolID(list[num3]);
					if (soldierInfoFromSolID7 != null)
					{
						solMilitaryGroupRenew_DLG.RefereshSelectSolInfo(soldierInfoFromSolID7);
					}
				}
			}
		}
		/// <summary>
		/// Applies another user's world ID, appearance, sub characters, grade and guild name.
		/// Everything is skipped when no NrCharUser has the char unique, and then the sub character
		/// records are not read.
		/// </summary>
		public static void GS_USERCHAR_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_USERCHAR_INFO_ACK packet = kDeserializePacket.GetPacket<GAME.GS_USERCHAR_INFO_ACK>();
			NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.CharUnique) as NrCharUser;
			if (nrCharUser != null)
			{
				NkCharIDInfo iDInfo = nrCharUser.GetIDInfo();
				if (iDInfo != null)
				{
					iDInfo.m_nWorldID = packet.WorldID;
				}
				// When a wedding room is valid and this person belongs to the couple, the face
				// kind in the packet is replaced in place. That happens before the model is
				// rebuilt from it.
				if (CWeddingSystem.Instance.GetWeddingRoom().IsWeddingRoomValid() && CWeddingSystem.Instance.GetWeddingRoom().IsCouplePersonID(nrCharUser.GetPersonID()))
				{
					packet.kShapeInfo.nFaceCharKind = CWeddingSystem.Instance.CoupleCharKindChange(packet.kShapeInfo.nFaceCharKind);
				}
				nrCharUser.ChangeCharModel(packet.kShapeInfo.nFaceCharKind, packet.kShapeInfo.nFaceGrade, packet.kShapeInfo.nFaceCharSolID, packet.kShapeInfo.nFaceCostumeUnique, packet.kShapeInfo.bFaceCostumeOn, packet.kShapeInfo.nFaceFlyLevel, packet.kShapeInfo.nArtifactParam);
				nrCharUser.ChangeCharPartInfo(packet.kShapeInfo.kPartInfo, true, true);
				// Each sub character record adds one kind to the character's list.
				for (int i = 0; i < (int)packet.i8SubCharCount; i++)
				{
					global::GAME.SUBCHAR_INFO subCharInfo = kDeserializePacket.GetPacket<global::GAME.SUBCHAR_INFO>();
					nrCharUser.SetSubCharKindFromList(subCharInfo.i32SubCharKind);
				}
				// The two mode checks are independent. If both are true, the colosseum grade wins
				// because it is set last.
				if (NrTSingleton<ContentsLimitManager>.Instance.IsArenaMode())
				{
					// The arena grade from the packet is mapped through the rank table, and the
					// table's GRADE value is applied.
					ARENA_RANK_DATA dataByGrade = NrTSingleton<NrTable_ARENARANK_Helper>.Instance.GetDataByGrade((int)packet.iArenaGrade);
					nrCharUser.SetGrade((short)dataByGrade.GRADE);
				}
				if (NrTSingleton<ContentsLimitManager>.Instance.IsColosseumMode())
				{
					nrCharUser.SetGrade(packet.iColosseumGrade);
				}
				nrCharUser.SetUserGuildName(packet.GuildInfo.GetGuildNameInfoClient());
			}
		}
		/// <summary>
		/// Updates a character's appearance. A positive i32CharKind triggers a class change, and
		/// otherwise the shape and parts from the packet are applied.
		/// </summary>
		public static void GS_CHARPART_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_CHARPART_INFO_NFY packet = kDeserializePacket.GetPacket<GAME.GS_CHARPART_INFO_NFY>();
			NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.CharUnique) as NrCharUser;
			if (nrCharUser != null)
			{
				// The local player's own person ID is ignored here. Its appearance is rebuilt by
				// GS_SOLDIERS_NFY instead.
				if (nrCharUser.GetPersonInfo().GetPersonID() == NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID)
				{
					return;
				}
				if (0 < packet.i32CharKind)
				{
					nrCharUser.SetClassChage(packet.i32CharKind);
				}
				else
				{
					nrCharUser.ChangeCharModel(packet.kShapeInfo.nFaceCharKind, packet.kShapeInfo.nFaceGrade, packet.kShapeInfo.nFaceCharSolID, packet.kShapeInfo.nFaceCostumeUnique, packet.kShapeInfo.bFaceCostumeOn, packet.kShapeInfo.nFaceFlyLevel, packet.kShapeInfo.nArtifactParam);
					nrCharUser.ChangeCharPartInfo(packet.kShapeInfo.kPartInfo, true, true);
				}
			}
			else
			{
				// No character with this char unique exists yet, so the face kind, grade and parts
				// are stored in the manager's reserved data under that unique.
				NrTSingleton<NkCharManager>.Instance.SetReservedCharPartInfo(packet.CharUnique, packet.kShapeInfo.nFaceCharKind, packet.kShapeInfo.nFaceGrade, packet.kShapeInfo.kPartInfo);
			}
		}
		/// <summary>
		/// Empty handler. The packet is not read.
		/// </summary>
		public static void GS_NPC_POSLIST_ACK(NkDeserializePacket kDeserializePacket)
		{
		}
		public static void GS_GMCOMMAND_CMONEY_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_GMCOMMAND_CMONEY_NFY packet = kDeserializePacket.GetPacket<GAME.GS_GMCOMMAND_CMONEY_NFY>();
			// The amount is assigned, not added, so the packet carries the new total.
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = packet.i64NewMoney;
		}
		public static void GS_GMCOMMAND_CITEM_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_GMCOMMAND_CITEM_NFY packet = kDeserializePacket.GetPacket<GAME.GS_GMCOMMAND_CITEM_NFY>();
			// Stores the item in the inventory with -1 as the second argument, then asks an open
			// quest panel to recheck quests.
			NkUserInventory.GetInstance().SetInfo(packet.item, -1);
			RightMenuQuestUI rightMenuQuestUI = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.RIGHTMENU_QUEST_DLG) as RightMenuQuestUI;
			if (rightMenuQuestUI != null)
			{
				rightMenuQuestUI.QuestUpdate();
			}
		}
		/// <summary>
		/// Empty handler. The packet is not read.
		/// </summary>
		public static void GS_GMCOMMAND_PWTIME_NFY(NkDeserializePacket kDeserializePacket)
		{
		}
		/// <summary>
		/// Reads no packet and reinitialises the 3D models of all characters.
		/// </summary>
		public static void GS_GMCOMMAND_SCENE_ACK(NkDeserializePacket kDeserializePacket)
		{
			NrTSingleton<NkCharManager>.Instance.InitChar3DModelAll();
		}
		/// <summary>
		/// When bTimeOnly is false, the FPS dialog is loaded and filled with user and map counts.
		/// When it is true, only the time values go to the main menu and achievement dialogs, and
		/// only if those are open.
		/// </summary>
		public static void GS_SERVER_CHARINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SERVER_CHARINFO_ACK packet = kDeserializePacket.GetPacket<GAME.GS_SERVER_CHARINFO_ACK>();
			if (!packet.bTimeOnly)
			{
				DLG_FPS fpsDlg = (DLG_FPS)NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.FPS_DLG);
				fpsDlg.SetUserInfo((int)packet.i16CurUserCount, (int)packet.i16MaxUserCount, packet.i64TotalTime, packet.i64RealTime);
				fpsDlg.SetMapCharInfo((int)packet.i16MonsterCount, (int)packet.i16NPCCount, (int)packet.i16UserCount);
			}
			else
			{
				MainMenuDlg mainMenuDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG) as MainMenuDlg;
				if (mainMenuDlg != null)
				{
					mainMenuDlg.SetTimeData(packet.i64TotalTime, packet.i64RealTime);
				}
				AchieveMent_Main_DLG achieveMent_Main_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
				if (achieveMent_Main_DLG != null)
				{
					achieveMent_Main_DLG.SetTimeData(packet.i64TotalTime, packet.i64RealTime);
				}
			}
		}
		public static void GS_AUTH_SESSION_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_AUTH_SESSION_ACK packet = kDeserializePacket.GetPacket<GAME.GS_AUTH_SESSION_ACK>();
			// Only result 0 acts. The manager is reset with Init(false) and the prepare-stage
			// message is raised. Any other result is ignored.
			if (packet.Result == 0)
			{
				NrTSingleton<NkCharManager>.Instance.Init(false);
				GameMessage.MsgHandler.Handle("Rcv_GoToPrepareGameStage", new object[0]);
			}
		}
		public static void GS_MAKE_CHAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_MAKE_CHAR_NFY packet = kDeserializePacket.GetPacket<GAME.GS_MAKE_CHAR_NFY>();
			// Creates a single character from the make info.
			NrTSingleton<NkCharManager>.Instance.SetChar(packet.MakeCharInfo, true, false);
		}
		public static void GS_MAKEMANY_CHAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_MAKEMANY_CHAR_NFY packet = kDeserializePacket.GetPacket<GAME.GS_MAKEMANY_CHAR_NFY>();
			int m_shNumberChar = (int)packet.m_shNumberChar;
			// For each record, a wedding couple member's make info is swapped for the couple
			// version before SetChar.
			for (int i = 0; i < m_shNumberChar; i++)
			{
				global::GAME.NEW_MAKECHAR_INFO makeCharInfo = kDeserializePacket.GetPacket<global::GAME.NEW_MAKECHAR_INFO>();
				if (CWeddingSystem.Instance.GetWeddingRoom().IsWeddingRoomValid() && CWeddingSystem.Instance.GetWeddingRoom().IsCouplePersonID(makeCharInfo.PersonID))
				{
					makeCharInfo = CWeddingSystem.Instance.CoupleCharInfoChange(makeCharInfo);
				}
				NrTSingleton<NkCharManager>.Instance.SetChar(makeCharInfo, true, false);
			}
		}
		/// <summary>
		/// Deletes one character by char unique. Reserved make info is dropped first, so a
		/// character that is only queued is cancelled as well.
		/// </summary>
		public static void GS_DELETE_CHAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_DELETE_CHAR_NFY packet = kDeserializePacket.GetPacket<GAME.GS_DELETE_CHAR_NFY>();
			NrTSingleton<NkCharManager>.Instance.DelReservedCharMakeInfo(packet.m_shCharUnique);
			NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.m_shCharUnique);
			// An existing character is deleted only if its 3D step is not already DIED.
			if (charByCharUnique != null && charByCharUnique.Get3DCharStep() != NrCharBase.e3DCharStep.DIED)
			{
				NrTSingleton<NkCharManager>.Instance.DeleteChar(charByCharUnique.GetID());
			}
		}
		/// <summary>
		/// Batch version of GS_DELETE_CHAR_NFY. Here the 3D step is not checked before DeleteChar.
		/// </summary>
		public static void GS_DELETEMANY_CHAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_DELETEMANY_CHAR_NFY packet = kDeserializePacket.GetPacket<GAME.GS_DELETEMANY_CHAR_NFY>();
			int m_shNumberChar = (int)packet.m_shNumberChar;
			global::GAME.DEL_CHAR_INFO delCharInfo = null;
			NrCharBase nrCharBase = null;
			for (int i = 0; i < m_shNumberChar; i++)
			{
				delCharInfo = kDeserializePacket.GetPacket<global::GAME.DEL_CHAR_INFO>();
				NrTSingleton<NkCharManager>.Instance.DelReservedCharMakeInfo(delCharInfo.CharUnique);
				nrCharBase = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(delCharInfo.CharUnique);
				if (nrCharBase != null)
				{
					NrTSingleton<NkCharManager>.Instance.DeleteChar(nrCharBase.GetID());
				}
			}
		}
		/// <summary>
		/// Applies level, exp or grade changes to soldiers of the user with i16CharUnique. Records
		/// whose character, soldier or kind info cannot be found are read and skipped. Each
		/// distinct soldier touched gets UpdateSoldierInfo once, after all records.
		/// </summary>
		public static void GS_SOLDIER_UPDATE_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SOLDIER_UPDATE_INFO_NFY packet = kDeserializePacket.GetPacket<GAME.GS_SOLDIER_UPDATE_INFO_NFY>();
			// Holds distinct soldiers, deduplicated by SolID with a linear scan. For example,
			// three records for the same SolID give one entry and one UpdateSoldierInfo call.
			List<NkSoldierInfo> list = new List<NkSoldierInfo>();
			int index = 0;
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			for (int i = 0; i < packet.i32UpdateCount; i++)
			{
				global::GAME.SOLDIER_UPDATE_INFO updateInfo = kDeserializePacket.GetPacket<global::GAME.SOLDIER_UPDATE_INFO>();
				NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.i16CharUnique) as NrCharUser;
				if (nrCharUser != null)
				{
					NkSoldierInfo soldierInfoFromSolID = nrCharUser.GetPersonInfo().GetSoldierInfoFromSolID(updateInfo.nSolID);
					if (soldierInfoFromSolID != null)
					{
						NrCharKindInfo charKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(soldierInfoFromSolID.GetCharKind());
						if (charKindInfo != null)
						{
							bool isNew = true;
							index = 0;
							while (index < list.Count)
							{
								if (list[index].GetSolID() == soldierInfoFromSolID.GetSolID())
								{
									isNew = false;
									break;
								}
								index++;
							}
							if (isNew)
							{
								list.Add(soldierInfoFromSolID);
							}
							// Knight exp for all four slots is copied on every record, whatever
							// its update type.
							if (soldierInfoFromSolID.IsSetKnightInfo())
							{
								for (int j = 0; j < 4; j++)
								{
									soldierInfoFromSolID.SetKnightsExpInfo((byte)j, updateInfo.i64KnightSolID[j], updateInfo.i16KnightLevel[j], updateInfo.i64KnightExp[j]);
								}
							}
							// Type 0 sets the level, 1 sets exp and 3 sets the grade. Other types
							// change only the knight data and the list.
							switch ((byte)updateInfo.nUpdateType)
							{
							case 0:
								{
									bool levelChanged = false;
									// Compared before SetLevel, so levelChanged reflects the
									// difference from the stored level.
									if ((int)soldierInfoFromSolID.GetLevel() != (int)((short)updateInfo.nUpdateData))
									{
										levelChanged = true;
									}
									int level = (int)soldierInfoFromSolID.GetLevel();
									// Thresholds fire only when the leader crosses them. For
									// example, going from level 6 to 8 shows the down button
									// because 6 < 7 and 8 >= 7, but it does not fire the Level15
									// event.
									if (soldierInfoFromSolID.IsLeader() && level < 7 && (short)updateInfo.nUpdateData >= 7)
									{
										MenuIconDlg menuIconDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MENUICON_DLG) as MenuIconDlg;
										if (menuIconDlg != null)
										{
											menuIconDlg.ShowDownButton(true);
										}
									}
									// Still the old level, because SetLevel has not run yet.
									int level2 = (int)soldierInfoFromSolID.GetLevel();
									if (soldierInfoFromSolID.IsLeader() && level2 < 15 && (short)updateInfo.nUpdateData >= 15)
									{
										NrTSingleton<MATEventManager>.Instance.MeasureEvent("Level15");
									}
									soldierInfoFromSolID.SetLevel((short)updateInfo.nUpdateData);
									// HP is refilled to the new maximum after the level is set.
									soldierInfoFromSolID.SetHP(soldierInfoFromSolID.GetMaxHP(), 0L);
									NrCharUser nrCharUser2 = NrTSingleton<NkCharManager>.Instance.GetChar(1L) as NrCharUser;
									if (nrCharUser2 != null)
									{
										// Only the local character gets the alarm, activity, guide
										// and bookmark updates. Other characters get a LEVELUP
										// effect when effects are enabled.
										if (nrCharUser2.GetID() == nrCharUser.GetID())
										{
											if (levelChanged)
											{
												AlarmManager.GetInstance().AddSolAlarm(updateInfo.nSolID);
											}
											if (soldierInfoFromSolID.IsLeader())
											{
												if (NrTSingleton<ContentsLimitManager>.Instance.IsWillSpend())
												{
													// The maximum is recalculated first, and current
													// activity is raised to it only when below. It is
													// never lowered.
													kMyCharInfo.SetActivityMax();
													if (kMyCharInfo.m_nActivityPoint < kMyCharInfo.m_nMaxActivityPoint)
													{
														kMyCharInfo.SetActivityPoint(kMyCharInfo.m_nMaxActivityPoint);
													}
												}
												NrTSingleton<GameGuideManager>.Instance.Update(GameGuideCheck.CHK_NOT_GUIDE_PLAING);
												BookmarkDlg bookmarkDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.BOOKMARK_DLG) as BookmarkDlg;
												if (bookmarkDlg != null)
												{
													bookmarkDlg.SetBookmarkInfo();
												}
											}
										}
										else if (NrTSingleton<NkClientLogic>.Instance.IsEffectEnable())
										{
											NrTSingleton<NkEffectManager>.Instance.AddEffect("LEVELUP", nrCharUser);
										}
									}
									break;
								}
							case 1:
								soldierInfoFromSolID.SetExp(updateInfo.nUpdateData);
								// Only a positive second value is stored, as sub data type 3.
								if (updateInfo.nUpdateData2 > 0L)
								{
									soldierInfoFromSolID.SetSolSubData(3, updateInfo.nUpdateData2);
								}
								break;
							case 3:
								soldierInfoFromSolID.SetGrade((byte)updateInfo.nUpdateData);
								break;
							}
						}
					}
				}
			}
			// Runs once per distinct soldier after every record has been applied.
			index = 0;
			while (index < list.Count)
			{
				list[index].UpdateSoldierInfo();
				index++;
			}
		}
		/// <summary>
		/// Sets status and battle position on one soldier of the local character (ID 1). An unknown
		/// SolID is ignored.
		/// </summary>
		public static void GS_SOLDIER_STATUS_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SOLDIER_STATUS_UPDATE_NFY packet = kDeserializePacket.GetPacket<GAME.GS_SOLDIER_STATUS_UPDATE_NFY>();
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
			if (charPersonInfo != null)
			{
				NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(packet.SolID);
				if (soldierInfoFromSolID == null)
				{
					return;
				}
				soldierInfoFromSolID.SetSolStatus(packet.SolStatus);
				soldierInfoFromSolID.SetBattlePos(packet.BattlePos);
			}
		}
		public static void GS_SOLDIER_GROUPSTATUS_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SOLDIER_GROUPSTATUS_UPDATE_NFY packet = kDeserializePacket.GetPacket<GAME.GS_SOLDIER_GROUPSTATUS_UPDATE_NFY>();
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
			if (charPersonInfo != null)
			{
				// Always walks all six slots. A slot whose SolID is zero or negative is skipped.
				for (int i = 0; i < 6; i++)
				{
					if (packet.SolID[i] > 0L)
					{
						NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(packet.SolID[i]);
						if (soldierInfoFromSolID != null)
						{
							soldierInfoFromSolID.SetSolStatus(packet.SolStatus[i]);
							soldierInfoFromSolID.SetBattlePos(packet.BattlePos[i]);
						}
					}
				}
			}
		}
		/// <summary>
		/// Plays a make-monster animation on an object character if the char unique resolves to an
		/// NrCharObject.
		/// </summary>
		public static void GS_ECO_OBJECT_MAKECHAR_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_ECO_OBJECT_MAKECHAR_ACK packet = kDeserializePacket.GetPacket<GAME.GS_ECO_OBJECT_MAKECHAR_ACK>();
			NrCharObject nrCharObject = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.i16ObjCharUnique) as NrCharObject;
			if (nrCharObject != null)
			{
				nrCharObject.MakeMonsterAnimation();
			}
		}
		/// <summary>
		/// Sits a character at the packet's position facing PosLookAt. A character with a ready
		/// model and mover is moved or seated directly. Otherwise the pose is stored in its person
		/// info.
		/// </summary>
		public static void GS_ECO_CHAR_SIT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_ECO_CHAR_SIT_ACK packet = kDeserializePacket.GetPacket<GAME.GS_ECO_CHAR_SIT_ACK>();
			NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.i16CharUnique);
			if (charByCharUnique != null)
			{
				if (charByCharUnique.m_kCharMove != null && charByCharUnique.IsReady3DModel())
				{
					Vector2 charPos = new Vector2(charByCharUnique.m_k3DChar.GetRootGameObject().transform.position.x, charByCharUnique.m_k3DChar.GetRootGameObject().transform.position.z);
					Vector2 sitPos = new Vector2(packet.PosSit.x, packet.PosSit.z);
					// Distance is measured on the XZ plane only. For example, a character at (0,
					// 0) with a seat at (0.3, 0.4) is exactly 0.5 away, which does not exceed the
					// limit, so it sits in place with SitDown(true).
					if (Vector2.Distance(charPos, sitPos) > 0.5f)
					{
						Vector3 targetPos = charByCharUnique.m_kCharMove.GetTargetPos();
						// A non-zero target means the character is already moving, so no new
						// MoveTo is issued.
						if (targetPos != Vector3.zero)
						{
							charByCharUnique.SitDown(false, packet.PosLookAt);
						}
						else
						{
							charByCharUnique.MoveTo(packet.PosSit);
							charByCharUnique.SitDown(false, packet.PosLookAt);
						}
					}
					else
					{
						charByCharUnique.SitDown(true, packet.PosLookAt);
					}
				}
				else
				{
					charByCharUnique.GetPersonInfo().SetCharPos(packet.PosSit.x, packet.PosSit.y, packet.PosSit.z);
					// The facing direction is flattened to Y = 0, pointing from the seat toward
					// the look-at point.
					Vector3 dir = new Vector3(packet.PosLookAt.x - packet.PosSit.x, 0f, packet.PosLookAt.z - packet.PosSit.z);
					charByCharUnique.GetPersonInfo().SetDirection(dir.x, dir.y, dir.z);
					// Clears any queued move so it cannot override the stored sit pose.
					charByCharUnique.ClearReservedMoveTarget();
				}
			}
		}
		/// <summary>
		/// Replaces the character's whole state and updates its animation when it is ready for
		/// actions.
		/// </summary>
		public static void GS_SET_CHAR_STATUS_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SET_CHAR_STATUS_ACK packet = kDeserializePacket.GetPacket<GAME.GS_SET_CHAR_STATUS_ACK>();
			NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(packet.CharUnique);
			if (charByCharUnique != null)
			{
				charByCharUnique.SetCharState_ALL(packet.Status);
				if (charByCharUnique.IsReadyCharAction())
				{
					charByCharUnique.SetAnimationFromState();
				}
			}
			else if ((packet.Status & 32L) != 0L)
			{
				NrTSingleton<NkCharManager>.Instance.DelReservedCharMakeInfo(packet.CharUnique);
			}
		}
		/// <summary>
		/// Batch form of GS_SET_CHAR_STATUS_ACK, with the same per-character rules applied to each
		/// status record.
		/// </summary>
		public static void GS_SET_CHAR_GROUP_STATUS_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_SET_CHAR_GROUP_STATUS_ACK packet = kDeserializePacket.GetPacket<GAME.GS_SET_CHAR_GROUP_STATUS_ACK>();
			for (int i = 0; i < (int)packet.StatusCount; i++)
			{
				global::GAME.CHAR_STATUS_INFO statusInfo = kDeserializePacket.GetPacket<global::GAME.CHAR_STATUS_INFO>();
				NrCharBase charByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(statusInfo.CharUnique);
				if (charByCharUnique != null)
				{
					charByCharUnique.SetCharState_ALL(statusInfo.Status);
					if (charByCharUnique.IsReadyCharAction())
					{
						charByCharUnique.SetAnimationFromState();
					}
				}
				else if ((statusInfo.Status & 32L) != 0L)
				{
					NrTSingleton<NkCharManager>.Instance.DelReservedCharMakeInfo(statusInfo.CharUnique);
				}
			}
		}
		/// <summary>
		/// Empty handler. The packet is not read.
		/// </summary>
		public static void GS_UPDATE_SOLDIER_ENHANCE(NkDeserializePacket kDeserializePacket)
		{
		}
		/// <summary>
		/// On result 0, the money and item reward go to ExplorationManager and the play dialog is
		/// shown its end. Any other result closes the dialog, and only the two inventory-full codes
		/// show a message.
		/// </summary>
		public static void GS_EXPLORATION_ACK(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_EXPLORATION_ACK packet = kDeserializePacket.GetPacket<GAME.GS_EXPLORATION_ACK>();
			if (packet.m_nResult == 0)
			{
				NrTSingleton<ExplorationManager>.Instance.AddReward((long)packet.m_nAddMoney, packet.m_kRewardItem);
				// LoadForm is used here, so the dialog can be created if it is not open.
				ExplorationPlayDlg explorationPlayDlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.EXPLORATION_PLAY_DLG) as ExplorationPlayDlg;
				if (explorationPlayDlg != null)
				{
					explorationPlayDlg.PlayEnd(packet.m_nTableIndex, packet.m_nIndex, (long)packet.m_nAddMoney, packet.m_kRewardItem);
				}
			}
			else
			{
				NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.EXPLORATION_PLAY_DLG);
				switch ((eRESULT)packet.m_nResult)
				{
				case eRESULT.R_FAIL_INVENTORY_FULL:
					{
						string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46");
						Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.CENTER_MESSAGE);
						break;
					}
				case eRESULT.R_FAIL_INVENTORY_FULL_TICKET:
					{
						string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773");
						Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.CENTER_MESSAGE);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Empty handler. The packet is not read.
		/// </summary>
		public static void GS_RECOMMEND_ADD_ACK(NkDeserializePacket kDeserializePacket)
		{
		}
	}
}
