/*
 * Turns server notification packets into client feedback. GS_NOTIFY_NFY reads a numeric notify
 * code and its integer parameter array nPara, then switches on the code. Most cases look up a
 * localized string by a fixed key and post it to Main_UI_SystemMessage, some first fill
 * placeholders from nPara through CTextParser.ReplaceParam, and others reset daily or weekly
 * character data, refresh open dialogs, or change battle, macro or chat-block state.
 * GS_NOTIFY_TEXT_ACK carries the finished text in the packet and only displays it. Both handlers
 * reach shared state through NrTSingleton instances rather than through anything passed in.
 */
using GAME;
using Global;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;
using UnityEngine;

namespace PROTOCOL
{	
	partial class NrReceiveGame
	{
		/// <summary>
		/// The meaning of nPara depends on the code. Cases read nPara[0] or nPara[1] directly with
		/// no length check, so a packet for those codes has to carry that many parameters. Some
		/// cases return early, which ends the whole handler.
		/// </summary>
		public static void GS_NOTIFY_NFY(NkDeserializePacket kDeserializePacket)
		{
			GS_NOTIFY_NFY kGS_NOTIFY_NFY = kDeserializePacket.GetPacket<GS_NOTIFY_NFY>();

			ushort usNotifyCode = kGS_NOTIFY_NFY.nNotifyCode;

			// The ushort is cast straight to the enum. A value with no matching case reaches
			// default and is ignored, just like NOTIFY_CODE_NONE.
			switch ((eNOTIFY_CODE) usNotifyCode)
			{
				case eNOTIFY_CODE.NOTIFY_CODE_NONE:
					break;
				case eNOTIFY_CODE.SID_BATTLE_WINNER_IS_ME:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("450"));
					break;
				case eNOTIFY_CODE.SID_BATTLE_WINNER_IS_NOT_ME:
					{
						string cstrMessage = string.Empty;
						cstrMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("436");

						// If the lookup returns an empty string, nothing is posted, so an empty
						// text never shows as a blank system message.
						if (cstrMessage != string.Empty)
							Main_UI_SystemMessage.ADDMessage(cstrMessage);
					}
					break;
				case eNOTIFY_CODE.SID_CHAT_FAIL_BY_LEVEL:
					{
						string cstrMessage = string.Empty;
						// ReplaceParam writes into cstrMessage the template for key "437" with its
						// "level" placeholder filled from nPara[0]. The empty check below skips
						// display if nothing was written.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("437"), "level", kGS_NOTIFY_NFY.nPara[0]);

						if (cstrMessage != string.Empty)
							Main_UI_SystemMessage.ADDMessage(cstrMessage);
					}
					break;
				case eNOTIFY_CODE.SID_BATTLE_POS_MOVE_FAIL:
					{
						// Positions arrive as integers scaled by 100, so 12345 becomes 123.45. The
						// float cast avoids integer division, which would give 123.
						float fPosX = kGS_NOTIFY_NFY.nPara[0] / (float)100;
						float fPosY = kGS_NOTIFY_NFY.nPara[1] / (float)100;


						// The failure is only logged, never shown to the player. Both position
						// cases use the same "Battle Open Fail" text and differ only in the
						// CharPos or TargetPos label.
						Debug.Log("Recv Battle Open Fail : CharPos(" + fPosX + ", " + fPosY + ")");
					}
					break;
				case eNOTIFY_CODE.SID_TARGET_POS_MOVE_FAIL:
					{
						float fPosX = kGS_NOTIFY_NFY.nPara[0] / (float)100;
						float fPosY = kGS_NOTIFY_NFY.nPara[1] / (float)100;

						Debug.Log("Recv Battle Open Fail : TargetPos(" + fPosX + ", " + fPosY + ")");
					}
					break;
				case eNOTIFY_CODE.SID_COMMUNITY_REJECT_REQUEST:
					{
						// nPara[0] is itself a notify text key, turned into a string for the
						// lookup. nPara[1] is a key into the char-info table, used below for a
						// chat bubble.
						string cstrMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify(kGS_NOTIFY_NFY.nPara[0].ToString());
						if (cstrMessage != string.Empty)
							Main_UI_SystemMessage.ADDMessage(cstrMessage);

						// Character id 1 is the same id the attendance case labels as self. The
						// bubble is skipped when no such character exists.
						NrCharBase kCharBase = NrTSingleton<NkCharManager>.Instance.GetChar(1);
						if (kCharBase != null)
							kCharBase.MakeChatText(NrTSingleton<NrTextMgr>.Instance.GetTextFromCharInfo(kGS_NOTIFY_NFY.nPara[1].ToString()));
					}
					break;
				case eNOTIFY_CODE.SID_NEW_DAY:
					{
						// On a day rollover the player sees a field message, then daily character
						// detail is reset. Each open view is refreshed only if GetForm returns a
						// form of the expected type.
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("531"), SYSTEM_MESSAGE_TYPE.FIELD_MESSAGE);

						//Next 정보갱신.
						NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
						if(kMyInfo != null)
							kMyInfo.InitCharDetail();

						CommunityUI_DLG communityUi = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
						if (null != communityUi)
							communityUi.RequestCommunityData(communityUi.CurShowType);

						NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
						if (null != dlg)
						{
							dlg.SetInfo();
							dlg.SetFloorList();
						}

						//길드 금일 참여정보 업데이트.
						NrTSingleton<NewGuildManager>.Instance.SetMemberDailyResetInfo(new MEMBER_DAILYRESET_INFO());
					}
					break;
				case eNOTIFY_CODE.SID_NEW_WEEK:
					{
						// Works like the new-day case, but resets weekly data and leaves the
						// community dialog and guild info alone.
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("532"), SYSTEM_MESSAGE_TYPE.FIELD_MESSAGE);

