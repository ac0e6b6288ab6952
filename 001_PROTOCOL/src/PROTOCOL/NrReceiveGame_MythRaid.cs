/*
 * Handles the game server's myth-raid reply packets on the client. Each handler reads its packet
 * from the deserializer, writes the result into shared state (MythRaidManager,
 * SoldierBatch.MYTHRAID_INFO, SoldierBatch.SOLDIERBATCH and the static Battle fields), then
 * refreshes any forms that are open. The lobby-entry ack sets up the party, the leader, the slots
 * and the batch scene, and it locks soldier placement. Later acks change that state: placements,
 * leaves, slot types and ready flags. The placement-refresh ack releases the lock. Several packets
 * carry a count followed by that many sub-records, which must be read with further GetPacket calls
 * right after the header.
 */
namespace PROTOCOL
{
	using System;
	using GAME;
	using UnityEngine;
	using UnityForms;

	internal partial class NrReceiveGame
	{
		public static void GS_MYTHRAID_GOLOBBY_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_GOLOBBY_ACK gS_MYTHRAID_GOLOBBY_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_GOLOBBY_ACK>();
			// A result of 0 takes the setup path. Any other value goes to the notice switch in the
			// else branch.
			if (gS_MYTHRAID_GOLOBBY_ACK.result == 0)
			{
				// Season and raid-type data go to the manager before the entry and lobby forms
				// close and the formation sound is requested.
				NrTSingleton<MythRaidManager>.Instance.SetSeason(gS_MYTHRAID_GOLOBBY_ACK.i8Season, gS_MYTHRAID_GOLOBBY_ACK.i8DemiGod_BanUnique, gS_MYTHRAID_GOLOBBY_ACK.i8OpenRaidType, gS_MYTHRAID_GOLOBBY_ACK.i8DemiGodSeason);
				NrTSingleton<MythRaidManager>.Instance.SetRaidType((global::GAME.eMYTHRAID_DIFFICULTY)gS_MYTHRAID_GOLOBBY_ACK.enumDifficulty);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.ELITEMONSTER_SELCT_DLG);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MYTHRAID_LOBBY_DLG);
				TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "PLUNDER", "ATTACK-FORMATION", new TsBundle.PostProcPerItem(NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay));
				// The batch scene is pushed only if it is not already current. This handler also
				// runs again when another member enters, since it announces nEnterPersonID below,
				// so a repeat ack updates state in place instead of pushing the scene twice. The
				// batch mode is assigned before PushStage.
				if (!Teldetec.Framework.Stage.Scene.IsCurScene(Teldetec.Framework.Stage.Scene.Type.BATCH_SCENE))
				{
					SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
					GameMessage.Private.FacadeHandler.PushStage(Teldetec.Framework.Stage.Scene.Type.BATCH_SCENE);
				}
				// Room, difficulty, leader and level range are stored before the per-slot data.
				// SetMythRaidInfo receives the same difficulty cast as SetRaidType above.
				SoldierBatch.MYTHRAID_INFO.SetMythRaidInfo(gS_MYTHRAID_GOLOBBY_ACK.nBabelRoomIndex, (global::GAME.eMYTHRAID_DIFFICULTY)gS_MYTHRAID_GOLOBBY_ACK.enumDifficulty, gS_MYTHRAID_GOLOBBY_ACK.nLeaderPersonID, gS_MYTHRAID_GOLOBBY_ACK.nMinLevel, gS_MYTHRAID_GOLOBBY_ACK.nMaxLevel);
				// Copies exactly four party slots, so the packet's stMythRaidPersonInfo must hold
				// at least four entries. Each name is turned into a string with TKString.NEWString
				// before SetInfo stores it.
				for (int i = 0; i < 4; i++)
				{
					string text = TKString.NEWString(gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].szCharName);
					SoldierBatch.MYTHRAID_INFO.stMythRaidPersonInfo[i].SetInfo(gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].nPartyPersonID, text, gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].nLevel, gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].bReady, gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].nSlotType, gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].nCharKind, gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[i].i16GuardianAngel);
				}
				// The party count is recomputed only after all four slots are filled.
				// GetPartyCount is read right after this.
				SoldierBatch.MYTHRAID_INFO.SetPartyCount();
				// With no batch object, the handler stops here. It then skips the lock, the leader
				// flag, the chat mode switch, the ready reset, the lobby forms and
				// StageWorld.BATCH_MODE. Only the season, the scene push and MYTHRAID_INFO have
				// been updated by this point.
				if (SoldierBatch.SOLDIERBATCH == null)
				{
					return;
				}
				// With more than one member, placement is locked until
				// GS_MYTHRAID_BATTLEPOS_REFLASH_ACK clears SolBatchLock. Only when the person info
				// for 1L matches the leader and party batch is not set are positions reset and the
				// existing slot layout reloaded.
				if (SoldierBatch.MYTHRAID_INFO.GetPartyCount() > 1)
				{
					SoldierBatch.SOLDIERBATCH.SolBatchLock = true;
					NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
					if (charPersonInfo.GetPersonID() == gS_MYTHRAID_GOLOBBY_ACK.nLeaderPersonID && !SoldierBatch.MYTHRAID_INFO.IsPartyBatch())
					{
						SoldierBatch.SOLDIERBATCH.ResetSolPosition();
						SoldierBatch.SOLDIERBATCH.SLOTBATCH.LoadExistSlotBatch();
					}
				}
				// Battle.isLeader changes only when person info is found, so a null keeps the
				// previous value. The leader ID on the next line is stored either way.
				NrPersonInfoUser charPersonInfo2 = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
				if (charPersonInfo2 != null)
				{
					Battle.isLeader = (charPersonInfo2.GetPersonID() == gS_MYTHRAID_GOLOBBY_ACK.nLeaderPersonID);
				}
				Battle.i64LeaderPersonID = gS_MYTHRAID_GOLOBBY_ACK.nLeaderPersonID;
				ChatRenewal_DLG chatRenewal_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
				if (chatRenewal_DLG != null)
				{
					chatRenewal_DLG.Change_ChatMode();
				}
				// Clears every ready flag each time this ack is handled, so a roster change resets
				// readiness.
				SoldierBatch.MYTHRAID_INFO.InitReadyState();
				// For a party, the user-list and chat forms are obtained with LoadForm rather than
				// GetForm and then refreshed. SetWaitingLock(true) stays until a
				// placement-refresh, slot-type, ready or leave ack sets it to false.
				if (SoldierBatch.MYTHRAID_INFO.GetPartyCount() > 1)
				{
					MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
					if (mythRaidLobbyUserListDlg != null)
					{
						mythRaidLobbyUserListDlg.RefreshSolInfo();
						mythRaidLobbyUserListDlg.SetWaitingLock(true);
					}
					BabelTower_ChatDlg babelTower_ChatDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
					if (babelTower_ChatDlg != null)
					{
						babelTower_ChatDlg.RefreshChatInfo();
					}
					// Finds the slot of the member named by nEnterPersonID and announces that name
					// twice. The system notice uses the "charname" parameter; the batch chat line
					// uses "username" and is pushed only if that form exists. The loop stops at
					// the first match. If no slot matches, nothing is announced.
					for (int j = 0; j < 4; j++)
					{
						if (gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[j].nPartyPersonID == gS_MYTHRAID_GOLOBBY_ACK.nEnterPersonID)
						{
							string name = TKString.NEWString(gS_MYTHRAID_GOLOBBY_ACK.stMythRaidPersonInfo[j].szCharName);
							string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(187.ToString());
							string msg = string.Empty;
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
							{
								textFromNotify,
								"charname",
								name
							});
							Main_UI_SystemMessage.ADDMessage(msg, SYSTEM_MESSAGE_TYPE.QUEST_NOTICE);
							Batch_Chat_DLG batch_Chat_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATCH_CHAT_DLG) as Batch_Chat_DLG;
							if (batch_Chat_DLG != null)
							{
								string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3281");
								string msg2 = string.Empty;
								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg2, new object[]
								{
									textFromInterface,
									"username",
									name
								});
								batch_Chat_DLG.PushMsg(string.Empty, msg2, "2002");
							}
							break;
						}
					}
				}
				// Reached only on success with a live batch object, so the stage-world batch mode
				// is set last.
				StageWorld.BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_MYTHRAID;
			}
			else
			{
				// Only the listed result codes map to a notify text. Any other code leaves msg3
				// empty and the check below shows nothing.
				string msg3 = string.Empty;
				switch (gS_MYTHRAID_GOLOBBY_ACK.result)
				{
				case 1:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(175.ToString());
					break;
				case 8:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(417.ToString());
					break;
				case 701:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(203.ToString());
					break;
				case 8000:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(161.ToString());
					break;
				case 8001:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(160.ToString());
					break;
				case 9700:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(905.ToString());
					break;
				case 9701:
					msg3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(1187.ToString());
					break;
				}
				if (msg3 != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(msg3, SYSTEM_MESSAGE_TYPE.IMPORTANT);
				}
			}
		}

		/// <summary>
		/// Reads the test ack and writes its Result to the Unity error log. No state changes.
		/// </summary>
		public static void GS_MYTHRAID_TEST_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_TEST_ACK gS_MYTHRAID_TEST_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_TEST_ACK>();
			Debug.LogError("_ACK : " + gS_MYTHRAID_TEST_ACK.Result);
		}

		/// <summary>
		/// Applies a single placement record to the batch, then updates the soldier count in the
		/// user list if that form is open. Nothing happens without a batch object.
		/// </summary>
		public static void GS_MYTHRAID_BATTLEPOS_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_BATTLEPOS_SET_ACK gS_MYTHRAID_BATTLEPOS_SET_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_BATTLEPOS_SET_ACK>();
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}
			SoldierBatch.SOLDIERBATCH.SetMythRaidSoldierBatch(gS_MYTHRAID_BATTLEPOS_SET_ACK);
			MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
			if (mythRaidLobbyUserListDlg != null)
			{
				mythRaidLobbyUserListDlg.RefreshSolCount();
			}
		}

		public static void GS_MYTHRAID_LEAVE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_LEAVE_ACK gS_MYTHRAID_LEAVE_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_LEAVE_ACK>();
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}
			// When the leaver is the leader, the else branch resets the raid info and clears the
			// middle stage for this client. Otherwise only the leaver is removed, unless mode is 2
			// and the leaver is the person info for 1L, which also resets and leaves.
			if (!SoldierBatch.MYTHRAID_INFO.IsMythRaidLeader(gS_MYTHRAID_LEAVE_ACK.nLeavePersonID))
			{
				if (gS_MYTHRAID_LEAVE_ACK.mode == 2)
				{
					NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
					if (charPersonInfo.GetPersonID() == gS_MYTHRAID_LEAVE_ACK.nLeavePersonID)
					{
						SoldierBatch.MYTHRAID_INFO.Init();
						NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
						return;
					}
				}
				// The departed member is removed before the count is recomputed, so SetPartyCount
				// sees the reduced roster.
				SoldierBatch.MYTHRAID_INFO.DeletePartyPerson(gS_MYTHRAID_LEAVE_ACK.nLeavePersonID);
				SoldierBatch.MYTHRAID_INFO.SetPartyCount();
				// Twelve-entry buffer of soldier IDs queued for deletion. A zero entry means
				// unused, and the deletion loop skips it.
				long[] array = new long[12];
				for (int i = 0; i < 12; i++)
				{
					array[i] = 0L;
				}
				// The leave packet is followed by nSolCount placement records, one for each
				// soldier still placed. They are read in order right after the header.
				GS_MYTHRAID_BATTLEPOS_SET_ACK[] array2 = new GS_MYTHRAID_BATTLEPOS_SET_ACK[gS_MYTHRAID_LEAVE_ACK.nSolCount];
				for (int j = 0; j < (int)gS_MYTHRAID_LEAVE_ACK.nSolCount; j++)
				{
					array2[j] = kDeserializePacket.GetPacket<GS_MYTHRAID_BATTLEPOS_SET_ACK>();
				}
				int num = 0;
				long num2 = 0L;
				// Any locally placed soldier whose ID is missing from those records is queued. For
				// example, local IDs 11, 22 and 33 against records 11 and 33 put 22 in array[0],
				// and num becomes 1. Deletion waits until the scan ends, so the scan never removes
				// entries from the collection it is walking by index. IDs of 0 or less are
				// skipped.
				for (int k = 0; k < SoldierBatch.SOLDIERBATCH.GetBabelTowerTotalBatchInfoCount(); k++)
				{
					bool flag = true;
					num2 = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolIDFromIndex(k);
					if (num2 > 0L)
					{
						for (int l = 0; l < (int)gS_MYTHRAID_LEAVE_ACK.nSolCount; l++)
						{
							if (num2 == array2[l].nSolID)
							{
								flag = false;
							}
						}
						if (flag)
						{
							array[num] = num2;
							num++;
						}
					}
				}
				for (int m = 0; m < 12; m++)
				{
					if (array[m] > 0L)
					{
						SoldierBatch.SOLDIERBATCH.DeleteBabelBatchInfoFromSolID(array[m]);
					}
				}
				// After the roster change, readiness is reset and the lobby forms are refreshed
				// with the waiting lock released.
				SoldierBatch.MYTHRAID_INFO.InitReadyState();
				MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
				if (mythRaidLobbyUserListDlg != null)
				{
					mythRaidLobbyUserListDlg.RefreshSolInfo();
					mythRaidLobbyUserListDlg.SetWaitingLock(false);
				}
				BabelTower_ChatDlg babelTower_ChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_CHAT_DLG) as BabelTower_ChatDlg;
				if (babelTower_ChatDlg != null)
				{
					babelTower_ChatDlg.RefreshChatInfo();
				}
				ChatRenewal_DLG chatRenewal_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
				if (chatRenewal_DLG != null)
				{
					chatRenewal_DLG.Change_ChatMode();
				}
				// If the plunder soldier list is showing, it switches to own-batch mode and shows
				// nSolCount as the soldier number.
				if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
				{
					PlunderSolListDlg plunderSolListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
					if (plunderSolListDlg != null)
					{
						plunderSolListDlg.m_bMyBatchMode = true;
						plunderSolListDlg.SetSolNum((int)gS_MYTHRAID_LEAVE_ACK.nSolCount, false);
					}
				}
				Batch_Chat_DLG batch_Chat_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATCH_CHAT_DLG) as Batch_Chat_DLG;
				// The leaver's name is decoded before the chat form check. The leave line is
				// pushed only when the batch chat form exists.
				string name = TKString.NEWString(gS_MYTHRAID_LEAVE_ACK.szCharName);
				if (batch_Chat_DLG != null)
				{
					string textFromInterface = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3282");
					string msg = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
					{
						textFromInterface,
						"username",
						name
					});
					batch_Chat_DLG.PushMsg(string.Empty, msg, "1106");
				}
			}
			else
			{
				// The leader has left, so this client drops all myth-raid info and clears the
				// middle stage.
				SoldierBatch.MYTHRAID_INFO.Init();
				NrTSingleton<NkClientLogic>.Instance.SetClearMiddleStage();
			}
		}

		/// <summary>
		/// The open-type value is applied only if the mode-select dialog is open. Otherwise the
		/// packet is read and ignored.
		/// </summary>
		public static void GS_MYTHRAID_OPENINFO_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_OPENINFO_GET_ACK gS_MYTHRAID_OPENINFO_GET_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_OPENINFO_GET_ACK>();
			MythRaid_ModeSelect_DLG mythRaid_ModeSelect_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTHRAID_MODESELETE_DLG) as MythRaid_ModeSelect_DLG;
			if (mythRaid_ModeSelect_DLG == null)
			{
				return;
			}
			mythRaid_ModeSelect_DLG.SetOpenInfo(gS_MYTHRAID_OPENINFO_GET_ACK.nRaidOpenType);
		}

		/// <summary>
		/// Stores the whole character-info packet in the manager.
		/// </summary>
		public static void GS_MYTHRAID_CHARINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_CHARINFO_ACK packet = kDeserializePacket.GetPacket<GS_MYTHRAID_CHARINFO_ACK>();
			NrTSingleton<MythRaidManager>.Instance.SetMyInfo(packet);
		}

		public static void GS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			// The stored ranking is cleared before reading, so each ack replaces the list rather
			// than appending to it. The header's i32RecordCount sub-records follow, each added
			// with its rank narrowed to int.
			NrTSingleton<MythRaidManager>.Instance.ClearRankDamage();
			GS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK gS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK>();
			for (int i = 0; i < gS_MYTHRAID_UPDAMAGEOFRANK_GET_ACK.i32RecordCount; i++)
			{
				MYTHRAID_UPDAMAGEOFRANK_SUB mYTHRAID_UPDAMAGEOFRANK_SUB = kDeserializePacket.GetPacket<MYTHRAID_UPDAMAGEOFRANK_SUB>();
				NrTSingleton<MythRaidManager>.Instance.AddRankDamage((int)mYTHRAID_UPDAMAGEOFRANK_SUB.i64Rank, mYTHRAID_UPDAMAGEOFRANK_SUB.i64TotalMythRaidBossDamage);
			}
		}

		/// <summary>
		/// Reconciles local placements with the server's full list. nSolCount placement records
		/// follow the header.
		/// </summary>
		public static void GS_MYTHRAID_BATTLEPOS_REFLASH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_BATTLEPOS_REFLASH_ACK gS_MYTHRAID_BATTLEPOS_REFLASH_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_BATTLEPOS_REFLASH_ACK>();
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}
			long[] array = new long[12];
			for (int i = 0; i < 12; i++)
			{
				array[i] = 0L;
			}
			GS_MYTHRAID_BATTLEPOS_SET_ACK[] array2 = new GS_MYTHRAID_BATTLEPOS_SET_ACK[gS_MYTHRAID_BATTLEPOS_REFLASH_ACK.nSolCount];
			for (int j = 0; j < (int)gS_MYTHRAID_BATTLEPOS_REFLASH_ACK.nSolCount; j++)
			{
				array2[j] = kDeserializePacket.GetPacket<GS_MYTHRAID_BATTLEPOS_SET_ACK>();
			}
			int num = 0;
			long num2 = 0L;
			bool flag = false;
			// The flag is set if any local soldier is placed. Local soldiers missing from the
			// server list are queued in the twelve-entry buffer and deleted after the scan, the
			// same way as in the leave handler.
			for (int k = 0; k < SoldierBatch.SOLDIERBATCH.GetBabelTowerTotalBatchInfoCount(); k++)
			{
				bool flag2 = true;
				num2 = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolIDFromIndex(k);
				if (num2 > 0L)
				{
					flag = true;
					for (int l = 0; l < (int)gS_MYTHRAID_BATTLEPOS_REFLASH_ACK.nSolCount; l++)
					{
						if (num2 == array2[l].nSolID)
						{
							flag2 = false;
						}
					}
					if (flag2)
					{
						array[num] = num2;
						num++;
					}
				}
			}
			for (int m = 0; m < 12; m++)
			{
				if (array[m] > 0L)
				{
					SoldierBatch.SOLDIERBATCH.DeleteBabelBatchInfoFromSolID(array[m]);
				}
			}
			// The server records are applied only when nothing was placed locally. For example, an
			// empty batch receiving 3 records gets all 3 placed. A batch holding 11 and 22 that
			// receives 11 only loses 22 and gains nothing.
			if (!flag)
			{
				for (int n = 0; n < (int)gS_MYTHRAID_BATTLEPOS_REFLASH_ACK.nSolCount; n++)
				{
					SoldierBatch.SOLDIERBATCH.SetMythRaidSoldierBatch(array2[n]);
				}
			}
			// When party batch is not set, the slot existence is recorded before the existing slot
			// layout is reloaded, in that order.
			if (!SoldierBatch.MYTHRAID_INFO.IsPartyBatch())
			{
				SoldierBatch.SOLDIERBATCH.SLOTBATCH.RecordSlotExist();
				SoldierBatch.SOLDIERBATCH.SLOTBATCH.LoadExistSlotBatch();
			}
			MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
			if (mythRaidLobbyUserListDlg != null)
			{
				mythRaidLobbyUserListDlg.RefreshSolCount();
				mythRaidLobbyUserListDlg.SetWaitingLock(false);
			}
			// When the plunder list is showing, it displays the count of soldiers placed for the
			// person info from 1L. A null person info ends the handler here, before SolBatchLock
			// is cleared.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG))
			{
				PlunderSolListDlg plunderSolListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
				if (plunderSolListDlg != null)
				{
					plunderSolListDlg.m_bMyBatchMode = true;
					NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
					if (charPersonInfo == null)
					{
						return;
					}
					int babelTowerSolCount = SoldierBatch.SOLDIERBATCH.GetBabelTowerSolCount(charPersonInfo.GetPersonID());
					plunderSolListDlg.SetSolNum(babelTowerSolCount, false);
				}
			}
			// Releases the placement lock set by the lobby-entry ack for multi-member parties.
			SoldierBatch.SOLDIERBATCH.SolBatchLock = false;
		}

		public static void GS_MYTHRAID_CHANGE_SLOTTYPE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_CHANGE_SLOTTYPE_ACK gS_MYTHRAID_CHANGE_SLOTTYPE_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_CHANGE_SLOTTYPE_ACK>();
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}
			// A negative slot position is ignored. Otherwise the slot type is stored and the user
			// list is loaded and refreshed with its waiting lock released.
			if (gS_MYTHRAID_CHANGE_SLOTTYPE_ACK.pos < 0)
			{
				return;
			}
			SoldierBatch.MYTHRAID_INFO.SetSlotType((int)gS_MYTHRAID_CHANGE_SLOTTYPE_ACK.pos, gS_MYTHRAID_CHANGE_SLOTTYPE_ACK.change_type);
			MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
			if (mythRaidLobbyUserListDlg != null)
			{
				mythRaidLobbyUserListDlg.RefreshSolInfo();
				mythRaidLobbyUserListDlg.SetWaitingLock(false);
			}
		}

		/// <summary>
		/// Stores one member's ready flag, then refreshes the user list and clears its waiting
		/// lock. This needs a live batch object.
		/// </summary>
		public static void GS_MYTHRAID_READY_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_READY_ACK gS_MYTHRAID_READY_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_READY_ACK>();
			if (SoldierBatch.SOLDIERBATCH == null)
			{
				return;
			}
			SoldierBatch.MYTHRAID_INFO.SetReadyBattle(gS_MYTHRAID_READY_ACK.nPersonID, gS_MYTHRAID_READY_ACK.bReady);
			MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
			if (mythRaidLobbyUserListDlg != null)
			{
				mythRaidLobbyUserListDlg.RefreshSolInfo();
				mythRaidLobbyUserListDlg.SetWaitingLock(false);
			}
		}

		public static void GS_MYTHRAID_RANKINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Rank records are read only if the lobby dialog exists. Without it, the i16DataCount
			// sub-records stay unread.
			GS_MYTHRAID_RANKINFO_ACK gS_MYTHRAID_RANKINFO_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_RANKINFO_ACK>();
			MythRaid_Lobby_DLG mythRaid_Lobby_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTHRAID_LOBBY_DLG) as MythRaid_Lobby_DLG;
			if (mythRaid_Lobby_DLG == null)
			{
				return;
			}
			MYTHRAID_RANK_INFO[] array = new MYTHRAID_RANK_INFO[gS_MYTHRAID_RANKINFO_ACK.i16DataCount];
			for (int i = 0; i < (int)gS_MYTHRAID_RANKINFO_ACK.i16DataCount; i++)
			{
				MYTHRAID_RANK_INFO packet = kDeserializePacket.GetPacket<MYTHRAID_RANK_INFO>();
				array[i] = packet;
			}
			// Type 0 fills the solo ranking and type 1 the party ranking for the given page. Any
			// other type stores neither, but ShowRank still runs.
			if (gS_MYTHRAID_RANKINFO_ACK.ui8Type == 0)
			{
				mythRaid_Lobby_DLG.SetSoloRank((int)gS_MYTHRAID_RANKINFO_ACK.i16PageIndex, array);
			}
			else if (gS_MYTHRAID_RANKINFO_ACK.ui8Type == 1)
			{
				mythRaid_Lobby_DLG.SetPartyRank((int)gS_MYTHRAID_RANKINFO_ACK.i16PageIndex, array);
			}
			mythRaid_Lobby_DLG.ShowRank();
		}

		public static void GS_MYTHRAID_ALL_RANKINFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Gives the whole deserializer to the statistics manager, which reads the packet
			// itself.
			NrTSingleton<BattleKindStatisticsManager>.Instance.Recv_GS_MYTHRAID_All_RANKINFO_ACK(kDeserializePacket);
		}

		public static void GS_MYTHRAID_GETREWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_GETREWARD_ACK gS_MYTHRAID_GETREWARD_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_GETREWARD_ACK>();
			// Any negative item position among the seven sets IsRewardMail. This handler never
			// clears it.
			for (int i = 0; i < 7; i++)
			{
				if (gS_MYTHRAID_GETREWARD_ACK.i32itempos[i] < 0)
				{
					NrTSingleton<MythRaidManager>.Instance.IsRewardMail = true;
				}
			}
			// Result and ask type together pick the action. With result 0, ask type 0 stores the
			// reward rank and sets CanGetReward, and ask type 1 grants the reward through
			// GetReward. Result 9702 stores the rank only. 9700 shows a notice only for ask type
			// 1, while 9701 always shows one. Any other combination does nothing.
			switch (gS_MYTHRAID_GETREWARD_ACK.i32Result)
			{
			case 9700:
			{
				if (gS_MYTHRAID_GETREWARD_ACK.i8AskType == 1)
				{
					string msg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(905.ToString());
					Main_UI_SystemMessage.ADDMessage(msg, SYSTEM_MESSAGE_TYPE.IMPORTANT);
					return;
				}
				break;
			}
			case 9701:
			{
				string msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(1187.ToString());
				Main_UI_SystemMessage.ADDMessage(msg2, SYSTEM_MESSAGE_TYPE.IMPORTANT);
				break;
			}
			case 9702:
				NrTSingleton<MythRaidManager>.Instance.MyRewardRank = gS_MYTHRAID_GETREWARD_ACK.i32RewardInfo;
				break;
			case 0:
				if (gS_MYTHRAID_GETREWARD_ACK.i8AskType == 0)
				{
					NrTSingleton<MythRaidManager>.Instance.MyRewardRank = gS_MYTHRAID_GETREWARD_ACK.i32RewardInfo;
					NrTSingleton<MythRaidManager>.Instance.CanGetReward = true;
					return;
				}
				if (gS_MYTHRAID_GETREWARD_ACK.i8AskType == 1)
				{
					NrTSingleton<MythRaidManager>.Instance.GetReward(gS_MYTHRAID_GETREWARD_ACK.i32RewardUnique, gS_MYTHRAID_GETREWARD_ACK.i32RewardNum, (global::GAME.eMYTHRAID_DIFFICULTY)gS_MYTHRAID_GETREWARD_ACK.i8RaidType);
					return;
				}
				break;
			}
		}

		public static void GS_MYTHRAID_PARTYSEARCH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_PARTYSEARCH_ACK gS_MYTHRAID_PARTYSEARCH_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_PARTYSEARCH_ACK>();
			// Match type 0 with result 0 turns party search on, and a nonzero result shows a
			// notice instead. Match type 1 turns it off whatever the result. Other match types are
			// ignored.
			switch (gS_MYTHRAID_PARTYSEARCH_ACK.i8MatchType)
			{
			case 0:
				if (gS_MYTHRAID_PARTYSEARCH_ACK.i8Result == 0)
				{
					NrTSingleton<MythRaidManager>.Instance.IsPartySearch = true;
					return;
				}
				{
					string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(905.ToString());
					Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.IMPORTANT);
					return;
				}
			case 1:
				NrTSingleton<MythRaidManager>.Instance.IsPartySearch = false;
				break;
			default:
				return;
			}
		}

		public static void GS_BATTLE_ANGEL_EFFECT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_BATTLE_ANGEL_EFFECT_ACK gS_BATTLE_ANGEL_EFFECT_ACK = kDeserializePacket.GetPacket<GS_BATTLE_ANGEL_EFFECT_ACK>();
			// If the battle control form exists, the angel effect starts and the person who
			// triggered it is recorded. Otherwise the packet is dropped.
			Battle_Control_Dlg battle_Control_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;
			if (battle_Control_Dlg != null)
			{
				battle_Control_Dlg.GuardianAngelEffectStart(gS_BATTLE_ANGEL_EFFECT_ACK.skillAngelUnique);
				battle_Control_Dlg.Angelskill_Invoke_PersonID = gS_BATTLE_ANGEL_EFFECT_ACK.effectStartpersonID;
			}
		}

		public static void GS_MYTHRAID_GUARDIANSELECT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_GUARDIANSELECT_ACK gS_MYTHRAID_GUARDIANSELECT_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_GUARDIANSELECT_ACK>();
			// A selected guardian value of -2 shows a notice and stops. Any other value updates
			// that person's guardian in the user list when the form is open.
			if (gS_MYTHRAID_GUARDIANSELECT_ACK.i16SelectedGuardianUnique == -2)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(906.ToString()));
				return;
			}
			MythRaidLobbyUserListDlg mythRaidLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_USER_INFO_DLG) as MythRaidLobbyUserListDlg;
			if (mythRaidLobbyUserListDlg != null)
			{
				mythRaidLobbyUserListDlg.SetGuardianInfo(gS_MYTHRAID_GUARDIANSELECT_ACK.i64PersonID, gS_MYTHRAID_GUARDIANSELECT_ACK.i16SelectedGuardianUnique);
			}
		}

		public static void GS_MYTHRAID_INVITE_FRIEND_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_MYTHRAID_INVITE_FRIEND_ACK gS_MYTHRAID_INVITE_FRIEND_ACK = kDeserializePacket.GetPacket<GS_MYTHRAID_INVITE_FRIEND_ACK>();
			// When the local patch level differs from the maximum, the invite is declined at once
			// through OnMythRaidInviteCancelPatchLevel, with no prompt.
			if (NPatch.Launcher.Instance.LocalPatchLevel != NPatch.Launcher.Instance.PatchLevelMax)
			{
				NrReceiveGame.OnMythRaidInviteCancelPatchLevel(gS_MYTHRAID_INVITE_FRIEND_ACK);
				return;
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			// On success the requester and the invitee see different things. A client that is
			// neither does nothing.
			if (gS_MYTHRAID_INVITE_FRIEND_ACK.Result == 0)
			{
				if (myCharInfo.m_PersonID == gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonID)
				{
					// The requester's notice names the invitee with the friend-list name when the
					// invitee is a friend, otherwise with the name carried in the packet.
					global::GAME.USER_FRIEND_INFO friend = myCharInfo.m_kFriendInfo.GetFriend(gS_MYTHRAID_INVITE_FRIEND_ACK.InvitePersonID);
					string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(302.ToString());
					string msg = string.Empty;
					if (friend != null)
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
						{
							textFromNotify,
							"charname",
							TKString.NEWString(friend.szName)
						});
					}
					else
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, new object[]
						{
							textFromNotify,
							"charname",
							TKString.NEWString(gS_MYTHRAID_INVITE_FRIEND_ACK.InvitePersonName)
						});
					}
					Main_UI_SystemMessage.ADDMessage(msg, SYSTEM_MESSAGE_TYPE.QUEST_NOTICE);
				}
				else if (myCharInfo.m_PersonID == gS_MYTHRAID_INVITE_FRIEND_ACK.InvitePersonID)
				{
					global::GAME.USER_FRIEND_INFO friend2 = myCharInfo.m_kFriendInfo.GetFriend(gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonID);
					string msg2 = string.Empty;
					string msg3 = string.Empty;
					// Default title and body texts are fetched first. Raid types 0, 1 and 2 or 3
					// replace both, and any other raid type keeps the defaults.
					string textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(96.ToString());
					msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(97.ToString());
					int raidType = gS_MYTHRAID_INVITE_FRIEND_ACK.raidType;
					if (raidType != 0)
					{
						if (raidType != 1)
						{
							if (raidType == 2 || raidType == 3)
							{
								textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(433.ToString());
								msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(436.ToString());
							}
						}
						else
						{
							textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(432.ToString());
							msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(435.ToString());
						}
					}
					else
					{
						textFromMessageBox = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(431.ToString());
						msg2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(434.ToString());
					}
					// The inviter's name follows the same rule: friend-list name if found, else
					// the packet's ReqPersonName.
					if (friend2 != null)
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg3, new object[]
						{
							msg2,
							"charname",
							TKString.NEWString(friend2.szName)
						});
					}
					else
					{
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg3, new object[]
						{
							msg2,
							"charname",
							TKString.NEWString(gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonName)
						});
					}
					// The Yes and No delegates both receive this invite packet as their event
					// object. That is how OnMythRaidInviteAccept and OnMythRaidInviteCancel learn
					// who invited.
					MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
					msgBoxUI.SetMsg(new YesDelegate(NrReceiveGame.OnMythRaidInviteAccept), gS_MYTHRAID_INVITE_FRIEND_ACK, new NoDelegate(NrReceiveGame.OnMythRaidInviteCancel), gS_MYTHRAID_INVITE_FRIEND_ACK, textFromMessageBox, msg3, eMsgType.YES_NO);
					msgBoxUI.SetButtonOKText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("317"));
					msgBoxUI.SetButtonCancelText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("318"));
				}
			}
			else
			{
				string text = string.Empty;
				string msg4 = string.Empty;
				// Result 1 names the target through the "targetname" parameter, preferring the
				// friend-list name. Results 29 and 501 show fixed notices. Other failure codes
				// show nothing.
				switch (gS_MYTHRAID_INVITE_FRIEND_ACK.Result)
				{
				case 1:
				{
					global::GAME.USER_FRIEND_INFO friend3 = myCharInfo.m_kFriendInfo.GetFriend(gS_MYTHRAID_INVITE_FRIEND_ACK.InvitePersonID);
					text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(764.ToString());
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg4, new object[]
					{
						text,
						"targetname",
						TKString.NEWString((friend3 != null) ? friend3.szName : gS_MYTHRAID_INVITE_FRIEND_ACK.InvitePersonName)
					});
					break;
				}
				case 29:
					msg4 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(215.ToString());
					break;
				case 501:
					msg4 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(175.ToString());
					break;
				}
				if (msg4 != string.Empty)
				{
					Main_UI_SystemMessage.ADDMessage(msg4, SYSTEM_MESSAGE_TYPE.IMPORTANT);
				}
			}
		}

		/// <summary>
		/// Sends a decline for the invite. It sets no accept, no world move, zero world and
		/// channel, and the inviter's person ID taken from the invite packet passed in as
		/// EventObject.
		/// </summary>
		public static void OnMythRaidInviteCancelPatchLevel(object EventObject)
		{
			GS_MYTHRAID_INVITE_FRIEND_ACK gS_MYTHRAID_INVITE_FRIEND_ACK = (GS_MYTHRAID_INVITE_FRIEND_ACK)EventObject;
			GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ = new GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ();
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.nInvite = 2;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bAccept = false;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bMoveWorld = false;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.WorldID = 0;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.ChannelID = 0;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.PersonID = gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonID;
			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ, gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ);
		}
	}
}
