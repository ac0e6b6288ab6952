/*
 * Client-side handlers for server packets about whispers, storyline treasure boxes, event rewards,
 * field and guild agit collection, and colosseum and tournament play. Each handler first reads its
 * fixed header struct from the deserializer with GetPacket, and list handlers then read a count of
 * sub-records from the same deserializer in sequence. The handlers branch on a result or mode
 * code, then update shared singletons (NkCharManager's character info, NewGuildManager,
 * WhisperManager) and show, refresh or close forms through FormsManager. Colosseum state lives in
 * the flags ColosseumMatching and Tournament on the character info, which later packets read back.
 */
using UnityEngine;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using TsBundle;
using UnityForms;
using Teldetec.Memory;


namespace PROTOCOL
{
	partial class NrReceiveGame
	{		
		public static void GS_WHISPER_RESULTMSG_ACK( NkDeserializePacket kDeserializePacket )
		{
			// The handler branches on i16Result. Results 0, 3, 4 and 5 put the name-filled text in
			// the system message. Results 1 and 2 go to the whisper room given by i32RoomUnique
			// instead. Results 6 and 8 show fixed text without the name. Any other value, such as
			// 7, shows nothing.
			GS_WHISPER_RESULTMSG_ACK ACK = kDeserializePacket.GetPacket<GS_WHISPER_RESULTMSG_ACK>();
			// The packet's name field is turned into a string once, so every branch that needs it
			// can fill its "username" or "targetname" parameter.
			string sname = TKString.NEWString(ACK.Name);

			string sText = string.Empty;
			if( ACK.i16Result == 0 )	//정상
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("466"),
					"username", sname );

