/*
 * Applies quest and adventure packets from the server to client state and to the UI. Each static
 * handler reads its packet struct from NkDeserializePacket and writes the result into shared
 * singletons: NkQuestManager, NkCharManager, AdventureManager and NoticeManager. It then refreshes
 * whichever forms FormsManager returns. The list handlers read a header first, then read one entry
 * struct per counted item from the same packet, so the header count decides how many follow-up
 * reads happen. The completion and skip acknowledgements clear NkQuestManager.Request before
 * anything else, whether the result is a success or a failure.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using System;
using System.Collections.Generic;
using System.Text;
using TsBundle;
using UnityEngine;
using UnityForms;
using omniata;
using GAME;
using PROTOCOL.WORLD;

namespace PROTOCOL
{
	internal partial class NrReceiveGame
	{
		#region 퀘스트 완료 응답
		public static void GS_QUEST_COMPLETE_ACK(NkDeserializePacket kDeserializePacket)
		{
			// Clearing Request first means the flag is reset even when the result is a failure or
			// the quest manager is null, so a new request can be sent after any reply.
			NrTSingleton<NkQuestManager>.Instance.Request = false;

			GS_QUEST_COMPLETE_ACK rev = kDeserializePacket.GetPacket<GS_QUEST_COMPLETE_ACK>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;

			// Any nonzero Result takes the failure path. Only codes 31, 77 and 809 show a notify
			// text; other nonzero codes show no message. The NPC dialog is cleared and closed for
			// every failure code.
			if (rev.Result != 0)
			{
				if (rev.Result == 31)
				{
					string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("472");
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_MESSAGE_TYPE_L5);
				}
				else if (rev.Result == 77)
				{
					string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("818");
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_MESSAGE_TYPE_L5);
				}
				else if (rev.Result == 809)
				{
					string strMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("918");
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_MESSAGE_TYPE_L5);
				}

				//완료에 실패시 NPC창을 강제로 닫아버린다. 
				NpcTalkUI_DLG dlg = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.NPC_TALK_DLG);
				if (dlg != null)
				{
					dlg.Clear();
					dlg.Close();
				}
			}
			else
			{
				// On success, local quest state is updated through CompleteQuest before any lookup
				// or UI refresh. The later GetQuestByQuestUnique and IsCompletedQuest checks
				// therefore see the new completion.
				if (kQuestManager != null)
				{
					string strQuestUnique = TKString.NEWString(rev.strQuestUnique);

					kQuestManager.CompleteQuest(strQuestUnique, rev.i32GroupUnique, rev.byCompleteQuest, rev.bCleared, rev.i32Grade, rev.i32CurGrade);
					NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
					// Seconds since 1970 are computed by subtracting the local-time epoch from
					// local now, then truncating the TotalSeconds double to int. For example,
					// 1,000,000.9 seconds becomes 1000000.
					System.DateTime dt = System.DateTime.Now.ToLocalTime();
					System.TimeSpan ts = dt - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
					int unixTime = (int)ts.TotalSeconds;
					// These analytics parameters are all strings: the timestamp, the quest unique,
					// the fixed step "finish", the character level and the account serial number.
					var param = new Dictionary<string, string>();
					param.Add("ts", unixTime.ToString());
					param.Add("quest", strQuestUnique.ToString());
					param.Add("step", "finish");
					param.Add("level", charInfo.GetLevel().ToString());
					param.Add("account_id", charInfo.m_SN.ToString());
					GameObject go = StageSystemCheck.pkGoOminiata;
					// Unity's implicit bool on a GameObject or component is false when it is null
					// or destroyed, so tracking is silently skipped when either is absent.
					if (go)
					{
						OmniataComponent wp = go.GetComponent<OmniataComponent>();
						if (wp)
						{
							wp.Track("om_quest", param);
						}
					}

					// Everything from here to the end of this block needs the quest to exist in
					// the client's quest table. An unknown unique still gets CompleteQuest and
					// analytics, but it gets no list refresh, money update or reward.
					CQuest quest = NrTSingleton<NkQuestManager>.Instance.GetQuestByQuestUnique(strQuestUnique);

					// 완료 받으면 무조건 리스트 갱신.
					if (quest != null)
					{
						//진행 중 퀘스트 목록 갱신 필요.
						RightMenuQuestUI dlg = (RightMenuQuestUI )NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
						if (dlg != null)
						{
							dlg.QuestUpdate();
							dlg.InitClickTouch();
						}

						//퀘스트 목록 갱신.
						QuestList_DLG questList = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.QUESTLIST_DLG) as QuestList_DLG;

						if (questList != null)
						{
							questList.SetOnGoing();
							questList.ShowOnGoing();
						}

						// NPC quest markers are refreshed only when the NPC talk dialog is not
						// visible; otherwise that dialog's own flow is left to drive the NPC
						// state.
						if (NrTSingleton<FormsManager>.Instance.IsShow((int)G_ID.NPC_TALK_DLG) == false)
							NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();

						// Money is overwritten only for a positive value, so a zero in the packet
						// leaves the stored amount unchanged.
						if (rev.i64CurrentMoney > 0)
						{
							NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = rev.i64CurrentMoney;
						}

						NrCharUser user = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(rev.i16CharUnique) as NrCharUser;

						if (user != null)
						{
							// Sub characters are removed only when the flag is exactly 1, and only
							// if the char unique resolves to a user character.
							if (rev.m_ui8IsRemoveSubCharacter == 1)
							{
								user.DeleteSubCharAll();
							}
						}

						NrTSingleton<NkQuestManager>.Instance.SetQuestReward(quest, rev.i32CurGrade, rev.i32RewardType);

						// The NPC tell is queued only when the quest defines a completion text
						// key. The target character kind comes from the quest's end-type value,
						// cast from long to int.
						if (quest.GetQuestCommon().szTellCompleteKey != string.Empty)
						{
							CQuestNpcTell kTell = new CQuestNpcTell();
							kTell.nCharKind = (int)quest.GetQuestCommon().i64EndTypeVal;
							kTell.szTextKey = quest.GetQuestCommon().szTellCompleteKey;
							kTell.bTellAll = quest.GetQuestCommon().bTellCompleteType;
							NrTSingleton<NkQuestManager>.Instance.EnqueueNpcTell(kTell);
						}

						if (NrTSingleton<NkAdventureManager>.Instance.IsAcceptQuest() == true)
						{
						}

						NrTSingleton<FiveRocksEventManager>.Instance.QuestComplete(strQuestUnique);

						// This checks whether quest 10108_040 is completed at all, not whether it
						// was the quest just finished. The guide check therefore runs again on
						// every later completion too.
						if (NrTSingleton<NkQuestManager>.Instance.IsCompletedQuest("10108_040"))
						{
							NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.MATCH);
						}

						// Unlike the check above, these two look at the unique just completed.
						// Each challenge packet is sent only when that unique contains the given
						// quest key.
						if (strQuestUnique.Contains("10104_050") == true)
						{
							NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_STORYMODE1);
						}

						if (strQuestUnique.Contains("10108_040") == true)
						{
							NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_STORYMODE2);
						}

						if (NrTSingleton<NkQuestManager>.Instance.IsCompletedQuest("10104_050") == true)
						{
							NrTSingleton<MATEventManager>.Instance.TutorialComplete();
						}

						// 알림 갱신.
						NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
						NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.ADVENTURE);

						MenuIconDlg menuIconDlg = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.MENUICON_DLG) as MenuIconDlg;
						if (menuIconDlg != null)
						{
							menuIconDlg.ShowDownButton(true);
						}

						//플레이락 보상
						if (NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.isPlayLockEventReward())
						{
							// The service area is read here but is used only inside the play-lock
							// branch below.
							SERVICE.eSERVICE_AREA serviceArea = NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea();

							// The reward request is sent only for a quest containing 40101_110,
							// and only while the stored pref is 0. An absent pref also counts as
							// 0.
							if (strQuestUnique.Contains("40101_110") == true
								&& PlayerPrefs.GetInt(NrPrefsKey.PLAYER_PLAYLOCKQUEST_SEND, 0) == 0)
							{
								WS_PLAYLOCK_REWAED_REQ packet = new WS_PLAYLOCK_REWAED_REQ();

								// The request key is the local time as a 14-digit yyyyMMddHHmmss
								// stamp, an underscore and the player's person id.
								string requestKey = string.Format("{0}_{1}",
									System.DateTime.Now.ToString("yyyyMMddHHmmss"),
									NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID);

								TKString.StringChar(requestKey, ref packet.RequestKey);
								TKString.StringChar(NrTSingleton<NrPlatform>.Instance.GetMobileDeviceId(), ref packet.DeviceID);

								// The quest key depends on PUBLICMODE being "no" or on the global
								// service area; any other combination takes the second value.
								if (NrTSingleton<NrGlobalReference>.Instance.PUBLICMODE == "no" || serviceArea == SERVICE.eSERVICE_AREA.SERVICE_GLOBAL_R )
								{
									packet.QuestKey = 1367;
								}
								else
								{
									packet.QuestKey = 378;
								}

								SendPacket.GetInstance().SendObject(16777279, packet);
							}
						}
					}

					// GM 계정은 퀘스트 보상창 안띄움
					if (rev.bGm == 0 && rev.i32Flag == 0)
					{
						NpcTalkUI_DLG dlg = (NpcTalkUI_DLG)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.NPC_TALK_DLG);
						if (dlg != null)
						{
							//NPC대화창 처리
							dlg.SetStep(E_NPC_TALK_STEP.E_NPC_TALK_STEP_COMPETE);

							// 보상에 쓰일 퀘스트 유니크는 서버로 받아온것.. 클라에서 lastCompleteQuest로 하지 말것..
							NrTSingleton<NkQuestManager>.Instance.SetQuestUnique(TKString.NEWString(rev.strQuestUnique));
							NrTSingleton<NkQuestManager>.Instance.ShowReward();

							CQuest nextQuest = NrTSingleton<NkQuestManager>.Instance.GetNextQuest(strQuestUnique);

							// Because && binds tighter than ||, this reads as: a next quest exists
							// and the finished quest's end type is 0 or 2.
							if (nextQuest != null && quest.GetQuestCommon().i32EndType == 0 || nextQuest != null && quest.GetQuestCommon().i32EndType == 2)
							{
								// 다음 퀘스트 
								QUEST_CONST.eQUESTSTATE eQuestState = NrTSingleton<NkQuestManager>.Instance.GetQuestState(nextQuest.GetQuestUnique());

								if (eQuestState == QUEST_CONST.eQUESTSTATE.Pending)
								{
									// The next quest is advanced automatically only when it is
									// still Pending and no reward display is active.
									if(NrTSingleton<NkQuestManager>.Instance.RewardShow == false)
										dlg.BtnClickNext(null);
								}
							}
						}

						TsAudioManager.Container.RequestAudioClip("UI_SFX", "QUEST", "COMPLETE", NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
					}
				}
			}
		}
		#endregion

		#region 퀘스트 리스트 응답
		public static void GS_CURRENT_QUEST_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CURRENT_QUEST_NFY rev = kDeserializePacket.GetPacket<GS_CURRENT_QUEST_NFY>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
			if (kQuestManager != null)
			{
				// The current list is rebuilt in three steps: clear it, append one entry per
				// counted item, then sort. Skipping the clear would duplicate entries on a resend.
				NrTSingleton<NkQuestManager>.Instance.ClearCurrentQuest();                                          
	            for (int index = 0; index < rev.i8QuestCount; index++)
	            {
	                // Each GetPacket call reads the next struct from the packet, so exactly
	                // i8QuestCount entries must follow the header.
	                USER_CURRENT_QUEST_INFO_PACKET questList = kDeserializePacket.GetPacket<USER_CURRENT_QUEST_INFO_PACKET>();
	                kQuestManager.AddCurrentQuest(questList); 
	            }
				NrTSingleton<NkQuestManager>.Instance.SortCurrentQuest();
			}
		}
		#endregion

		#region 퀘스트 완료 리스트 응답
		// 로그인시 한번 받는 패킷.
		public static void GS_COMPLETED_QUEST_NFY(NkDeserializePacket kDeserializePacket)
		{
	        GS_COMPLETED_QUEST_NFY rev = kDeserializePacket.GetPacket<GS_COMPLETED_QUEST_NFY>();
	        NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;

			if (kQuestManager != null)
			{
				// The completed list is replaced wholesale: it is cleared, refilled from the
				// counted entries, and then flagged as loaded.
				NrTSingleton<NkQuestManager>.Instance.ClearCompleteQuest();

	            for (int index = 0; index < rev.i8QuestCount; index++)
	            {
	                USER_QUEST_COMPLETE_INFO questList = kDeserializePacket.GetPacket<USER_QUEST_COMPLETE_INFO>();
	                kQuestManager.AddCompleteQuest(questList);
	            }

	            kQuestManager.SetLoadCompletedQuest(true);
			}

			// The quest panel and NPC refresh happen only when nRefresh is positive and the player
			// is not in the wedding room. This applies even if the quest manager was null.
			if (rev.nRefresh > 0 && false == NrTSingleton<NkClientLogic>.Instance.IsWeddingRoom())
			{
				RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
				if (dlg != null)
				{
					dlg.QuestUpdate();
				}

				NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();
			}
		}
		#endregion

		#region 퀘스트 완료 리시트 단일 응답
		// 퀘스트 완료후 응답되는 패킷.
		public static void GS_COMPLETED_QUEST_SINGLE_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_COMPLETED_QUEST_SINGLE_NFY rev = kDeserializePacket.GetPacket<GS_COMPLETED_QUEST_SINGLE_NFY>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;

			if (kQuestManager != null)
			{
				// Each entry resets its quest group's completion data rather than adding to the
				// completed list as the full-list handler does.
				for (int index = 0; index < rev.i8QuestCount; index++)
				{
					USER_QUEST_COMPLETE_INFO info = kDeserializePacket.GetPacket<USER_QUEST_COMPLETE_INFO>();

					CQuestGroup group = NrTSingleton<NkQuestManager>.Instance.GetQuestGroupByGroupUnique(info.i32GroupUnique);
					// An unknown group returns from the whole handler at once. Remaining entries
					// are not read, loaded is not set, and no refresh happens.
					if (group == null)
					{
						return;
					}

					kQuestManager.SetResetQuestGroup(group, info.i32GroupUnique, info.byCompleteQuest, info.bCurrentGrade, info.bCleared);
				}

				kQuestManager.SetLoadCompletedQuest(true);
			}

			if (rev.nRefresh > 0 && false == NrTSingleton<NkClientLogic>.Instance.IsWeddingRoom())
			{
				RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
				if (dlg != null)
				{
					dlg.QuestUpdate();
				}

				NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();
			}
		}
		#endregion

		#region 퀘스트 진행 값 갱신 받는다.
		public static void GS_UPDATE_COMPLETED_QUEST_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_UPDATE_COMPLETED_QUEST_NFY rev = kDeserializePacket.GetPacket<GS_UPDATE_COMPLETED_QUEST_NFY>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
			if (kQuestManager != null)
			{
				// Only the group's completion value is stored; no UI is refreshed here.
				kQuestManager.SetQuestCompleteInfo(rev.i32QuesGroupUnique, rev.byCompleteQuest);
			}
		}
		#endregion

		// 퀘스트 진행 값 갱신
		#region 퀘스트 진행 값 갱신 받는다.
		public static void GS_QUEST_PARAM_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_QUEST_PARAM_UPDATE_NFY rev = kDeserializePacket.GetPacket<GS_QUEST_PARAM_UPDATE_NFY>();
			// The packet carries exactly three parameter values, and they map in order onto three
			// fresh conditions. Only i64ParamVal is set on each.
			QUEST_CONDITION[] cond = new QUEST_CONDITION[3];

			for (int i = 0; i < 3; i++)
			{
				cond[i] = new QUEST_CONDITION();
			}
			cond[0].i64ParamVal = rev.i64ParamVal1;
			cond[1].i64ParamVal = rev.i64ParamVal2;
			cond[2].i64ParamVal = rev.i64ParamVal3;
			string str = TKString.NEWString(rev.strQuestUnique);

			if (NrTSingleton<NkQuestManager>.Instance != null)
			{
				// The parameter values are stored first, then Update is called with the same
				// conditions and the packet's unique.
				NrTSingleton<NkQuestManager>.Instance.UpdateQuestParamVal(str, cond);
				NrTSingleton<NkQuestManager>.Instance.Update(str, cond, rev.i64Unique);
			}

			// Subscribers to p_deQuestUpdate receive the quest unique string after the manager has
			// applied the new values.
			if (NrTSingleton<NkQuestManager>.Instance.p_deQuestUpdate != null)
			{
				NrTSingleton<NkQuestManager>.Instance.p_deQuestUpdate.Invoke(str);
			}

			// Auto execution starts only when the updated quest is in the Excute state after the
			// update.
			if(NrTSingleton<NkQuestManager>.Instance.GetQuestState(str) == QUEST_CONST.eQUESTSTATE.Excute)
			{
				NrTSingleton<NkQuestManager>.Instance.AutoQuestExcute();
			}
		}
		#endregion

		#region 퀘스트 취소
		/// <summary>
		/// 퀘스트를 취소한다.
		/// </summary>
		public static void GS_QUEST_CANCLE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_QUEST_CANCLE_ACK rev = kDeserializePacket.GetPacket<GS_QUEST_CANCLE_ACK>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;
			if (kQuestManager != null)
			{
				string strQuestUnique = TKString.NEWString(rev.strQuestUnique);

				// The quest is removed from progress before NPCs are refreshed, so the NPC markers
				// reflect the cancellation.
				kQuestManager.CancleQuest(strQuestUnique);
				NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();

				CQuest quest = NrTSingleton<NkQuestManager>.Instance.GetQuestByQuestUnique(strQuestUnique);
				if (quest != null)
				{
					string strQuestTitle = NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(quest.GetQuestCommon().strTextKey);
					string strText = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("4");
					string strMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, strText, "targetname", strQuestTitle);
				}

				//진행 중 퀘스트 목록 갱신 필요.
				RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
				// The right-side quest panel is refreshed and repositioned. The full quest list,
				// if it is open, switches to ongoing and expands its tree.
				if (dlg != null)
				{
					dlg.QuestUpdate();
					dlg.RePosition();
				}

				//퀘스트 목록 갱신.
				QuestList_DLG questList = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.QUESTLIST_DLG) as QuestList_DLG;

				if (questList != null)
				{
					questList.SetOnGoing();
					questList.ShowOnGoing();
					questList.ExpandTree();
				}

				if (NrTSingleton<NkAdventureManager>.Instance.IsAcceptQuest() == true)
				{
				}

				// 알림 갱신.
				NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
				NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.ADVENTURE);

	            TsAudioManager.Instance.AudioContainer.RequestAudioClip("UI_SFX", "QUEST", "CANCEL",
	                NrAudioClipDownloaded.OnEventAudioClipDownloadedImmedatePlay);
				// Quest monster effects are deleted after a cancel, as they are after a group
				// reset.
				NrTSingleton<NkCharManager>.Instance.DeleteQuestMonsterEffect();

			}

		}

		#endregion

		#region 퀘스트 초기화
		/// <summary>
		/// 퀘스트 그룹 리셋 되었음.
		/// </summary>
		public static void GS_QUEST_GROUP_RESET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_QUEST_GROUP_RESET_ACK rev = kDeserializePacket.GetPacket<GS_QUEST_GROUP_RESET_ACK>();
			// An unknown group unique ends the handler without touching state or UI.
			CQuestGroup group = NrTSingleton<NkQuestManager>.Instance.GetQuestGroupByGroupUnique(rev.i32GroupUnique);
			if (group == null)
				return;

			// byReset, the current grade and the cleared flag are written into the group before
			// NPCs and the quest panel are refreshed.
			NrTSingleton<NkQuestManager>.Instance.SetResetQuestGroup(group, rev.i32GroupUnique, rev.byReset, rev.i32CurGrade, rev.bCleard);
	        NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();

			//진행 중 퀘스트 목록 갱신 필요.
			RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
			if (dlg != null)
			{
				dlg.QuestUpdate();
			}

			NrTSingleton<NkCharManager>.Instance.DeleteQuestMonsterEffect();
		}
		#endregion

		#region 캐릭터 발전도 읽기
		public static void GS_CHAR_REPUTE_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
		}

		#endregion

		#region 캐릭터 발전도 설정
		public static void GS_CHAR_REPUTE_SET_ACK(NkDeserializePacket kDeserializePacket)
		{
		}

		#endregion

	    public static void GS_SKIPQUEST_ACK(NkDeserializePacket kDeserializePacket)
	    {
			NrTSingleton<NkQuestManager>.Instance.Request = false;

			GS_SKIPQUEST_ACK rev = kDeserializePacket.GetPacket<GS_SKIPQUEST_ACK>();
			NkQuestManager kQuestManager = NrTSingleton<NkQuestManager>.Instance;

	        if (rev.Result != 0)
	        {
	            // A failure shows the raw result number in a normal message and changes no quest
	            // state.
	            Main_UI_SystemMessage.ADDMessage("SKIPQUEST FAILED Result :" + rev.Result, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
	        }
	        else
	        {
	            if (kQuestManager != null)
	            {
	                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1064"), SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);

	                string strQuestUnique = TKString.NEWString(rev.strQuestUnique);

	                // All eight slots of the group arrays are applied unconditionally, whatever
	                // values the unused slots hold.
	                for (int i = 0; i < 8; ++i)
	                {
	                    kQuestManager.GroupCompleteQuest(rev.I32CompleteGroupUnique[i], rev.byComplete[i]);
	                }

	                //보상표시
	                SKIPQUEST skipQuestData = NrTSingleton<SKIPQUEST_Manager>.Instance.GetSkipQuest(rev.i8Chapter);
	                if (skipQuestData != null)
	                {
						StringBuilder sb = new StringBuilder();
						string strText = string.Empty;
						// strText is passed by ref and rewritten by each ReplaceParam, so it is
						// appended after every call before it is reused.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1698"), "exp", skipQuestData.m_i64RewardExp);
						sb.Append(strText + "\n");
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1721"), "gold", skipQuestData.m_i64RewardMoney);
						sb.Append(strText + "\n");

						// Only reward slots with a positive item unique are listed, each preceded
						// by a blank line. With items in slots 0 and 3, two item lines appear.
						for (byte i = 0; i < 5; ++i)
						{
							if (skipQuestData.m_i32RewardItemUnique[i] > 0)
							{
								sb.Append("\n");
								NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strText, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3335"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(skipQuestData.m_i32RewardItemUnique[i]), "itemnum", skipQuestData.m_i32RewardItemNum[i]);
								sb.Append(strText);
							}
						}

						NrTSingleton<FormsManager>.Instance.ShowMessageBox(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3170"), sb.ToString(), eMsgType.SHOWCANCEL_LEFTALIGN);
	                }

	                // As in the completion handler, money is updated only for a positive value.
	                if (rev.i64CurrentMoney > 0)
	                {
	                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = rev.i64CurrentMoney;

	                }

					CQuest quest = NrTSingleton<NkQuestManager>.Instance.GetQuestByQuestUnique(strQuestUnique);

	                // 완료 받으면 무조건 리스트 갱신.
	                if (quest != null)
	                {
						// The skipped quest is taken out of the in-progress list with CancleQuest.
						// Group completion was already applied by the loop above.
						kQuestManager.CancleQuest(strQuestUnique);
						//진행 중 퀘스트 목록 갱신 필요.
						RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
						if (dlg != null)
						{
							dlg.QuestUpdate();
							dlg.InitClickTouch();
						}

						//퀘스트 목록 갱신.
						QuestList_DLG questList = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.QUESTLIST_DLG) as QuestList_DLG;

						if (questList != null)
						{
							questList.SetOnGoing();
							questList.ShowOnGoing();
						}
						
						if (NrTSingleton<FormsManager>.Instance.IsShow((int)G_ID.NPC_TALK_DLG) == false)
							NrTSingleton<NkQuestManager>.Instance.UpdateClientNpc();

	                    NrCharUser user = NrTSingleton<NkCharManager>.Instance.GetCharByCharUnique(rev.i16CharUnique) as NrCharUser;

	                    if (user != null)
	                    {
	                        if (rev.m_ui8IsRemoveSubCharacter == 1)
	                        {
	                            user.DeleteSubCharAll();
	                        }
	                    }

	                    if (quest.GetQuestCommon().szTellCompleteKey != string.Empty)
	                    {
	                        CQuestNpcTell kTell = new CQuestNpcTell();
	                        kTell.nCharKind = (int)quest.GetQuestCommon().i64EndTypeVal;
	                        kTell.szTextKey = quest.GetQuestCommon().szTellCompleteKey;
	                        kTell.bTellAll = quest.GetQuestCommon().bTellCompleteType;
	                        NrTSingleton<NkQuestManager>.Instance.EnqueueNpcTell(kTell);
	                    }

	                    if (NrTSingleton<NkAdventureManager>.Instance.IsAcceptQuest() == true)
	                    {
	                    }

	                    NrTSingleton<FiveRocksEventManager>.Instance.QuestComplete(strQuestUnique);

	                    if (NrTSingleton<NkQuestManager>.Instance.IsCompletedQuest("10108_040"))
	                    {
	                        NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.MATCH);
	                    }
	                }
					else
					{
						//진행 중 퀘스트 목록 갱신 필요.
						RightMenuQuestUI dlg = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm((int)G_ID.RIGHTMENU_QUEST_DLG);
						if (dlg != null)
						{
							dlg.QuestUpdate();
						}
					}

	                // The story challenge packets are considered only for chapter 1 skips.
	                if (rev.i8Chapter == 1)
	                {
	                    if (strQuestUnique.Contains("10104_050") == true)
	                    {
	                        NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_STORYMODE1);
	                    }

	                    if (strQuestUnique.Contains("10108_040") == true)
	                    {
	                        NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_STORYMODE2);
	                    }
	                }

	                // 알림 갱신.
	                NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.ADVENTURE);
					NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.ADVENTURE);

	                MenuIconDlg menuIconDlg = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.MENUICON_DLG) as MenuIconDlg;
	                if (menuIconDlg != null)
	                {
	                    menuIconDlg.ShowDownButton(true);
	                }

	                AdventureDlg dlgAdventure = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.ADVENTURE_DLG) as AdventureDlg;
	                if (dlgAdventure != null)
	                {
	                    // An open adventure dialog moves to its next page after a skip.
	                    dlgAdventure.ShowNextPage();
	                }

	                // The quest notice icon is turned on, and the mission bookmark notice is
	                // refreshed in addition to the adventure one.
	                NoticeIconDlg.SetIcon(ICON_TYPE.QUEST, true);

					NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.MISSION);
				}
	        }
	    }

		#region 동일 액트 않의 스테이지 전부 클리어시 별 개수 수신부
		public static void GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY rev = kDeserializePacket.GetPacket<GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY>();

			// Any non-success result is dropped silently, with no message and no state change.
			if (rev.i32Result != (int)PROTOCOL.RESULT_CODE.RESULT_SUCCESS_00)
			{
				return;
			}

			// An existing entry for this difficulty and group has its star count overwritten.
			// Otherwise a new entry is built from the packet and inserted under that difficulty.
			AdventureManager.ADVENTURE_CLEARSTAR_INFO starInfo = NrTSingleton<AdventureManager>.Instance.GetAdventureClearStarInfo((eADVENTURE_MODE)rev.ui8Difficulty, rev.i32QuestGroupUnique);

			if (starInfo != null)
				starInfo.i32ClearStar = rev.i32ClearStar;
			else
			{
				AdventureManager.ADVENTURE_CLEARSTAR_INFO info = new AdventureManager.ADVENTURE_CLEARSTAR_INFO();
				info.i32QuestGroupUnique = rev.i32QuestGroupUnique;
				info.i32ClearStar = rev.i32ClearStar;
				info.ui8Difficulty = rev.ui8Difficulty;
				NrTSingleton<AdventureManager>.Instance.InsertAdventureClearStarInfo((eADVENTURE_MODE)rev.ui8Difficulty, info);
			}

			AdventureDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.ADVENTURE_DLG) as AdventureDlg;

			if (dlg != null)
			{
				// The open adventure dialog re-reads star reward info so it reflects the new
				// count.
				dlg.GetStarRewardInfo();
			}

		}
		#endregion

		#region 스테이지 2챕터 이후 별 개수 받은 이후 응답부
		public static void GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK rev = kDeserializePacket.GetPacket<GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK>();

			if (rev.i32Result == (int)PROTOCOL.RESULT_CODE.RESULT_SUCCESS_00)
			{
				// The act is 1-based here: act 1 writes column 0 of the difficulty row. An act of
				// 0 or below would index outside the array.
				NrTSingleton<AdventureManager>.Instance.m_i32LastRewardStarCount[rev.ui8Difficulty,rev.i32Act-1] = rev.i32StarCount;

				AdventureDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.ADVENTURE_DLG) as AdventureDlg;

				if (dlg != null)
				{
					dlg.GetStarRewardInfo();
				}

				for (int i = 0; i < 10; i++)
				{
					// Slots with a non-positive count or item unique are skipped. Each remaining
					// slot loads a get-item form, and slot i is given index i+3, so slot 0 gets 3.
					if (rev.i32RewardItemNum[i] <= 0) continue;
					if (rev.i32RewardItemUnique[i] <= 0) continue;

					GetItemDlg getItemDlg = (GetItemDlg)NrTSingleton<FormsManager>.Instance.LoadGroupForm((int)G_ID.GET_ITEM_DLG, false);

					if (getItemDlg != null)
					{
						getItemDlg.SetItem(rev.i32RewardItemUnique[i], rev.i32RewardItemNum[i]);
						getItemDlg.SetIndex(i + 3);
					}
				}
			}
			else if (rev.i32Result == 100)
			{
				// Result 100 records the star count and refreshes the dialog but shows no item
				// forms.
				NrTSingleton<AdventureManager>.Instance.m_i32LastRewardStarCount[rev.ui8Difficulty, rev.i32Act - 1] = rev.i32StarCount;

				AdventureDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm((int)G_ID.ADVENTURE_DLG) as AdventureDlg;

				if (dlg != null)
				{
					dlg.GetStarRewardInfo();
				}
			}
			else if (rev.i32Result == 9780)
			{
				//스테이지 하드 별 {0} 개 이상 보상 이미 획득됨.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("633"), SYSTEM_MESSAGE_TYPE.QUICK_INFO_MSG);
			}
			else if (rev.i32Result == -10)
			{
				//보상 가능한 수준이 아님 
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("594"), SYSTEM_MESSAGE_TYPE.QUICK_INFO_MSG);
			}
			else
			{
				TsLog.LogError("실패");
			}
		}
		#endregion


		public static void GS_ADVENTURE_HARD_CLEAR_SET_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_ADVENTURE_HARD_CLEAR_SET_NFY rev = kDeserializePacket.GetPacket<GS_ADVENTURE_HARD_CLEAR_SET_NFY>() as GS_ADVENTURE_HARD_CLEAR_SET_NFY;
			if (rev == null)
				return;

			USER_ADVENTURE_PLAY_INFO info = new USER_ADVENTURE_PLAY_INFO();

			// The play info is copied field by field from the packet and then handed to the
			// player's character info.
			info.i32QuestUnique = rev.i32QuestUnique;
			info.ui8PlayCount = rev.ui8PlayCount;
			info.ui8Difficulty = rev.ui8Difficulty;
			info.ui8ResetCount = rev.ui8ResetCount;

			NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myChar == null)
			{
				return;
			}

			myChar.SetPlayerAdventure_PlayInfo(info);
		}

		public static void GS_ADVENTURE_CLEAR_PLAYINFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if (myChar == null)
			{
				return;
			}

			// All stored adventure play info on the player's character is cleared. The packet
			// contents are not read.
			myChar.ClearPlayerAdventure_PlayInfo();
		}
	}
}
