/*
 * Handles the client side of the new colosseum packets and the myth raid invite reply. Each
 * handler deserializes its packet, updates the shared character info and the NewColosseumManager
 * singleton, and then updates whichever dialogs are open; some handlers load a dialog that is not
 * yet open. Sub-records follow their main packet in the same stream, so each handler reads them
 * with repeated GetPacket calls right after the header. Failure codes go through
 * NewColosseumMessage, which turns a result code into a system message.
 */
using GameMessage;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using System.Collections.Generic;
using UnityForms;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		/// <summary>
		/// Replies to a myth raid invite with an acceptance built from the invite ack. It returns
		/// without sending if the event object is null or no local character info exists. The
		/// explicit cast throws if the object is some other type.
		/// </summary>
		public static void OnMythRaidInviteAccept(object EventObject)
		{
			GS_MYTHRAID_INVITE_FRIEND_ACK gS_MYTHRAID_INVITE_FRIEND_ACK = (GS_MYTHRAID_INVITE_FRIEND_ACK)EventObject;
			if (gS_MYTHRAID_INVITE_FRIEND_ACK == null)
			{
				return;
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (myCharInfo == null)
			{
				return;
			}
			bool bMoveWorld = false;
			// A move is flagged only when the inviter is on another world than the client's
			// current one. For example, being on world 3 with an inviter on world 5 sends
			// bMoveWorld true and WorldID 5.
			if (Global.Client.m_MyWS != gS_MYTHRAID_INVITE_FRIEND_ACK.nReqPersonWorldID)
			{
				bMoveWorld = true;
			}
			GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ = new GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ();
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.nInvite = 0;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bAccept = true;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bMoveWorld = bMoveWorld;
			// World, channel and person all come from the inviter's fields of the ack, so the
			// server can place the accepting player next to the inviter.
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.WorldID = gS_MYTHRAID_INVITE_FRIEND_ACK.nReqPersonWorldID;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.ChannelID = gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonCHID;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.PersonID = gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonID;
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ, gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ);
		}
		/// <summary>
		/// Sends a refusal for the same invite. Only the inviter's person ID is copied from the
		/// ack; the world, channel and move fields are zeroed because a refusal moves no one.
		/// </summary>
		public static void OnMythRaidInviteCancel(object EventObject)
		{
			GS_MYTHRAID_INVITE_FRIEND_ACK gS_MYTHRAID_INVITE_FRIEND_ACK = (GS_MYTHRAID_INVITE_FRIEND_ACK)EventObject;
			GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ = new GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ();
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.nInvite = 1;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bAccept = false;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.bMoveWorld = false;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.WorldID = 0;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.ChannelID = 0;
			gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ.PersonID = gS_MYTHRAID_INVITE_FRIEND_ACK.ReqPersonID;
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_MYTHRAID_INVITE_FRIEND_AGREE_REQ, gS_MYTHRAID_INVITE_FRIEND_AGREE_REQ);
		}
		/// <summary>
		/// Maps a colosseum result code to a notify text and posts it as a system message. Most
		/// codes use the default message type, and the practice-related codes use the warning type.
		/// Callers pass the raw int from the packet, and it is cast to eRESULT for the switch.
		/// </summary>
		private static void NewColosseumMessage(int i32Result, string text1 = "")
		{
			switch ((eRESULT)i32Result)
			{
			case eRESULT.R_FAIL_NEWCOLOSSEUM_MATCH_USER_CANCEL:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1115"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_MATCH_OVERLAP_ERROR:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1099"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_MATCH_DISCONNECT_OTHER_PERSON:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1097"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_NOT_PLAY_TIME:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1098"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_NOT_BATCH_DATA:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("695"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_TOO_LONG_TIME:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1104"));
				break;
			case eRESULT.R_FAIL_INVENTORY_FULL:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
				break;
			case eRESULT.R_FAIL_INVENTORY_FULL_TICKET:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_BATTLE_ROOM:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1107"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_PRACTICE_USER_EXIT:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1113"), SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_PRACTICE_USER_BATTLE:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1112"), SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_PRACTICE_USER_NOT_OK:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("147"), SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_PRACTICE_USER_NOT_BATCH:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1114"), SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			// These success-type wait results show nothing, so a caller can pass them here without
			// producing a message.
			case eRESULT.R_OK_WAIT_NEWCOLOSSEUM:
			case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_FRIEND_MATCH:
			case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_PLAY_MATCH:
			case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_MOVE_SERVER:
			case eRESULT.R_OK_WAIT_NEWCOLOSSEUM_START_BATTLE:
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_LIMITSOL_BATCH_CANCEL:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1108"));
				break;
			case eRESULT.R_FAIL_NEWCOLOSSEUM_OTHER_BATCH_NOTSOL:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1110"));
				break;
			// The text's "count" parameter is filled with the batch_change_max_cnt constant from
			// NewColosseumManager, so the message states the configured limit.
			case eRESULT.R_FAIL_NEWCOLOSSEUM_MAX_PLAY_COUNT_OVER:
			{
				string empty = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1111"),
					"count",
					NrTSingleton<NewColosseumManager>.Instance.GetConstDataValue(global::GAME.eNEWCOLOSSEUM_CONSTANT.batch_change_max_cnt)
				});
				Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			}
			// Any code without its own case shows a generic text followed by the number in
			// brackets. For example, code 30001 would show as the generic text followed by
			// "(30001)".
			default:
			{
				string sMessage = string.Format("{0} ({1})", NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), i32Result);
				Main_UI_SystemMessage.ADDMessage(sMessage, SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
				break;
			}
			}
		}
		/// <summary>
		/// Stores the last batch index first and then hands the packet to the main colosseum
		/// dialog. The dialog is loaded if it is not open, so this ack also opens the screen. It
		/// returns only if loading fails.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_INFO_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_INFO_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_INFO_ACK>();
			NrTSingleton<NewColosseumManager>.Instance.SetLastBatchIndex(packet.i8LastBatchIndex);
			NewColosseumMainDlg newColosseumMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GENCO_MAIN) as NewColosseumMainDlg;
			if (newColosseumMainDlg == null)
			{
				newColosseumMainDlg = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.GENCO_MAIN) as NewColosseumMainDlg);
			}
			if (AvaliableManager.IsNullptr(newColosseumMainDlg))
			{
				return;
			}
			newColosseumMainDlg.ReceiveNewColosseumInfo(packet);
		}
		public static void GS_NEWCOLOSSEUM_TIME_NOTI_NFY(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_TIME_NOTI_NFY packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_TIME_NOTI_NFY>();
			// LoadForm is called directly, without first checking for an open form, and the
			// current and previous times are pushed to the dialog before it is shown.
			Congraturation_DLG congraturation_DLG = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;
			if (congraturation_DLG != null)
			{
				congraturation_DLG.PushNewColosseumTime(packet.i8CurTime, packet.i8OldTime);
				congraturation_DLG.Show();
			}
		}
		/// <summary>
		/// Overwrites the local character's colosseum grade and point with the values the server
		/// sent.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_GRADE_NFY(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_GRADE_NFY packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_GRADE_NFY>();
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			myCharInfo.NewColosseumGrade = packet.i8Grade;
			myCharInfo.NewColosseumPoint = packet.i32Point;
		}
		public static void GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_CHECK_CAN_MODE_SELECT_ACK>();
			// Any nonzero result blocks the mode-select dialog and only shows the mapped message.
			if (packet.i32Result != 0)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_MODESELECT_DLG);
		}
		/// <summary>
		/// Reports a match result to the match-notify dialog. A sub-record carrying the opponent
		/// name is read only when bIsSubData is set; otherwise the name stays empty.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_MATCH_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_MATCH_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_MATCH_ACK>();
			string char_name = string.Empty;
			if (packet.bIsSubData)
			{
				GS_NEWCOLOSSEUM_MATCH_ACK_SUB packet2 = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_MATCH_ACK_SUB>();
				char_name = TKString.NEWString(packet2.szCharName);
			}
			NewColosseumMatchNotify newColosseumMatchNotify = null;
			// Any result other than the five codes 25050 to 25054 shows its message and updates
			// the notify dialog only if it is already open. Those five codes load the dialog
			// instead, so they are the only results here that bring it up.
			if (packet.i32Result != 25050 && packet.i32Result != 25051 && packet.i32Result != 25052 && packet.i32Result != 25053 && packet.i32Result != 25054)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				newColosseumMatchNotify = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG) as NewColosseumMatchNotify);
			}
			else
			{
				newColosseumMatchNotify = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG) as NewColosseumMatchNotify);
			}
			if (newColosseumMatchNotify != null)
			{
				newColosseumMatchNotify.ReceiveMatchResult(packet.i32Result, char_name, packet.i8MatchGrade);
			}
		}
		/// <summary>
		/// Handles a practice battle request that came from another user. It differs from the match
		/// handler in that result 0 also opens the notify dialog. Here the notify dialog always
		/// receives an empty name and grade 0.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_PRACTICE_BATTLE_REQUEST_BY_OTHER_USER_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_PRACTICE_BATTLE_REQUEST_BY_OTHER_USER_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_PRACTICE_BATTLE_REQUEST_BY_OTHER_USER_ACK>();
			NewColosseumMatchNotify newColosseumMatchNotify = null;
			if (packet.i32Result == 0 || packet.i32Result == 25050 || packet.i32Result == 25051 || packet.i32Result == 25052 || packet.i32Result == 25053 || packet.i32Result == 25054)
			{
				newColosseumMatchNotify = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG) as NewColosseumMatchNotify);
				// SetPracticeMode runs before ReceiveMatchResult, so the dialog is already in
				// practice mode when it handles the result.
				newColosseumMatchNotify.SetPracticeMode(packet);
			}
			else
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				newColosseumMatchNotify = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG) as NewColosseumMatchNotify);
			}
			if (newColosseumMatchNotify != null)
			{
				newColosseumMatchNotify.ReceiveMatchResult(packet.i32Result, string.Empty, 0);
			}
		}
		/// <summary>
		/// Confirms that a batch was saved to a slot. It shows a numbered message and then stores
		/// the batch under its slot and marks that slot as the last used one.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_BATCH_SET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_BATCH_SET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_BATCH_SET_ACK>();
			if (packet.i32Result != 0)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (AvaliableManager.IsNullptr(myCharInfo))
			{
				return;
			}
			NEWCOLOSSEUM_BATCH_DATA batchData = packet.BatchData;
			if (AvaliableManager.IsNullptr(batchData))
			{
				return;
			}
			// When the new colosseum content is limited, the saved batch is not shown and not
			// stored locally.
			if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
			{
				return;
			}
			string empty = string.Empty;
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
			{
				NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1025"),
				"count",
				batchData.ui8SlotIndex + 1
			});
			Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
			myCharInfo.SetNewColosseumBatchData(batchData.ui8SlotIndex, batchData);
			NrTSingleton<NewColosseumManager>.Instance.SetLastBatchIndex(batchData.ui8SlotIndex);
		}
		/// <summary>
		/// Loads all saved batches into the character info. It reads i32SubCount batch records that
		/// follow the header. Slots 0 to 3 are accepted, and a record with any other index is still
		/// read, which keeps the stream position right, but it is dropped.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_BATCH_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_BATCH_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_BATCH_GET_ACK>();
			if (packet.i32Result != 0)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (AvaliableManager.IsNullptr(myCharInfo))
			{
				return;
			}
			if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
			{
				return;
			}
			for (int i = 0; i < packet.i32SubCount; i++)
			{
				NEWCOLOSSEUM_BATCH_DATA packet2 = DeserializePacket.GetPacket<NEWCOLOSSEUM_BATCH_DATA>();
				if (packet2.ui8SlotIndex >= 0 && packet2.ui8SlotIndex < 4)
				{
					myCharInfo.SetNewColosseumBatchData(packet2.ui8SlotIndex, packet2);
				}
			}
			// After loading, each stored batch has its slot index set to the slot it sits in, so a
			// batch's own index always matches its position among the four slots.
			for (int j = 0; j < 4; j++)
			{
				NEWCOLOSSEUM_BATCH_DATA newColosseumBatchData = myCharInfo.GetNewColosseumBatchData((byte)j);
				if (!AvaliableManager.IsNullptr(newColosseumBatchData))
				{
					newColosseumBatchData.ui8SlotIndex = (byte)j;
				}
			}
		}
		/// <summary>
		/// Replaces the list of GM help character kinds. All i32GmCharKindCount records are read
		/// into a local array before the early returns, so the whole packet is consumed even when
		/// nothing is stored.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_BATCH_GM_NFY(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_BATCH_GM_NFY packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_BATCH_GM_NFY>();
			NEWCOLOSSEUM_HELP_SOLDATA[] array = new NEWCOLOSSEUM_HELP_SOLDATA[packet.i32GmCharKindCount];
			for (int i = 0; i < packet.i32GmCharKindCount; i++)
			{
				array[i] = DeserializePacket.GetPacket<NEWCOLOSSEUM_HELP_SOLDATA>();
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (AvaliableManager.IsNullptr(myCharInfo))
			{
				return;
			}
			if (NrTSingleton<ContentsLimitManager>.Instance.IsLimitNewColosseum())
			{
				return;
			}
			// The old list is cleared first, so kinds absent from this packet are removed rather
			// than kept.
			myCharInfo.NewColosseumGmHelpCharKindClear();
			for (int j = 0; j < packet.i32GmCharKindCount; j++)
			{
				myCharInfo.SetNewColosseumGmHelpCharKind(array[j]);
			}
		}
		/// <summary>
		/// Stores the player's rank and the total user count, and then asks the achievement dialog
		/// to redraw its colosseum rank if that dialog is open.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_RANK_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_RANK_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_RANK_GET_ACK>();
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myCharInfo == null)
			{
				return;
			}
			myCharInfo.NewColosseumRank = packet.i32Rank;
			myCharInfo.NewColosseumTotalUserCount = packet.i32TotalUserCount;
			AchieveMent_Main_DLG achieveMent_Main_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ACHIEVE_MAIN_DLG) as AchieveMent_Main_DLG;
			if (achieveMent_Main_DLG == null)
			{
				return;
			}
			achieveMent_Main_DLG.SetNewColosseumRank();
		}
		/// <summary>
		/// Reads i8ListCount rank entries and passes the same list to the rank dialog and the
		/// statistics dialog. Each dialog is updated only if it is open, and the entries are read
		/// even when neither is.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK>();
			List<NEWCOLOSSEUM_RANK_LIST_INFO> list = new List<NEWCOLOSSEUM_RANK_LIST_INFO>();
			for (int i = 0; i < (int)packet.i8ListCount; i++)
			{
				NEWCOLOSSEUM_RANK_LIST_INFO packet2 = DeserializePacket.GetPacket<NEWCOLOSSEUM_RANK_LIST_INFO>();
				list.Add(packet2);
			}
			NewColosseumRankDlg newColosseumRankDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_COLOSSEUM_RANK_DLG) as NewColosseumRankDlg;
			if (newColosseumRankDlg != null)
			{
				newColosseumRankDlg.Set_GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK(packet, list);
			}
			BattleStatisticsDlg battleStatisticsDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STATISTICS_DLG) as BattleStatisticsDlg;
			if (battleStatisticsDlg != null)
			{
				battleStatisticsDlg.InitRankerStatisticsUI(list);
			}
		}
		/// <summary>
		/// Applies the grade and point after a recorded battle. It writes the same two character
		/// fields as the grade notify, taking them from the result fields.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_RECORD_SET_NFY(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_RECORD_SET_NFY packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_RECORD_SET_NFY>();
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myCharInfo == null)
			{
				return;
			}
			myCharInfo.NewColosseumGrade = packet.i8ResultGrade;
			myCharInfo.NewColosseumPoint = packet.i32ResultPoint;
		}
		/// <summary>
		/// Fills the record dialog with the packet and its record entries. If the dialog is not
		/// open it returns before reading any entries.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_RECORD_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_RECORD_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_RECORD_GET_ACK>();
			NewColosseumRecordDlg newColosseumRecordDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_REWARD_DLG) as NewColosseumRecordDlg;
			if (AvaliableManager.IsNullptr(newColosseumRecordDlg))
			{
				return;
			}
			List<NEWCOLOSSEUM_RECORDINFO> list = new List<NEWCOLOSSEUM_RECORDINFO>();
			for (int i = 0; i < packet.i32SubCount; i++)
			{
				NEWCOLOSSEUM_RECORDINFO packet2 = DeserializePacket.GetPacket<NEWCOLOSSEUM_RECORDINFO>();
				// Every entry is read so the stream is fully consumed, but only the first five are
				// kept. With 8 entries, indices 0 to 4 are added and 5 to 7 are discarded.
				if (5 > i)
				{
					list.Add(packet2);
				}
			}
			// Initialize takes the header before SetRecordInfo receives the list of entries.
			newColosseumRecordDlg.Initialize(packet);
			newColosseumRecordDlg.SetRecordInfo(list);
		}
		/// <summary>
		/// Forwards last week's info to the reward info dialog when that dialog is open; otherwise
		/// the packet is ignored.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK>();
			NewColosseumRewardInfoDlg newColosseumRewardInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOREWARDINFO_DLG) as NewColosseumRewardInfoDlg;
			if (newColosseumRewardInfoDlg != null)
			{
				newColosseumRewardInfoDlg.Set_GS_NEWCOLOSSEUM_LASTWEEK_INFO_GET_ACK(packet);
			}
		}
		/// <summary>
		/// Handles the claim of the weekly reward. A failure shows a message and leaves every state
		/// unchanged. A success lists the rewards and clears the claimable flag in the character
		/// info and the open dialogs.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_WEEK_REWARD_SET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_WEEK_REWARD_SET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_WEEK_REWARD_SET_ACK>();
			if (packet.i32Result != 0)
			{
				// Result -10 has its own notify text and does not go through NewColosseumMessage.
				if (packet.i32Result == -10)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2236"));
					return;
				}
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			else
			{
				string empty = string.Empty;
				// The rank reward and the grade reward are announced separately, and each one only
				// when both its item unique and count are positive, so a success can post zero,
				// one or two messages.
				if (packet.i32RewardRankItemUnique > 0 && packet.i32RewardRankItemCount > 0)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
						"targetname",
						NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.i32RewardRankItemUnique),
						"count",
						packet.i32RewardRankItemCount
					});
					Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.RESULT_MESSAGE);
				}
				if (packet.i32RewardGradeItemCount > 0 && packet.i32RewardGradeItemUnique > 0)
				{
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
					{
						NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
						"targetname",
						NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.i32RewardGradeItemUnique),
						"count",
						packet.i32RewardGradeItemCount
					});
					Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.RESULT_MESSAGE);
				}
				// The reward flag is cleared on the character and in both dialogs, so none of them
				// still offers a claim after it has been made.
				NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
				if (myCharInfo != null)
				{
					myCharInfo.IsCanGetNewColosseumReward = false;
				}
				NewColosseumMainDlg newColosseumMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GENCO_MAIN) as NewColosseumMainDlg;
				if (!AvaliableManager.IsNullptr(newColosseumMainDlg))
				{
					newColosseumMainDlg.SetLastWeekRewardState(false);
				}
				NewColosseumRewardInfoDlg newColosseumRewardInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOREWARDINFO_DLG) as NewColosseumRewardInfoDlg;
				if (!AvaliableManager.IsNullptr(newColosseumRewardInfoDlg))
				{
					newColosseumRewardInfoDlg.SetGetReward(false);
				}
				// The bookmark BATTLE notice and the lobby PVP notice are refreshed after the flag
				// is cleared, so they are recomputed from the updated state.
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.BATTLE);
				NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.PVP);
				return;
			}
		}
		/// <summary>
		/// Hands both the packet and the deserializer to the exchange dialog so the dialog can read
		/// the rest of the stream itself. When the dialog is not open, nothing beyond the header is
		/// read.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK>();
			NewColosseumExchangeDlg newColosseumExchangeDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_COLOSSEUMZEUS_EXCHANGE_DLG) as NewColosseumExchangeDlg;
			if (newColosseumExchangeDlg != null)
			{
				newColosseumExchangeDlg.Set_GS_NEWCOLOSSEUM_EXCHANGE_INFO_GET_ACK(packet, DeserializePacket);
			}
		}
		/// <summary>
		/// Completes an exchange. A failure shows the mapped message. A success announces the
		/// received item when its unique and count are positive, and then refreshes the exchange
		/// dialog with the purchase data in packet.Sub.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_EXCHANGE_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_EXCHANGE_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_EXCHANGE_ACK>();
			if (packet.i32Result != 0)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			if (packet.i32ExchangeItemUnique > 0 && packet.i32ExchangeItemNum > 0)
			{
				string empty = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("607"),
					"targetname",
					NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(packet.i32ExchangeItemUnique),
					"count",
					packet.i32ExchangeItemNum
				});
				Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.RESULT_MESSAGE);
			}
			NewColosseumExchangeDlg newColosseumExchangeDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_COLOSSEUMZEUS_EXCHANGE_DLG) as NewColosseumExchangeDlg;
			if (newColosseumExchangeDlg != null)
			{
				newColosseumExchangeDlg.SetAlreadyButItem(packet.Sub);
				newColosseumExchangeDlg.RefreshItemInfo();
			}
		}
		/// <summary>
		/// Shows the end-of-battle result. It reads ui8SolCount soldier records and keeps only
		/// those with a positive SolID, so empty slots sent as ID 0 are left out of the list.
		/// </summary>
		public static void GS_NEWCOLOSSEUM_RESULT_ACK(NkDeserializePacket DeserializePacket)
		{
			GS_NEWCOLOSSEUM_RESULT_ACK packet = DeserializePacket.GetPacket<GS_NEWCOLOSSEUM_RESULT_ACK>();
			if (packet.i32Result != 0)
			{
				NrReceiveGame.NewColosseumMessage(packet.i32Result, string.Empty);
				return;
			}
			List<GS_BATTLE_NEWRESULT_SOLDIER> list = new List<GS_BATTLE_NEWRESULT_SOLDIER>();
			for (int i = 0; i < (int)packet.ui8SolCount; i++)
			{
				GS_BATTLE_NEWRESULT_SOLDIER packet2 = DeserializePacket.GetPacket<GS_BATTLE_NEWRESULT_SOLDIER>();
				if (0L < packet2.SolID)
				{
					list.Add(packet2);
				}
			}
			NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (AvaliableManager.IsNullptr(myCharInfo))
			{
				return;
			}
			// The result is shown only for the local character's person ID, unless the batch team
			// manager marks the viewer as a third person, in which case another player's result is
			// shown too.
			if (myCharInfo.m_PersonID != packet.i64PersonID && !Battle_NewColosseumBatchTeamManager.Instance.IsThirdPerson)
			{
				return;
			}
			// Reward type 1 adds a warning text before the result dialog opens.
			if (packet.ui8RewardType == 1)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("705"), SYSTEM_MESSAGE_TYPE.WARNING_MESSAGE);
			}
			// The result dialog is loaded and filled only when it is not already open, so a result
			// arriving while one is on screen is dropped.
			if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_RESULT_DLG) == null)
			{
				NewColosseumResultDlg newColosseumResultDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEWCOLOSSEUM_RESULT_DLG) as NewColosseumResultDlg;
				if (newColosseumResultDlg == null)
				{
					return;
				}
				newColosseumResultDlg.Initialize(packet);
				newColosseumResultDlg.InitBattleSoldier(list);
			}
		}
	}
}
