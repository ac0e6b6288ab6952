/*
 * Applies challenge, soldier-limit and event-attendance packets from the server to the player's
 * local state and open dialogs. Each handler pulls its fixed header with GetPacket, and some then
 * pull a counted run of records from the same deserializer. Challenge handlers read the player's
 * UserChallengeInfo from NkCharManager and return early if it is missing. They then change the
 * ChallengeManager notice list and redraw the quest icons and challenge dialogs.
 * GS_CHALLENGE_RENEW_ALLNFY loads every type at once, RENEW_NFY and AUTOREWARD_NFY update one
 * record, CLEAR_NFY resets a type, and REWARD_ACK records a claimed reward.
 */
using GAME;
using UnityEngine;
using UnityForms;
using System;
using PROTOCOL;
using PROTOCOL.GAME;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{
		#region new QUEST & Chalendge
		/// <summary>
		/// Stores one challenge's new value and reward state, then decides whether a reward tier
		/// has just become claimable. If so it adds a notice and raises that type's reward count.
		/// For the GOOGLE_ACHIVEMENT type it sends a score instead and returns early. In every
		/// other successful case it refreshes the quest icons and challenge dialogs.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_NFY nfy = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_NFY>();

			// If the player's info or challenge record does not exist yet, the update is dropped
			// without a message.
			NrMyCharInfo _char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (_char == null) return;

			UserChallengeInfo _user_challenge_info = _char.GetUserChallengeInfo();
			if (_user_challenge_info == null) return;

			// Updates of the RECOMMAND type stop here, before any record is stored or any dialog
			// is refreshed.
			if (nfy.i8Challenge_Type == (int)ChallengeManager.TYPE.RECOMMAND) return;

			if (nfy.i32Result == 0)
			{
				// This lookup runs before the new record is stored, so prev_reward below holds the
				// reward value from before this update.
				Challenge_Data _prev_challenge_data = _user_challenge_info.GetUserChallengeInfo(nfy.i8Challenge_Type, nfy.i16ChallengeUnique); // 이전에 수행했던 정보!

				// This stays 0 when the challenge has no earlier record.
				byte prev_reward = 0;
				if(_prev_challenge_data != null )
					prev_reward = _prev_challenge_data.ui8GetReward;

				// Notic요 처리
				Challenge_Data _temp = new Challenge_Data();
				// The new record takes the packet's value and reward as they are and is stored
				// under the packet's type, whether or not a table row exists.
				_temp.Set(nfy.i16ChallengeUnique, nfy.i16ChallengeValue, nfy.ui8GetReward);
				_user_challenge_info.SetUserChallengeInfo(nfy.i8Challenge_Type, _temp);

				//---------------------------------------------------------------
				// Google Achivement Set
				ChallengeTable _info = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(nfy.i8Challenge_Type, nfy.i16ChallengeUnique);
				// With no table row for this type and unique, the record is still stored, but only
				// the right-menu and challenge dialogs further down are refreshed.
				if (_info != null)
				{
					// This flag is set only when a tier has just become claimable, and it decides
					// whether the type's pending reward count rises by one.
					bool add_reward_count = false;

					// Achivement 일때 구글에 CHALLEGN_UNIQUE 값으로 VALUE 를 세팅해준다.
					if( nfy.i8Challenge_Type == (int)ChallengeManager.TYPE.GOOGLE_ACHIVEMENT )
					{
						// For an achievement with no earlier record, only the first tier's
						// condition count is checked. For example, with condition 10 and value 12,
						// the score 12 is sent once.
						if(_prev_challenge_data == null)
						{
							if( nfy.i16ChallengeValue >= _info.m_kRewardInfo[0].m_nConditionCount )
							{
								TsLog.LogError(" ========= Send Unique : {0} , Value : {1}" , nfy.i16ChallengeUnique , nfy.i16ChallengeValue );
								NrTSingleton<AchivementGoogleManager>.Instance.AchivementSetScore(nfy.i16ChallengeUnique , nfy.i16ChallengeValue);
							}
						}
						else 
						{
							// With an earlier record, the score is sent for every tier whose
							// condition count is above prev_reward and not above the new value.
							// The call can therefore repeat within a single update.
							for(short cnt=0; cnt<_info.m_kRewardInfo.Count; ++cnt)
							{
								if( prev_reward < _info.m_kRewardInfo[cnt].m_nConditionCount &&
								    nfy.i16ChallengeValue >= _info.m_kRewardInfo[cnt].m_nConditionCount )
								{
									TsLog.LogError(" ========= Send Unique : {0} , Value : {1} , Count: {2} " , nfy.i16ChallengeUnique , nfy.i16ChallengeValue , cnt );
									NrTSingleton<AchivementGoogleManager>.Instance.AchivementSetScore( nfy.i16ChallengeUnique , nfy.i16ChallengeValue );
								}
							}
						}
						// Achievement updates end here, so they skip the reward count, the icon
						// refresh and the right-menu and challenge dialog updates below.
						return;
					}
					else if( nfy.i8Challenge_Type == (int)ChallengeManager.TYPE.POPUP_DAILY ||
                         	 nfy.i8Challenge_Type == (int)ChallengeManager.TYPE.POPUP_PERIOD ) // Popup System 몰타임이벤트(이벤트 팝업) 말고는 보상 정보가 없다.
					{
					}
					else
					{
						if (nfy.i8Challenge_Type != (int)ChallengeManager.TYPE.RECOMMAND)
						{
							// Only the first matching tier is used, because both branches break
							// after inserting a notice. The inserted notice carries that tier's
							// index.
							for (short cnt = 0; cnt < _info.m_kRewardInfo.Count; cnt++)
							{
								// 보상받은 이력을 봐서 추가해줌
								if (_info.m_kRewardInfo.Count > 1) // 조건이 2개 이상인 ( 연속 출석... )
								{
									// Multi-tier example: conditions 1, 3 and 5 with ui8GetReward
									// 1 and value 3. Tier 0 fails because 1 is not below 1. Tier 1
									// passes because 1 < 3 and 3 >= 3, so the notice gets index 1.
									if (nfy.ui8GetReward < _info.m_kRewardInfo[cnt].m_nConditionCount
										&& nfy.i16ChallengeValue >= _info.m_kRewardInfo[cnt].m_nConditionCount)
									{
										add_reward_count = true;
										NrTSingleton<ChallengeManager>.Instance.InsertNotice(nfy.i16ChallengeUnique, cnt);// 알림에 넣어줌...
										break;
									}
								}
								else // 조건 1개 ( 이벤트, 일일... )
								{
									// Single-tier example: condition 5 with value 7 and
									// ui8GetReward 0 inserts a notice with index 0. Once the
									// reward byte is non-zero, no notice is added.
									if (_info.m_kRewardInfo[cnt].m_nConditionCount <= nfy.i16ChallengeValue && nfy.ui8GetReward == 0)
									{
										add_reward_count = true;
										NrTSingleton<ChallengeManager>.Instance.InsertNotice(nfy.i16ChallengeUnique, cnt);// 알림에 넣어줌...
										break;
									}
								}
							}
						}
						else
						{
							// 추천 퀘스트 인경우에는 다음퀘스트가 열려졌으면 바로 보상받을 수 있게해준다.
							ChallengeTable beforeInfo = null;
							
							beforeInfo = NrTSingleton<ChallengeManager>.Instance.GetRecommandBeforQuest(nfy.i16ChallengeUnique);
							
							if (beforeInfo != null)
							{
								Challenge_Data _data = _user_challenge_info.GetUserChallengeInfo(beforeInfo.m_nType, beforeInfo.m_nUnique); // 이전에 수행했던 정보!
								if (_data != null && _data.ui8GetReward == 1 && _info.m_kInfo.m_nConditionCount <= nfy.i16ChallengeValue)
								{
									add_reward_count = true;
									NrTSingleton<ChallengeManager>.Instance.InsertNotice(nfy.i16ChallengeUnique, 0);// 알림에 넣어줌...
								}
							}
						}
						
						// Add Notice Icon!!
						if (add_reward_count)
						{
							// The count rises by at most one per update, because each loop stops
							// after its first match.
							_user_challenge_info.SetAddRewardCount(nfy.i8Challenge_Type, 1);
						}

						//=====================================================================
						// 내정보 메뉴 아이콘 갱신
						_user_challenge_info.GetRewardCount();

						{
							// The character-info dialog is only touched if it already exists,
							// because GetForm may return null.
							MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
							if (dlg != null)
							{
								dlg.SetQuestMenuIcon();
							}
						}
					}
				}

				//=====================================================================
				// 우측 임시메뉴(?) 아이콘 갱신
				RightMenuQuestUI quest = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
				// Unlike the other dialogs, this one is fetched with LoadForm and then cast
				// directly. The null check guards its QuestUpdate call.
				if (quest != null)
				{
					quest.QuestUpdate();
				}

				// 도전과제 업데이트...
				{
					// Each dialog call takes the packet's type cast to ChallengeManager.TYPE, so
					// only that type's toolbar, notice marks and text are redrawn.
					Challenge_Renewal_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
					if (dlg != null)
                    {
                        dlg.SetToolBarData((ChallengeManager.TYPE)nfy.i8Challenge_Type);// 도전과제 아이콘(다중창 알림)
                        dlg.SetNotice((ChallengeManager.TYPE)nfy.i8Challenge_Type);// 도전과제 아이콘(내부UI 알림)
                        dlg.SetNoticeText((ChallengeManager.TYPE)nfy.i8Challenge_Type);// 문구 처리
					}

					// The event challenge dialog is refreshed only while it is shown, not merely
					// when it exists.
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHALLENGE_DLG))
					{
						NewEventChallenge_DLG ndlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_DLG) as NewEventChallenge_DLG;
						if( ndlg != null )
						{
							ndlg.SetToolBarData((ChallengeManager.TYPE)nfy.i8Challenge_Type);// 새로운 이벤트 도전과제 아이콘(다중창 알림)
						}
					}
				}
			}
			else
			{
				// On failure nothing is stored. The message is a notify text with the raw result
				// code appended; for example, a result of -5 appends "-5".
				string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + nfy.i32Result.ToString();
				Main_UI_SystemMessage.ADDMessage(sMsg);
			}
		}
		/// <summary>
		/// Resets one challenge type on the client, empties the notice list and redraws every
		/// dialog that shows challenge state, including the event popup's challenge data.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_CLEAR_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_CLEAR_NFY nfy = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_CLEAR_NFY>();

			NrMyCharInfo _char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (_char == null) return;

			UserChallengeInfo _user_challenge_info = _char.GetUserChallengeInfo();
			if (_user_challenge_info == null) return;

			// A type of 0 or below is ignored entirely, with no message.
			if (nfy.i8Challange_Type > 0)
			{
				// The type's records are cleared first. The following ClearNotice call then drops
				// every notice of every type, and later RENEW_NFY updates insert notices again.
				_user_challenge_info.SetUserChallengeClear(nfy.i8Challange_Type); // Clear 처리만 해주고 있어도 다시 갱신한다.

				// Notice리스트 갖고 있지 말고 새로 갱신
				NrTSingleton<ChallengeManager>.Instance.ClearNotice(); // 일단 그냥 완전 지움!
				
				// 내정보 메뉴 아이콘 갱신
				_user_challenge_info.GetRewardCount();

				{
					Challenge_Renewal_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
					if (dlg != null)
					{
						dlg.SetToolBarData((ChallengeManager.TYPE)nfy.i8Challange_Type);// 도전과제 아이콘(다중창 알림)
						dlg.SetNotice((ChallengeManager.TYPE)nfy.i8Challange_Type);// 도전과제 아이콘(내부UI 알림)
						dlg.SetNoticeText((ChallengeManager.TYPE)nfy.i8Challange_Type);// 문구 처리
					}
				
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHALLENGE_DLG))
					{
						NewEventChallenge_DLG ndlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_DLG) as NewEventChallenge_DLG;
						if( ndlg != null )
						{
							ndlg.SetToolBarData((ChallengeManager.TYPE)nfy.i8Challange_Type);// 새로운 이벤트 도전과제 아이콘(다중창 알림)
						}
					}
				}

				{
					// The event popup dialog is told to drop its challenge data, so it does not
					// keep showing records that were just cleared.
					EventPopUp_Dlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_POPUP_DLG) as EventPopUp_Dlg;
					if (dlg != null)
					{
						dlg.ClearChallengeData();
					}
				}

				{
					MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
					if (dlg != null)
					{
						// The quest menu icon is redrawn after GetRewardCount has run on the
						// cleared records.
						dlg.SetQuestMenuIcon();
					}
				}

				//=====================================================================
				// 우측 임시메뉴(?) 아이콘 갱신
				RightMenuQuestUI quest = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
				if (quest != null)
				{
					quest.QuestUpdate();
				}
			}
		}
		/// <summary>
		/// Loads the full challenge list at once. A header carries one count per type, and the
		/// records follow in a fixed section order. Each record is stored under its section's type
		/// with no notice handling, and the data is then marked loaded.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_ALLNFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_ALLNFY all_nfy = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_ALLNFY>();

			NrMyCharInfo _char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			if (_char == null) return;

			UserChallengeInfo _user_challenge_info = _char.GetUserChallengeInfo();
			if (_user_challenge_info == null) return;

			int i = 0;

			// Each GetPacket call takes the next record, so the recommended records are still read
			// and thrown away. Without this, the daily section would start at the wrong record.
			for( i=0; i<all_nfy.i8Recommend_Count; ++i ) // 추천 갯수 (몬스터 추천탭 때문에 압력해제 시 10개 전송)
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
			}
			
			//=============================================================
			for( i=0; i<all_nfy.i8Daily_Count; ++i )
			{
				// The loops must run in exactly the order the records were written: daily, weekly,
				// monthly, continue, event, achievement, popup period, popup daily, then guide.
				// Swapping two loops would file every later record under the wrong type.
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.DAILY, _tmp);	// NOTI 처리
			}
			
			for( i=0; i<all_nfy.i8Weeky_Count; ++i )
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.WEEKLY, _tmp);	// NOTI 처리
			}
			
			for( i=0; i<all_nfy.i8Monthly_Count; ++i )
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.MONTHLY, _tmp); // NOTI 처리
			}
			
			for( i=0; i<all_nfy.i8Continue_Count; ++i )
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.CONTINUE, _tmp); // NOTI 처리
			}
			
			for( i=0; i<all_nfy.i8Event_Count; ++i )
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.EVENT, _tmp); // NOTI 처리
			}
			
			//=============================================================
			for( i=0; i<all_nfy.i8Google_Count; ++i )
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				// Achievement records are only stored here. No score is sent and no notice is
				// added while the full list loads.
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.GOOGLE_ACHIVEMENT, _tmp);
			}

			for (i = 0; i < all_nfy.i8PopupPeriod_Count; ++i)
            {
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.POPUP_PERIOD, _tmp);// 초기화
			}

			for (i = 0; i < all_nfy.i8PopupDaily_Count; ++i)
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.POPUP_DAILY, _tmp);// 초기화
			}
			
			//=============================================================

			for (i = 0; i < all_nfy.i8Guide_Count; ++i)
			{
				Challenge_Data _tmp = kDeserializePacket.GetPacket<Challenge_Data>();
				_user_challenge_info.SetUserChallengeInfo((int)ChallengeManager.TYPE.GUIDE, _tmp);// 초기화
			}

			// The flag is set only after every section has been read. The record count is then run
			// once over the complete data.
			_user_challenge_info.SetLoadData(true);	// 툴팁 메세지 공백시간 감안!
			_user_challenge_info.GetRewardCount();
		}

		/// <summary>
		/// Records a reward the player has just claimed. It updates the record and clears that
		/// challenge's notice, refreshes the dialogs, and shows item and point messages. It then
		/// opens any UI the table names for the reward. Failures are mapped to one of three notify
		/// texts by result code.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_REWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_REWARD_ACK ack = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_REWARD_ACK>();

			#region LOG
			// These details are logged only when running inside the Unity editor.
			if (Application.isEditor)
			{
				TsLog.LogWarning(" Result : " + ack.i32Result + " Item "+ ack.i32ItemUnique + " : " + ack.i32ItemNum +" , AC "+ ack.i8Challenge_Reward );
				TsLog.LogWarning(" Type : " + ack.i8Challenge_Type  + " Item "+ ack.i16ChallengeUnique + " : " + ack.i8Challenge_Reward );
			}
			#endregion  // LOG

			if (ack.i32Result == 0)
			{
				NrMyCharInfo _char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (_char == null) return;

				UserChallengeInfo _user_challenge_info = _char.GetUserChallengeInfo();
				if (_user_challenge_info == null) return;

				// A successful RECOMMAND or GOOGLE_ACHIVEMENT reward stops here, so none of the
				// refreshes or messages below run for those types.
				if (ack.i8Challenge_Type == (byte)ChallengeManager.TYPE.RECOMMAND ||
				    ack.i8Challenge_Type == (byte)ChallengeManager.TYPE.GOOGLE_ACHIVEMENT)
					return; // 1이랑 google은 목록만 갖고 있어서 보상 갯수가 없음...

				// The claimed reward index goes to UserChallengeInfo before any counts or icons
				// are recomputed.
				_user_challenge_info.GetUserChallengeReward(ack.i8Challenge_Type, ack.i16ChallengeUnique, ack.i8Challenge_Reward);

				// The CONTINUE type needs an extra count update for this unique.
				if (ack.i8Challenge_Type == (int)ChallengeManager.TYPE.CONTINUE)
					_user_challenge_info.GetContinueRewardCount(ack.i8Challenge_Type, ack.i16ChallengeUnique);
				
				// This empties every notice, not only this challenge's notices.
				NrTSingleton<ChallengeManager>.Instance.ClearNotice(); // 일단 그냥 완전 지움!

				//=====================================================================
				// 내정보 메뉴 아이콘 갱신
				_user_challenge_info.GetRewardCount();
				
				{
					Challenge_Renewal_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_RENEWAL_DLG) as Challenge_Renewal_DLG;
					if (dlg != null)
					{
						dlg.SetToolBarData((ChallengeManager.TYPE)ack.i8Challenge_Type);// 도전과제 아이콘(다중창 알림)
						dlg.SetNotice((ChallengeManager.TYPE)ack.i8Challenge_Type);// 도전과제 아이콘(내부UI 알림)
						dlg.SetNoticeText((ChallengeManager.TYPE)ack.i8Challenge_Type);// 문구 처리
					}

					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.CHALLENGE_DLG))
					{
						NewEventChallenge_DLG ndlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.CHALLENGE_DLG) as NewEventChallenge_DLG;
						if( ndlg != null )
						{
							ndlg.SetToolBarData((ChallengeManager.TYPE)ack.i8Challenge_Type);// 새로운 이벤트 도전과제 아이콘(다중창 알림)
						}
					}
				}

				{
					// The character-info quest icon is redrawn here, after the reward count has
					// been recomputed.
					MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
					if (dlg != null)
					{
						dlg.SetQuestMenuIcon();
					}
				}
				
				//=====================================================================
				// 우측 임시메뉴(?) 아이콘 갱신
				{
					RightMenuQuestUI quest = (RightMenuQuestUI)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RIGHTMENU_QUEST_DLG);
					if (quest != null)
					{
						quest.QuestUpdate();
					}
				}

				// The claimed challenge's notice is removed by its unique.
				NrTSingleton<ChallengeManager>.Instance.DeleteNotice(ack.i16ChallengeUnique); // 리스트에서 삭제!
				
				// The item message needs both a positive unique and a positive amount. The item
				// name comes from ItemManager and fills the itemname and count parameters.
				if (ack.i32ItemUnique > 0 && ack.i32ItemNum > 0)
				{
					string sMsg = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
					                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("157") // 보상으로 %itemname %count개를 획득하였습니다.
					                                                , "itemname"
					                                                , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(ack.i32ItemUnique)
					                                                , "count"
					                                                , ack.i32ItemNum);
					Main_UI_SystemMessage.ADDMessage(sMsg);
				}

				// Points are reported separately, so one acknowledgement can show both an item
				// message and a point message.
				if (ack.i64RewardACPoint > 0)
				{
					string sMsg = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
					                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1031") // 보상으로 %itemname %count개를 획득하였습니다.
					                                                , "itemname"
					                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3784") //명예
					                                                , "count"
					                                                , ack.i64RewardACPoint);
					Main_UI_SystemMessage.ADDMessage(sMsg);
				}

				// Reward OpenUI
                ChallengeTable data = NrTSingleton<ChallengeManager>.Instance.GetChallengeTable(ack.i8Challenge_Type, ack.i16ChallengeUnique);
				// The reward's open-UI setting and unique come from the same table row that is
				// keyed by the packet's type and unique.
				NrTSingleton<ChallengeManager>.Instance.GetChallengeRewardOpenUi(data.m_szRewardOpenUI, data.m_nUnique);

				
				if (ack.i8Challenge_Type == (int)ChallengeManager.TYPE.RECOMMAND)
				{
					ChallengeTable gift = null;
					
					if (_char.GetLevel() >= 20)
					{
						gift = NrTSingleton<ChallengeManager>.Instance.GetRecommandBeforQuest(1550);
						
						if (gift != null)
						{
							if (gift.m_nUnique == ack.i16ChallengeUnique)
							{
								NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_LEVEL20);
							}
						}
					}
					
					if (_char.GetLevel() >= 30)
					{
						gift = NrTSingleton<ChallengeManager>.Instance.GetRecommandBeforQuest(1551);
						
						if (gift != null)
						{
							if (gift.m_nUnique == ack.i16ChallengeUnique)
							{
								NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_LEVEL30);
							}
						}
					}
					
					if (_char.GetLevel() >= 50)
					{
						gift = NrTSingleton<ChallengeManager>.Instance.GetRecommandBeforQuest(1552);
						
						if (gift != null)
						{
							if (gift.m_nUnique == ack.i16ChallengeUnique)
							{
								NrTSingleton<ChallengeManager>.Instance.SendSuccessPacket(ChallengeManager.eCHALLENGECODE.CHALLENGECODE_LEVEL50);
							}
						}
					}
				}

				// The new-event main dialog is refreshed only when that feature is enabled and the
				// dialog is shown.
				if( NrTSingleton<ContentsLimitManager>.Instance.IsNewEvent() )
				{
					// 새로운 이벤트 아이콘 갱신 ( 보상시...  )
					if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.NEWEVENT_MAIN_DLG))
					{
						NewEventMain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEVENT_MAIN_DLG) as NewEventMain_DLG;
						if ( dlg != null )
						{
							dlg.Set_EventTitle();
							dlg.Add_PeriodEvent();
						}
					}
				}

			}
			else
			{
				// The result codes listed together all show one notify text followed by the code,
				// -20 shows its own text without the code, and every other code falls to the
				// generic text plus the code.
				switch(ack.i32Result)
				{
					case -26:
					case -24:
					case -22:
					case -66:
					case -64:
					case -62:
					case -56:
					case -54:
					case -52:
					case -46:
					case -44:
					case -42:
					case -36:
					case -34:
					case -32:
					case -16:
					case -14:
					case -12:
													{
														string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("919") + ack.i32Result.ToString();
														Main_UI_SystemMessage.ADDMessage(sMsg);
													}
													break;
					// This is the only failure case whose message does not include the result
					// code.
					case -20:
													Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("633"));
													break;
					// This is the same generic form used by the other handlers' failure branches.
					default:
													{
														string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + ack.i32Result.ToString();
														Main_UI_SystemMessage.ADDMessage(sMsg);
													}
					break;
				}
			}
		}
		/// <summary>
		/// Shows a message only when the result is non-zero. A successful result changes nothing on
		/// the client.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_RECOMMAND_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_RECOMMAND_ACK ack = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_RECOMMAND_ACK>();
			
			if (ack.i32Result != 0)
			{
				// 실제 보상 지급에 실패 해야 메세지로 보여줌...
				string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + ack.i32Result.ToString();
				Main_UI_SystemMessage.ADDMessage(sMsg);
			}
		}
		/// <summary>
		/// Replaces the knights manager's soldier limit list with the records in this packet, then
		/// re-initialises the knight chain dialog if it exists.
		/// </summary>
		public static void GS_SOLDIER_LIMIT_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_SOLDIER_LIMIT_INFO_GET_ACK ack = kDeserializePacket.GetPacket<GS_SOLDIER_LIMIT_INFO_GET_ACK>();

			// Clearing first means the list afterwards holds exactly i16Count records. A count of
			// 0 leaves it empty.
			NrTSingleton<NrKnightsManager>.Instance.Clear_SoldierLimitInfo();

			for( int i = 0; i < ack.i16Count; ++i )
			{
				// Each record is the next one read from the same deserializer after the header.
				SOLGUIDE_DATA _data = kDeserializePacket.GetPacket<SOLGUIDE_DATA>();
				NrTSingleton<NrKnightsManager>.Instance.Add_SoldierLimitInfo( _data );
			}

			// The dialog's Set_Init call runs after all records are added, so it sees the full
			// list.
			KnightsChain_DLG dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KNIGHT_CHAIN_DLG) as KnightsChain_DLG;
			if( dlg != null )
				dlg.Set_Init();
		}

		/// <summary>
		/// Stores the record of a challenge whose reward the server granted on its own, then
		/// reports the main and secondary reward items. For the GOOGLE_ACHIVEMENT type only a mail
		/// notice is shown.
		/// </summary>
		public static void GS_CHALLENGE_RENEW_AUTOREWARD_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_CHALLENGE_RENEW_AUTOREWARD_NFY nfy = kDeserializePacket.GetPacket<GS_CHALLENGE_RENEW_AUTOREWARD_NFY>();

			// This packet's result, values, items and mail types are logged only inside the
			// editor.
			if (Application.isEditor)
			{
				TsLog.LogWarning(" Result : " + nfy.i32Result );
				TsLog.LogWarning(" Unique : " + nfy.i16ChallengeUnique + " Value : " + nfy.i16Challenge_value + " Reward : " + nfy.i8Challenge_Reward );
				TsLog.LogWarning(" Item : " + nfy.i32ItemUnique + " Num : " + nfy.i32ItemNum + " mail : " + nfy.i32MailType );
				TsLog.LogWarning(" Item : " + nfy.i32SubItemUnique + " Num : " + nfy.i32SubItemNum + " mail : " + nfy.i32SubMailType );
			}
			
			if (nfy.i32Result == 0)
			{
				NrMyCharInfo _char = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
				if (_char == null) return;
				
				UserChallengeInfo _user_challenge_info = _char.GetUserChallengeInfo();
				if (_user_challenge_info == null) return;

				// The record is stored before any message is built, and it is stored under the
				// packet's type for every type, including GOOGLE_ACHIVEMENT.
				Challenge_Data _temp = new Challenge_Data();
				_temp.Set(nfy.i16ChallengeUnique, nfy.i16Challenge_value, nfy.i8Challenge_Reward);
				_user_challenge_info.SetUserChallengeInfo(nfy.i8Challange_Type, _temp);



				if (nfy.i8Challange_Type == (int)ChallengeManager.TYPE.GOOGLE_ACHIVEMENT) // 구글 업적은 메일로 처리한다.
				{
					// The mail notice appears only when the main item has a positive unique and a
					// positive amount.
					if (nfy.i32ItemUnique > 0 && nfy.i32ItemNum > 0)
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1091")); // 보상을 메일로 지급했습니다
					}
				}
				else
				{
					// Each message requires a positive unique and a positive amount, so the main
					// item and the secondary item are reported independently and either one can be
					// shown alone.
					if (nfy.i32ItemUnique > 0 && nfy.i32ItemNum > 0)
					{
						// 받은 보상품을 바로 아이템의 이름을 이용해서 출력합니다.
						string sMsg = string.Empty;
						
						if( nfy.i32MailType < 0 ) // 음수면 떨어지고 그 이외에는 메일
						{
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
							                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("625") // 보상으로 %itemname %count개를 획득하였습니다. 바닥확인
							                                                , "itemname"
							                                                , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nfy.i32ItemUnique)
							                                                , "count"
							                                                , nfy.i32ItemNum);
						}
						else // 메일로
						{
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
							                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("625") // 보상으로 %itemname %count개를 획득하였습니다. 바닥확인
							                                                , "itemname"
							                                                , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nfy.i32ItemUnique)
							                                                , "count"
							                                                , nfy.i32ItemNum);
						}
						
						Main_UI_SystemMessage.ADDMessage(sMsg);
					}
					
					// The secondary item's message is added after the main item's message, so it
					// appears second when both are present.
					if (nfy.i32SubItemUnique > 0 && nfy.i32SubItemNum > 0)
					{
						// 받은 보상품을 바로 아이템의 이름을 이용해서 출력합니다.
						string sMsg = string.Empty;
						
						if( nfy.i32SubMailType > 0 )
						{
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
							                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("625") // 보상으로 %itemname %count개를 획득하였습니다. 바닥확인
							                                                , "itemname"
							                                                , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nfy.i32SubItemUnique)
							                                                , "count"
							                                                , nfy.i32SubItemNum);
						}
						else
						{
							NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg
							                                                , NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("625") // 보상으로 %itemname %count개를 획득하였습니다. 바닥확인
							                                                , "itemname"
							                                                , NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nfy.i32SubItemUnique)
							                                                , "count"
							                                                , nfy.i32SubItemNum);
						}
						
						Main_UI_SystemMessage.ADDMessage(sMsg);
					}
				}
			}
			else
			{
				// On failure the record is not stored and no item message is shown.
				string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + nfy.i32Result.ToString();
				Main_UI_SystemMessage.ADDMessage(sMsg);
			}
		}

        /// <summary>
        /// On success, records the event attendance reward the server confirmed and refreshes the
        /// character-info notice and the lobby event notice. On failure it posts the result code to
        /// the chat message area.
        /// </summary>
        public static void GS_CHARACTER_GET_EVENT_ATTENDANCE_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_CHARACTER_GET_EVENT_ATTENDANCE_ACK recv = kDeserializePacket.GetPacket<GS_CHARACTER_GET_EVENT_ATTENDANCE_ACK>();
            if( recv.i32Result == (int)PROTOCOL.eGAME_RESULT.GAME_RESULT_SUCCESS )
            {
                NrMyCharInfo cChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
                if (cChar != null)
                {
                    // A normal reward replaces LastEventAttendanceInfo. A PC-bang reward goes
                    // through SetSpecialEvnetAttendance. Any other reward type stores nothing, but
                    // the notices below are still refreshed.
                    switch ((eEVENT_ATTENDANCE_REWARD_TYPE)recv.i8RewardType)
                    {
                        case eEVENT_ATTENDANCE_REWARD_TYPE.REWARD_TYPE_NORMAL:
                            {
                                // A fresh object is assigned instead of editing the old one, so
                                // earlier references to the previous info still see the old
                                // values.
                                cChar.LastEventAttendanceInfo = new EVENT_ATTENDANCE();
                                cChar.LastEventAttendanceInfo.i8Seq = recv.i8Seq;
                                cChar.LastEventAttendanceInfo.i64RegData = recv.i64RegDate;
                                cChar.LastEventAttendanceInfo.i8EventType = recv.i8EventType;
                                cChar.LastEventAttendanceInfo.i8RewardType = recv.i8RewardType;
                            }
                            break;
                        case eEVENT_ATTENDANCE_REWARD_TYPE.REWARD_TYPE_PC_BANG:
                            {
                                // This info is filled in the same way as the normal case but is
                                // passed through a setter instead of being assigned to a field.
                                EVENT_ATTENDANCE vInfo = new EVENT_ATTENDANCE();
                                vInfo.i8Seq = recv.i8Seq;
                                vInfo.i64RegData = recv.i64RegDate;
                                vInfo.i8EventType = recv.i8EventType;
                                vInfo.i8RewardType = recv.i8RewardType;
                                cChar.SetSpecialEvnetAttendance(vInfo);
                            }
                            break;
                    }
                    MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
                    if (dlg != null)
                        dlg.SetCurrentNoticeUpdate();

                    // The lobby's EVENT notice is refreshed whether or not the dialog above
                    // exists.
                    NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
                }
                else
                {
                    // A missing player record is only logged, and no dialog is touched.
                    TsLog.LogError("Find Null : GS_CHARACTER_GET_EVENT_ATTENDANCE_ACK()");
                }
            }
            else
            {
                string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270") + recv.i32Result.ToString();
                // Unlike the challenge handlers, this failure message goes to the chatting message
                // type.
                Main_UI_SystemMessage.ADDMessage(sMsg, SYSTEM_MESSAGE_TYPE.CHATTING_MESSAGE);
            }
        }

        /// <summary>
        /// Applies an attendance record sent by a GM command. It has the same branches and
        /// refreshes as the acknowledgement handler, but it has no result code, so there is no
        /// failure path.
        /// </summary>
        public static void GS_CHARACTER_GMCOMMAND_EVENT_ATTENDANCE_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_CHARACTER_GMCOMMAND_EVENT_ATTENDANCE_NFY nfy = kDeserializePacket.GetPacket<GS_CHARACTER_GMCOMMAND_EVENT_ATTENDANCE_NFY>();
            NrMyCharInfo cChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
            if (cChar != null)
            {
                switch ((eEVENT_ATTENDANCE_REWARD_TYPE)nfy.i8RewardType)
                {
                    case eEVENT_ATTENDANCE_REWARD_TYPE.REWARD_TYPE_NORMAL:
                        {
                            cChar.LastEventAttendanceInfo = new EVENT_ATTENDANCE();
                            cChar.LastEventAttendanceInfo.i8Seq = nfy.i8Seq;
                            cChar.LastEventAttendanceInfo.i64RegData = nfy.i64RegDate;
                            cChar.LastEventAttendanceInfo.i8EventType = nfy.i8EventType;
                            cChar.LastEventAttendanceInfo.i8RewardType = nfy.i8RewardType;
                        }
                        break;
                    case eEVENT_ATTENDANCE_REWARD_TYPE.REWARD_TYPE_PC_BANG:
                        {
                            EVENT_ATTENDANCE vInfo = new EVENT_ATTENDANCE();
                            vInfo.i8Seq = nfy.i8Seq;
                            vInfo.i64RegData = nfy.i64RegDate;
                            vInfo.i8EventType = nfy.i8EventType;
                            vInfo.i8RewardType = nfy.i8RewardType;
                            cChar.SetSpecialEvnetAttendance(vInfo);
                        }
                        break;
                }
                MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
                if (dlg != null)
                    dlg.SetCurrentNoticeUpdate();

                NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
            }
            else
            {
                // The missing player record is logged under this handler's name, which separates
                // it from the acknowledgement handler's log.
                TsLog.LogError("Find Null : GS_CHARACTER_GMCOMMAND_EVENT_ATTENDANCE_NFY()");
            }
        }

		#endregion // new QUEST & Challenge
		
	}
}
