/*
 * Handles server replies and notifications for friend helper soldiers, recommended friends, gacha
 * boxes and soldier placement in mines and battle slots. Most methods are static handlers that
 * read their packet, update local character state held by the NkCharManager singleton, and then
 * refresh whichever forms GetForm finds loaded, so data updates still happen when a form is
 * closed. Some handlers chain: the battle-use friend list loads the recommend dialog hidden and
 * requests arena grades, and the grade reply fills and shows it. A gacha update re-requests the
 * needed-item count while the event popup is shown. Soldier moves go through ChangeSolPosType on
 * the person info from GetCharPersonInfo(1), followed by dialog refreshes and combat power
 * recounts.
 */
using System;
using UnityEngine;
using GAME;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
partial class NrReceiveGame
{
	/// <summary>
	/// Applies the reply to collecting all helper rewards at once. The reward form is closed before
	/// the result is checked, so a failure also dismisses it; a nonzero result posts a notify
	/// message only for codes 31 and 77 and then returns without touching any state.
	/// </summary>
	static public void GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK sPacket = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK>();
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.RECOMMAND_FRIEND_EXP_01);
		if (sPacket.i32Result != 0)
		{
			if (sPacket.i32Result == -10)
			{

			}
			else if (sPacket.i32Result == -20)
			{

			}
			else if (sPacket.i32Result == -30)
			{

			}
			else if (sPacket.i32Result == -40)
			{

			}
			else if (sPacket.i32Result == -50)
			{

			}
			else if (sPacket.i32Result == -60)
			{

			}
			else if (sPacket.i32Result == 31)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
			}
			else if (sPacket.i32Result == 77)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
			}

			return;
		}

		// All three amounts zero means nothing was granted, so no message is shown and friend
		// flags, helper exp and money are left as they were.
		if (sPacket.i32ItemNum == 0 && sPacket.i32VipItemNum == 0 && sPacket.i64GiveMoney == 0L)
			return;

		string kString = string.Empty;
		string kStringResult = string.Empty;

		
		// Soldiers are looked up on the person info from GetCharPersonInfo(1), while char detail
		// counters, friends and money live on m_kMyCharInfo.
		NrPersonInfoUser personinfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		NrMyCharInfo kUserinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kUserinfo == null)
		{
			return;
		}
		
		NkSoldierInfo helpSolInfo = null;
		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
		// Stores the server's running total for this char detail so the local counter matches the
		// server after the claim.
		kUserinfo.SetCharDetail((int)E_CHAR_DETAIL.CharDetailC_HelpExpToMe, sPacket.i64CharDetailCount_HelpSolGiveItem);
		// The packet holds fixed arrays of 30 slots, and an ID of 0 or less marks an empty slot.
		// The friend and soldier checks are independent, so one slot may flag a friend, clear a
		// soldier's helper exp, both or neither. The inflow call at the end of the body runs for
		// every slot, so it fires 30 times per call.
		for (int i = 0; i < 30 ; i++)
		{
            if (sPacket.i64FriendPersonID[i] > 0)
            {
				global::GAME.USER_FRIEND_INFO kFriendInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(sPacket.i64FriendPersonID[i]);
				if( kFriendInfo != null )
                    kFriendInfo.bIsGetReward = true;
            }

			if (sPacket.i64SolID[i] > 0)
            {
				helpSolInfo = personinfoUser.GetSoldierInfoFromSolID(sPacket.i64SolID[i]);
				if (helpSolInfo != null)
				{
					// Clears the pending helper exp that GS_FRIEND_HELPSOL_ADDEXP_UPDATE_NFY
					// assigns to this soldier.
					helpSolInfo.AddHelpExp = 0;
				}
			}
				
			NrTSingleton<FiveRocksEventManager>.Instance.HeartsInflow(global::GAME.eHEARTS_INFLOW.QUEST, 1);// 일일과제 - 보상 하트 듣지 않음 (= QUEST) : 우정발전소 보상받기
		}
		
		// The community dialog is closed here and loaded again at the end, so it is rebuilt from
		// the updated friend flags.
		if (communityDlg != null)
		{
			communityDlg.Close();
		}

		// CTextParser fills the itemname, itemnum and gold placeholders of the notify text;
		// kStringResult is passed by ref and receives the filled text.
		kString = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("869");
		string strItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(sPacket.i32ItemUnique);
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStringResult, kString.ToString(),
														"itemname", strItemName,
														"itemnum", sPacket.i32ItemNum.ToString(),
														"gold", sPacket.i64GiveMoney); 
		Main_UI_SystemMessage.ADDMessage(kStringResult, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);

		// The log prints i64TotalMoney, which becomes the new balance below, while the message
		// above shows i64GiveMoney, the amount granted.
		TsLog.LogWarning(" item {0} : num {1} : Gold {2}",sPacket.i32ItemUnique, sPacket.i32ItemNum,sPacket.i64TotalMoney);

		// Money is assigned from the server total rather than incremented, so applying the same
		// packet twice leaves the same balance.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money =sPacket.i64TotalMoney;
		if( NrTSingleton<ContentsLimitManager>.Instance.IsVipExp() == false )
		{
			// A VIP message needs at least one VIP item and a known item unique. If the VIP unique
			// is 0, the name comes from the normal item: for example, VIP unique 0, item unique
			// 500 and VIP count 2 shows item 500's name with count 2.
			if (sPacket.i32VipItemNum > 0 && (sPacket.i32VipItemUnique > 0 || sPacket.i32ItemUnique > 0))
			{
				int iTempItemUnique = sPacket.i32VipItemUnique;
				int iItemCount = sPacket.i32VipItemNum;
				string strVipItemname = string.Empty;
				if ( sPacket.i32VipItemUnique > 0 )
				{
					strVipItemname = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( iTempItemUnique );
				}
				else
				{
					strVipItemname = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique( sPacket.i32ItemUnique );
				}
				
				// kStringResult is reused and overwritten by this second ReplaceParam, after the
				// first message has already been posted.
				kString = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("779");
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStringResult, kString.ToString(),
																"itemname", strVipItemname,
																"itemnum", iItemCount.ToString()
				);
				Main_UI_SystemMessage.ADDMessage(kStringResult, SYSTEM_MESSAGE_TYPE.QUEST_MESSAGE);
				TsLog.LogWarning(" Vip item {0} : num {1} ", sPacket.i32VipItemUnique, iItemCount);

			}
		}

		// The community bookmark notice and the military group soldier list are refreshed first.
		// The community dialog is then closed if it is showing and loaded again with LoadForm, so
		// it always reopens fresh after a claim.
		NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
		SolMilitaryGroupRenew_DLG Dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
		if( Dlg != null )
			Dlg.RefreshSolList();
		
		if (NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.COMMUNITYUI_DLG))
		    NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.COMMUNITYUI_DLG);
		
		NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm (G_ID.COMMUNITYUI_DLG);
	}	

	/// <summary>
	/// Replaces the helper soldier info of the friend the server names. If that friend is not in
	/// the local list, the data step is skipped, but the row in a loaded community dialog is still
	/// redrawn.
	/// </summary>
	static public void GS_FRIEND_HELPSOLINFO_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_FRIEND_HELPSOLINFO_UPDATE_NFY sPacket = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOLINFO_UPDATE_NFY>();

		global::GAME.USER_FRIEND_INFO kFriendInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(sPacket.i64FriendPersonID);
		if( kFriendInfo != null )
			kFriendInfo.FriendHelpSolInfo = sPacket.FriendHelpSolInfo;

		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;

		if (communityDlg != null)
		{
			communityDlg.UpdateFriend(sPacket.i64FriendPersonID, true);
		}
	}

	/// <summary>
	/// Marks that a friend used one of the soldiers in the GetCharPersonInfo(1) list and stores the
	/// exp that soldier gained. That value stays on the soldier until the claim-all reply sets it
	/// back to 0. The community bookmark notice is refreshed so its badge reflects the change.
	/// </summary>
	static public void GS_FRIEND_HELPSOL_ADDEXP_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_FRIEND_HELPSOL_ADDEXP_UPDATE_NFY sPacket = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_ADDEXP_UPDATE_NFY>();

		global::GAME.USER_FRIEND_INFO kFriendInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(sPacket.i64FriendPersonID);
		if (kFriendInfo != null)
			kFriendInfo.bUsedMySol = true;

		NrPersonInfoUser m_kMyPlayerinfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		NkSoldierInfo m_kSolinfo = m_kMyPlayerinfo.GetSoldierInfoFromSolID(sPacket.i64SolID);
		if (m_kSolinfo != null)
		{
			// This is an assignment, so it replaces any earlier pending exp on the soldier rather
			// than adding to it.
			m_kSolinfo.AddHelpExp = sPacket.i64AddExp;
		}

		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;

		if (communityDlg != null)
		{
			communityDlg.UpdateFriend(sPacket.i64FriendPersonID, true);
		}
		
		NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);

	}

	/// <summary>
	/// Reads InfoCount friend records that follow the header in the same stream, calling GetPacket
	/// once per record. If the invite form is loaded, each record goes to the form and the list is
	/// redrawn once after the loop. Otherwise each record goes to the dialog class's static update
	/// method.
	/// </summary>
	static public void GS_FACEBOOK_FRIENDINFO_GET_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_FACEBOOK_FRIENDINFO_GET_ACK sPacket = kDeserializePacket.GetPacket<GS_FACEBOOK_FRIENDINFO_GET_ACK>();

		FacebookFriendInviteDlg form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.FACEBOOKFRIEND_INVITE_DLG) as FacebookFriendInviteDlg;
		for (int i = 0; i < sPacket.InfoCount; i++)
		{
			global::GAME.FACEBOOK_FRIEND_GAMEINFO sucpacket = kDeserializePacket.GetPacket<global::GAME.FACEBOOK_FRIEND_GAMEINFO>();
			if (form != null)
			{
				form.SetUserData(sucpacket);
			}
			else
			{
				FacebookFriendInviteDlg.FacebookFriendUpdate(sucpacket);
			}
		}
		if (form != null)
		{
			form.UpdateList();
		}
	}

	/// <summary>
	/// Copies the server's help soldier use count into the friend entry. When the community dialog
	/// is loaded, it then redraws that friend's row and the collect-all button state.
	/// </summary>
	static public void GS_FRIEND_HELPSOL_USE_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_FRIEND_HELPSOL_USE_NFY sPacket = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_USE_NFY>();

		global::GAME.USER_FRIEND_INFO kFriendInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(sPacket.i64FriendPersonID);
		if (kFriendInfo != null)
			kFriendInfo.ui8UseFriendSolCount = sPacket.ui8HelpSolUse;

		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
		
		if (communityDlg != null)
		{
			communityDlg.UpdateFriend(sPacket.i64FriendPersonID, true);
			communityDlg.SetBnt_ItemAll();
		}

	}

	/// <summary>
	/// The deserializer is passed along with the header so the detail form can keep reading from
	/// the same stream. When the form is not loaded, nothing beyond the header is read.
	/// </summary>
	static public void GS_FRIEND_DETAILINFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_FRIEND_DETAILINFO_ACK sPacket = kDeserializePacket.GetPacket<GS_FRIEND_DETAILINFO_ACK>();

		DLG_OtherCharDetailInfo kForm = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.OTHER_CHAR_DETAIL_INFO_DLG) as DLG_OtherCharDetailInfo;
		if (kForm != null)
		{
			kForm.SetFriendDetailInfo(sPacket, kDeserializePacket);
		}
	}
	
	/// <summary>
	/// On success, sets a PlayerPrefs flag to 1 under a key made of the reward prefix followed by
	/// the person ID, for example the prefix then 12345. Each character on the device therefore
	/// gets its own flag.
	/// </summary>
	static public void GS_INVITE_REWARD_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_INVITE_REWARD_ACK sPacket = kDeserializePacket.GetPacket<GS_INVITE_REWARD_ACK>();
		
		if( sPacket.Result == 0 )
		{
			long iCharPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
			PlayerPrefs.SetInt( string.Format("{0}{1}", NrPrefsKey.KAKAO_REWARD_SET, iCharPersonID), 1);
		}
	}


	/// <summary>
	/// Adds all 3 entries of the recommended friend array to the friend info, then shows the
	/// community dialog again on its current tab so the list includes them.
	/// </summary>
	static public void GS_RECOMMAND_FRIEND_SET_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_RECOMMAND_FRIEND_SET_ACK sPacket = kDeserializePacket.GetPacket<GS_RECOMMAND_FRIEND_SET_ACK>();
		NrMyCharInfo kUserinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (kUserinfo == null)
		{
			return;
		}
		for (int i = 0; i < 3; ++i)
		{
			global::GAME.USER_FRIEND_INFO info = sPacket.arrFriendList[i];
			kUserinfo.m_kFriendInfo.Add_RecommandFriend(info);
		}
        
		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
		if ( communityDlg != null )
		{
			communityDlg.Show( (byte)communityDlg.CurShowType );
		}
		
	}
	
	/// <summary>
	/// Passes the updated use count for one recommended friend's soldier to the friend info. No
	/// dialog is redrawn here.
	/// </summary>
	static public void GS_RECOMMAND_FRIEND_USE_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_RECOMMAND_FRIEND_USE_UPDATE_NFY sPacket = kDeserializePacket.GetPacket<GS_RECOMMAND_FRIEND_USE_UPDATE_NFY>();
		NrMyCharInfo kUserinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (kUserinfo == null)
		{
			return;
		}
		
		kUserinfo.m_kFriendInfo.Update_RecommandFriend_UseCount(sPacket.i64FriendPersonID, sPacket.i64FriendSolID, sPacket.i8UseCount);
	}
	
	/// <summary>
	/// A count of 0 or less returns without loading the dialog. Otherwise all 3 soldier slots are
	/// added whatever the count, and the form stays hidden until GS_ARENA_PERSON_GRADE_GET_ACK
	/// answers RequestArenaGrade.
	/// </summary>
	static public void GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY sPacket = kDeserializePacket.GetPacket<GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY>();
		if ( sPacket.i8Count <= 0 )
			return;

		RecommandFriend_DLG dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.RECOMMANDFRIEND_DLG) as RecommandFriend_DLG;
		if (dlg != null)
		{
			dlg.Hide();
			for (int i = 0; i < 3; ++i)
			{
				dlg.Add_UseRecommandSoldier(sPacket.i64FriendSolID[i]);
			}

			dlg.RequestArenaGrade();

			dlg.Set_RecommandInfo();
		}
	}

	// The friends who helped wait hidden (above) until their arena grades come back.
	static public void GS_ARENA_PERSON_GRADE_GET_ACK(NkDeserializePacket kDeserializePacket)
	{
		// If the recommend dialog is gone by the time the reply arrives, the grades are dropped.
		GS_ARENA_PERSON_GRADE_GET_ACK sPacket = kDeserializePacket.GetPacket<GS_ARENA_PERSON_GRADE_GET_ACK>();
		RecommandFriend_DLG dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.RECOMMANDFRIEND_DLG) as RecommandFriend_DLG;
		if (dlg == null)
			return;

		// Builds a map from person ID to grade out of two parallel arrays, skipping IDs of 0 or
		// less. A repeated ID keeps its last grade: IDs {7, 0, 7} with grades {3, 5, 9} give {7:
		// 9}. i32Grades must be at least as long as i64PersonIDs.
		System.Collections.Generic.Dictionary<long, int> kGrades = new System.Collections.Generic.Dictionary<long, int>();
		for (int i = 0; i < sPacket.i64PersonIDs.Length; ++i)
		{
			if (sPacket.i64PersonIDs[i] > 0)
				kGrades[sPacket.i64PersonIDs[i]] = sPacket.i32Grades[i];
		}
		// The grades are set before Show and Set_RecommandInfo so the dialog draws with them in
		// place.
		dlg.SetArenaGradeDic(kGrades);
		dlg.Show();
		dlg.Set_RecommandInfo();
	}

	static public void GS_RECOMMAND_FRIEND_ALL_APPLY_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_RECOMMAND_FRIEND_ALL_APPLY_ACK sPacket = kDeserializePacket.GetPacket<GS_RECOMMAND_FRIEND_ALL_APPLY_ACK>();

		// On success, posts one message per named slot among the 3. A failure result posts
		// nothing.
		if (sPacket.i32Result == 0)
		{
			string kStringResult = string.Empty;
			string kString = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("23");
			for (int i = 0; i < 3; i++)
			{
				// Names that convert to null or an empty string are skipped, so empty slots
				// produce no message.
				string guildUserName = TKString.NEWString(sPacket.szRecommandFriendName[i]);
				if (string.IsNullOrEmpty(guildUserName))
					continue;

				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStringResult, kString.ToString(), "Charname", guildUserName);
				Main_UI_SystemMessage.ADDMessage(kStringResult, SYSTEM_MESSAGE_TYPE.GUILD_MESSAGE);
			}
		}
	}

	/// <summary>
	/// Continues only when i8Clear is 0; any other value returns at once. It then empties the
	/// recommended friend list and has a loaded community dialog re-request data for its current
	/// tab and hide its sort control.
	/// </summary>
	static public void GS_RECOMMAND_FRIEND_INIT_NFY(NkDeserializePacket kDeserializePacket)
	{
		GS_RECOMMAND_FRIEND_INIT_NFY sPacket = kDeserializePacket.GetPacket<GS_RECOMMAND_FRIEND_INIT_NFY>();

		if (sPacket.i8Clear != (byte)0)
		{
			return;
		}

		NrMyCharInfo kUserinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (kUserinfo == null)
		{
			return;
		}
		kUserinfo.m_kFriendInfo.Clear_RecommandFriend();

		CommunityUI_DLG communityDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
		if( communityDlg != null )
		{
			communityDlg.RequestCommunityData(communityDlg.CurShowType);
			communityDlg.HideSort();
		}

	}

	/// <summary>
	/// The reward reply is handed straight to GachaManager, which applies it.
	/// </summary>
	static public void GS_GACHA_REWARD_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_GACHA_REWARD_ACK sPacket = kDeserializePacket.GetPacket<GS_GACHA_REWARD_ACK>();

		NrTSingleton<GachaManager>.Instance.RewardGachaFromServer(sPacket);
	}

	/// <summary>
	/// The deserializer itself goes to the manager, so the manager does all the reading of this
	/// packet.
	/// </summary>
	static public void GS_GACHA_INFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		NrTSingleton<GachaManager>.Instance.SetBoxGachaInfo(kDeserializePacket);
	}

	/// <summary>
	/// After the manager applies the update, a need-item request is sent only while the event popup
	/// is shown. Its reply lands in GS_GACHA_BOXGACHA_NEED_ITEM_INFO_ACK below.
	/// </summary>
	static public void GS_GACHA_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
	{
		NrTSingleton<GachaManager>.Instance.UpdateGacha(kDeserializePacket);

		// 이벤트 팝업창이 열려 있는 상태라면 정보 갱신
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_POPUP_DLG) == true)
		{
			GS_GACHA_BOXGACHA_NEED_ITEM_INFO_REQ kPacket = new GS_GACHA_BOXGACHA_NEED_ITEM_INFO_REQ();

			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_GACHA_BOXGACHA_NEED_ITEM_INFO_REQ, kPacket);
		}
	}

	static public void GS_GACHA_BOXGACHA_NEED_ITEM_INFO_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_GACHA_BOXGACHA_NEED_ITEM_INFO_ACK kPacket = kDeserializePacket.GetPacket<GS_GACHA_BOXGACHA_NEED_ITEM_INFO_ACK>();

		// The shown check is made again because the popup may have closed between the request and
		// this reply.
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.EVENT_POPUP_DLG) == true)
		{
			EventPopUp_Dlg kDlg = (EventPopUp_Dlg)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.EVENT_POPUP_DLG);

			if (kDlg != null)
			{
				kDlg.SetGachaCount(kPacket.i32GachaCount);
			}
		}
	}

	/// <summary>
	/// Moves one soldier to a new position type, index, military and battle position, then
	/// refreshes the open soldier dialogs, the hero bookmark notice and the grid save popup's batch
	/// step for the current slot. Combat power is recomputed last, for both the battle list and the
	/// ready list, so it reflects the move.
	/// </summary>
	static public void GS_SOLDIER_CHANGE_POSTYPE_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_SOLDIER_CHANGE_POSTYPE_ACK kReceive = kDeserializePacket.GetPacket<GS_SOLDIER_CHANGE_POSTYPE_ACK>();
		NrPersonInfoUser kUserinfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kUserinfo == null)
		{
			return;
		}
		
		kUserinfo.ChangeSolPosType(kReceive.SolID, kReceive.SolPosType, kReceive.SolPosIndex, kReceive.MilitaryUnique, kReceive.BattlePos);

		SolMilitaryGroupRenew_DLG Dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
		if( Dlg != null )
		{
			Dlg.MakeSolListAndSort();
			Dlg.CheckSkillUpSolNum();
		}

		SolMilitarySelectDlg SelectDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
		if(SelectDlg != null )
		{
			SelectDlg.Refresh();
		}

		NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.HERO);

		SoldierGridSaveDlg kGridPopupDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLGRIDSAVE_DLG) as SoldierGridSaveDlg;
		if (kGridPopupDlg != null)
		{
			kGridPopupDlg.OnClickBatchPostProcess(SoldierGridSave_CurrentInfo.GetCurrentSlotID());
		}

		if (NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) != null)
			NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetSoldierList().SetBattleSol_CombatPower();

		if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
			NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().SetBattleSol_CombatPower();
	}
	
	/// <summary>
	/// On result 0, applies a dispatch: it updates the military's legion, action and status, moves
	/// up to 5 soldiers and recounts them. It then either resets the military on return or records
	/// the day join count. Other results only choose a notify text for StageWorld.MINE_MESSAGE,
	/// which is posted at the end.
	/// </summary>
	static public void GS_SET_SOLDIER_MILITARY_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_SET_SOLDIER_MILITARY_ACK kReceive = kDeserializePacket.GetPacket<GS_SET_SOLDIER_MILITARY_ACK>();

		if (kReceive.nResult == 0)
		{
			NrMyCharInfo kUserinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
			NrPersonInfoUser kCharinfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
			NkMilitaryList kMilitarylist = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetMilitaryList();

			// Returning here also skips the mode refresh and the message posting at the end.
			if (kCharinfo == null || kUserinfo == null || kMilitarylist == null)
			{
				return;
			}

			SolMilitaryGroupRenew_DLG kSoldierDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
			// When no valid military is found, no soldier positions change, but the skill-up check
			// and the mode refresh below still run.
			NkMineMilitaryInfo kMilitaryInfo = kMilitarylist.GetValidMineMilitaryInfo(kReceive.nMilitaryUnique);
			if ( kMilitaryInfo != null )
			{
				kMilitaryInfo.SetMilitaryLegionID(kReceive.nLegionID);
				kMilitaryInfo.SetMilitaryLegionActionID(kReceive.nLegionActionID);
				kMilitaryInfo.SetMilitaryStatus(kReceive.nState);

				// The loop reads 5 slots and skips those with SolID 0 or less. ChangeSolPosType
				// returns the moved soldier, which the dialog uses to redraw that entry.
				for (int i = 0; i < 5; ++i)
				{
					if (kReceive.MilitaryInfo[i].SolID <= 0)
						continue;

					NkSoldierInfo kSoldierInfo = kCharinfo.ChangeSolPosType(kReceive.MilitaryInfo[i].SolID, kReceive.MilitaryInfo[i].SolPosType, kReceive.MilitaryInfo[i].SolPosIndex, kReceive.MilitaryInfo[i].MilitaryUnique, kReceive.MilitaryInfo[i].BattlePos);

					if (kSoldierDlg != null)
						kSoldierDlg.SetSoldierUpdate(kSoldierInfo);
				}


				// SetSolCount runs after all the moves so it counts the final assignment.
				// STATE_RETURN resets the military with Init; any other state stores the day join
				// total and sets the mine message.
				kMilitaryInfo.SetSolCount();
				if ( kReceive.nState == (int)MILITARY_STATE.STATE_RETURN )
				{
					kMilitaryInfo.Init();
				}
				else
				{
					kUserinfo.SetCharDetail((int)global::GAME.E_CHAR_DETAIL.CharDetailC_MineDayJoin, kReceive.i64TotalCount_MineDayJoin);
					StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("328");
					// 광산 출전 !
				}
			}
			
			if (kSoldierDlg != null)
			{
				kSoldierDlg.CheckSkillUpSolNum();
			}

			// The due date is computed here and used only for the hour window of the guild push
			// check.
			DateTime kKingsWarDueDate = PublicMethod.GetDueDate(PublicMethod.GetCurTime());
			// Mode 1 refreshes a kings-war castle, with the mine ID cast to short as its key. Mode
			// 0 closes the mine detail dialog and refreshes mines. Any other mode refreshes
			// neither.
			if (kReceive.ui8Mode == 1)
			{
				NrTSingleton<KingsWarManager>.Instance.CastleStateRefresh((short)kReceive.i64MineID);
			}
			else if (kReceive.ui8Mode == 0)
			{
				MineSearchDetailInfoDlg kMineSearchDetailInfoDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG) as MineSearchDetailInfoDlg;
				if (kMineSearchDetailInfoDlg != null)
				{
					kMineSearchDetailInfoDlg.Close();
				}

				NrTSingleton<MineManager>.Instance.MineStateRefresh();
			}
			
            NrTSingleton<KingsWarManager>.Instance.m_isMilitaryMove = true;
			// The guild push form opens only when nLeaderMilitary is positive, fewer than 10
			// pushes are counted, the due-date hour is 8 through 21 inclusive, and the user is
			// master, sub master or officer. Hour 21 passes, hour 22 fails. It is also held back
			// in kings-war makeup batch mode or while the kings-war recommend dialog is shown.
			if (kReceive.nLeaderMilitary > 0 && kReceive.i32GuildPushCount < 10 &&
				8 <= kKingsWarDueDate.Hour && 21 >= kKingsWarDueDate.Hour &&
				(NrTSingleton<NewGuildManager>.Instance.IsMaster(kUserinfo.m_PersonID) ||
					NrTSingleton<NewGuildManager>.Instance.IsSubMaster(kUserinfo.m_PersonID) ||
					NrTSingleton<NewGuildManager>.Instance.IsOfficer(kUserinfo.m_PersonID)
				))
			{
				if (StageWorld.BATCH_MODE != eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP &&
					NrTSingleton<UnityForms.FormsManager>.Instance.IsShow(G_ID.RECOMMAND_KINGSWAR_RENEW_DLG) == false
					)
				{
					NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.GUILD_MEMEBER_PUSH_DLG);
				}
			}
		}
		else if (kReceive.nResult == 9101 )
		{
			// Each failure code selects a notify text, and 9100 and 9101 share the same text.
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("330");
		}
		else if (kReceive.nResult == 9100)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("330");
		}
		else if (kReceive.nResult == 9102)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("327");
		}
		else if (kReceive.nResult == 9104)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1032");
		}
		else if (kReceive.nResult == 9109)
		{ // 해당 광산에 출격 할 수 없다!
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("429");
		}
		else if (kReceive.nResult == 9111)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("999");
		}
		else if (kReceive.nResult == 9112)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1001");
		}
		else if (kReceive.nResult == 9560)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("730");
		}
		else if (kReceive.nResult == 9110)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508");
		}
		else if (kReceive.nResult == 9103)
		{
			StageWorld.MINE_MESSAGE = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1221");
		}
		else
		{
			// Unknown codes show the raw number; result 1234 gives the text Error 1234.
			StageWorld.MINE_MESSAGE = string.Format("Error {0}", kReceive.nResult);
		}

		// The message is posted only in the mine or kings-war scene and cleared once posted, so it
		// is shown a single time. In other scenes it stays set in MINE_MESSAGE.
		if (Teldetec.Framework.Stage.Scene.CurScene == Teldetec.Framework.Stage.Scene.Type.MINE || Teldetec.Framework.Stage.Scene.CurScene == Teldetec.Framework.Stage.Scene.Type.KINGSWAR)
		{
			if (string.IsNullOrEmpty(StageWorld.MINE_MESSAGE) == false)
			{
				Main_UI_SystemMessage.ADDMessage(StageWorld.MINE_MESSAGE, SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
				StageWorld.MINE_MESSAGE = string.Empty;
			}
		}
	}


	/// <summary>
	/// Opens the post form in new guild send mode; the event object is not read.
	/// </summary>
	static public void OnPushGuildMember(object EventObject)
	{
		PostDlg Dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.POST_DLG) as PostDlg;
		if (Dlg != null)
			Dlg.SetSendState(PostDlg.eSEND_STATE.eSEND_STATE_NEWGUILD);
	}

	/// <summary>
	/// Posts a message for success and for three failure codes; any other code shows nothing. Only
	/// success goes on to refresh state, by mode as in GS_SET_SOLDIER_MILITARY_ACK: 1 refreshes the
	/// castle and 0 refreshes the mines.
	/// </summary>
	static public void GS_MILITARY_BACKMOVE_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_MILITARY_BACKMOVE_ACK kReceive = kDeserializePacket.GetPacket<GS_MILITARY_BACKMOVE_ACK>();

		if (kReceive.m_nResult == 0)
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("329"), SYSTEM_MESSAGE_TYPE.GUILD_MESSAGE);
		}
		else if (kReceive.m_nResult == 9106)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("406"), SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
		}
		else if (kReceive.m_nResult == 9105)
		{
			Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("319"), SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
		}
		else if (kReceive.m_nResult == 9110)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508"), SYSTEM_MESSAGE_TYPE.BATTLE_MESSAGE);
		}

		if( kReceive.m_nResult != 0 )
		{
			return;
		}

		if (kReceive.m_nMode == 1)
		{
			NrTSingleton<KingsWarManager>.Instance.CastleStateRefresh((short)kReceive.m_nMineID);
		}
		else if (kReceive.m_nMode == 0)
		{
			NrTSingleton<MineManager>.Instance.MineStateRefresh();
		}
	}

	/// <summary>
	/// Applies 6 battle positions from two parallel arrays and skips soldiers not found by ID. The
	/// notify message is posted regardless of how many soldiers were found.
	/// </summary>
	static public void GS_SOLDIER_CHANGE_BATTLEPOS_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_SOLDIER_CHANGE_BATTLEPOS_ACK kReceive = kDeserializePacket.GetPacket<GS_SOLDIER_CHANGE_BATTLEPOS_ACK>();

		NrPersonInfoUser kUserinfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kUserinfo == null)
		{
			return;
		}

		for (int i = 0; i < 6; ++i)
		{
			NkSoldierInfo kSolInfo = kUserinfo.GetSoldierInfoFromSolID(kReceive.SolID[i]);
			if (kSolInfo == null)
				continue;

			kSolInfo.SetBattlePos((short)kReceive.BattlePos[i]);
		}

		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("410"), SYSTEM_MESSAGE_TYPE.GUILD_MESSAGE);
	}

	/// <summary>
	/// Swaps a ready soldier into battle slot Index. For example, with Index 2, an occupant whose
	/// ID 100 equals ReadySolID, and ActiveSolID 200: soldier 100 goes to the ready list at type 0
	/// index 0, and slot 2 takes soldier 200 at type 1 index 2.
	/// </summary>
	static public void GS_SOLDIER_ACTIVE_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_SOLDIER_ACTIVE_ACK kReceive = kDeserializePacket.GetPacket<GS_SOLDIER_ACTIVE_ACK>();

		NrPersonInfoUser kUserinfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (kUserinfo == null)
		{
			return;
		}

		NkSoldierInfo kSoldierInfo = kUserinfo.GetSoldierInfo(kReceive.Index);
		NkReadySolList kReadySolinfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();

		// The occupant moves out only when its ID is positive and equals ReadySolID. It is handed
		// to AddSolInfo before Init resets the slot object.
		if (kSoldierInfo != null && kSoldierInfo.GetSolID() > 0 && kSoldierInfo.GetSolID() == kReceive.ReadySolID)
		{
			kSoldierInfo.SetSolPosType((byte)0);
			kSoldierInfo.SetSolPosIndex((byte)0);

			kReadySolinfo.AddSolInfo(kSoldierInfo);
			kSoldierInfo.Init();
		}

		// The incoming soldier's data is applied to the slot object with Set, and only afterwards
		// is DelSol called to remove it from the ready list.
		NkSoldierInfo kReadySolinfo_Sol = kReadySolinfo.GetSolInfo(kReceive.ActiveSolID);
		if (kReadySolinfo_Sol != null)
		{
			kReadySolinfo_Sol.SetSolPosType((byte)1);
			kReadySolinfo_Sol.SetSolPosIndex((byte)kReceive.Index);

			kSoldierInfo.Set(kReadySolinfo_Sol);
			kSoldierInfo.SetBattlePos((short)kReceive.BattlePos);
		}

		kReadySolinfo.DelSol(kReceive.ActiveSolID);

		SolMilitaryGroupRenew_DLG Dlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
		if (Dlg != null)
		{
			Dlg.RefreshSolList();
		}
	}
}
}
