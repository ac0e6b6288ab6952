/*
 * Handles server acknowledgements for soldier extraction (regular, myth and ticket), character
 * movement, soldier sub-data changes and injury cures. Each packet handler reads a typed packet
 * from the deserializer and branches on i32Result: on 0 it updates local soldier or character
 * state, then refreshes whichever related dialogs it can get; on some or all non-zero results it
 * shows a notify text. The three extraction handlers share one result path: they aggregate a great
 * flag and an item count into SolComposeDirection and then reset SolComposeMainDlg's extract view.
 * The movement handler applies a move to a live character, or, when none exists yet, writes it
 * into that character's reserved creation record. The sub-data handler reads nDataCount records
 * one after another from the same deserializer after the header, so every record must be read in
 * order even when it is skipped.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		/// <summary>
		/// On success, walks ten fixed slots of i64ExtractSolID, bGreat and ExtractItemNum. Each
		/// slot with an ID above 0 is removed from exploration and the ready list and its item
		/// count is summed. Example: used slots 0 and 2 with counts 3 and 5 and bGreat false then
		/// true give flag true and num 8.
		/// </summary>
		public static void GS_SOLDIERS_EXTRACT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIERS_EXTRACT_ACK packet = kDeserializePacket.GetPacket<GS_SOLDIERS_EXTRACT_ACK>();
			if (packet.i32Result == 0)
			{
				NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				bool flag = false;
				int num = 0;
				// Indexes 0 to 9 of each slot array are read, so all three arrays must hold at
				// least ten entries.
				for (int i = 0; i < 10; i++)
				{
					if (packet.i64ExtractSolID[i] > 0L)
					{
						NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(packet.i64ExtractSolID[i]);
						readySolList.DelSol(packet.i64ExtractSolID[i]);
						// Once any used slot reports great, flag stays true and later slots'
						// bGreat values are ignored.
						if (!flag)
						{
							flag = packet.bGreat[i];
						}
						num += packet.ExtractItemNum[i];
					}
				}

				// GetForm is used here, so the list refresh only happens when it returns a form;
				// the direction dialog below is obtained through LoadForm instead.
				SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (solMilitaryGroupRenew_DLG != null)
				{
					solMilitaryGroupRenew_DLG.RefreshSolList();
				}
				NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();

				var kSolComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
				// Returning here also skips SolComposeMainDlg.InitExtract, so the compose dialog
				// keeps its extract selection when the direction dialog cannot be obtained.
				if (kSolComposeDirection == null)
					return;

				kSolComposeDirection.SetTicketExtractData(flag, num, packet.ExtractItemUnique);
				if (SolComposeMainDlg.Instance != null)
				{
					SolComposeMainDlg.Instance.InitExtract();
				}
			}
			else
			{
				// Codes -5, -10 and -15 all show notify text "270" and differ only in message
				// type; any other non-zero code shows nothing.
				if (packet.i32Result == -5)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.SYS_INFO);
					return;
				}
				if (packet.i32Result == -10)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.BLUE_6SEC);
					return;
				}
				if (packet.i32Result == -15)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.RED_3SEC);
				}
			}
		}

		/// <summary>
		/// Same flow as GS_SOLDIERS_EXTRACT_ACK, but it reads the myth slot arrays and its failure
		/// path covers every non-zero code.
		/// </summary>
		public static void GS_SOLDIERS_MYTHEXTRACT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIERS_MYTHEXTRACT_ACK packet = kDeserializePacket.GetPacket<GS_SOLDIERS_MYTHEXTRACT_ACK>();
			if (packet.i32Result == 0)
			{
				NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
				bool flag = false;
				int num = 0;
				for (int i = 0; i < 10; i++)
				{
					if (packet.i64MythExtractSolID[i] > 0L)
					{
						NrTSingleton<ExplorationManager>.Instance.RemoveSolInfo(packet.i64MythExtractSolID[i]);
						readySolList.DelSol(packet.i64MythExtractSolID[i]);
						if (!flag)
						{
							flag = packet.bGreat[i];
						}
						num += packet.MythExtractItemNum[i];
					}
				}

				SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if (solMilitaryGroupRenew_DLG != null)
				{
					solMilitaryGroupRenew_DLG.RefreshSolList();
				}

				NrTSingleton<GameGuideManager>.Instance.RemoveEquipGuide();

				var kSolComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
				if (kSolComposeDirection == null)
					return;

				kSolComposeDirection.SetTicketExtractData(flag, num, packet.ExtractItemUnique);
				if (SolComposeMainDlg.Instance != null)
				{
					SolComposeMainDlg.Instance.InitExtract();
				}
			}
			else
			{
				// The numeric code is appended for display, e.g. result -5 gives the "270" text
				// followed by "(-5)".
				string str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + "(" + packet.i32Result + ")";
				Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.RED_3SEC);
			}
		}

		/// <summary>
		/// Ticket extraction removes no soldiers: the great flag is passed as false and the count
		/// comes straight from ExtractAddTotalNum.
		/// </summary>
		public static void GS_ITEM_TICKET_EXTRACT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_ITEM_TICKET_EXTRACT_ACK packet = kDeserializePacket.GetPacket<GS_ITEM_TICKET_EXTRACT_ACK>();
			if (packet.i32Result == 0)
			{
				SolComposeDirection kSolComposeDirection = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOL_COMPOSE_DIRECTION_DLG) as SolComposeDirection;
				// An early return here also leaves the ticket dialog and scroll menu open, because
				// they are closed only after the direction data is set.
				if (kSolComposeDirection == null)
					return;

				kSolComposeDirection.SetTicketExtractData(false, packet.ExtractAddTotalNum, packet.ExtractItemUnique);
				if (SolComposeMainDlg.Instance != null)
				{
					SolComposeMainDlg.Instance.InitExtract();
				}
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLDIER_EXTRACT_TICKET_DLG);
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SCROLL_MENU_DLG);
			}
			else
			{
				// Same code-to-message-type mapping as in GS_SOLDIERS_EXTRACT_ACK; other non-zero
				// codes show nothing.
				if (packet.i32Result == -5)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.SYS_INFO);
					return;
				}
				if (packet.i32Result == -10)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.BLUE_6SEC);
					return;
				}
				if (packet.i32Result == -15)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.RED_3SEC);
				}
			}
		}

		/// <summary>
		/// Takes an already deserialized move and dispatches on MoveType. A live character found by
		/// CharUnique is moved, turned or placed. Otherwise only the reserved creation record, if
		/// present, has its position, pending destination or direction updated.
		/// </summary>
		public static void Update_GS_CHAR_MOVE_ACK(GS_CHAR_MOVE_ACK l_cMove)
		{
			if (l_cMove == null)
			{
				return;
			}
			NrCharBase characterByCharUnique = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(l_cMove.CharUnique);
			if (characterByCharUnique != null)
			{
				// A negative y at either end is only logged: name, move type, whether the
				// character cannot animate now (moves disabled or model not ready) and both
				// positions. Handling continues normally.
				if (l_cMove.PosDest.y < 0f || l_cMove.PosStart.y < 0f)
				{
					bool obj = !NrTSingleton<NkCharManager>.Instance.IsCharMoveEnable() || !characterByCharUnique.IsReady3DModel();
					UnityEngine.Debug.Log(characterByCharUnique.GetCharName() 
						+ ":" + (eAT2CharMoveType)l_cMove.MoveType 
						+ ":Ready:" + obj 
						+ ",Des:" + l_cMove.PosDest 
						+ ",Start:" + l_cMove.PosStart);
				}
				switch ((eAT2CharMoveType)l_cMove.MoveType)
				{
				// When moves are disabled or the model is not ready, the logical position snaps to
				// PosStart and faces PosDest on the horizontal plane; with a ready model nothing
				// is done. Example: start (1,0,1) and dest (4,5,5) give direction (3,0,4).
				case eAT2CharMoveType.TSM_STOP:
				{
					if (!NrTSingleton<NkCharManager>.Instance.IsCharMoveEnable() || !characterByCharUnique.IsReady3DModel())
					{
						characterByCharUnique.GetPersonInfo().SetCharPos(l_cMove.PosStart.x, l_cMove.PosStart.y, l_cMove.PosStart.z);
						Vector3 p = new Vector3(l_cMove.PosDest.x - l_cMove.PosStart.x, 0f, l_cMove.PosDest.z - l_cMove.PosStart.z);
						characterByCharUnique.GetPersonInfo().SetDirection(p.x, p.y, p.z);
						return;
					}
					break;
				}
				case eAT2CharMoveType.TSM_WALK:
				{
					// In a wedding room the server speed is not applied.
					if (!NrTSingleton<NkClientLogic>.Instance.IsWeddingRoom())
					{
						characterByCharUnique.SetSpeed(l_cMove.Speed);
					}

					// A character whose GetID() is 1 stops here: it may get the new speed but is
					// not moved.
					if (characterByCharUnique.GetID() == 1)
					{
						return;
					}

					// Without a usable model, the start position and facing are set first so that
					// the queued MoveTo begins from the server's start point.
					if (!NrTSingleton<NkCharManager>.Instance.IsCharMoveEnable() || !characterByCharUnique.IsReady3DModel())
					{
						characterByCharUnique.GetPersonInfo().SetCharPos(l_cMove.PosStart.x, l_cMove.PosStart.y, l_cMove.PosStart.z);
						Vector3 direction = new Vector3(l_cMove.PosDest.x - l_cMove.PosStart.x, 0f, l_cMove.PosDest.z - l_cMove.PosStart.z);
						characterByCharUnique.GetPersonInfo().SetDirection(direction.x, direction.y, direction.z);
						characterByCharUnique.MoveTo(l_cMove.PosDest);
						return;
					}

					characterByCharUnique.MoveTo(l_cMove.PosDest.x, l_cMove.PosDest.y, l_cMove.PosDest.z);
					return;
				}
				case eAT2CharMoveType.TSM_FAST:
				{
					// Same snap-then-move fallback as TSM_WALK when moves are disabled or the
					// model is not ready.
					if (!NrTSingleton<NkCharManager>.Instance.IsCharMoveEnable() || !characterByCharUnique.IsReady3DModel())
					{
						characterByCharUnique.GetPersonInfo().SetCharPos(l_cMove.PosStart.x, l_cMove.PosStart.y, l_cMove.PosStart.z);
						Vector3 p2 = new Vector3(l_cMove.PosDest.x - l_cMove.PosStart.x, 0f, l_cMove.PosDest.z - l_cMove.PosStart.z);
						characterByCharUnique.GetPersonInfo().SetDirection(p2.x, p2.y, p2.z);
						characterByCharUnique.MoveTo(l_cMove.PosDest);
						return;
					}

					// Compares the 3D root object's x,z position with PosStart's x,z. Over 50 it
					// jumps via MoveToFast; over 10 up to 50 it only logs when logging is enabled;
					// at 10 or less nothing happens. Example: root (0,0) and start (30,40) give
					// exactly 50, so only the log path runs.
					Vector2 vector = new Vector2(characterByCharUnique.m_k3DChar.GetRootGameObject().transform.position.x, characterByCharUnique.m_k3DChar.GetRootGameObject().transform.position.z);
					Vector2 vector2 = new Vector2(l_cMove.PosStart.x, l_cMove.PosStart.z);
					float num = Vector2.Distance(vector, vector2);
					if (num > 50f)
					{
						characterByCharUnique.MoveToFast(l_cMove.PosStart, l_cMove.PosDest);
						return;
					}

					if (num > 10f)
					{
						if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog)
						{
							Debug.Log(string.Concat(new object[]
							{
								"MoveToFast =====> ",
								characterByCharUnique.GetCharName(),
								" [",
								l_cMove.CharUnique,
								", ",
								num.ToString(),
								"] v2Pos: ",
								vector,
								", v2NewPos: ",
								vector2,
								" Target : ",
								characterByCharUnique.m_kCharMove.GetTargetPos(),
								" distan : ",
								num.ToString()
							}));
						}
					}
					return;
				}
				// The current move is stopped before turning, so the look-at is not overridden by
				// an ongoing walk.
				case eAT2CharMoveType.TSM_NEXT_LOOKAT:
					characterByCharUnique.m_kCharMove.MoveStop(true, false);
					characterByCharUnique.SetLookAt(l_cMove.PosDest.x, l_cMove.PosDest.y, l_cMove.PosDest.z);
					return;
				case eAT2CharMoveType.TSM_SKILL_STOP:
					characterByCharUnique.m_kCharMove.MoveStop(true, false);
					return;
				case eAT2CharMoveType.TSM_NEXT_TELEPORT:
					// Off mobile the character is placed at PosDest directly; on mobile it uses
					// MoveToFast from PosStart to PosDest instead.
					if (!NrTSingleton<NrPlatform>.Instance.IsMobile)
					{
						characterByCharUnique.SetPosition(new Vector3(l_cMove.PosDest.x, l_cMove.PosDest.y, l_cMove.PosDest.z));
						return;
					}
					characterByCharUnique.MoveToFast(l_cMove.PosStart, l_cMove.PosDest);
					return;
				// Order matters: speed first, then stop the running move, then place at PosStart,
				// then walk to PosDest, so the new walk starts from the server's start point.
				case eAT2CharMoveType.TSM_NEXT_WALK:
					characterByCharUnique.SetSpeed(l_cMove.Speed);
					characterByCharUnique.m_kCharMove.MoveStop(true, false);
					characterByCharUnique.SetPosition(new Vector3(l_cMove.PosStart.x, l_cMove.PosStart.y, l_cMove.PosStart.z));
					characterByCharUnique.MoveTo(l_cMove.PosDest);
					return;
				// Other move types are ignored for live characters.
				default:
					return;
				}
			}
			else if (characterByCharUnique == null)
			{
				// For a character not yet created, only its reserved creation record is updated,
				// and only if FindReservedChar returns one.
				switch ((eAT2CharMoveType)l_cMove.MoveType)
				{
				// Spawn position becomes PosStart and ReservedMoveTo is reset to (0,0,0).
				case eAT2CharMoveType.TSM_STOP:
				{
					NrReservedCharMakeInfo nrReservedCharMakeInfo = NrTSingleton<NkCharManager>.Instance.FindReservedChar(l_cMove.CharUnique);
					if (nrReservedCharMakeInfo != null)
					{
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.x = l_cMove.PosStart.x;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.y = l_cMove.PosStart.y;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.z = l_cMove.PosStart.z;
						nrReservedCharMakeInfo.ReservedMoveTo.x = 0f;
						nrReservedCharMakeInfo.ReservedMoveTo.y = 0f;
						nrReservedCharMakeInfo.ReservedMoveTo.z = 0f;
						return;
					}
					break;
				}
				// TSM_WALK and TSM_FAST store the same data: PosStart as the spawn position and
				// PosDest as ReservedMoveTo.
				case eAT2CharMoveType.TSM_WALK:
				{
					NrReservedCharMakeInfo nrReservedCharMakeInfo = NrTSingleton<NkCharManager>.Instance.FindReservedChar(l_cMove.CharUnique);
					if (nrReservedCharMakeInfo != null)
					{
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.x = l_cMove.PosStart.x;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.y = l_cMove.PosStart.y;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.z = l_cMove.PosStart.z;
						nrReservedCharMakeInfo.ReservedMoveTo.x = l_cMove.PosDest.x;
						nrReservedCharMakeInfo.ReservedMoveTo.y = l_cMove.PosDest.y;
						nrReservedCharMakeInfo.ReservedMoveTo.z = l_cMove.PosDest.z;
						return;
					}
					break;
				}
				case eAT2CharMoveType.TSM_FAST:
				{
					NrReservedCharMakeInfo nrReservedCharMakeInfo = NrTSingleton<NkCharManager>.Instance.FindReservedChar(l_cMove.CharUnique);
					if (nrReservedCharMakeInfo != null)
					{
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.x = l_cMove.PosStart.x;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.y = l_cMove.PosStart.y;
						nrReservedCharMakeInfo.MakeCharInfo.CharPos.z = l_cMove.PosStart.z;
						nrReservedCharMakeInfo.ReservedMoveTo.x = l_cMove.PosDest.x;
						nrReservedCharMakeInfo.ReservedMoveTo.y = l_cMove.PosDest.y;
						nrReservedCharMakeInfo.ReservedMoveTo.z = l_cMove.PosDest.z;
						return;
					}
					break;
				}
				// PosDest itself is stored as the direction, not a start-to-dest difference as in
				// the live TSM_STOP fallback; other move types, including teleport, change nothing
				// here.
				case eAT2CharMoveType.TSM_NEXT_LOOKAT:
				{
					NrReservedCharMakeInfo nrReservedCharMakeInfo = NrTSingleton<NkCharManager>.Instance.FindReservedChar(l_cMove.CharUnique);
					if (nrReservedCharMakeInfo != null)
					{
						nrReservedCharMakeInfo.MakeCharInfo.Direction.x = l_cMove.PosDest.x;
						nrReservedCharMakeInfo.MakeCharInfo.Direction.y = l_cMove.PosDest.y;
						nrReservedCharMakeInfo.MakeCharInfo.Direction.z = l_cMove.PosDest.z;
						return;
					}
					break;
				}
				}
			}
		}

		/// <summary>
		/// After the header, nDataCount SOLDIER_SUBDATA records follow. For each one the soldier's
		/// old value is kept, the new value stored, type-specific reactions run, and then the
		/// packet-level i8Type decides group handling. Combat power is recomputed at the end
		/// whatever the result.
		/// </summary>
		public static void GS_SOLDIER_SUBDATA_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIER_SUBDATA_ACK packet = kDeserializePacket.GetPacket<GS_SOLDIER_SUBDATA_ACK>();
			if (packet.i32Result == 0)
			{
				bool flag = false;
				Dictionary<long, NkSoldierInfo> dictionary = new Dictionary<long, NkSoldierInfo>();
				// If no person info is returned for 1, none of the records are read and only the
				// final combat power step runs.
				NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
				if (charPersonInfo != null)
				{
					for (int i = 0; i < (int)packet.nDataCount; i++)
					{
						// Each record is read before the soldier lookup, so records for unknown
						// soldiers are consumed and skipped without shifting the read position of
						// later records.
						SOLDIER_SUBDATA packet2 = kDeserializePacket.GetPacket<SOLDIER_SUBDATA>();
						NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(packet2.nSolID);
						if (soldierInfoFromSolID == null)
						{
							continue;
						}

						// The old value is captured before the overwrite because EVOLUTION_EXP
						// compares old against new.
						long solSubData = soldierInfoFromSolID.GetSolSubData(packet2.nSubDataType);
						soldierInfoFromSolID.SetSolSubData(packet2.nSubDataType, packet2.nSubDataValue);
						switch ((eSOL_SUBDATA)packet2.nSubDataType)
						{
						// Any number of injury records set one flag, so the healing push after the
						// loop is reset once.
						case eSOL_SUBDATA.INJURY:
							flag = true;
							NrTSingleton<NkBabelMacroManager>.Instance.SetRequestInjury(packet2.nSolID);
							NrTSingleton<NkCharManager>.Instance.ResetInjuryCureSolID();
							break;
						// After refreshing the costume state and message, each costume-dependent
						// dialog is refreshed only when it is shown or can be got.
						case eSOL_SUBDATA.COSTUME_CURRENT_UNIQUE:
							NrTSingleton<CostumeWearManager>.Instance.Refresh(soldierInfoFromSolID);
							NrTSingleton<CostumeWearManager>.Instance.ShowCostumeChangeMsg(soldierInfoFromSolID);
							if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLCOMPOSEMAIN_DLG))
							{
								if (SolComposeMainDlg.Instance.ContainSubSoldier(soldierInfoFromSolID.GetSolID()))
								{
									SolComposeMainDlg.Instance.MakeSubSolList();
								}

								if (SolComposeMainDlg.Instance.ContainExtractSoldier(soldierInfoFromSolID.GetSolID()))
								{
									SolComposeMainDlg.Instance.RefreshSelectExtract();
								}
							}

							// The knights soldier selection is refreshed only in a domination
							// dungeon or personal mission dialog, and only when the tower lobby
							// dialog is not shown.
							if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DOMINATION_DUNGEON_MAIN_DLG) ||
								NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DOMINATION_PERSONAL_MISSION_DLG))
							{
								if (!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOL_TOWER_LOBBY_DLG))
								{
									SolMilitarySelectDlg solMilitarySelectDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
									if (solMilitarySelectDlg != null)
									{
										solMilitarySelectDlg.Refresh();
										solMilitarySelectDlg.Refresh_KnightsSolSelect(soldierInfoFromSolID);
									}
								}
							}

							if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOL_MILITARY_SELECT_DLG))
							{
								SolMilitarySelectDlg solMilitarySelectDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
								if (solMilitarySelectDlg != null)
								{
									solMilitarySelectDlg.Refresh();
								}
							}

							if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOL_DETAIL_INFO_DLG))
							{
								SolDetailinfoDlg solDetailinfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
								if (solDetailinfoDlg != null)
								{
									// The costume unique is read back from the value just stored
									// and cast to int.
									solDetailinfoDlg.SetCostumeUnique((int)soldierInfoFromSolID.GetSolSubData(eSOL_SUBDATA.COSTUME_CURRENT_UNIQUE), true);
									solDetailinfoDlg.SetData(ref soldierInfoFromSolID);
								}
							}
							break;
						case eSOL_SUBDATA.EVOLUTION_EXP:
						{
							// Both values are cast to int before the modulo, and only the lower
							// five digits are compared. Example: old 1200345 and new 1300350 give
							// 345 < 350, so bEvoLevelUp is true; equal or lower shows notify
							// "992".
							int num = (int)solSubData % 100000;
							int num2 = (int)packet2.nSubDataValue % 100000;
							bool bEvoLevelUp = num < num2;
							if (!bEvoLevelUp)
							{
								Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("992"));
							}
							NrPersonInfoUser charPersonInfo2 = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
							NkSoldierInfo leaderSoldierInfo = charPersonInfo2.GetLeaderSoldierInfo();
							if (leaderSoldierInfo != null)
							{
								leaderSoldierInfo.UpdateSoldierStatInfo();
							}
							CharFlyDlg charFlyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
							if (charFlyDlg != null)
							{
								// An evolution level-up hides the evolution processor; otherwise
								// the fly dialog is refreshed with the leader's fly level from
								// equipment.
								if (bEvoLevelUp)
								{
									charFlyDlg.m_evolutionProcessor.Hide();
								}
								else
								{
									charFlyDlg.Refresh(leaderSoldierInfo.GetFlyLevelByEquip());
								}
							}
							NrCharUser nrCharUser = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
							// When the user character's face soldier is the leader, a character
							// sub-data request of type 0 carrying the leader's soldier ID is sent.
							if (nrCharUser != null && nrCharUser.GetFaceSolID() == leaderSoldierInfo.GetSolID())
							{
								GS_CHARACTER_SUBDATA_REQ gS_CHARACTER_SUBDATA_REQ = new GS_CHARACTER_SUBDATA_REQ();
								gS_CHARACTER_SUBDATA_REQ.kCharSubData.nSubDataType = 0;
								gS_CHARACTER_SUBDATA_REQ.kCharSubData.nSubDataValue = leaderSoldierInfo.GetSolID();
								SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_REQ, gS_CHARACTER_SUBDATA_REQ);
							}
							break;
						}
						// Rune timestamp and item unique changes share one path: refresh the
						// costume room, any evolution dialog that can be got, and the group
						// dialog's fight power.
						case eSOL_SUBDATA.RUNE_TIMESTAMP:
						case eSOL_SUBDATA.ITEM_UNIQUE:
						{
							NrTSingleton<CostumeWearManager>.Instance.CostumeRoomRefresh(true, false);
							RuneEvolution_Dlg runeEvolution_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.RUNEEVOLUTION_DLG) as RuneEvolution_Dlg;
							if (runeEvolution_Dlg != null)
							{
								runeEvolution_Dlg.UpdateSolData();
							}
							ItemEvolution_Dlg itemEvolution_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_EVOLUTION_DLG) as ItemEvolution_Dlg;
							if (itemEvolution_Dlg != null)
							{
								itemEvolution_Dlg.UpdateSolData();
							}
							SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
							if (solMilitaryGroupRenew_DLG != null)
							{
								solMilitaryGroupRenew_DLG.SetSeletSolFightPower();
							}
							break;
						}
						// Acts only for the soldier used as the user character's face. The wanted
						// state is the inverse of common flag 32, and a request is sent only when
						// it differs from the current face costume state.
						case eSOL_SUBDATA.FACE_COSTUME_ON:
						{
							NrCharUser nrCharUser2 = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
							if (nrCharUser2 == null || nrCharUser2.GetFaceSolID() != soldierInfoFromSolID.GetSolID())
							{
								break;
							}

							bool flag2 = !soldierInfoFromSolID.IsAtbCommonFlag(32L);
							if (nrCharUser2.GetFaceCostumeOn() == flag2)
							{
								break;
							}

							GS_CHARACTER_SUBDATA_REQ gS_CHARACTER_SUBDATA_REQ = new GS_CHARACTER_SUBDATA_REQ();
							gS_CHARACTER_SUBDATA_REQ.kCharSubData.nSubDataType = 0;
							gS_CHARACTER_SUBDATA_REQ.kCharSubData.nSubDataValue = nrCharUser2.GetFaceSolID();
							SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_REQ, gS_CHARACTER_SUBDATA_REQ);
							break;
						}
						}

						// This switch uses the packet-level i8Type, so every record in one packet
						// takes the same group branch.
						switch ((eGROUPSUBDATATYPE)packet.i8Type)
						{
						case eGROUPSUBDATATYPE.GROUPSUBDATATYPE_EQUIP_ITEM:
						{
							// Keyed by soldier ID, so several records for one soldier collapse
							// into one entry and its stats are recomputed once after the loop.
							if (!dictionary.ContainsKey(soldierInfoFromSolID.GetSolID()))
							{
								dictionary.Add(soldierInfoFromSolID.GetSolID(), soldierInfoFromSolID);
							}

							SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
							if (solMilitaryGroupRenew_DLG != null)
							{
								solMilitaryGroupRenew_DLG.RefreshEquipItem(soldierInfoFromSolID);
							}
							continue;
						}

						case eGROUPSUBDATATYPE.GROUPSUBDATATYPE_LOCK_SOL:
						{
							SolComposeListDlg solComposeListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_COMPOSE_LIST_DLG) as SolComposeListDlg;
							// Common flag 1 set means the soldier is now locked: the list dialog
							// gets true and notify "722"; otherwise false and notify "723".
							if (soldierInfoFromSolID.IsAtbCommonFlag(1L))
							{
								if (solComposeListDlg != null)
								{
									solComposeListDlg.RefreshSoldierInfo(soldierInfoFromSolID, true);
								}
								Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("722"), SYSTEM_MESSAGE_TYPE.SYS_INFO);
							}
							else
							{
								if (solComposeListDlg != null)
								{
									solComposeListDlg.RefreshSoldierInfo(soldierInfoFromSolID, false);
								}
								Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("723"), SYSTEM_MESSAGE_TYPE.SYS_INFO);
							}

							SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
							if (solMilitaryGroupRenew_DLG != null)
							{
								solMilitaryGroupRenew_DLG.RefreshSolInfo(soldierInfoFromSolID);
							}

							SolDetailinfoDlg solDetailinfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_DETAIL_INFO_DLG) as SolDetailinfoDlg;
							if (solDetailinfoDlg != null)
							{
								solDetailinfoDlg.SetSolder();
							}

							SolMilitarySelectDlg solMilitarySelectDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
							if (solMilitarySelectDlg != null)
							{
								solMilitarySelectDlg.Refresh();
							}
							break;
						}
						}
					}
					if (flag)
					{
						NrTSingleton<NkLocalPushManager>.Instance.SetPush(eLOCAL_PUSH_TYPE.TIMER_EVENT_ID_RENEW_HEALING, 0L);
					}
					// Runs after all records: each collected equip soldier gets a forced stat
					// update and a group dialog update, then the awakening dialog is refreshed.
					switch ((eGROUPSUBDATATYPE)packet.i8Type)
					{
					case eGROUPSUBDATATYPE.GROUPSUBDATATYPE_EQUIP_ITEM:
					{
						SolMilitaryGroupRenew_DLG solMilitaryGroupRenew_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
						using (Dictionary<long, NkSoldierInfo>.ValueCollection.Enumerator enumerator = dictionary.Values.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								NkSoldierInfo current = enumerator.Current;
								current.Force_UpdateSoldierStatInfo();
								if (solMilitaryGroupRenew_DLG != null)
								{
									solMilitaryGroupRenew_DLG.SetSoldierUpdate(current);
								}
							}
						}

						SolAwakeningDlg solAwakeningDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_AWAKENING_DLG) as SolAwakeningDlg;
						if (solAwakeningDlg != null)
						{
							solAwakeningDlg.SetAwakening();
						}
						break;
					}
					case eGROUPSUBDATATYPE.GROUPSUBDATATYPE_LOCK_SOL:
						break;
					}
				}
			}

			// Runs even on a non-zero result, so both the soldier list and the ready list always
			// have their battle combat power recomputed when present.
			if (NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) != null)
			{
				NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList().SetBattleSol_CombatPower();
			}
			if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().SetBattleSol_CombatPower();
			}
		}

		/// <summary>
		/// nInjurySubData 0 means the soldier is cured; any other value marks it injured and stores
		/// that value as sub-data type 0.
		/// </summary>
		public static void GS_SOLDIER_INJURYCURE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIER_INJURYCURE_ACK packet = kDeserializePacket.GetPacket<GS_SOLDIER_INJURYCURE_ACK>();
			NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			if (charPersonInfo != null)
			{
				NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(packet.nSolID);
				if (soldierInfoFromSolID == null)
				{
					return;
				}
				if (packet.nInjurySubData == 0L)
				{
					soldierInfoFromSolID.SetInjuryStatus(false);
					// While the macro runs, the cure is applied silently: no message, no healing
					// push reset and no Babel tower injury checks.
					if (!NrTSingleton<NkBabelMacroManager>.Instance.IsMacro())
					{
						string empty = string.Empty;
						// The soldier's name is placed into notify text "113" under the "sol"
						// parameter.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
						{
							NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("113"),
							"sol",
							soldierInfoFromSolID.GetName()
						});
						Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.SYS_INFO);
						NrTSingleton<NkLocalPushManager>.Instance.SetPush(eLOCAL_PUSH_TYPE.TIMER_EVENT_ID_RENEW_HEALING, 0L);
						BabelLobbyUserListDlg babelLobbyUserListDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_LOBBY_USERLIST_DLG) as BabelLobbyUserListDlg;
						if (babelLobbyUserListDlg != null)
						{
							babelLobbyUserListDlg.CheckInjurySoldierList();
						}
						BabelTower_FunctionDlg babelTower_FunctionDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_FUNCTION_DLG) as BabelTower_FunctionDlg;
						if (babelTower_FunctionDlg != null)
						{
							babelTower_FunctionDlg.CheckInjurySoldier();
						}
					}
				}
				else
				{
					soldierInfoFromSolID.SetInjuryStatus(true);
					soldierInfoFromSolID.SetSolSubData(0, packet.nInjurySubData);
					string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("127");
					Main_UI_SystemMessage.ADDMessage(textFromNotify, SYSTEM_MESSAGE_TYPE.SYS_INFO);
				}
			}
		}
	}
}
