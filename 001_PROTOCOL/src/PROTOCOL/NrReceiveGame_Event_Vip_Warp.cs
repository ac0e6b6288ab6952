/*
 * Handles a group of server packets: table-reload results, event-hero lists, the burning-event
 * schedule, event rewards and info, user portraits, VIP data, consecutive attendance, forced
 * battle end and warp results. Each handler reads a typed header from the shared
 * NkDeserializePacket and then, where the header carries a count, reads that many fixed-type
 * records from the same stream, so the order of GetPacket calls must match what the server wrote.
 * The results go into singleton managers such as NrTable_BurnningEvent_Manager, NrTableVipManager
 * and NkCharManager. Afterwards, any affected form that FormsManager returns or reports as shown
 * is refreshed.
 */
using UnityEngine;
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using GAME;
using UnityForms;
using Teldetec.Framework.Stage;

namespace PROTOCOL
{
	partial class NrReceiveGame
	{		
		/// <summary>
		/// Builds one message and shows it two ways. On result 0 it fills the notify template with
		/// the decoded table name under the "ndtname" parameter. Any other result gives a plain
		/// "Reload Fail" text shown as a bad message.
		/// </summary>
		public static void GS_RELOAD_NDT_ACK( NkDeserializePacket kDeserializePacket )
		{
			GAME.GS_RELOAD_NDT_ACK kGS_RELOAD_NDT_ACK = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_RELOAD_NDT_ACK>();
			string sSystemMsg = string.Empty;
			if( kGS_RELOAD_NDT_ACK.i32Result == 0 )
			{
				// sSystemMsg starts empty and is filled through the ref parameter, using the
				// notify text as the template.
				NrTSingleton<CTextParser>.Instance.ReplaceParam( ref sSystemMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "291" )
					, "ndtname", TKString.NEWString(kGS_RELOAD_NDT_ACK.strNDT) );
				Main_UI_SystemMessage.ADDMessage( sSystemMsg );
			}
			else
			{
				sSystemMsg = string.Format( "Reload Fail {0}", TKString.NEWString(kGS_RELOAD_NDT_ACK.strNDT) );
				Main_UI_SystemMessage.ADDMessage( sSystemMsg, SYSTEM_MESSAGE_TYPE.BAD_MESSAGE );
			}

			// Both branches reach this line, so the chat entry under the "[RELOAD]" sender always
			// repeats whichever message was just shown.
			string sChatSender = "[RELOAD]";
			NrTSingleton<ChatManager>.Instance.PushMsg( CHAT_TYPE.SYSTEM, sChatSender, sSystemMsg, false );


		}

		#region EventHero Packet
		/// <summary>
		/// Replaces the whole event-hero table: the manager is cleared first, then
		/// i32EventHeroCount records are added. A count of 0 leaves the table empty. The renew
		/// dialog is still refreshed, so it shows the empty list.
		/// </summary>
		public static void GS_EVENTHERO_ALLDATA_NFY( NkDeserializePacket kDeserializePacket )
		{
			GS_EVENTHERO_ALLDATA_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<GS_EVENTHERO_ALLDATA_NFY>();
			// 이벤트 정보 초기화
			NrTSingleton<NrTableEvnetHeroManager>.Instance.EventHeroDataClear();
			// Each EVENT_HEROINFO is read straight after the header from the same stream. The loop
			// must consume exactly the count the server sent, or later reads would start at the
			// wrong offset.
			for( int i = 0; i < kPacket.i32EventHeroCount; ++i )
			{
				EVENT_HEROINFO kEventHero = kDeserializePacket.GetPacket<EVENT_HEROINFO>();
				NrTSingleton<NrTableEvnetHeroManager>.Instance.SetServerEventHero( kEventHero );
			}

			SolMilitaryGroupRenew_DLG SolRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			if ( null != SolRenewDlg )
				SolRenewDlg.RefreshSolList();

		}

		/// <summary>
		/// Adds to the event-hero table without clearing it, unlike the all-data handler. The renew
		/// dialog is refreshed only when at least one record arrived.
		/// </summary>
		public static void GS_EVENTHERO_ADDDATA_NFY( NkDeserializePacket kDeserializePacket )
		{
			GS_EVENTHERO_ADDDATA_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<GS_EVENTHERO_ADDDATA_NFY>();
			TsLog.LogWarning("!!! Event GS_EVENTHERO_ADDDATA_NFY == " + kPacket.i32EventHeroCount + string.Empty);

			// Records are read in a loop only after the header, as in the all-data handler, and
			// are passed to AddServerEventHero one at a time.
			for( int i = 0; i < kPacket.i32EventHeroCount; ++i )
			{
				EVENT_HEROINFO kEventHero = kDeserializePacket.GetPacket<EVENT_HEROINFO>();
				NrTSingleton<NrTableEvnetHeroManager>.Instance.AddServerEventHero( kEventHero );
			}

			if ( 0 < kPacket.i32EventHeroCount )
			{
				SolMilitaryGroupRenew_DLG SolRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if ( null != SolRenewDlg )
					SolRenewDlg.RefreshSolList();
			}
		}