				Main_UI_SystemMessage.ADDMessage(sText);
			}
			else if( ACK.i16Result == 1 )//대상자가 오프라인 중 입니다
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("68"),
					"username", sname );

				// The text goes to the whisper room rather than the system message, so it appears
				// in the conversation the player tried to use.
				NrTSingleton<WhisperManager>.Instance.PushText( ACK.i32RoomUnique,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"),
																sText,
																112,
																true );
			}
			else if( ACK.i16Result == 2 ) //대상자가 다른 사람과 대화중일때
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("69"),
					"username", sname );

				NrTSingleton<WhisperManager>.Instance.PushText( ACK.i32RoomUnique,
																NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("94"),
																sText,
																112,
																true );
			}
			else if( ACK.i16Result == 3 )//추방당하여 차단되었습니다.
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("65"),
					"username", sname );

				Main_UI_SystemMessage.ADDMessage(sText);
			}
			else if( ACK.i16Result == 4 )//귓속말 차단이 걸려있음
			{
				// Results 4 and 5 fill the parameter "targetname", not "username", so the notify
				// text they use must carry that placeholder.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("568"),
					"targetname", sname );

				Main_UI_SystemMessage.ADDMessage(sText);
			}
			else if( ACK.i16Result == 5 )//귓속말 차단이 걸려있지 않음
			{
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sText, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("567"),
					"targetname", sname );

				Main_UI_SystemMessage.ADDMessage(sText);
			}
			else if(ACK.i16Result == 6)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("570"));
			}
			else if(ACK.i16Result == 8)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1061"));
			}
		}

		public static void GS_WHISPER_STATE_CHANGE_ACK( NkDeserializePacket kDeserializePacket )
		{
			// Hands the person, room and chat state straight to WhisperManager, then logs them
			// with the local character's person ID for comparison.
			GS_WHISPER_STATE_CHANGE_ACK ACK = kDeserializePacket.GetPacket<GS_WHISPER_STATE_CHANGE_ACK>();

			NrTSingleton<WhisperManager>.Instance.SetUserStateChange(ACK.nPersonID, ACK.nRoomUnique, ACK.i8UserChatState);
			TsLog.LogWarning("ACK.nPersonID = {0}, ACK.nRoomUnique == {1}, ACK.i8UserChatState = {2}, MyPersonID={3}", ACK.nPersonID, ACK.nRoomUnique, ACK.i8UserChatState, NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID);
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-04-25
		// Desc : 스토리라인의 보물상자 길찾기 메시지
		//-----------------------------------------------------------------------------------------
		public static void GS_TREASUREBOX_MOVE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// A nonzero result ends the handler before any character or dialog work. -1 and every
			// other failure code show different notify texts, and only the latter are logged.
			GS_TREASUREBOX_MOVE_ACK ACK = kDeserializePacket.GetPacket<GS_TREASUREBOX_MOVE_ACK>();

			if(0 != ACK.i32Result)
			{
				if(-1 == ACK.i32Result)
				{
					// 스토리라인 퀘스트 중이 아닙니다.
					string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "632" );
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
				}
				else  
				{
					string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "634" ); // 이동 경로를 찾지 못했습니다.
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

					TsLog.LogWarning("!!!!!!! Find DB Error{0}", ACK.i32Result);
				}

				return;
			}

			// Without local character info there is nothing to route, so the handler stops
			// silently.
			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if(null == kMyCharInfo)
			{
				return;
			}

			// An open story chat dialog is closed before pathing starts, on both the all-zero
			// branch and the path-finding branch below.
			if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.STORYCHAT_DLG))
			{// 대화창이 떠있으면 대화창을 닫아준다.
				StoryChatDlg storyChatDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.STORYCHAT_DLG) as StoryChatDlg;
				if(null != storyChatDlg)
				{
					storyChatDlg.Close();
				}
			}

			// A destination of map index 0 with all three coordinates exactly 0.0 is treated as
			// having no route, and path finding is not called. Any single nonzero value sends the
			// destination to TreadureFindPath.
			if(0 == ACK.i32DestMapIndex && 0.0f == ACK.fDestX && 0.0f == ACK.fDestY && 0.0f == ACK.fDestZ)
			{
				// 이미 보물 상자 위치에 있음.
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "634" ); // 이동 경로를 찾지 못했습니다.
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			}
			else
			{
				NrTSingleton<NkQuestManager>.Instance.TreadureFindPath(ACK.i32DestMapIndex, ACK.fDestX, ACK.fDestY, ACK.fDestZ);
			}
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-04-25
		// Desc : 스토리라인의 보물 상자 클릭 
		//-----------------------------------------------------------------------------------------
		public static void GS_TREASUREBOX_CLICK_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Only failure is handled: a nonzero result shows a message and is logged, and success
			// does nothing here.
			GS_TREASUREBOX_CLICK_ACK ACK = kDeserializePacket.GetPacket<GS_TREASUREBOX_CLICK_ACK>();

			if(0 != ACK.i32Result)
			{
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "634" ); // 이동 경로를 찾지 못했습니다.
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

				TsLog.LogWarning("!!!!!!! Find DB Error{0}", ACK.i32Result);
			}
		}

		// The reward choice of a treasure box (the special event NPC's box), shown for the player to take.
		public static void GS_TREASUREBOX_REWARD_DLG_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_TREASUREBOX_REWARD_DLG_NFY NFY = kDeserializePacket.GetPacket<GS_TREASUREBOX_REWARD_DLG_NFY>();

			// LoadForm is used so the reward dialog is brought up even when it is not open yet,
			// before the reward choice is filled in.
			SpecialEvent_Dlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.DLG4_SPECIALREWARD_DLG) as SpecialEvent_Dlg;
			if(null != kDlg)
			{
				kDlg.SetRewardItem(NFY);
			}
		}

		public static void GS_TREASUREBOX_GETREWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Unlike the reward notification, this uses GetForm, so the acknowledgement reaches
			// the dialog only while it is already open.
			GS_TREASUREBOX_GETREWARD_ACK ACK = kDeserializePacket.GetPacket<GS_TREASUREBOX_GETREWARD_ACK>();

			SpecialEvent_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DLG4_SPECIALREWARD_DLG) as SpecialEvent_Dlg;
			if(null != kDlg)
			{
				kDlg.SendRewardItem(ACK);
			}
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-05-04
		// Desc : 일상 이벤트 보상 요청
		//-----------------------------------------------------------------------------------------
		public static void GS_NORMALEVENTREWARD_ACK( NkDeserializePacket kDeserializePacket )
		{
			GS_NORMALEVENTREWARD_ACK ACK = kDeserializePacket.GetPacket<GS_NORMALEVENTREWARD_ACK>();

			// All five reward slots are logged whatever the result, before any branching.
			TsLog.Log("GS_NORMALEVENTREWARD_ACK : " + ACK.i32Result);


			for( int k=0; k<5; ++k )
			{
				TsLog.Log("ACK.i32RewardItemUnique[" + k + "] : " + ACK.i32RewardItemUnique[ k ]);
				TsLog.Log("ACK.i32RewardItemNum[" + k + "] : " + ACK.i32RewardItemNum[ k ]);
			}	

			if( ACK.i32Result == 0 )	// 성공
			{
				string strAddItemList = string.Empty;
				// Each of the five slots with both a positive item unique and a positive count
				// posts its own message. For example, slots (101, 2) and (0, 0) give one message
				// for item 101 with count 2, and the empty slot is skipped.
				for( int i = 0; i < 5; ++i)
				{
					if( ACK.i32RewardItemUnique[ i ] > 0 && ACK.i32RewardItemNum[ i ] > 0 )
					{	
						string strAddItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ACK.i32RewardItemUnique[i]);

						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAddItemList,
							NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"),
							"itemname",
							strAddItemName,
							"count",
							ACK.i32RewardItemNum[i]);

						Main_UI_SystemMessage.ADDMessage(strAddItemList, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
					}
				}
			}
			else if( ACK.i32Result == -2)	// 아이템이 없는 경우, 이미 보상을 받은 경우
			{
				// Result -2 answers in the NPC talk dialog instead of the system message, so that
				// form is expected to be open when this code arrives.
				NpcTalkUI_DLG kDialog = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NPC_TALK_DLG);
				kDialog.SetTalkText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3622"));	// 이미 받은 선물입니다.
			}
			else // 실패
			{
				string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "594" ); // 보상에 실패하였습니다.
				Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
			}
		}

		public static void GS_COLLECT_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLLECT_START_ACK ACK = kDeserializePacket.GetPacket<GS_COLLECT_START_ACK>();

			// This string stays empty on both success codes and on unrecognised failures. The
			// check at the end therefore posts a message only for the two guard-failure codes.
			string strAddItemList = string.Empty;
			if( ACK.i8Result == (int)COLLECT_FAIL.eCOLLECT_START_SUCCESS ||
				ACK.i8Result == (int)COLLECT_FAIL.eCOLLECT_START_SUCCESS_WTIHOUT_ITEM)
			{
				bool bItem = false;
				// Both success codes start collection. Only eCOLLECT_START_SUCCESS passes true for
				// the item flag, and the "without item" code passes false.
				if( ACK.i8Result == (int)COLLECT_FAIL.eCOLLECT_START_SUCCESS )
				{
					bItem = true;
				}

				// Any collection dialog already open is closed first, then LoadForm gets the one
				// that receives the new character unique and screen position.
				NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLLECT);
				Dlg_Collect dlg= (Dlg_Collect)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COLLECT);
				if(dlg != null)
				{
					dlg.CollectStart(ACK.i32CharUnique , ACK.i32PosX, ACK.i32PosY, bItem);
				}	
			}
			else if( ACK.i8Result == (int)COLLECT_FAIL.eCOLLECT_START_FAIL_DIAEGUARD ) // 전쟁 수호병 수집 실패
			{
				strAddItemList = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("329");
			}
			else if( ACK.i8Result == (int)COLLECT_FAIL.eCOLLECT_START_FAIL_NORMALGUARD ) // 전쟁서포터 수집 실패
			{
				strAddItemList = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("328");
			}

			if( strAddItemList.Length > 0 )
			{
				Main_UI_SystemMessage.ADDMessage(strAddItemList, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
			}
		}

		//---------------------------------------------------------------------------------------------------
		public static void GS_COLLECT_CANCEL_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLLECT_CANCEL_ACK ACK = kDeserializePacket.GetPacket<GS_COLLECT_CANCEL_ACK>();
			// Returns when the packet could not be read, before any form or character state is
			// touched.
			if(null == ACK)	return;
			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLLECT);

			// Clearing the collecting state before SetAnimationFromState lets the character's
			// animation be picked from the state without collecting.
			NrCharBase kCharBase = NrTSingleton<NkCharManager>.Instance.GetChar(1);
			if(kCharBase != null)
			{
				kCharBase.DelCharState( (long)CHARACTER_STATE.CHARACTER_STATE_COLLECTING );
				kCharBase.SetAnimationFromState();
			}
		}

		//-------------------------------------------------------------------
		public static void GS_COLLECT_FINISH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLLECT_FINISH_ACK ACK = kDeserializePacket.GetPacket<GS_COLLECT_FINISH_ACK>();

			// The 32-bit character unique is cast to short for the lookup. If the object or its
			// kind info is missing, the handler returns before closing the collection form.
			NrCharObject kCollectObject = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique((short)ACK.i32CharUnique) as NrCharObject;

			if(kCollectObject == null || kCollectObject.GetCharKindInfo() == null)
			{
				return;
			}

			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLLECT);
			// On failure, eCOLLECT_END_FAIL shows one text and eCOLLECT_END_OVER_BATTLEMONEY shows
			// nothing. Every other nonzero code shows a general text. No item message or sound
			// follows any failure.
			if(ACK.i32Result != 0)
			{
				if( ACK.i32Result == (int)COLLECT_FAIL.eCOLLECT_END_FAIL )
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
				}
				else if( ACK.i32Result != (int)COLLECT_FAIL.eCOLLECT_END_OVER_BATTLEMONEY )
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
				}
				return;
			}

			string strAddItemMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("320");

			string strAddItemList = string.Empty;

			string strAddItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ACK.itemunique);

			// The success text is filled with three values: the collected object's kind name, the
			// item name and the item count as a string.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAddItemList,
				strAddItemMessage,
				"collectname",
				kCollectObject.GetCharKindInfo().GetName(),
				"collectitem",
				strAddItemName,
				"itemnum",
				ACK.itemnum.ToString());

			Main_UI_SystemMessage.ADDMessage(strAddItemList, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );
			// The success sound is requested with a callback that plays the clip once its download
			// finishes.
			TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "COLLECT", "SUCCESS", new PostProcPerItem( NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay ) );
		}

		//-------------------------------------------------
		//아지트수집 완료 ack
		//-------------------------------------------------
		public static void GS_NEWGUILD_AGIT_COLLECT_FINISH_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_COLLECT_FINISH_ACK ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_COLLECT_FINISH_ACK>();

			// The lookup and early return are the same as in the field collection finish: a
			// missing object or kind info leaves the collect form open and skips everything below.
			NrCharObject kCollectObject = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique((short)ACK.i32CharUnique) as NrCharObject;

			if(kCollectObject == null || kCollectObject.GetCharKindInfo() == null)
			{
				return;
			}

			NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLLECT);
			// Any nonzero result returns silently after closing the form, with no failure message
			// here.
			if(ACK.i32Result != 0)
			{
				return;
			}

			NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

			// The collection count is read before the daily info is updated below. The remaining
			// count shown is the daily maximum minus this count plus one. For example, a maximum
			// of 10 and a count of 3 display 6.
			byte bCount = NrTSingleton<AgitCollectionManager>.Instance.GetCollectionCount();

			NEWGUILD_CONSTANT COLLECTION_NUM = NewGuildConstant_Manager.GetInstance().GetData(global::GAME.eNEWGUILD_CONSTANT.AGIT_DAILY_COLLECTION_MAX);

			string strAddItemName = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1013");

			string strAddItemList = string.Empty;

			
			
			string strItem = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ACK.itemunique);

			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strAddItemList, strAddItemName, 
																"collectitem",
																strItem,
																"count1",
																ACK.itemnum.ToString(),
																"count2",
																COLLECTION_NUM.i64Value - (bCount+1));
			
			Main_UI_SystemMessage.ADDMessage(strAddItemList, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE );

			TsAudioManager.Instance.AudioContainer.RequestAudioClip( "UI_SFX", "COLLECT", "SUCCESS", new PostProcPerItem( NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay ) );

			//수집정보갱신
			MEMBER_DAILYRESET_INFO info = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();				
			// Stores the server's collection count in the daily reset info that NewGuildManager
			// returns.
			info.i32AgitCollectionCount = ACK.i32AgitCollectionCount;

			// While collections remain, a new GS_COLLECT_START_REQ for the same object is sent
			// with the screen position of the character from GetChar(1). The server's start
			// acknowledgement then reopens the collect dialog, so collection repeats until the
			// count runs out.
			if(NrTSingleton<AgitCollectionManager>.Instance.CanGetAgitCollectionCount() > 0)
			{
				NrCharBase mychar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
				Vector3 vScreenPos = mychar.GetPersonInfo().GetScreenPos();
				GS_COLLECT_START_REQ kStartReq = new GS_COLLECT_START_REQ();
				kStartReq.i32CharUnique = kCollectObject.GetCharUnique();
				kStartReq.i32PosX = (int)vScreenPos.x;
				kStartReq.i32PosY = (int)vScreenPos.y;

				SendPacket.GetInstance().SendObject( PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_COLLECT_START_REQ, kStartReq );		
			}

		}


		public static void GS_NEWGUILD_MEMBER_DAILYRESET_INFO_SET_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_MEMBER_DAILYRESET_INFO_SET_NFY ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_MEMBER_DAILYRESET_INFO_SET_NFY>();

			// The whole daily reset info is replaced. The agit main dialog is refreshed only when
			// it is currently open.
			NrTSingleton<NewGuildManager>.Instance.SetMemberDailyResetInfo(ACK.info);

			Agit_MainDlg main_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if(main_dlg != null)
			{
				main_dlg.RefreshInfo();
			}
		}

		//---------------------------------------
		public static void GS_NEWGUILD_AGIT_COLLECTION_RESET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NEWGUILD_AGIT_COLLECTION_RESET_ACK ACK = kDeserializePacket.GetPacket<GS_NEWGUILD_AGIT_COLLECTION_RESET_ACK>();
			// Codes 9410 and 9411 map to notify texts, and any other failure shows the raw code in
			// a "Fail: n" message. All failures return before the stored counts change.
			if(ACK.i32Result != 0)
			{
				if(9410/*ERR_NEWGUILD_AGIT_COLLECTION_RESET_NOT_ENOUGH_CASH*/ == ACK.i32Result)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1121"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);//캐쉬부족
				}
				else if(9411/*ERR_NEWGUILD_AGIT_COLLECTION_RESET_FAIL*/ == ACK.i32Result)
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("910"), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);//실패했습니다.
				}
				else
				{
					Main_UI_SystemMessage.ADDMessage(string.Format("Fail: {0}", ACK.i32Result), SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);		
				}
				return;
			}
			//최대수집횟수 저장.
			MEMBER_DAILYRESET_INFO info = NrTSingleton<NewGuildManager>.Instance.GetMemberDailyResetInfo();				
			// Both the collection count and the reset count are stored before the remaining-reset
			// message is built from the manager.
			info.i32AgitCollectionCount = ACK.i32AgitCollectionCount;
			info.i32AgitCollectionResetCount = ACK.i32AgitCollectionResetCount;

			string strMessage = string.Empty;
			// The number of resets left is the maximum reset count minus the resets used. For
			// example, a maximum of 3 with 1 used shows 2.
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1122"),
				"count",
				NrTSingleton<AgitCollectionManager>.Instance.GetAgitCollectMaxResetCount() - NrTSingleton<AgitCollectionManager>.Instance.GetCollectionResetCount());
			Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);//이사용할수있는 횟수.

			//UI갱신
			Agit_MainDlg main_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
			if(main_dlg != null)
			{
				main_dlg.RefreshInfo();
			}
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc : 투기장 기록
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_RECORD_LIST_GET_ACK(NkDeserializePacket kDeserializePacket)
		{	
			GS_COLOSSEUM_RECORD_LIST_GET_ACK ACK = kDeserializePacket.GetPacket<GS_COLOSSEUM_RECORD_LIST_GET_ACK>();

			// The record entries are read only when the battle record dialog is open. The dialog
			// is shown after all Recordcount entries are added.
			ColosseumBattleRecordDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_BATTLE_RECORD_DLG) as ColosseumBattleRecordDlg;
			if (dlg != null)
			{
				COLOSSEUM_RECORDINFO recordinfo;
				for (int i=0; i < ACK.Recordcount; i++)
				{
					recordinfo = kDeserializePacket.GetPacket<COLOSSEUM_RECORDINFO>();
					dlg.AddRecordInfo(recordinfo);
				}
				dlg.Show();
			}
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc : 투기장 시작
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_START_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLOSSEUM_START_ACK ACK = kDeserializePacket.GetPacket<GS_COLOSSEUM_START_ACK>();

			// byMode selects the action on success. 0 and 4 set matching and open the matching
			// room, and 4 also sets Tournament. 1 and 3 clear both flags and close the room. 2
			// makes sure matching is set and shows the battle result. Other modes do nothing.
			NrMyCharInfo  CharInfo  = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if (ACK.i32Result == 0)
			{
				if(ACK.byMode == 0)
				{
					//매칭완료되면 바로 들어감.
					CharInfo.ColosseumMatching = true;
					NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG);
				}
				else if(ACK.byMode == 1)
				{
					CharInfo.ColosseumMatching = false;
					CharInfo.Tournament = false;
					NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG);
				}
				else if(ACK.byMode == 2)
				{
					//자동전투 종료하면 결과 바로 보여줌. 매칭 상태가 아니었다면 매칭 상태로 바꿔줌. 
					if(!CharInfo.ColosseumMatching)
					{
					  CharInfo.ColosseumMatching = true;
					}
					NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.COLOSSEUM_BATTLERESULT_DLG);
				}
				else if(ACK.byMode == 3)
				{
					CharInfo.ColosseumMatching = false;
					CharInfo.Tournament = false;
					NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG);
				}
				else if( ACK.byMode == 4 ) 
				{
					CharInfo.ColosseumMatching = true;
					CharInfo.Tournament = true;
					NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG);
				}
			}
			else
			{
				//매칭에 들어가려했는데 실패를 하는경우
				if(ACK.byMode == 0)
				{
					 // On failure the loading image is always hidden. Only mode 0 also sets
					 // matching and opens the matching room, just as on success.
					 NrLoadPageScreen.ShowHideLoadingImg( false );
					 CharInfo.ColosseumMatching = true;
					 NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG);
				}
				else
				{
					NrLoadPageScreen.ShowHideLoadingImg( false );
				}
			}
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc 투기장 랭크 데이터 수신
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_RANKINFO_GET_ACK(NkDeserializePacket kDeserializePacket)
		{	
			GS_COLOSSEUM_RANKINFO_GET_ACK ACK = kDeserializePacket.GetPacket<GS_COLOSSEUM_RANKINFO_GET_ACK>();
			
			if (ACK.i32Result == 0)
			{
				// The rank dialog is loaded whether or not it was open. It gets the top guild
				// first, then count rank entries read in order, and finally the display type and
				// page from the packet.
				ColosseumRankInfoDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COLOSSEUM_RANK_DLG) as ColosseumRankInfoDlg;
				dlg.SetTopRankGuild(ACK.TopGuildRank);

				COLOSSEUM_RANKINFO rankinfo;
				for (int i=0; i < ACK.count; i++)
				{
					rankinfo = kDeserializePacket.GetPacket<COLOSSEUM_RANKINFO>();
					dlg.AddRankInfo(rankinfo);
				}
				dlg.ShowInfo((eCOLOSSEUMRANK_SHOWTYPE)ACK.byRank_GetType, ACK.i32Page);
			}
			else 
			{
				// Only -1 shows a message, and other failure codes are ignored.
				if(ACK.i32Result == -1)//랭킹정보가 아예업는경우
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("144"));
				}
			}
		}
		
		//-----------------------------------------------------------------------------------------
		// Data : 2011-09-23
		// Desc 투기장 나의 등급 보유율 유저정보
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOCSSEUM_MYGRADE_USERINFO_NFY(NkDeserializePacket kDeserializePacket)
		{	
			GS_COLOCSSEUM_MYGRADE_USERINFO_NFY NFY = kDeserializePacket.GetPacket<GS_COLOCSSEUM_MYGRADE_USERINFO_NFY>();

			NrMyCharInfo cinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if(cinfo == null) return;

			// The character's grade list is initialised before the entries are added, then sorted
			// once all i32InfoCount entries are in, and only then is the game guide check run.
			cinfo.Colosseum_MyGrade_Userinfo_Init();

			global::GAME.COLOSSEUM_MYGRADE_USERINFO Userinfo;
			for(int i=0; i < NFY.i32InfoCount; i++)
			{
				Userinfo = kDeserializePacket.GetPacket<global::GAME.COLOSSEUM_MYGRADE_USERINFO>();
				cinfo.AddColosseum_MyGrade_UserInfo(Userinfo);
			}

			cinfo.Colosseum_MyGrade_Sort();

			NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.CSlotindex);
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc : 나의 경기력 알림 받기
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_MY_GRADEPOINT_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_COLOSSEUM_MY_GRADEPOINT_NFY NFY = kDeserializePacket.GetPacket<GS_COLOSSEUM_MY_GRADEPOINT_NFY>();

			NrMyCharInfo cinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

			if(cinfo == null) return;

			// The grade point goes through UpdateColosseumGradePoint, while the win count is
			// assigned directly.
			cinfo.UpdateColosseumGradePoint(NFY.i32ColosseumGradePoint);
			cinfo.ColosseumWinCount = NFY.i32ColosseumWinCount;
		}
		

		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc : 서포터병사 정보
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_SUPPORTSOL_INFO_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLOSSEUM_SUPPORTSOL_INFO_ACK ACK = kDeserializePacket.GetPacket<GS_COLOSSEUM_SUPPORTSOL_INFO_ACK>();

			// The support soldier list is cleared, then refilled with exactly i16SolCount entries
			// read from the packet.
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ClearColoseumSupportSoldier();

			int i=0;
			for (i=0; i < ACK.i16SolCount; i++)
			{
				COLOSSEUM_SUPPORTSOLDIER sol = kDeserializePacket.GetPacket<COLOSSEUM_SUPPORTSOLDIER>();
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddColoseumSupportSoldier(sol);

				NrCharKindInfo kci = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(sol.i32CharKind);
			}
			// Outside replay and observer mode, the player may pick a summon when the change count
			// is below the battle's maximum and the turn belongs to the player's own side. Then
			// the summon effect is off and the opponent info form is shown. Otherwise the effect
			// is on and that form is closed.
			if(!Battle.Replay && !Battle.BATTLE.Observer)
			{
				if(Battle.BATTLE.ChangeSolCount < Battle.BATTLE.BattleInfo.m_MAXCHANGESOLDIERNUM && 
					Battle.BATTLE.CurrentTurnAlly == Battle.BATTLE.MyAlly)
				{
					Battle.BATTLE.ShowColosseumSummonEffect = false;

					if(!NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_OPPONENT_CHARINFO_BD))
						NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.BATTLE_OPPONENT_CHARINFO_BD);
				}
				else
				{
					//m_nMaxChangeSol이 0인레이드인경우 자동소환이펙트.
					Battle.BATTLE.ShowColosseumSummonEffect = true;
					Form kForm = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_OPPONENT_CHARINFO_BD);
					if(kForm != null) kForm.Close();
				}
			}
			else if(Battle.BATTLE.Observer)
			{
				ColosseumObserverSummonDlg obsergdlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.COLOSSEUM_SUMMON_CHARINFO_DLG) as ColosseumObserverSummonDlg;
				if(obsergdlg != null)	obsergdlg.SetDialgPos(ACK.i8Ally);
			}
		}


		//-----------------------------------------------------------------------------------------
		// Data : 2011-08-19
		// Desc : 콜로세움 일괄소환 가능 병종 받기
		//-----------------------------------------------------------------------------------------
		public static void GS_COLOSSEUM_BATCH_SOLDIERLIST_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_COLOSSEUM_BATCH_SOLDIERLIST_ACK ACK = kDeserializePacket.GetPacket<GS_COLOSSEUM_BATCH_SOLDIERLIST_ACK>();

			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.ClearColosseumEnableBatchSoldierKind();

			// Every entry is read from the packet, but only kinds that NrCharKindInfoManager knows
			// are added to the batch-summon list.
			for (int i=0; i < ACK.i16SolCount; i++)
			{
				GS_COLOSSEUM_BATCH_SOLDIERLIST_KIND sol = kDeserializePacket.GetPacket<GS_COLOSSEUM_BATCH_SOLDIERLIST_KIND>();

				NrCharKindInfo kci = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(sol.i32SolKind);
				if (kci != null)
				{
					NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.AddColosseumEnableBatchsoldierKind(sol.i32SolKind);
				}
			}

			ColosseumDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_DLG) as ColosseumDlg;
			if(dlg != null) {
				// The flag is set before Show, so the colosseum dialog knows the batch list has
				// arrived when it is displayed.
				dlg.bReceiveBatchList = true;
				dlg.Show();
			}

		}


		//-----------------------------------------------------------------------------------------
		// Data : 2011-09-13
		// Desc 투기장 토너먼트 시작
		//-----------------------------------------------------------------------------------------
		public static void GS_TOURNAMENT_START_ACK(NkDeserializePacket kDeserializePacket)
		{			
			GS_TOURNAMENT_START_ACK ACK = kDeserializePacket.GetPacket<GS_TOURNAMENT_START_ACK>();

			TournamentMasterDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_TOURNAMENT_MASTER_DLG) as TournamentMasterDlg;
			// The start flag reaches the tournament master dialog only when that dialog is open.
			if(dlg != null) dlg.SetStart(ACK.bStart);
		}

		//-----------------------------------------------------------------------------------------
		// Data : 2011-09-13
		// Desc 투기장 토너먼트 여부 및 조별 리스트 받기
		//-----------------------------------------------------------------------------------------
		public static void GS_TOURNAMENT_MATCHLIST_ACK(NkDeserializePacket kDeserializePacket)
		{			
			GS_TOURNAMENT_MATCHLIST_ACK ACK = kDeserializePacket.GetPacket<GS_TOURNAMENT_MATCHLIST_ACK>();

			TournamentMasterDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_TOURNAMENT_MASTER_DLG) as TournamentMasterDlg;
			// The match list entries are read only when the master dialog is open. SetShowList
			// runs after all i32Count entries are set.
			if(dlg != null) 
			{
				dlg.SetStart(ACK.bStart);

				for(int i=0; i < ACK.i32Count; i++)
				{
					GS_TOURNAMENT_MATCHLIST_INFO info = kDeserializePacket.GetPacket<GS_TOURNAMENT_MATCHLIST_INFO>();
					dlg.SetMatchList(info);
				}
				dlg.SetShowList();
			}


		}


		//-----------------------------------------------------------------------------------------
		// Data : 2011-09-13
		// Desc 투기장 토너먼트 플레이어 상태
		//-----------------------------------------------------------------------------------------
		public static void GS_TOURNAMENT_PLAYER_STATE_NFY(NkDeserializePacket kDeserializePacket)
		{			
			GS_TOURNAMENT_PLAYER_STATE_NFY NFY = kDeserializePacket.GetPacket<GS_TOURNAMENT_PLAYER_STATE_NFY>();
           	
			//나의 토너먼트 상태를 보여준다. 해당 상대가 준비됨등의 상태변경시.
            TournamentMasterDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_TOURNAMENT_MASTER_DLG) as TournamentMasterDlg;
			// The state change goes to the master dialog when it is open, whatever the local
			// tournament flag is.
			if(dlg != null) dlg.ChangePlayerState(NFY);

			NrMyCharInfo cinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			
			// While the local Tournament flag is set, player states 2 and 3 mark readiness on the
			// form open under the matching room ID.
			if(cinfo.Tournament) {
				if(NFY.nPlayerState == 3 || NFY.nPlayerState == 2) {
					//상대가 누르면 노티에 보여준다.
					ColosseumNoticeDlg noticedlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG) as ColosseumNoticeDlg;
					if(noticedlg != null) noticedlg.SetReady(NFY);
				}
			}
			// State 10 closes both the matching room form and the tournament lobby, whatever the
			// Tournament flag is.
			if (NFY.nPlayerState == 10)
			{
				//토너먼트가 시작되면 Dlg를 닫는다.
				ColosseumNoticeDlg noticedlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_MATCHING_ROOM_DLG) as ColosseumNoticeDlg;
				if(noticedlg != null) noticedlg.Close();

				TournamentLobbyDlg lobbydlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
				if(lobbydlg != null) lobbydlg.Close();
			}

		}
	}
}
