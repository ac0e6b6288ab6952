/*
 * Client-side handling of server packets for Babel tower friend invitations and for the state of a
 * running battle, plus the agree requests the client sends back when an invitation is accepted or
 * declined. The invitation handlers take an invite acknowledgement object, check the local
 * character's points and the floor's table data, and answer with one agree request whose code
 * tells accept, cancel or patch-level cancel apart. Each packet handler first reads a header
 * struct from its deserializer, then reads the header's counted sub-structs one after another from
 * the same stream. Results go to the shared static Battle.BATTLE, the NkBattleCharManager
 * singleton, the local character info or whichever battle dialog the FormsManager currently holds.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

namespace PROTOCOL
{
	// 서버로부터 데이터 수신 SC_
	partial class NrReceiveGame
	{
        /// <summary>
        /// Validates an accepted Babel invitation and sends the accept request. Bounty-hunt
        /// invitations (either bounty field positive) only need activity points above zero, or the
        /// will-spend option switched off. Other invitations must pass the floor checks and the
        /// floor's will cost. Every failure path returns before anything is sent, so the server
        /// gets no reply in those cases.
        /// </summary>
        public static void OnBabelInviteAccept(object EventObject)
        {
            GS_BABELTOWER_INVITE_FRIEND_ACK Begin = (GS_BABELTOWER_INVITE_FRIEND_ACK)EventObject;

            if (Begin == null)
                return;

            NrMyCharInfo myInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            if (myInfo == null)
                return;

            // 유니크가 넘어왔고. 헌팅무새가 넘어왔으면.
            if (0 < Begin.i16BountyHuntUnique || 0 < Begin.i32NewBountyKind)
            {
                // The will-charge dialog keeps the invitation in BabelInvitePersonInfo; the
                // request itself is not sent from here.
                if (0 >= myInfo.m_nActivityPoint && NrTSingleton<ContentsLimitManager>.Instance.IsWillSpend())
                {
                    WillChargeDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.WILLCHARGE_DLG) as WillChargeDlg;
                    if (null != dlg)
                    {
                        dlg.BabelInvitePersonInfo = Begin;
                    }
                    return;
                }
            }
            else
            {
                // Floor type 3 also needs monthly party points. Zero or fewer shows notice 1120;
                // otherwise the points must reach the hidden boss entry cost for that floor. For
                // example, 40 points against a cost of 50 shows 1120 and stops.
                if (Begin.floortype == 3)
                {
                    long PartyPoint = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetCharSubData(global::GAME.eCHAR_SUBDATA.MONTH_PARTY_POINT);

                    if (0L >= PartyPoint)
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MSG);
                        return;
                    }

                    // A non-positive floor returns silently, before the hidden-boss lookup that is
                    // keyed by floor.
                    if (0 >= Begin.floor)
                        return;

                    BABEL_HIDDENBOSS hiddenData = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerHiddenData(Begin.floor);

                    if (hiddenData.i16HiddenPartyEnterPoint > PartyPoint)
                    {
                        Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1120"), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MSG);
                        return;
                    }
                }

                // The table row is keyed by floor, sub-floor and floor type together. Its
                // m_nWillSpend is the cost checked against the character's activity points below.
                BABELTOWER_DATA Data = NrTSingleton<BabelTowerManager>.Instance.GetBabelTowerData(Begin.floor, Begin.sub_floor, Begin.floortype);

                if (null == Data)
                {
                    TsLog.LogError("BABELTOWER_DATA == NULL  FloorType ={0} Floor={1} SubFloor={2}", Begin.floortype, Begin.floor, Begin.sub_floor);
                    return;
                }

                if (false == myInfo.IsEnableBattleUseActivityPoint(Data.m_nWillSpend))
                {
                    WillChargeDlg dlg = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.WILLCHARGE_DLG) as WillChargeDlg;
                    if (null != dlg)
                    {
                        dlg.BabelInvitePersonInfo = Begin;
                    }
                    return;
                }
            }

            // 워프를 해야하는 지 여부.
            bool bMoveWorld = false;

            // A warp is requested only when the inviter is on another world server. For example,
            // the client on world 3 and the inviter on world 5 gives bMoveWorld true and WorldID
            // 5.
            if (Global.Client.m_MyWS != Begin.nReqPersonWorldID)
                bMoveWorld = true;

            // 승낙
            global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ kPacket = new global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ();
            // nInvite 0 marks an acceptance. The cancel handlers below send 1 and 2 in the same
            // field.
            kPacket.nInvite = 0;
            kPacket.bAccept = true;
            kPacket.bMoveWorld = bMoveWorld;
            kPacket.WorldID = Begin.nReqPersonWorldID;
            kPacket.ChannelID = Begin.ReqPersonCHID;
            kPacket.PersonID = Begin.ReqPersonID;

            SendPacket.GetInstance().SendObject(global::PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ, kPacket);
            
        }
		/// <summary>
		/// Declines the invitation with code 1. World and channel are zeroed because no move
		/// follows a refusal; only the inviter's PersonID tells the server who was declined.
		/// </summary>
		public static void OnBabelInviteCancel(object EventObject)
		{
			GS_BABELTOWER_INVITE_FRIEND_ACK Begin = (GS_BABELTOWER_INVITE_FRIEND_ACK)EventObject;

			// 취소
			global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ kPacket2 = new global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ();
			kPacket2.nInvite = 1;
            kPacket2.bAccept = false;
            kPacket2.bMoveWorld = false;
            kPacket2.WorldID = 0;
            kPacket2.ChannelID = 0;
            kPacket2.PersonID = Begin.ReqPersonID;

			SendPacket.GetInstance().SendObject( global::PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ, kPacket2 );
		}
		/// <summary>
		/// Sends the same refusal as OnBabelInviteCancel with code 2, so the server can tell a
		/// patch-level mismatch from a plain decline.
		/// </summary>
		public static void OnBabelInviteCancelPatchLevel(object EventObject)
        {
            GS_BABELTOWER_INVITE_FRIEND_ACK Begin = (GS_BABELTOWER_INVITE_FRIEND_ACK)EventObject;

            // 패치레벨로 인한 취소
            global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ kPacket2 = new global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ();
            kPacket2.nInvite = 2;
            kPacket2.bAccept = false;
            kPacket2.bMoveWorld = false;
            kPacket2.WorldID = 0;
            kPacket2.ChannelID = 0;
            kPacket2.PersonID = Begin.ReqPersonID;

            SendPacket.GetInstance().SendObject(global::PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_INVITE_FRIEND_AGREE_REQ, kPacket2);
        }

		/// <summary>
		/// Turns the server's answer to an agree request into a system message. Only the result
		/// codes listed in the switch produce text; any other non-zero code leaves the buffer
		/// empty, and nothing is shown.
		/// </summary>
		public static void GS_BABELTOWER_INVITE_FRIEND_AGREE_ACK(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_ACK pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_FRIEND_AGREE_ACK>();

			if (pData.Result == 0)
			{
				// 초대 수락시 서버에서 2개의 패킷을 모두 보내기 때문에
				// 0 Result 코드는 받지 않도록 변경 한다. 
				return;
			}

			string sBuffer = string.Empty;
			string sBufferTemp = string.Empty;

			switch( pData.Result )
			{
				case 1:	// 플레이중
					{
						sBuffer = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("175");
					}
					break;
				// This code uses a fixed string instead of the notify text table, unlike the other
				// cases.
				case 8008: // 잘못된채널(유저가 없다)
					{
						sBuffer = "상대방 유저 채널에 접속해 있지 않습니다.";
					}
					break;
				case 8007: // 해당층에 이미들어가있다.
					{
						// Notify 216 is loaded as a template, and its "charname" parameter is
						// filled with the name from the packet before the result lands in sBuffer.
						sBufferTemp = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("216");
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sBuffer, sBufferTemp, "charname", TKString.NEWString(pData.szname));
					}
					break;
				case 8000:
					{
						sBuffer = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("161");
					}
					break;
				case 8001: // 바벨은 16명 초과 실패
					{
						sBuffer = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("160");
					}
					break;
				case 8: // 헌팅중
					{
						sBuffer = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("417");
					}
					break;
				case 701: // 초대받지않음(접속)
					{
						sBuffer = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("203");
					}
					break;
			}

			// 초대벨 실패시
			if (sBuffer != string.Empty)
			{
				Main_UI_SystemMessage.ADDMessage(sBuffer, SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MSG);
			}
		}

        // 초대벨 랭킹정보
        public static void GS_FRIENDS_BABELTOWER_CLEARINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            // Reads the friend clear-info header. The FRIEND_BABEL_CLEARINFO entries that follow
            // it are read one by one, as many as i16FriendCount says.
            GS_FRIENDS_BABELTOWER_CLEARINFO_ACK BeginPack = kDeserializePacket.GetPacket<GS_FRIENDS_BABELTOWER_CLEARINFO_ACK>();

            NrMyCharInfo myInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();

            for (int i = 0; i < BeginPack.i16FriendCount; ++i)
            {
                FRIEND_BABEL_CLEARINFO FriendUsetInfo = kDeserializePacket.GetPacket<FRIEND_BABEL_CLEARINFO>();
            }

        }

        /// <summary>
        /// Fills the random-invite list of the current Babel tower batch. When no batch info
        /// exists, the handler returns before any person entry is read.
        /// </summary>
        public static void GS_BABELTOWER_INVITE_RNDUSERLIST_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_BABELTOWER_INVITE_RNDUSERLIST_NFY BeginPacket = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BABELTOWER_INVITE_RNDUSERLIST_NFY>();

            if (null == SoldierBatch.BABELTOWER_INFO)
                return;

            for (int i = 0; i < BeginPacket.invite_count; ++i)
            {
                BABEL_RNDINVITE_PERSON person = kDeserializePacket.GetPacket<BABEL_RNDINVITE_PERSON>();

                SoldierBatch.BABELTOWER_INFO.AddRndInvitePerson(person);
            }
        }

		/// <summary>
		/// Forwards the battle close notice to the battle. In the new colosseum, the notice is
		/// dropped when the result dialog is not loaded yet.
		/// </summary>
		public static void GS_BATTLE_CLOSE_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_CLOSE_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_CLOSE_NFY>();

            if (Battle.BATTLE == null)
            {
                Debug.LogError( "Batte is NULL" );
                return;
            }

            if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.COLOSSEUM_NEW)
            {
                NewColosseumResultDlg form = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_RESULT_DLG) as NewColosseumResultDlg;
                if (null == form)
                    return;
            }

			Battle.BATTLE.GS_BATTLE_CLOSE_NFY(pData);
		}

		/// <summary>
		/// Wraps the battle info in a PacketClientOrder and hands it to the battle through
		/// InPacket. The combination index is then stored in the static BattleSolComBinationUnique,
		/// where later code can read it.
		/// </summary>
		public static void GS_BATTLE_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
            if (Battle.BATTLE == null)
                return;

            global::PROTOCOL.GAME.GS_BATTLE_INFO_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_INFO_NFY>();

            PacketClientOrder packet = new PacketClientOrder("GS_BATTLE_INFO_NFY", pData);

            Battle.BATTLE.InPacket(packet);

            Battle.BattleSolComBinationUnique = pData.i32CombinationIDX;
        }

		/// <summary>
		/// Reads NumSoldiers soldier entries in order and passes the whole array to the battle in
		/// one call.
		/// </summary>
		public static void GS_BATTLE_SOLDIER_LIST_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_SOLDIER_LIST_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_SOLDIER_LIST_NFY>();

			BATTLE_SOLDIER_INFO[] pDataArray = new BATTLE_SOLDIER_INFO[pData.NumSoldiers];

			for (sbyte i = 0; i < pData.NumSoldiers; ++i)
			{
				pDataArray[i] = kDeserializePacket.GetPacket<BATTLE_SOLDIER_INFO>();
			}

			Battle.BATTLE.GS_BATTLE_SOLDIER_LIST_NFY(pDataArray);
		}

		/// <summary>
		/// Replaces the battle char manager's soldier sub-data list with the entries from this
		/// packet.
		/// </summary>
		public static void GS_BATTLE_SOLDIER_LIST_SUBDATA_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_SOLDIER_LIST_SUBDATA_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_SOLDIER_LIST_SUBDATA_NFY>();

			BATTLE_SOLDIER_SUBDATA_INFO[] pDataArray = new BATTLE_SOLDIER_SUBDATA_INFO[pData.NumSoldiers];

			for (sbyte i = 0; i < pData.NumSoldiers; ++i)
			{
				pDataArray[i] = kDeserializePacket.GetPacket<BATTLE_SOLDIER_SUBDATA_INFO>();
			}


			// The clear happens before the empty check. A packet with zero soldiers therefore
			// leaves the list empty rather than keeping the previous packet's data.
			NrTSingleton<NkBattleCharManager>.Instance.ClearSolSubDataList();

			if (pData.NumSoldiers == 0 || pDataArray == null || pDataArray.Length == 0)
				return;

			NrTSingleton<NkBattleCharManager>.Instance.SetSolSubDataList(pDataArray);

		}
		
		/// <summary>
		/// Passes the position packet straight to the battle.
		/// </summary>
		public static void GS_BATTLE_CHAR_POS_NFY(NkDeserializePacket kDeserializePacket)
		{
            global::PROTOCOL.GAME.GS_BATTLE_CHAR_POS_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_CHAR_POS_NFY>();

            Battle.BATTLE.GS_BATTLE_CHAR_POS_NFY( pData );
        }

        /// <summary>
        /// Gives one battle character its movement path. The char is looked up by its battle-field
        /// unique, truncated to short. An unknown char or a count of zero or less returns before
        /// the path entries are read.
        /// </summary>
        public static void GS_BF_MOVE_POS_LIST_NFY(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BF_MOVE_POS_LIST_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_MOVE_POS_LIST_NFY>();

            NkBattleChar BC = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID((short)pData.iFromBFCharUnique);

            if (null == BC)
                return;

            if (pData.iMovePosCount <= 0)
                return;

            // The old path is cleared before the new entries are read. It is reassigned only after
            // the arena control dialog has been updated.
            BC.MovePath = null;

            GS_CHAR_PATH[] CharPath = new GS_CHAR_PATH[pData.iMovePosCount];
            for (int i = 0; i < pData.iMovePosCount; ++i)
            {
                CharPath[i] = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_CHAR_PATH>();
            }
			
            //GS_CHAR_PATH패킷을 타야함으로 예외처리 해서 조각전에만 이벤트를 받는다.
			if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) && pData.iBFOrderType == 3)
			{
				Battle_Arena_Control_TopDlg ctrlDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;

				if (ctrlDlg != null)
				{
					// The arena control dialog is told which side and which char kind is now the
					// active soldier.
					ctrlDlg.SetActiveSolControl( BC.Ally, BC.GetCharKindInfo().GetCharKind());
				}
			}

            // The path is set before the battle handler runs, so that handler already sees the new
            // path for this char.
            BC.MovePath = CharPath;

            Battle.BATTLE.GS_BF_MOVE_POS_LIST_NFY( pData );
        }

        /// <summary>
        /// Passes the order acknowledgement straight to the battle.
        /// </summary>
        public static void GS_BF_ORDER_ACK(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BF_ORDER_ACK pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_ORDER_ACK>();

            Battle.BATTLE.GS_BF_ORDER_ACK( pData );
        }

        /// <summary>
        /// Applies each char info entry to the battle in the order received. The count is read once
        /// from the header.
        /// </summary>
        public static void GS_BF_CHARINFO_LIST_NFY(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BF_CHARINFO_LIST_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_CHARINFO_LIST_NFY>();

            for (int i = 0, max = pData.iNumCharInfo; i < max; ++i)
            {
                Battle.BATTLE.DoGS_BF_CHARINFO_NFY( kDeserializePacket.GetPacket<GS_BF_CHARINFO_NFY>() );
            }
        }

        /// <summary>
        /// Applies each new char info entry to the battle. In the new colosseum it also updates the
        /// team manager for that char's side and kind.
        /// </summary>
        public static void GS_BF_NEW_CHARINFO_LIST_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_BF_NEW_CHARINFO_LIST_NFY PacketData = kDeserializePacket.GetPacket<GS_BF_NEW_CHARINFO_LIST_NFY>();

            for( int i = 0; i < PacketData.iNumCharInfo; ++i )
            {
                GS_BF_NEW_CHARINFO_NFY Packet = kDeserializePacket.GetPacket<GS_BF_NEW_CHARINFO_NFY>();

                Battle.BATTLE.DoGS_BF_NEW_CHARINFO_NFY(Packet);

                if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.COLOSSEUM_NEW)
                {
                    NkBattleChar Char = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID((short)Packet.iBFCharUnique);

                    // A char missing from the manager skips only the team update. The battle has
                    // already applied the entry at this point.
                    if (null == Char)
                        continue;

                    if (Packet.iCharInfoType == 6)  //die
                    {
                        // Info type 6 marks the soldier dead. Every other type only refreshes its
                        // state in the team manager.
                        Battle_NewColosseumBatchTeamManager.Instance.SetSoldierDie(Char.Ally, Char.GetCharKindInfo().GetCharKind());
                    }
                    else
                    {
                        Battle_NewColosseumBatchTeamManager.Instance.SetSoldierState(Char.Ally, Char.GetCharKindInfo().GetCharKind());
                    }
                }
            }
            
        }

        public static void GS_BF_CHARINFO_NFY(NkDeserializePacket kDeserializePacket)
        {
        }

		/// <summary>
		/// Stores this turn's active-power entries on the battle and then runs the battle's turn
		/// handler. The handler therefore works with the array built from this packet, and a count
		/// of zero gives it an empty array.
		/// </summary>
		public static void GS_BF_TURNINFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BF_TURNINFO_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_TURNINFO_NFY>();

			if (Battle.BATTLE == null)
				return;

			Battle.BATTLE.m_TurnActivePower = null;

			GS_BF_TURN_ACTIVE_POWER[] TurnActivePowers =
				new GS_BF_TURN_ACTIVE_POWER[pData.m_nTurnActivePowerNum];

			for (Int16 i = 0; i < pData.m_nTurnActivePowerNum; ++i)
			{
				TurnActivePowers[i] = kDeserializePacket.GetPacket<GS_BF_TURN_ACTIVE_POWER>();
			}

			Battle.BATTLE.m_TurnActivePower = TurnActivePowers;

			Battle.BATTLE.GS_BF_TURNINFO_NFY(pData);
		}

		public static void GS_BF_ACT_TURN_NFY(NkDeserializePacket kDeserializePacket)
		{
		}

		/// <summary>
		/// Replaces a battle char's status attributes and then refreshes its skill buff effects. An
		/// unknown BUID leaves everything unchanged.
		/// </summary>
		public static void GS_BATTLE_BATTLECHAR_ATB_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_BATTLECHAR_ATB_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_BATTLECHAR_ATB_NFY>();
						
			NkBattleChar BattleChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(pData.i16BUID);

			if (BattleChar == null)
				return;

			BattleChar.SetBattleCharATB(pData.i32BATTLEATB);

			BattleChar.CheckBattleSkillBuffeffect();
		}

		/// <summary>
		/// Applies new battle-skill attributes and reacts to berserk or fear on bosses with the
		/// aggro skill. nSilence records which state held before the update: 1 for berserk (checked
		/// first, so it wins when both hold), 2 for fear, 0 for neither. The switch then compares
		/// that with the state after the update.
		/// </summary>
		public static void GS_BATTLE_BATTLESKILL_ATB_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_BATTLESKILL_ATB_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_BATTLESKILL_ATB_NFY>();

			NkBattleChar BattleChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(pData.i16BUID);

			if (BattleChar == null)
				return;

			int nSilence = 0;

			if (BattleChar.IsBattleCharATB(BATTLEATB.ATB_BERSERK))
			{
				nSilence = 1;
			}
			else if (BattleChar.IsBattleCharATB(BATTLEATB.ATB_FEAR))
			{
				nSilence = 2;
			}

			BattleChar.SetBattleSkillCharATB(pData.i32BattleSkillCharATB);

			// In the new colosseum, the control dialog's skill data is refreshed after every
			// attribute change, whichever case follows.
			if (Battle.BATTLE != null && Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.COLOSSEUM_NEW)
			{
				Battle_Control_Dlg ctrlDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;

				if (ctrlDlg != null)
				{
					ctrlDlg.UpdateBattleSkillData();
				}
			}


			switch (nSilence)
			{
				// Neither state held before. If berserk or fear holds now on an aggro-skill boss,
				// the boss dialog gets the immune round count from the battle constants.
				case 0:
					{
						if ((BattleChar.IsBattleCharATB(BATTLEATB.ATB_BERSERK)) || (BattleChar.IsBattleCharATB(BATTLEATB.ATB_FEAR)))
						{
							if (BattleChar.IsCharKindATB(BATTLESKILLATB.BS_BOSS_AGGROSKILL))
							{
								Battle_BossAggro_DLG pBossAgrro = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_BOSS_AGGRO_DLG) as Battle_BossAggro_DLG;

								if (pBossAgrro != null)
								{
									// 광란,공포에 들어갈 면역 라운드
									BATTLE_CONSTANT_Manager battleConstantMgr = BATTLE_CONSTANT_Manager.GetInstance();
									int nImmunityRoundValue = (int)battleConstantMgr.GetValue(eBATTLE_CONSTANT.BC_BOSS_IMMUNE_ROUND);

									pBossAgrro.SetBossImmuneCount(nImmunityRoundValue);
									pBossAgrro.UpdateBossInfo();
								}
							}
						}
					}
					break;
				// Berserk held before. When it has ended on an aggro-skill boss, notice 579 is
				// shown.
				case 1:
					{
						if (BattleChar.IsBattleCharATB(BATTLEATB.ATB_BERSERK) == false && BattleChar.IsCharKindATB(BATTLESKILLATB.BS_BOSS_AGGROSKILL))
						{
							Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("579"), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MSG);
						}
					}
					break;
				// Fear held before. If both fear and berserk have now ended, notice 579 is shown.
				// If berserk now holds instead, the immune round count is set again, as in case 0.
				case 2:
					{
						if (BattleChar.IsBattleCharATB(BATTLEATB.ATB_FEAR) == false && BattleChar.IsBattleCharATB(BATTLEATB.ATB_BERSERK) == false)
						{
							if (BattleChar.IsCharKindATB(BATTLESKILLATB.BS_BOSS_AGGROSKILL))
							{
								Main_UI_SystemMessage.ADDMessage( NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("579"), SYSTEM_MESSAGE_TYPE.NORMAL_SYSTEM_MSG);
							}
						}
						else if (BattleChar.IsBattleCharATB(BATTLEATB.ATB_BERSERK) && BattleChar.IsCharKindATB(BATTLESKILLATB.BS_BOSS_AGGROSKILL))
						{
							Battle_BossAggro_DLG pBossAgrro = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_BOSS_AGGRO_DLG) as Battle_BossAggro_DLG;

							if (pBossAgrro != null)
							{
								// 광란,공포에 들어갈 면역 라운드
								BATTLE_CONSTANT_Manager battleConstantMgr = BATTLE_CONSTANT_Manager.GetInstance();
								int nImmunityRoundValue2 = (int)battleConstantMgr.GetValue(eBATTLE_CONSTANT.BC_BOSS_IMMUNE_ROUND);

								pBossAgrro.SetBossImmuneCount(nImmunityRoundValue2);
								pBossAgrro.UpdateBossInfo();
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Shows boss aggro target info in the aggro dialog. Cash boss, angel arena challenge and
		/// damage test rooms skip it. With no battle at all, the dialog is still updated if it is
		/// loaded.
		/// </summary>
		public static void GS_BATTLE_BOSS_AGGRO_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_BOSS_AGGRO_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_BOSS_AGGRO_NFY>();

			NkBattleChar BattleChar = NrTSingleton<NkBattleCharManager>.Instance.GetCharByBUID(pData.i16BUID);

			if (BattleChar == null)
				return;


			if (Battle.BATTLE != null)
			{
				if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.CASH_BOSS || Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.ANGELARENA_CHALLENGE
					|| Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.CONTENTS_DAMAGE_TEST)
				{
					return;
				}
			}

			Battle_BossAggro_DLG pBossAgrro = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_BOSS_AGGRO_DLG) as Battle_BossAggro_DLG;

			if (pBossAgrro != null)
			{
				pBossAgrro.UpdateAggroSolInfo(pData);
			}
			
		}

		/// <summary>
		/// Adds the damage total to the myth raid info dialog. Only a battle of another room type
		/// stops the update; with no battle, the dialog is still updated if found.
		/// </summary>
		public static void GS_BATTLE_MYTHRAID_DAMAGE_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_MYTHRAID_DAMAGE_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_MYTHRAID_DAMAGE_NFY>();
		
			if (Battle.BATTLE != null)
			{
				if ( Battle.BATTLE.BattleRoomtype != eBATTLE_ROOMTYPE.MYTHRAID )
					return;
			}
			
			Battle_MythRaidBattleInfo_DLG pRaidBattleInfo = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_MYTHRAID_INFO_DLG) as Battle_MythRaidBattleInfo_DLG;

			if (pRaidBattleInfo != null)
			{
				pRaidBattleInfo.UpdateDamageInfo(pData.i64AddTotalDamage);
			}

		}

		/// <summary>
		/// Shows the party's best damage record, with the user name built from the packet's char
		/// array, in the myth raid info dialog.
		/// </summary>
		public static void GS_BATTLE_MYTHRAID_PARTY_BESTDAMAGE_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_MYTHRAID_PARTY_BESTDAMAGE_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_MYTHRAID_PARTY_BESTDAMAGE_NFY>();

			if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.MYTHRAID)
			{
				Battle_MythRaidBattleInfo_DLG pRaidBattleInfo = (Battle_MythRaidBattleInfo_DLG)NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_MYTHRAID_INFO_DLG);
				if (null != pRaidBattleInfo)
				{
					pRaidBattleInfo.UpdatePartyBestDamge(new string(pData.szBestRecordUserName), pData.nAccumulateDamage);
				}
			}
		}

        /// <summary>
        /// Sets the angel anger point on the battle control dialog, but only in a myth raid that is
        /// not a replay.
        /// </summary>
        public static void GS_BF_ANGELANGERLYPOINT_NFY(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BF_ANGELANGERLYPOINT_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_ANGELANGERLYPOINT_NFY>();

            if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.MYTHRAID && !Battle.Replay)
            {
                Battle_Control_Dlg form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;

                if (null != form)
                {
                    form.SetAngelAngerlyPointForce(pData.nNowAngerAngerlyPoint);
                }
            }
        }

		/// <summary>
		/// Decides which side the local character fights on. The attacker list is read first and
		/// the defender list second. A match in the attacker list sets ALLY_0 and a match in the
		/// defender list sets ALLY_1, so a match in both ends as ALLY_1. With no match, MyAlly
		/// keeps its previous value.
		/// </summary>
		public static void GS_BATTLE_ROOM_USER_PERSONID_INFO_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_NFY>();

			for (int i = 0; i < pData.bAttackPersonCount; ++i)
			{
				// Every sub-entry is read, even when the local char info is missing, because the
				// entries follow one another in the packet.
				PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_SUB pInfo = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_SUB>();

				if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
				{
					if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID == pInfo.i64PersonID)
					{
						Battle.BATTLE.MyAlly = eBATTLE_ALLY.ALLY_0;
					}
				}
			}

			for (int i = 0; i < pData.bDefencePersonCount; ++i)
			{
				PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_SUB pInfo = kDeserializePacket.GetPacket<PROTOCOL.GAME.GS_BATTLE_ROOM_USER_PERSONID_INFO_SUB>();

				if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo != null)
				{
					if (NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID == pInfo.i64PersonID)
					{
						Battle.BATTLE.MyAlly = eBATTLE_ALLY.ALLY_1;
					}
				}
			}
		}

        /// <summary>
        /// Updates anger points in rooms other than myth raid. The control dialog changes only for
        /// values of zero or more outside replays. The arena top dialog takes the value in every
        /// case, including negative values and replays.
        /// </summary>
        public static void GS_BATTLE_ANGERLY_POINT_NFY(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BATTLE_ANGERLY_POINT_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_ANGERLY_POINT_NFY>();

			if (Battle.BATTLE.BattleRoomtype != eBATTLE_ROOMTYPE.MYTHRAID)
			{
				// 레이드면 받지 않음.
				if (pData.i32AngerlyPoint >= 0 && !Battle.Replay)
				{
					Battle_Control_Dlg form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_CONTROL_DLG) as Battle_Control_Dlg;

					if (null != form)
					{
						form.SetAngerlyPoint(pData.i32AngerlyPoint);

						form.UpdateBattleSkillData();
					}
				}

				Battle_Arena_Control_TopDlg ctrlDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG) as Battle_Arena_Control_TopDlg;

				if (ctrlDlg != null)
				{
					ctrlDlg.SetArenaAngerlyPoint(pData.i32AngerlyPoint);
				}
			}
        }

        /// <summary>
        /// Shows both sides' names in the classic colosseum; COLOSSEUM_NEW does not match this
        /// check. The start countdown effect is played only when the client is not an observer.
        /// </summary>
        public static void GS_BATTLE_COLOSSEUM_INFO_NFY(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BATTLE_COLOSSEUM_INFO_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_COLOSSEUM_INFO_NFY>();

            string sAlly0Name = TKString.NEWString(pData.szAlly0Name);
            string sAlly1Name = TKString.NEWString(pData.szAlly1Name);

            if (Battle.BATTLE.BattleRoomtype == eBATTLE_ROOMTYPE.COLOSSEUM)
            {
                Battle_Colossum_CharinfoDlg form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BATTLE_COLOSSEUM_CHARINFO_DLG) as Battle_Colossum_CharinfoDlg;
                if (null != form)
                {
                    form.Set(sAlly0Name, sAlly1Name);

                    if (false == pData.bObserver)
                    {
                        form.SetStartCountEffect();
                    }
                }
            }
        }

		/// <summary>
		/// Wraps the server error in a PacketClientOrder and queues it on the battle. With no
		/// battle it is dropped.
		/// </summary>
		public static void GS_BATTLE_SERVER_ERROR_NFY(NkDeserializePacket kDeserializePacket)
		{
            global::PROTOCOL.GAME.GS_BATTLE_SERVER_ERROR_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_SERVER_ERROR_NFY>();

            PacketClientOrder packet = new PacketClientOrder("GS_BATTLE_SERVER_ERROR_NFY", pData);

            if (Battle.BATTLE == null)
                return;

            Battle.BATTLE.InPacket(packet);
		}

		/// <summary>
		/// Forwards the turn state only when a battle exists.
		/// </summary>
		public static void GS_BF_TURN_STATE_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BF_TURN_STATE_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_TURN_STATE_NFY>();

			if (Battle.BATTLE != null)
				Battle.BATTLE.GS_BF_TURN_STATE_NFY(pData);
		}

		/// <summary>
		/// Passes the new colosseum action turn straight to the battle.
		/// </summary>
		public static void GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY(NkDeserializePacket kDeserializePacket)
		{
			global::PROTOCOL.GAME.GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY>();

            Battle.BATTLE.GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY(pData);
		}
        
		/// <summary>
		/// Updates the stored battle-continue mode and shows a notice only when the mode actually
		/// changes. For example, a stored 1 and packet mode 0 stores 0 and shows notice 361. A
		/// second packet with mode 0 then does nothing.
		/// </summary>
		public static void GS_BATTLE_CONTINUE_ACK(NkDeserializePacket kDeserializePacket)
        {
            global::PROTOCOL.GAME.GS_BATTLE_CONTINUE_ACK pData = kDeserializePacket.GetPacket<global::PROTOCOL.GAME.GS_BATTLE_CONTINUE_ACK>();

            NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;

            if(null == myCharInfo)
                return;

            // The stored enum is compared as a byte, matching the byte-sized mode field in the
            // packet.
            if((byte)myCharInfo.GetBattleContinueType() != pData.i8Mode)
            {
                myCharInfo.SetBattleContinueType((E_BATTLE_CONTINUE_TYPE)pData.i8Mode);

                // Only modes 0 and 1 have a message. Any other mode is still stored but stays
                // silent.
                if(pData.i8Mode == 0)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("361"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_MSG);
				}
                else if(pData.i8Mode == 1)
                {
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("360"), SYSTEM_MESSAGE_TYPE.CENTER_IMPORTANT_MSG);
                }
            }
        }
	}
}