		/// <summary>
		/// Mirrors the add handler, but each record is handed to DelServerEventHero. A zero count
		/// reads nothing and leaves the dialog alone.
		/// </summary>
		public static void GS_EVENTHERO_DELDATA_NFY( NkDeserializePacket kDeserializePacket )
		{
			GS_EVENTHERO_DELDATA_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<GS_EVENTHERO_DELDATA_NFY>();

			TsLog.LogWarning("!!! Event GS_EVENTHERO_DELDATA_NFY == " + kPacket.i32EventHeroCount + string.Empty);

			for( int i = 0; i < kPacket.i32EventHeroCount; ++i )
			{
				EVENT_HEROINFO kEventHero = kDeserializePacket.GetPacket<EVENT_HEROINFO>();
				NrTSingleton<NrTableEvnetHeroManager>.Instance.DelServerEventHero( kEventHero );
			}

			if ( 0 < kPacket.i32EventHeroCount )
			{
				SolMilitaryGroupRenew_DLG SolRenewDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
				if ( null != SolRenewDlg )
					SolRenewDlg.RefreshSolList();
			}

		}
		#endregion

		/// <summary>
		/// Batch form of mode 0 of GS_ADD_EVENT_TYPE_NFY. For each record it registers the event,
		/// may raise an alarm, and may refresh the daily dungeon dialog. The character-info notice,
		/// lobby notice and event dialog are then updated once for the whole batch after the loop.
		/// </summary>
		public static void GS_ADD_EVENT_TYPE_COUNT_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_ADD_EVENT_TYPE_COUNT_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ADD_EVENT_TYPE_COUNT_NFY>();
			TsLog.LogWarning("!!! Event GS_ADD_EVENT_TYPE_COUNT_NFY == " + kPacket.i32EventCount + string.Empty);