						//Next 정보갱신.
						NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
						if (kMyInfo != null)
							kMyInfo.InitCharWeekData();

						NewExplorationMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWEXPLORATION_MAIN_DLG) as NewExplorationMainDlg;
						if (null != dlg)
						{
							dlg.SetInfo();
							dlg.SetFloorList();
						}

					}
					break;
				case eNOTIFY_CODE.SID_BATTLE_SWITCH_EXIT_RESERVATION:
					{
						string cstrMessage = string.Empty;
						// nPara[0] selects the action: 0 clears the battle's exit reservation, 1
						// sets it. Any other value, or no active Battle.BATTLE, leaves the flag
						// and the message untouched.
						if (kGS_NOTIFY_NFY.nPara[0] == 0)
						{
							Debug.Log("Remove Exit Reservation");
							if (Battle.BATTLE != null)
							{
								Battle.BATTLE.ExitReservation = false;
								cstrMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("480");
							}
						}
						else if (kGS_NOTIFY_NFY.nPara[0] == 1)
						{
							Debug.Log("Set Exit Reservation");
							if (Battle.BATTLE != null)
							{
								Battle.BATTLE.ExitReservation = true;
								cstrMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("479");
							}

						}

						// This call is unconditional, unlike most cases, so it receives an empty
						// string when neither branch assigned text.
						Main_UI_SystemMessage.ADDMessage(cstrMessage);
					}
					break;
				case eNOTIFY_CODE.SID_BATTLE_MISS_HIT_ATTACK:
					{
						string strmsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("417");
						Main_UI_SystemMessage.ADDMessage(strmsg);

						// 채팅창에 표시
						NrTSingleton<ChatManager>.Instance.PushSystemMsg(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1230"), strmsg);
					}
					break;
				case eNOTIFY_CODE.SID_LEADERSKILL_FAIL_LEADERINFO_NOT_FOUND:
					{
						// nPara[0] is a battle position. The loop below finds the soldier of
						// character 1 standing there so the "sol" placeholder can name it.
						int nPos = kGS_NOTIFY_NFY.nPara[0];
						string strSolName = string.Empty;

						NrPersonInfoUser personInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
						if (personInfo == null) {
							// Without person info the handler returns, and no message is shown at
							// all.
							return;
						}

						NkSoldierInfo solInfo = null;
						// Only six soldier slots are scanned. Null or invalid slots are skipped,
						// and the first slot whose battle position matches wins.
						for (int arr = 0; arr < 6; arr++)
						{
							solInfo = personInfo.GetSoldierInfo(arr);

							if (solInfo == null || solInfo.IsValid() == false) {
								continue;
							}

							if (solInfo.GetBattlePos() == (short)nPos)
							{
								strSolName = solInfo.GetName();
								break;
							}
						}

						// If no slot matched, strSolName stays empty and the message is still
						// built, with an empty name in the "sol" placeholder.
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("115"), "sol", strSolName);

						if (cstrMessage != string.Empty)
							Main_UI_SystemMessage.ADDMessage(cstrMessage);
					}break;
				// The auction cases below each post one fixed text. Several codes share a key, for
				// example "270" and "294", so they show identical messages.
				case eNOTIFY_CODE.SID_CANNOT_DO_THIS_YET_AUCTION:
					{
						//아직 경매할 수 없어요!
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_AUCTION_REGISTRATION_AUCTION_CANCEL_DELETE:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("238"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_AUCTION_DELETE_HAVE_BIDDER:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("294"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_SUCCESS_BID_REGISTRATION:
					{
						// This case reads the interface text table, not the notify table the other
						// auction cases use.
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1255"));
					}break;
				case eNOTIFY_CODE.SID_NOT_ENOUGH_CASH_BID_REGISTRATION:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("271"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_BID_REGISTRATION_MINIMUM_PRICE:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("243"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_AUCTION_DELETE_IS_RECEIVED:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("294"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_AUCTION_CANCEL_REGISTRATION_BIDDER:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("297"));
					}break;
				case eNOTIFY_CODE.SID_CANNOT_AUCTION_CANCEL_REGISTRATION_RECEIVED:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("298"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_ALREADY_CANCEL_REGIST:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("299"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_OFF_LIST:// 경매장 리스트 새로고침
					{
						// Triggers the dialog's own refresh handler with a null argument, but only
						// while the auction dialog is returned by GetForm. No message is shown.
						AuctionMainDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AUCTION_DLG) as AuctionMainDlg;
						if (null != dlg)
							dlg.ClickRefresh(null);
					}break;
				case eNOTIFY_CODE.SID_ALREADY_AUCTION_BID_REGISTRATION:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("283"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_BID_NOT_UP:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("300"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_CANCEL_REGIST_SELLER_DISABLED:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("447"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_ANOTHER_AUCTION_USER_IP:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("217"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_CASH_SHORT_70:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_CASH_SHORT_30:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("94"));
					}break;
				case eNOTIFY_CODE.SID_AUCTION_UPDATE_REGIST:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("316"));
					}break;
				case eNOTIFY_CODE.SID_GM_RESULT:
					{
						// nPara[0] is echoed back, and nPara[1] greater than 0 means success. For
						// example [7, 1] gives "7 Success", while [7, 0] or [7, -1] gives "7
						// Fail".
						int nFieldCode = kGS_NOTIFY_NFY.nPara[0];
						int nSuccFlag = kGS_NOTIFY_NFY.nPara[1];

						string cstrMessage = string.Empty;
						if (0 < nSuccFlag)
							cstrMessage = string.Format("{0} {1}", nFieldCode.ToString(), "Success");
						else
							cstrMessage = string.Format("{0} {1}", nFieldCode.ToString(), "Fail");

						// The result is shown as a system error, and below it is also written to
						// GM chat under the fixed nickname "[GMCOMMAND]".
						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);

						string strNickName = "[GMCOMMAND]";
						NrTSingleton<ChatManager>.Instance.PushMsg(CHAT_TYPE.CHAT_TYPE_GM, strNickName, cstrMessage, false);
					}
					break;
				case eNOTIFY_CODE.SID_NEWGUILD_MERGE_UPDATE:
					{
						NewGuildDefine.eNEWGUILD_RESULT eResult = (NewGuildDefine.eNEWGUILD_RESULT)kGS_NOTIFY_NFY.nPara[0];
						// Only ERR_MERGE_STATUS produces a message. Every other merge result is
						// ignored.
						switch(eResult)
						{
							case NewGuildDefine.eNEWGUILD_RESULT.ERR_MERGE_STATUS:
								Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"));
								break;
						}
					}
					break;
				case eNOTIFY_CODE.SID_CHAT_BLOCK:
					{
						// 채팅 차단 시작
						NrTSingleton<NkCharManager>.Instance.m_kCharAccountInfo.m_nChatBlockDate = kGS_NOTIFY_NFY.nPara[0];
					}
					break;
				case eNOTIFY_CODE.SID_COMMUNITY_CANT_BAN_THIS:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("395"));
					}break;
				case eNOTIFY_CODE.SID_PLUNDER_MAX_SOL:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("434"));

						// LoadForm is used here instead of GetForm. The dialog is given the
						// current batch count from SoldierBatch.SOLDIERBATCH before it is shown.
						PlunderSolListDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
						if (null != dlg)
						{
							int sol_count = SoldierBatch.SOLDIERBATCH.GetSolBatchNum();
							dlg.SetSolNum(sol_count);
							dlg.Show();
						}
					}
					break;
				case eNOTIFY_CODE.SID_SHOW_NEWBIE_WARNING:
					{
						string cstrMessage = string.Empty;
						// The "count" placeholder comes from the guild manager's newbie limit in
						// hours, not from the packet.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("425"), "count", NrTSingleton<NewGuildManager>.Instance.GetNewbieLimitTimeHour());

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_ACHIEVE_GRADE_MAX:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("510"), SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}break;
				case eNOTIFY_CODE.SID_ACHIEVE_GRADE_UP:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("513"), SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}break;
				case eNOTIFY_CODE.SID_ARRIVE_EMPTY_COLOSSEUM_RESERVE:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("193"));
					}break;
				case eNOTIFY_CODE.SID_EVENT_NOT_YET:
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("535"));
					}break;
				case eNOTIFY_CODE.SID_EVENT_RESCUE_SUCCESS:
					{
						int nItemUnique = kGS_NOTIFY_NFY.nPara[0];
						int nItemCnt = kGS_NOTIFY_NFY.nPara[1];

						string cstrMessage = string.Empty;
						// One ReplaceParam call fills two placeholders: "itemname" from the item
						// resolved by nPara[0], and "count" from nPara[1].
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("597"), "itemname", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(nItemUnique), "count", nItemCnt.ToString());

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_MACRO_STOP:
					{
						// The stop message appears and the status resets to NONE only while a
						// macro is running. Otherwise the notification has no effect.
						if (NrTSingleton<NkBabelMacroManager>.Instance.IsMacro() == true)
						{
							Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("616"));
							NrTSingleton<NkBabelMacroManager>.Instance.SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE);
						}
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_FULLCOUNT:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("643"));
					break;
				case eNOTIFY_CODE.SID_BABEL_LEVEL_DIFFERENT:
					{
						string cstrMessage = string.Empty;
						// The solo and party level cases share template "649" and fill "level1"
						// and "level2" from nPara[0] and nPara[1].
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("649"), "level1", kGS_NOTIFY_NFY.nPara[0], "level2", kGS_NOTIFY_NFY.nPara[1]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_LEVEL_DIFFERENT_PARTY:
					{
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("649"), "level1", kGS_NOTIFY_NFY.nPara[0], "level2", kGS_NOTIFY_NFY.nPara[1]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_NOSET:
					{
						string cstrMessage = string.Empty;
						// This case and its party variant fill the same "count1" and "count2"
						// placeholders but use different templates, "656" and "652".
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("656"), "count1", kGS_NOTIFY_NFY.nPara[0], "count2", kGS_NOTIFY_NFY.nPara[1]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_NOSET_PARTY:
					{
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("652"), "count1", kGS_NOTIFY_NFY.nPara[0], "count2", kGS_NOTIFY_NFY.nPara[1]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_EXIST_MEMBER:
					{
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("687"), "LEVEL", kGS_NOTIFY_NFY.nPara[0]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_EXIST_MEMBER_PARTY:
					{
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("688"), "LEVEL", kGS_NOTIFY_NFY.nPara[0]);

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_PARTY_JOIN:
					{
						string cstrMessage = string.Empty;
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref cstrMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("129"), "level", kGS_NOTIFY_NFY.nPara[0].ToString());

						Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
					}
					break;
				case eNOTIFY_CODE.SID_BABEL_FULLCOUNT_PARTY:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("149"));
					break;
				case eNOTIFY_CODE.SID_BABEL_LEVEL_DIFFERENT_PARTY_MIN:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("147"));
					break;
				case eNOTIFY_CODE.SID_BABEL_NOT_PARTY:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("619"));
					break;
				case eNOTIFY_CODE.SID_BABEL_EXITSOLO:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("690"));
					break;
				case eNOTIFY_CODE.SID_BABEL_EXITPARTY:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("695"));
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_START:
					{
						// No message here. The colosseum dialog is flagged as having its batch
						// list and shown, and the tournament lobby re-reads its soldier list. Each
						// happens only if its form exists.
						ColosseumDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COLOSSEUM_DLG) as ColosseumDlg;
						if( null != dlg )
						{
							dlg.bReceiveBatchList = true;
							dlg.Show();
						}
						
						TournamentLobbyDlg lobbyDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.TOURNAMENT_LOBBY_DLG) as TournamentLobbyDlg;
						if( null != lobbyDlg )
						{
							lobbyDlg.SetSolList();
						}
					}
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_TOURNAMENT_FAIL_NOT_WAIT:
					Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("175") );
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_ENTER_FAIL_OTHERDATE:
					Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("738"));
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_ENTER_FAIL_OTHERTYPE:
					Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("732"));
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_ENTER_FAIL_NOTYET:
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
					break;
				case eNOTIFY_CODE.SID_COLOSSEUM_SELECT_SOLDIER:
				{
					// If the message box form cannot be loaded, the handler returns and nothing is
					// shown.
					MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
					if(null == msgBox)
					{
                        return;
					}
					
					// Title and body both come from the message-box text table, keys "237" and
					// "238", with a single OK button.
					msgBox.SetMsg( null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("237"), NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("238"), eMsgType.MB_OK, 2 );
					msgBox.Show();
				}
				break;
				case eNOTIFY_CODE.SID_ARRIVE_WEEKLY_COLOSSEUM_RESERVE:
				{
					int	iArriveType = kGS_NOTIFY_NFY.nPara[0];
					string msg = string.Empty;
					// nPara[0] fills the "count" placeholder of template "776".
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("776"), "count", iArriveType.ToString());
					Main_UI_SystemMessage.ADDMessage(msg);
				}break;
				case eNOTIFY_CODE.SID_ARRIVE_DAILY_ATTENDANCE_REWARD:
					{
						int iDay = kGS_NOTIFY_NFY.nPara[0];
						// nPara[1] packs two values. The thousands part is the date type and the
						// remainder is the attendance type, so 2005 gives date type 2 and
						// attendance type 5.
						int iDateType = kGS_NOTIFY_NFY.nPara[1] / 1000;
						int iAttendanceType = kGS_NOTIFY_NFY.nPara[1] % 1000;
						// 출석도착
						string szMessage = string.Empty;
						// Template "786" is passed with no placeholder pairs. The arrival message
						// is posted before any of the early returns below.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref szMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("786"));
						Main_UI_SystemMessage.ADDMessage(szMessage);

						NrMyCharInfo pkNrMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
						// Without character info the handler stops after the message, and no
						// reward dialog opens.
						if (pkNrMyCharInfo == null)
						{
							return;
						}
						NrCharBase pkNrCharMy = NrTSingleton<NkCharManager>.Instance.GetChar(1); // 1 is self
						if (pkNrCharMy != null)
						{
							// Character 1's movement is halted before the reward dialog is loaded.
							pkNrCharMy.m_kCharMove.MoveStop(true, false);
						}

						int nGroup = 0;
						short sIndex = 0;
						// The group and index of the reward item are written back through the ref
						// arguments. A group of zero or less opens no dialog.
						NrTSingleton<NrAttendance_Manager>.Instance.Get_Attend_Item((eATTENDANCE_USERTYPE)iDateType, iAttendanceType, (short)iDay, pkNrMyCharInfo.ConsecutivelyattendanceRewardType, ref nGroup, ref sIndex);
						if (nGroup <= 0)
						{
							return;
						}

						long _AttendEventday = pkNrMyCharInfo.GetCharSubData(eCHAR_SUBDATA.EventAttendDay);
						// A stored EventAttendDay of 2 selects the event attendance dialog, which
						// also marks iDay. Any other value uses the normal attendance dialog.
						if (_AttendEventday == 2) // 개별 이벤트
						{
							New_Attend_Dlg _pkAttendDlg_New = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NEW_ATTEND_DLG) as New_Attend_Dlg;
							if (_pkAttendDlg_New != null)
							{
								_pkAttendDlg_New.InitSet();
								_pkAttendDlg_New.CheckDailyEventDay(iDay);
								_pkAttendDlg_New.SetitemToolTip(nGroup, sIndex);
							}
						}
						else // 일 출석
						{
							Normal_Attend_Dlg _pkNormalDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.NORMAL_ATTEND_DLG) as Normal_Attend_Dlg;
							if (_pkNormalDlg != null)
							{
								_pkNormalDlg.InitSet();
								_pkNormalDlg.SetitemToolTip(nGroup, sIndex);
							}
						}
					}break;
				case eNOTIFY_CODE.SID_BABELTOWER_BAN: // Babel tower ban accident
					{
						// Babel tower charactor accident
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("989"));
					}
					break;
				case eNOTIFY_CODE.SID_BABELTOWER_RESET_TIME:
				{
					// nPara[0] fills the "count" placeholder of template "1053".
					int minutes = kGS_NOTIFY_NFY.nPara[0];
					string strMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1053"), "count", minutes.ToString());
					Main_UI_SystemMessage.ADDMessage(strMessage);
				}
					break;
				case eNOTIFY_CODE.SID_SERVER_MAINTENANCE_NOTIFY:
				{
					// diff time maintenance
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1090"), SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
				}
				break;
				case eNOTIFY_CODE.SID_GUARDIAN_EVENT_REWARD:
				{
					string strMessage = string.Empty;
					// nPara[0] fills "count1" and the result is shown as a field message.
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("2007"), "count1", kGS_NOTIFY_NFY.nPara[0].ToString());
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.FIELD_MESSAGE);
				}
				break;
				case eNOTIFY_CODE.SID_ATTENDANCE_RESET_WEEK_ATTENDANCE:
				{
					// nPara[0] fills the "count" placeholder of template "1125", shown as a popup.
					int attendCount = kGS_NOTIFY_NFY.nPara[0];
					string strMessage = string.Empty;
					NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMessage, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1125"), "count", attendCount.ToString());
					Main_UI_SystemMessage.ADDMessage(strMessage, SYSTEM_MESSAGE_TYPE.POPUP_MESSAGE);
				}
				break;
				default:
					break;
			}
		}

		/// <summary>
		/// The notification text comes in the packet itself instead of as a key. TKString.NEWString
		/// turns the packet field into a string, which is shown as a system error only if it is not
		/// empty.
		/// </summary>
		public static void GS_NOTIFY_TEXT_ACK(NkDeserializePacket kDeserializePacket)
		{
			GS_NOTIFY_TEXT_ACK kGS_NOTIFY_TEXT_ACK = kDeserializePacket.GetPacket<GS_NOTIFY_TEXT_ACK>();

			string cstrMessage = TKString.NEWString(kGS_NOTIFY_TEXT_ACK.strNotify);

			if(cstrMessage != string.Empty)
				Main_UI_SystemMessage.ADDMessage(cstrMessage, SYSTEM_MESSAGE_TYPE.SYSTEM_ERROR);
		}
	}
}