			for (int i = 0; i < kPacket.i32EventCount; ++i )
			{
				GS_ADD_EVENT_TYPE kAddData = kDeserializePacket.GetPacket<GS_ADD_EVENT_TYPE>();
				// 이벤트 등록
				NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.AddEvent(	kAddData.m_nEventInfoWeek, 
																				kAddData.m_nEventType, 
																				kAddData.m_nMoveNPC,
																				kAddData.m_nStartTime,
																				kAddData.m_nEndDurationTime,
																				kAddData.m_nMaxLimitCount,
																				kAddData.m_nLeftEventTime,
																				kAddData.m_nDay, 
																				kAddData.m_nWeek,
																				kAddData.m_nEventTitleText,														
																				kAddData.m_nEventExplainText,
																				kAddData.m_nRewardCount,
																				kAddData.m_nEventBanner,
																				kAddData.m_i16NewEventUnique );

				//최초 등록 시 0이면 푸쉬 진행.
				if( kAddData.m_nPushNotice == 0 )
				{
					//월드 데이트 완료시점에서
					if( kAddData.m_nEventType == (int)eBUNNING_EVENT.QUEST_DOUBLE_REWARD ||  kAddData.m_nEventType == (int)eBUNNING_EVENT.TODAY_HERO ||  kAddData.m_nEventType == (int)eBUNNING_EVENT.WORLD_START_EVENT)
					{
						// A missing character info skips only this record's alarm; later records
						// and the dialog and lobby updates after the loop still run.
						NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
						if( charInfo == null ) continue;

						bool bWorldData = false;
						// The alarm for these three event types is skipped only when the value in
						// character detail slot 5 is positive and NkQuestManager reports that
						// quest group as completed. For example, completeStep 0 leaves bWorldData
						// false, so the alarm is added.
						int completeStep = (int)charInfo.GetCharDetail(5);
						if( 0 < completeStep && NrTSingleton<NkQuestManager>.Instance.IsCompletedQuestGroup(completeStep) )
						{
							bWorldData = true;
						}

						// Records with m_nPushNotice other than 0 never reach this point and raise
						// no alarm, but they are still registered above.
						if( bWorldData == false )	AlarmManager.GetInstance().AddEventType(kAddData.m_nEventType,kAddData.m_nEventTitleText,kAddData.m_nEventExplainText);
					}
					else
					{
						AlarmManager.GetInstance().AddEventType(kAddData.m_nEventType,kAddData.m_nEventTitleText,kAddData.m_nEventExplainText);
					}					
				}

				// The daily dungeon dialog is reloaded only when it is shown. Its week comes from
				// the event manager after AddEvent has already run for this record.
				if(kAddData.m_nEventType == (int)eEVENT_TYPE.DAILY_DUNGEON)
				{
					if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DAILY_DUNGEON_MAIN_DLG))
					{
						DailyDungeon_Main_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILY_DUNGEON_MAIN_DLG) as DailyDungeon_Main_Dlg;
						if(kDlg != null)
						{
							sbyte EventWeek = (sbyte)NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventWeek();
							kDlg.SetBG();
							kDlg.SetBasicData(EventWeek,false);
						}
					}
				}
			}

			// Runs once after all records, including when i32EventCount is 0.
			MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
			if (null != dlg)
				dlg.SetCurrentNoticeUpdate();

			// 로비 아이콘 Update
			NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);

			//NewEvent_Dlg
			if ( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.EVENT_DLG) )
			{
				Event_Dlg eventdlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.EVENT_DLG) as Event_Dlg;
				if ( null != eventdlg )
				{	
					// The dialog's tab index is compared with tab-type values cast to eEVENT_TYPE.
					// Only the NOW and EVENT_TIME tabs send a new request; any other tab is left
					// as is.
					if( eventdlg.m_eCurrentTapIndex == (eEVENT_TYPE)eBUNNING_TAP_TYPE.NOW )
					{
						eventdlg.CurrentEventReq();
					}
					else if( eventdlg.m_eCurrentTapIndex == (eEVENT_TYPE)eBUNNING_TAP_TYPE.EVENT_TIME )
					{
						eventdlg.ScheduleEventReq();
					}
				}
			}
		}

		/// <summary>
		/// Single-event form. Mode 0 registers the event and works like one pass of the batch loop.
		/// Any other mode deletes the event unless the SEOLLAL attendance check below holds it
		/// back. The notice and dialog refreshes after the branch run in both modes.
		/// </summary>
		public static void GS_ADD_EVENT_TYPE_NFY( NkDeserializePacket kDeserializePacket )
		{
			PROTOCOL.GAME.GS_ADD_EVENT_TYPE_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_ADD_EVENT_TYPE_NFY>();

			if (kPacket.m_nMode == 0)
			{
				// 이벤트 등록
				NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.AddEvent(	kPacket.m_nEventInfoWeek, 
																				kPacket.m_nEventType, 
																				kPacket.m_nMoveNPC,
																				kPacket.m_nStartTime,
																				kPacket.m_nEndDurationTime,
																				kPacket.m_nMaxLimitCount,
																				kPacket.m_nLeftEventTime,
																				kPacket.m_nDay, 
																				kPacket.m_nWeek,
																				kPacket.m_nEventTitleText,														
																				kPacket.m_nEventExplainText,
																				kPacket.m_nRewardCount,
																				kPacket.i8EventBanner,
																				kPacket.i16NewEventUnique );

				if( kPacket.m_nPushNotice == 0 )
				{
					//월드 데이트 완료시점에서
					if( kPacket.m_nEventType == (int)eBUNNING_EVENT.QUEST_DOUBLE_REWARD ||  kPacket.m_nEventType == (int)eBUNNING_EVENT.TODAY_HERO ||  kPacket.m_nEventType == (int)eBUNNING_EVENT.WORLD_START_EVENT)
					{
						NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
						// Unlike the batch handler's continue, this return leaves the whole
						// method. The character-info, lobby and event-dialog updates below are
						// skipped for this packet.
						if( charInfo == null ) return;

						bool bWorldData = false;

						int completeStep = (int)charInfo.GetCharDetail(5);
						if( 0 < completeStep && NrTSingleton<NkQuestManager>.Instance.IsCompletedQuestGroup(completeStep) )
						{
							bWorldData = true;
						}

						if( bWorldData == false )	AlarmManager.GetInstance().AddEventType(kPacket.m_nEventType,kPacket.m_nEventTitleText,kPacket.m_nEventExplainText);
					}
					else
					{
						AlarmManager.GetInstance().AddEventType(kPacket.m_nEventType,kPacket.m_nEventTitleText,kPacket.m_nEventExplainText);
					}
				}

				if(kPacket.m_nEventType == (int)eEVENT_TYPE.DAILY_DUNGEON)
				{
					if(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.DAILY_DUNGEON_MAIN_DLG))
					{
						DailyDungeon_Main_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.DAILY_DUNGEON_MAIN_DLG) as DailyDungeon_Main_Dlg;
						if(kDlg != null)
						{
							sbyte EventWeek = (sbyte)NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventWeek();
							kDlg.SetBG();
							kDlg.SetBasicData(EventWeek,false);
						}
					}
				}
			}
			else
			{
				// Check set to true keeps the event. For example, a SEOLLAL attendance i8Seq of 3
				// against a last attendance of 7 sets Check, so nothing is deleted. A seq of 7 or
				// more leads to DeleteEvent.
				bool Check = false;

				if(kPacket.m_nEventType == (int)eEVENT_TYPE.SEOLLAL_EVENT)
				{
					EVENT_ATTENDANCE kEvent = null;

					// If there is no character info, kEvent stays null, Check stays false, and the
					// event is deleted.
					if(NrTSingleton<NkCharManager>.Instance.GetMyCharInfo()!=null)
						kEvent = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().GetSpecialEvnetAttendance(eEVENT_ATTENDANCE_REWARD_TYPE.SEOLLAL);

					if(kEvent != null)
					{
						if((int)kEvent.i8Seq < NrTSingleton<NrEventAttendanceManager>.Instance.GetLastEventAttendance(eBUNNING_EVENT.SEOLLAL_EVENT))
						{
							Check = true;
						}
					}
				}
				if(Check == false)
					NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.DeleteEvent(kPacket.m_nEventInfoWeek,kPacket.m_nEventType);
			}

			// The GALRAREX_BIG_CASH menu icon is only ever hidden here, when the manager no longer
			// holds an event of that type. This handler never shows it.
			MyCharInfoDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYCHARINFO_DLG) as MyCharInfoDlg;
			if (null != dlg)
			{
				dlg.SetCurrentNoticeUpdate();

				EVENT_INFO kInfo = NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.GetEventInfoFromType( (int)eBUNNING_EVENT.GALRAREX_BIG_CASH);
				if(kInfo == null)
				{
					dlg.SetMainMenuIconShow(eBUNNING_EVENT.GALRAREX_BIG_CASH,false);
				}
			}

			// 로비 아이콘 Update
			NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);

			//NewEvent_Dlg
			if ( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.EVENT_DLG) )
			{
				Event_Dlg eventdlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.EVENT_DLG) as Event_Dlg;
				if ( null != eventdlg )
				{	
					if( eventdlg.m_eCurrentTapIndex == (eEVENT_TYPE)eBUNNING_TAP_TYPE.NOW )
					{
						eventdlg.CurrentEventReq();
					}
					else if( eventdlg.m_eCurrentTapIndex == (eEVENT_TYPE)eBUNNING_TAP_TYPE.EVENT_TIME )
					{
						eventdlg.ScheduleEventReq();
					}
				}
			}
		}

		/// <summary>
		/// Accepts the packet without reading its contents or changing any state.
		/// </summary>
		public static void GS_RELOAD_EVENT_TYPE_NFY( NkDeserializePacket kDeserializePacket)
		{
		}

		/// <summary>
		/// Acts only on success, and only when the new-event content is enabled and its main dialog
		/// is shown. The dialog's title and period-event list are then rebuilt. A failed result
		/// changes nothing.
		/// </summary>
		public static void GS_GET_EVENT_REWARD_ACK( NkDeserializePacket kDeserializePacket )
		{
			GAME.GS_GET_EVENT_REWARD_ACK kPacket;
			kPacket = kDeserializePacket.GetPacket<GAME.GS_GET_EVENT_REWARD_ACK>();

			if ( kPacket.m_nResult == (int)eERROR.NONE )
			{
				if ( NrTSingleton<ContentsLimitManager>.Instance.IsNewEvent() && NrTSingleton<FormsManager>.Instance.IsShow( G_ID.NEWEVENT_MAIN_DLG ) )
				{
					NewEventMain_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.NEWEVENT_MAIN_DLG ) as NewEventMain_DLG;
					if ( null != kDlg )
					{
						kDlg.Set_EventTitle();
						kDlg.Add_PeriodEvent();
					}
				}
			}
		}

		/// <summary>
		/// Behaviour depends on m_nEventMode. CURRENTEVENT rebuilds the current-event table from
		/// m_nCount records. ALLEVENT rebuilds the refresh list. Any other mode reads no records.
		/// Afterwards the open event dialog is refreshed, and the first successful response also
		/// updates the lobby notice.
		/// </summary>
		public static void GS_GET_EVENT_INFO_ACK( NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_GET_EVENT_INFO_ACK kPacket;
			kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_GET_EVENT_INFO_ACK>();

			if( kPacket.m_nResult == (int)eERROR.NONE )
			{
                switch( kPacket.m_nEventMode )
                {
                    case (int)eEVENT_INFO_MODE.EVENTINFO_MODE_CURRENTEVENT:
                    {
				        // The array only holds records during the loop. Every record here takes
				        // the day and week from the header, not from its own data.
				        PROTOCOL.GAME.GS_GET_CURRENT_EVENT_LIST_ACK[] kAckData = new PROTOCOL.GAME.GS_GET_CURRENT_EVENT_LIST_ACK[kPacket.m_nCount];
					
				        // 테이블 초기화
				        NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.InitCurrentEventInfo();

				        for( int i = 0 ; i < kPacket.m_nCount ; i++ )
				        {
					        kAckData[i] = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_GET_CURRENT_EVENT_LIST_ACK>();
					        NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.AddEvent(	kAckData[i].m_nEventInfoWeek,
																					        kAckData[i].m_nEventType, 
																					        kAckData[i].m_nMoveNPC,
																					        kAckData[i].m_nStartTime,
																					        kAckData[i].m_nEndEventTime,
																					        kAckData[i].m_nMaxLimitCount,
																					        kAckData[i].m_nLeftEventTime,
																					        kPacket.m_nDay, 
                                                                                            kPacket.m_nWeek,
																					        kAckData[i].m_nTitleText,
																					        kAckData[i].m_nExplain,
																					        kAckData[i].m_nRewardCount,
																					        kAckData[i].m_nEventBanner, 
                                                                                            kAckData[i].m_i16NewEventUnique);
				        }
                    }
                    break;

                    case (int)eEVENT_INFO_MODE.EVENTINFO_MODE_ALLEVENT:
                    {
                        // The refresh list is reset before the loop, so after this response it
                        // holds exactly the m_nCount entries read here.
                        NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.InitEventReflash();

                        PROTOCOL.GAME.GS_GET_EVENT_LIST_ACK[] kAckData = new PROTOCOL.GAME.GS_GET_EVENT_LIST_ACK[kPacket.m_nCount];

                        for (int i = 0; i < kPacket.m_nCount; ++i)
                        {
                            kAckData[i] = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_GET_EVENT_LIST_ACK>();

                            BUNNING_EVENT_REFLASH_INFO kInfo = new BUNNING_EVENT_REFLASH_INFO();
                            // The raw type is cast to eBUNNING_EVENT with no range check, and is
                            // stored along with the time, limit, reward and text fields copied
                            // below.
                            kInfo.m_eEventType = (eBUNNING_EVENT)kAckData[i].m_eEventType;
                            kInfo.m_nStartTime = kAckData[i].m_nStartTime;
                            kInfo.m_nEndTime = kAckData[i].m_nEndTime;
                            kInfo.m_nLimitCount = kAckData[i].m_nLimitCount;
                            kInfo.m_nRewardCount = kAckData[i].m_nRewardCount;
                            kInfo.m_nTitleText = kAckData[i].m_nTitleText;
                            kInfo.m_nExplain = kAckData[i].m_nExplain;
                            NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.SetEventReflash(kInfo);
                        }
                    }
                    break;
                }

				// 신관련이면
				if ( NrTSingleton<ContentsLimitManager>.Instance.IsLimiteEvent() )
				{
					// 열려 있으면 최신으로
					if ( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.NEW_EVENTINFO_DLG) )
					{
						NewEventInfo_DLG kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEW_EVENTINFO_DLG) as NewEventInfo_DLG;
						if ( null != kDlg )
							kDlg.Refresh_EventInfo();
					}
				}
				else
				{
					// 이벤트정보창이 열려있다면 업데이트
					if ( NrTSingleton<FormsManager>.Instance.IsShow( G_ID.EVENT_DLG) )
					{
						Event_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm( G_ID.EVENT_DLG) as Event_Dlg;
						if ( null != kDlg )
						{
							// 모드 다르면 안넘어감
							switch( kPacket.m_nEventMode )
							{
								// Both known modes call the same refresh with the mode value. Any
								// other mode leaves the dialog untouched.
								case (int)eEVENT_INFO_MODE.EVENTINFO_MODE_CURRENTEVENT:
								kDlg.Refresh_EventInfo( kPacket.m_nEventMode );
								break;

								case (int)eEVENT_INFO_MODE.EVENTINFO_MODE_ALLEVENT:
								kDlg.Refresh_EventInfo( kPacket.m_nEventMode );
								break;
							}
						}
					}
				}

				// 테이블 로드 완료시 로비 노티스 초기화
				if ( !NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.IsEventLoad() )
				{
					// 로비 아이콘 Update
					NrTSingleton<NoticeManager>.Instance.Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS.EVENT);
					// After the first successful response the flag is set, so later responses skip
					// this lobby notice update.
					NrTSingleton<NrTable_BurnningEvent_Manager>.Instance.SetEventLoad(true);
				}
			}
		}


		#region GS_USER_PORTRAIT_NFY
		/// <summary>
		/// Completion callback for the portrait download requested below; it discards both the
		/// texture and the parameter.
		/// </summary>
		public static void ReqWebUserImageCallback(Texture2D txtr, object _param)
		{
			// Ignore
		}

		/// <summary>
		/// Handles three cases. The first is a login-time notice about the player's own portrait.
		/// The second is a later notice about their own portrait. The third is a notice about
		/// another person, which refreshes that person's cached image, friend entry and dialogs.
		/// Nothing happens when the player's character info is missing.
		/// </summary>
		public static void GS_USER_PORTRAIT_NFY(NkDeserializePacket kDeserializePacket)
		{
			GAME.GS_USER_PORTRAIT_NFY nfy = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_USER_PORTRAIT_NFY>();

			NrMyCharInfo myChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            if (myChar != null)
            {
				// The two own-portrait branches differ only in the flag passed to GetUserPortrait:
				// false at login time, true for later updates. Both act only on a success result.
				if( nfy.bLogInTime && myChar.m_PersonID == nfy.i64PersonID )
				{	// 게임접속시의 NFY이며 결과가 성공인 경우 ( Update와 다름 )
					if (nfy.i32Result == (int)eERROR.NONE)
					{
                        myChar.UserPortrait = true;
						myChar.GetUserPortrait(false);                        
					}
				}
				else if (myChar.m_PersonID == nfy.i64PersonID)
                {
					// 더이상 요청하지 않는다.
                    if (nfy.i32Result == (int)eERROR.NONE)
                    {
                        myChar.UserPortrait = true;
						myChar.GetUserPortrait(true);
                    }
                }
                else
                {
					// 이전 리스트 삭제

					string url = NrTSingleton<NkCharManager>.Instance.GetUserPortraitURL( nfy.i64PersonID );
					// The cached entry for the URL is removed first, then a new download of the
					// same URL is requested.
					Teldetec.Memory.WebFileCache.RemoveEventItem(url);
					Teldetec.Memory.WebFileCache.RequestImageWebFile(url, ReqWebUserImageCallback, null );

					// 친구에 있으면 업데이트
					USER_FRIEND_INFO kFriend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend( nfy.i64PersonID );
					if( kFriend != null )
					{
						// Marks the friend as having a portrait, only when the person is in the
						// friend list.
						kFriend.ui8UserPortrait = (byte)1;
					}
					
					// Each dialog is updated only when FormsManager reports that it exists through
					// IsForm.
					if(NrTSingleton<FormsManager>.Instance.IsForm(G_ID.COMMUNITYUI_DLG))
					{
						CommunityUI_DLG kGui = NrTSingleton<FormsManager>.Instance.GetForm(
							G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;			
						kGui.UpdateFriend(nfy.i64PersonID, true);
					}
						
					if(NrTSingleton<FormsManager>.Instance.IsForm(G_ID.OTHER_CHAR_DETAIL_INFO_DLG))
					{
						DLG_OtherCharDetailInfo kGui = NrTSingleton<FormsManager>.Instance.GetForm(
							G_ID.OTHER_CHAR_DETAIL_INFO_DLG) as DLG_OtherCharDetailInfo;
						kGui.UpsateSoldierList();
					}
				}
            }			
		}
		#endregion
		#region GS_VIP_ALLDATA_NFY
		// 만일 기간제랑 상시제가 변하면 계산 방식에도 영향을 주는데 그때 확인해야 한다.
		public static void GS_VIP_ALLDATA_NFY(NkDeserializePacket kDeserializePacket)
		{	
			// The content limit decides which record type is read, CHINA_VIP_INFODATA or
			// VIP_INFODATA, and which table is cleared and filled. The branch must match the
			// layout the server sent, or the reads misalign.
			GS_VIP_ALLDATA_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<GS_VIP_ALLDATA_NFY>();

			if ( NrTSingleton<ContentsLimitManager>.Instance.IsVipChina() )
			{
				// 데이터 정리
				NrTSingleton<NrTableVipManager>.Instance.ClearChinaVipInfo();

				for( int i = 0; i < kPacket.i8VipInfoCount; ++i )
				{
					CHINA_VIP_INFODATA kVipData = kDeserializePacket.GetPacket<CHINA_VIP_INFODATA>();
					NrTSingleton<NrTableVipManager>.Instance.AddChinaVipInfo(kVipData);
				}				
			}
			else
			{
	            // 데이터 정리
	            NrTSingleton<NrTableVipManager>.Instance.VipDataClear();

	            for( int i = 0; i < kPacket.i8VipInfoCount; ++i )
	            {
		            VIP_INFODATA kVipData = kDeserializePacket.GetPacket<VIP_INFODATA>();
		            NrTSingleton<NrTableVipManager>.Instance.AddVipInfo(kVipData);
	            }				
			}

			// With a count of 0 the tables stay cleared and the activity values are not touched.
			if ( 0 < kPacket.i8VipInfoCount )
			{
				// 기간제 상시제 계산식 불러오기
				// VIP User가 바뀌면 정보를 불러온다, 현재 한번만 될 가능성이 있음.
				if ( NrTSingleton<ContentsLimitManager>.Instance.IsWillSpend() )
				{
					NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
					if ( null != kMyChar )
					{
						// Activity time is set to the current time before SetActivityMax runs.
						// This happens only when the will-spend content is enabled and character
						// info exists.
						kMyChar.SetActivityTime( PublicMethod.GetCurTime() );
						kMyChar.SetActivityMax();
					}
				}
			}
		}
		#endregion

		#region GS_CONSECUTIVELY_ATTENDACNE_ACK
		/// <summary>
		/// Copies the four attendance fields into the character info when it exists, then
		/// reinitialises the attendance dialog. The main-menu notice is refreshed only when
		/// bGetReward is true. The log and dialog steps run even without character info.
		/// </summary>
		public static void GS_CONSECUTIVELY_ATTENDACNE_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CONSECUTIVELY_ATTENDACNE_ACK kPacket = kDeserializePacket.GetPacket<GS_CONSECUTIVELY_ATTENDACNE_ACK>();
			
			NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
			if(null != kMyChar)
			{
				kMyChar.ConsecutivelyattendanceTotalNum		= kPacket.i8TotalNum;
				kMyChar.ConsecutivelyattendanceCurrentNum	= kPacket.i8CurrentNum;
				kMyChar.ConsecutivelyattendanceReward		= kPacket.bGetReward;
				kMyChar.ConsecutivelyattendanceRewardType	= kPacket.i8RewardType;
			}

			TsLog.LogWarning("GS_CONSECUTIVELY_ATTENDACNE_NFY == {0} , {1} ,{2}, {3}",kPacket.i8TotalNum,kPacket.i8CurrentNum , kPacket.bGetReward, kPacket.i8RewardType);

			Normal_Attend_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NORMAL_ATTEND_DLG) as Normal_Attend_Dlg;
			if(null != kDlg)
			{
				kDlg.Init_Consecutively_Attend();
			}

			//리워드 여부에 따라 메뉴 아이콘 알림 표시
			if(kPacket.bGetReward)
			{
				MainMenuDlg kMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG) as MainMenuDlg;
				if(null != kMainDlg)
				{
					kMainDlg.Update_DailyChekcNotice();
				}
			}
		}
		#endregion

		#region GS_CONSECUTIVELY_ATTENDACNE_REWARD_ACK
		/// <summary>
		/// On success, every step is conditional on character info existing. Those steps are
		/// storing bReward, showing the reward message built from the item name and count, and
		/// refreshing the menu notice and attendance dialog. Any other result only shows a fixed
		/// notify message.
		/// </summary>
		public static void GS_CONSECUTIVELY_ATTENDACNE_REWARD_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_CONSECUTIVELY_ATTENDACNE_REWARD_ACK kPacket = kDeserializePacket.GetPacket<GS_CONSECUTIVELY_ATTENDACNE_REWARD_ACK>();

			if(kPacket.i32Result == (int)eERROR.NONE)
			{
				NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
				if(null != kMyChar)
				{
					kMyChar.ConsecutivelyattendanceReward = kPacket.bReward;

					//보상 아이템 메시지
					string systemMsg = string.Empty;
					// The "400" template has two parameters: the item name looked up from
					// i32RewardUnique, and the reward count.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref systemMsg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("400"),
										"itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kPacket.i32RewardUnique), "count", kPacket.i32RewardNum);
					Main_UI_SystemMessage.ADDMessage(systemMsg, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);

					//메뉴 아이콘 알림 갱신
					MainMenuDlg kMainDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MAINMENU_DLG) as MainMenuDlg;
					if(null != kMainDlg)
					{
						kMainDlg.Update_DailyChekcNotice();
					}

					//누적 로그인 창 갱신
					Normal_Attend_Dlg kDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NORMAL_ATTEND_DLG) as Normal_Attend_Dlg;
					if(null != kDlg)
					{
						kDlg.Init_Consecutively_Attend();
					}
				}
			}
			else
			{
				//실패 시스템 메시지
				string systemMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("214");
				Main_UI_SystemMessage.ADDMessage(systemMsg, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE);
			}
		}
		#endregion

		/// <summary>
		/// Each of the four listed room types shows the same notify message. For adventure rooms
		/// the repeat battle is closed first; for exploration rooms auto battle is switched off
		/// first. Any other room type is ignored.
		/// </summary>
		public static void GS_BATTLE_END_NFY(NkDeserializePacket kDeserializePacket)
		{
			PROTOCOL.GAME.GS_BATTLE_END_NFY kPacket;
			kPacket = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_END_NFY>();

			switch (kPacket.i32BattleRoomType)
			{
				//던전
				case (int)eBATTLEROOM_TYPE.INDUN_PLAY:
				case (int)eBATTLEROOM_TYPE.EVENT:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1184"));
					}
					break;

				//모험
				case (int)eBATTLEROOM_TYPE.ADVENTURE:
					{
						NrTSingleton<AdventureManager>.Instance.CloseRepeatBattle();
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1184"));
					}
					break;

				//탐험
				case (int)eBATTLEROOM_TYPE.PEOPLE_EXPLORATION:
					{
						NrTSingleton<NewExplorationManager>.Instance.SetAutoBattle(false, false, false);
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1184"));
					}
					break;

				//월드보스
				case (int)eBATTLEROOM_TYPE.WORLD_BOSS_ROOM:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1184"));
					}
					break;
			}
		}

		#region GS_WARP_ACK
		/// <summary>
		/// The warp gate index is cleared and the joystick disabled before the result is checked,
		/// so both happen on failure too. On failure, movement is re-allowed, the dungeon unique is
		/// reset to -1 and the dungeon manager cleared. Result 700 also shows a notify message.
		/// </summary>
		public static void GS_WARP_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_WARP_ACK kPacket;
			kPacket = kDeserializePacket.GetPacket<GS_WARP_ACK>();

			NrTSingleton<NkClientLogic>.Instance.SetWarpGateIndex(0);
			JoyStickDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.JOYSTICK_DLG) as JoyStickDlg;
			if(dlg != null)
			{
				dlg.SetJoystickEnable(false);
			}
			
			if( (byte)eERROR.NONE != kPacket.m_byResult )
			{
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_bNoMove = false;
				// 실패
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_nIndunUnique = -1;
				NrTSingleton<NkIndunManager>.Instance.Clear();

				if( 700 == kPacket.m_byResult )
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("202"));
				}
				return;
			}

			// The character record is read only on the success path. A failed packet is handled
			// from its header alone.
			NEW_MAKECHAR_INFO kInfo = kDeserializePacket.GetPacket<NEW_MAKECHAR_INFO>();

			{
				// Logs the warped character's name and kind only when logging is enabled.
				if( NrTSingleton<NrGlobalReference>.Instance.IsEnableLog ) Debug.LogError( "name =" + TKString.NEWString(kInfo.CharName) + " CharKind kind = " + kInfo.CharKind + "  PacketInfo = " + kDeserializePacket.ToString() );

				// Unknown반드시 World맵으로 넘어간다.
				NrTSingleton<NkClientLogic>.Instance.SetGameWorld(true);

				// vip 정보 설정
				NrTSingleton<NkCharManager>.Instance.SetMyChar(kPacket);

				// Warp 워프 당사자
				NrTSingleton<NkCharManager>.Instance.SetChar(kInfo, false, false);
				// Mode 1 in a battle scene reserves a stage pop, and in the world scene moves to
				// WORLDPVPREADY. In any other scene it does nothing here.
				if( kPacket.Mode == 1 ) //리스폰이면
				{
					switch( Scene.CurScene )
					{
					case Scene.Type.BATTLE:
						StageSystem.ReservePopStage();
						break;
					case Scene.Type.WORLD:
						GameMessage.Private.FacadeHandler
							.MoveStage( Scene.Type.WORLDPVPREADY );				
						break;
					}
				}
				else
				{
					// Stage상에서 또 레벨업한경우 추가 대응
					if( NrTSingleton<NkQuestManager>.Instance.m_showMsgDlg == true)
					{
						// When the quest manager flags a message dialog, the down flag is cleared,
						// the warp flag set and the stage reloaded. The scene check below still
						// runs, so outside WORLD and WORLDPVP ReloadStage is called a second time.
						NrTSingleton<NkClientLogic>.Instance.showDown = false; // 다운 메시지 다운 없애기 		
						// LevelUp Message 창 제거
						NrTSingleton<NkClientLogic>.Instance.SetWarp(true); // 퀘스트관련 월드맵으로 이동 중 World -> World 		
						StageSystem.ReloadStage();	// ui는 새로 불러오지 않고 맵만 호출
					}
				
					// WORLD and WORLDPVP move to WORLDPVPREADY; every other scene reloads its
					// current stage.
					if( Scene.CurScene == Scene.Type.WORLD || Scene.CurScene == Scene.Type.WORLDPVP )
					{
						GameMessage.Private.FacadeHandler
							.MoveStage( Scene.Type.WORLDPVPREADY );				
					}				
					else
					{
						StageSystem.ReloadStage();
					}
				}
				

				// Checks the scene after the transitions above were requested. Auto quest runs
				// unless the tutorial battle start is enabled and the quest manager reports the
				// world as first.
				if( Scene.IsCurScene( Scene.Type.WORLDPVPREADY ) )
				{
					bool bAutoPlay = true;
					if ( NrTSingleton<ContentsLimitManager>.Instance.IsTutorialBattleStart() &&
						NrTSingleton<NkQuestManager>.Instance.IsWorldFirst() )
						bAutoPlay = false;

					if ( bAutoPlay )
						NrTSingleton<NkQuestManager>.Instance.AutoQuestExcute();
				}
				

				// The dungeon unique is stored last, after the character and stage updates above.
				NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_nIndunUnique = kPacket.nIndunUnique;
			}
		}

		#endregion


	}
}
