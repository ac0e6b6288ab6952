/*
 * Handles server packets for friend features: guide-driven friend invitations, following another
 * character, and lending the player's soldiers to friends as helpers, along with the rewards
 * traded for that help. Each static handler reads a fixed header with
 * kDeserializePacket.GetPacket. Where the header carries a count, it then reads that many
 * sub-records from the same stream, in order. Results go into shared state reached through
 * NrTSingleton<NkCharManager>, mainly the friend list in m_kMyCharInfo and the soldiers of the
 * person info for id 1, before open dialogs are refreshed so they redraw from the new data. User
 * feedback goes through Main_UI_SystemMessage, using text fetched by key from NrTextMgr and filled
 * by CTextParser.ReplaceParam.
 */
namespace PROTOCOL
{
    using global::GAME;
    using PROTOCOL.GAME;
    using UnityForms;

    internal partial class NrReceiveGame
    {
        /// <summary>
        /// Applies an invitation pushed for the friend guide. On nResult 0 it builds an
        /// INVITE_PERSONINFO, hands it to the first add-friend guide found and, when ui8ReqType is
        /// 1, re-runs the guide checks and shows notice 159. Among failures, only 0x1389 with
        /// ui8ReqType 1 produces a message; every other result is dropped silently.
        /// </summary>
        public static void GS_GUIDE_INVITE_FRIEND_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_GUIDE_INVITE_FRIEND_NFY gs_guide_invite_friend_nfy = kDeserializePacket.GetPacket<GS_GUIDE_INVITE_FRIEND_NFY>();
            if (gs_guide_invite_friend_nfy.nResult == 0)
            {
                INVITE_PERSONINFO invite_person = new INVITE_PERSONINFO();
                // The byte from the packet is cast straight to eFRIEND_INVITETYPE, so any value
                // the server sends becomes an enum value, whether or not it is a named member.
                invite_person.eInvte_type = (global::GAME.eFRIEND_INVITETYPE)gs_guide_invite_friend_nfy.ui8Invite_type;
                invite_person.Invite_PersonID = gs_guide_invite_friend_nfy.nPersonID;
                invite_person.Invite_PersonLevel = gs_guide_invite_friend_nfy.nLevel;
                invite_person.Invite_PersonFaceCharKind = gs_guide_invite_friend_nfy.nFaceCharKind;
                invite_person.Invite_UserName = TKString.NEWString(gs_guide_invite_friend_nfy.InviteName);
                invite_person.Invite_User_InfoMsg = TKString.NEWString(gs_guide_invite_friend_nfy.InviteIntroMsg);
                // The inviter's friend records follow the header in the stream and are read one
                // per count. They are read only on success, so on a failure result any trailing
                // records stay unread.
                for (int i = 0; i < gs_guide_invite_friend_nfy.nInvitePerson_FriendCount; i++)
                {
                    INIVITEPERSON_FRIENDINFO INVITEPERSON_FRIENDINFO = kDeserializePacket.GetPacket<INIVITEPERSON_FRIENDINFO>();
                    invite_person.list_InvitePerson_FriendList.Add(INVITEPERSON_FRIENDINFO);
                }
                // Guides are tried in a fixed order: QUEST, then SIEGE, then RAID. The first one
                // that exists and is a GameGuideAddFriend gets the invite; if none exists, the
                // built invite is discarded.
                GameGuideAddFriend guide = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.ADD_FRIEND_ACTIVE_QUEST) as GameGuideAddFriend;
                if (guide == null)
                {
                    guide = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.ADD_FRIEND_ACTIVE_SIEGE) as GameGuideAddFriend;
                }
                if (guide == null)
                {
                    guide = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.ADD_FRIEND_ACTIVE_RAID) as GameGuideAddFriend;
                }
                if (guide != null)
                {
                    guide.SetInvite(invite_person);
                }
                // With ui8ReqType 1, all three guide types are checked again, not only the one
                // that received the invite, and this happens after SetInvite so the checks see the
                // new data.
                if (gs_guide_invite_friend_nfy.ui8ReqType == 1)
                {
                    NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.ADD_FRIEND_ACTIVE_QUEST);
                    NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.ADD_FRIEND_ACTIVE_SIEGE);
                    NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.ADD_FRIEND_ACTIVE_RAID);
                    string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("159");
                    Main_UI_SystemMessage.ADDMessage(textFromNotify);
                }
            }
            else if ((gs_guide_invite_friend_nfy.nResult == 0x1389) && (gs_guide_invite_friend_nfy.ui8ReqType == 1))
            {
                string str2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("162");
                Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
        }

        /// <summary>
        /// Answers a follow-character request. A positive i16Result starts auto-movement toward the
        /// returned dungeon id and position and records whom to follow. A zero or negative result
        /// clears the follow target, with a message only for -1 and -2.
        /// </summary>
        public static void GS_FOLLOWCHAR_ACK(NkDeserializePacket kDeserializePacket)
        {
            string str3;
            GS_FOLLOWCHAR_ACK gs_followchar_ack = kDeserializePacket.GetPacket<GS_FOLLOWCHAR_ACK>();
            if (gs_followchar_ack.i16Result > 0)
            {
                // The follow starts only when character 1 is an NrCharUser with a movement
                // component; otherwise this branch does nothing, but the request flag is still
                // cleared at the end.
                NrCharUser Char_User = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                if ((Char_User != null) && (Char_User.m_kCharMove != null))
                {
                    // Coordinates are narrowed to short, so an x or z outside -32768..32767 wraps
                    // around; the y coordinate is not passed to AutoMoveTo.
                    Char_User.m_kCharMove.AutoMoveTo((int)gs_followchar_ack.i16DunID, (short)gs_followchar_ack.pos.x, (short)gs_followchar_ack.pos.z, true);
                    NrTSingleton<NkQuestManager>.Instance.SetAutoPathInfo(null);
                    Char_User.SetFollowCharPersonID(gs_followchar_ack.i64CID, TKString.NEWString(gs_followchar_ack.Name));
                    // Closing before loading makes the riding accept dialog be created afresh even
                    // when it is already open.
                    NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.RIDING_RIDEACCEPT_DLG);
                    NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RIDING_RIDEACCEPT_DLG);
                }
            }
            else
            {
                string str2;
                // The codes -1 and -2 use different text sources, a notify key versus an interface
                // key, and different placeholder names, 'User Name' and 'username'. Both are
                // filled with the name from the packet.
                if (gs_followchar_ack.i16Result == -1)
                {
                    str2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("332");
                    str3 = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str3, new object[] { str2, "User Name", TKString.NEWString(gs_followchar_ack.Name) });
                    Main_UI_SystemMessage.ADDMessage(str3, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
                else if (gs_followchar_ack.i16Result == -2)
                {
                    str2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1543");
                    str3 = string.Empty;
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str3, new object[] { str2, "username", TKString.NEWString(gs_followchar_ack.Name) });
                    Main_UI_SystemMessage.ADDMessage(str3, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
                // Every non-positive result, including 0 and codes other than -1 and -2, resets
                // the follow target to person id 0 and an empty name.
                NrCharUser user2 = NrTSingleton<NkCharManager>.Instance.GetChar(1) as NrCharUser;
                if (user2 != null)
                {
                    user2.SetFollowCharPersonID(0L, string.Empty);
                }
            }
            // The pending follow-position request flag is cleared on every path, whether the
            // request succeeded or failed.
            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_bRequestFollowCharPos = false;
        }

        /// <summary>
        /// Refreshes help-soldier state for each record in the packet: the friend's usage and
        /// reward flags, and the help experience on the matching soldier. A friend or soldier id
        /// not found locally skips only that half of the update. Afterwards the community bookmark
        /// notice is updated, and an open CommunityUI_DLG is shown with the packet's type.
        /// </summary>
        public static void GS_FRIEND_HELPSOLINFO_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_FRIEND_HELPSOLINFO_ACK gs_friend_helpsolinfo_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOLINFO_ACK>();
            NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            // There are ui8HelpSol_ExpCount sub-records, so between 0 and 255. Each one is read
            // even when its friend or soldier is unknown, which keeps the next GetPacket aligned
            // with the following record.
            for (int i = 0; i < gs_friend_helpsolinfo_ack.ui8HelpSol_ExpCount; i++)
            {
                HELPSOL_EXPINFO helpsol_expinfo = kDeserializePacket.GetPacket<HELPSOL_EXPINFO>();
                USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(helpsol_expinfo.i64FriendPersonID);
                if (friend != null)
                {
                    friend.bUsedMySol = helpsol_expinfo.bUsedMySol;
                    friend.bIsFriendSendReward = helpsol_expinfo.bFriendSendReward;
                    friend.bIsGetReward = helpsol_expinfo.bIsGetReward;
                    friend.bIsFriendGetReward = helpsol_expinfo.bIsFriendGetReward;
                    friend.bIsISendReward = helpsol_expinfo.bISendReward;
                    // The 32-bit count is truncated to a byte, so only the low 8 bits are kept;
                    // for example, a count of 300 is stored as 44.
                    friend.ui8UseFriendSolCount = (byte)helpsol_expinfo.i32UseCount;
                }
                NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(helpsol_expinfo.i64SolID);
                if (soldierInfoFromSolID != null)
                {
                    // The server value is assigned to AddHelpExp; the unset and reward-get
                    // handlers below set it back to 0.
                    soldierInfoFromSolID.AddHelpExp = helpsol_expinfo.i64Exp;
                }
            }
            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
            CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            if (form != null)
            {
                form.Show(gs_friend_helpsolinfo_ack.type);
            }
        }

        /// <summary>
        /// Confirms that one of the player's soldiers was assigned as a helper to a friend. On
        /// i32Result 0, the friend stores the soldier id in MyHelpSol and the soldier stores the
        /// friend id, so both sides of the link are set. The community and military group dialogs
        /// are then refreshed. Among failures, only code 400 shows a message.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_SET_ACK(NkDeserializePacket kDeserializePacket)
        {
            string str;
            string textFormat = string.Empty;
            GS_FRIEND_HELPSOL_SET_ACK gs_friend_helpsol_set_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_SET_ACK>();
            NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
            if (gs_friend_helpsol_set_ack.i32Result == 0)
            {
                USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_set_ack.i64FriendPersonID);
                if (friend != null)
                {
                    friend.MyHelpSol = gs_friend_helpsol_set_ack.i64SolID;
                }
                NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(gs_friend_helpsol_set_ack.i64SolID);
                if (soldierInfoFromSolID != null)
                {
                    soldierInfoFromSolID.SetFriendPersonID(gs_friend_helpsol_set_ack.i64FriendPersonID);
                    // The friend is looked up again here to take szName for the attach message,
                    // which names both the friend and the soldier; the message needs both the
                    // soldier and this friend to be found.
                    USER_FRIEND_INFO user_friend_info2 = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_kFriendInfo.GetFriend(gs_friend_helpsol_set_ack.i64FriendPersonID);
                    if (user_friend_info2 != null)
                    {
                        str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("41");
                        textFormat = string.Empty;
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textFormat, new object[] { str, "username", TKString.NEWString(user_friend_info2.szName), "solname", soldierInfoFromSolID.GetName() });
                        Main_UI_SystemMessage.ADDMessage(textFormat, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                    }
                }
                // These refreshes run even when neither the friend nor the soldier was found
                // locally.
                CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                if (form != null)
                {
                    form.UpdateFriend(gs_friend_helpsol_set_ack.i64FriendPersonID, true);
                }
                SolMilitaryGroupRenew_DLG guild_mil_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                if (guild_mil_dlg != null)
                {
                    guild_mil_dlg.RefreshSolList();
                }
                NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
            }
            else
            {
                // Only result 400 maps to a text; any other failure code leaves str empty, and
                // nothing is shown.
                str = string.Empty;
                int num = gs_friend_helpsol_set_ack.i32Result;
                if (num == 400)
                {
                    str = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("623");
                }
                if (str != string.Empty)
                {
                    Main_UI_SystemMessage.ADDMessage(str, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
            }
        }

        /// <summary>
        /// Ends a soldier's help assignment and reports what the help earned. Work happens only
        /// when i32Result is 0 and m_kMyCharInfo exists. If the soldier is also found, the reward
        /// is reported and both sides of the friend-soldier link are cleared. Dialog refreshes then
        /// run whether or not the soldier was found. Results 0x1f and 0x4d show fixed notices;
        /// other failures are silent.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_UNSET_ACK(NkDeserializePacket kDeserializePacket)
        {
            string textFormat;
            GS_FRIEND_HELPSOL_UNSET_ACK gs_friend_helpsol_unset_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_UNSET_ACK>();
            if (gs_friend_helpsol_unset_ack.i32Result == 0)
            {
                textFormat = string.Empty;
                string str2 = string.Empty;
                NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(gs_friend_helpsol_unset_ack.i64SolID);
                NrMyCharInfo m_kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (m_kMyCharInfo != null)
                {
                    if (soldierInfoFromSolID != null)
                    {
                        USER_FRIEND_INFO user_friend_info = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().m_kFriendInfo.GetFriend(gs_friend_helpsol_unset_ack.i64FriendPersonID);
                        if (user_friend_info != null)
                        {
                            string str3 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("43");
                            string formData = string.Empty;
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref formData, new object[] { str3, "username", TKString.NEWString(user_friend_info.szName) });
                            Main_UI_SystemMessage.ADDMessage(formData, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                        }
                        // The server's count is stored in char detail 9, read back, and compared
                        // with the friend-count limit for the player's level. Reward messages
                        // appear only while the count is below that limit; at or above it, notice
                        // 502 is shown instead.
                        m_kMyCharInfo.SetCharDetail(9, gs_friend_helpsol_unset_ack.i64CharDetailCount_HelpSolGiveItem);
                        long num = m_kMyCharInfo.GetCharDetail(9);
                        int limitFriendCount = BASE_FRIENDCOUNTLIMIT_DATA.GetLimitFriendCount((short)m_kMyCharInfo.GetLevel());
                        if (num < limitFriendCount)
                        {
                            // When no help experience has accumulated, neither the reward message
                            // nor the VIP notice is shown.
                            if (soldierInfoFromSolID.AddHelpExp > 0L)
                            {
                                // At or above the soldier's max level, the help experience is
                                // zeroed first, so the messages below report an exp of 0.
                                if (soldierInfoFromSolID.GetSolMaxLevel() <= soldierInfoFromSolID.GetLevel())
                                {
                                    soldierInfoFromSolID.AddHelpExp = 0L;
                                }
                                // byRewardType picks the message: 0 is exp only, 1 is gold (also
                                // replacing m_Money with the server total), and 2 or 3 is an item.
                                // Any other value gives no reward message, though the VIP notice
                                // below can still appear.
                                byte byRewardType = gs_friend_helpsol_unset_ack.byRewardType;
                                if (byRewardType == 0)
                                {
                                    textFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("612");
                                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { textFormat, "solname", soldierInfoFromSolID.GetName(), soldierInfoFromSolID.GetName(), "exp", soldierInfoFromSolID.AddHelpExp.ToString() });
                                }
                                else if ((byRewardType == 2) || (byRewardType == 3))
                                {
                                    int i32ItemUnique = gs_friend_helpsol_unset_ack.i32ItemUnique;
                                    string itemNameByItemUnique = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32ItemUnique);
                                    textFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("737");
                                    // When the VIP bonus has a positive count but no item id of
                                    // its own, the VIP share is subtracted so this message shows
                                    // only the base part. For i32ItemNum 10 and i32VipItemNum 3 it
                                    // shows 7; the 3 are then reported by the VIP notice under the
                                    // base item's name.
                                    if ((gs_friend_helpsol_unset_ack.i32VipItemUnique == 0) && (gs_friend_helpsol_unset_ack.i32VipItemNum > 0))
                                    {
                                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { textFormat, "itemname", itemNameByItemUnique, "itemnum", (gs_friend_helpsol_unset_ack.i32ItemNum - gs_friend_helpsol_unset_ack.i32VipItemNum).ToString(), "solname", soldierInfoFromSolID.GetName(), soldierInfoFromSolID.GetName(), "exp", soldierInfoFromSolID.AddHelpExp.ToString() });
                                    }
                                    else
                                    {
                                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { textFormat, "itemname", itemNameByItemUnique, "itemnum", gs_friend_helpsol_unset_ack.i32ItemNum.ToString(), "solname", soldierInfoFromSolID.GetName(), soldierInfoFromSolID.GetName(), "exp", soldierInfoFromSolID.AddHelpExp.ToString() });
                                    }
                                }
                                else if (byRewardType == 1)
                                {
                                    textFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("613");
                                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { textFormat, "gold", gs_friend_helpsol_unset_ack.i64GiveMoney, "solname", soldierInfoFromSolID.GetName(), soldierInfoFromSolID.GetName(), "exp", soldierInfoFromSolID.AddHelpExp.ToString() });
                                    // m_Money is set to the server's total rather than increased
                                    // by i64GiveMoney.
                                    NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = gs_friend_helpsol_unset_ack.i64TotalMoney;
                                }
                                if (str2 != string.Empty)
                                {
                                    Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                                }
                                // A separate VIP bonus notice is shown only when VIP exp content
                                // is off, the VIP count is positive and an item id is given. The
                                // name comes from the VIP item if there is one, otherwise from the
                                // base item.
                                if (!NrTSingleton<ContentsLimitManager>.Instance.IsVipExp() && (gs_friend_helpsol_unset_ack.i32VipItemNum > 0) && ((gs_friend_helpsol_unset_ack.i32VipItemUnique > 0) || (gs_friend_helpsol_unset_ack.i32ItemUnique > 0)))
                                {
                                    int num3 = gs_friend_helpsol_unset_ack.i32VipItemUnique;
                                    int num4 = gs_friend_helpsol_unset_ack.i32VipItemNum;
                                    string str4 = string.Empty;
                                    if (gs_friend_helpsol_unset_ack.i32VipItemUnique > 0)
                                    {
                                        str4 = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(num3);
                                    }
                                    else
                                    {
                                        str4 = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(gs_friend_helpsol_unset_ack.i32ItemUnique);
                                    }
                                    textFormat = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("779");
                                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { textFormat, "itemname", str4, "itemnum", num4.ToString() });
                                    Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                                }
                            }
                        }
                        else
                        {
                            str2 = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("502");
                            Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                        }
                        // The help experience, the friend's MyHelpSol and the soldier's friend id
                        // are cleared only after the messages, which still read AddHelpExp. This
                        // clearing runs whether or not the limit was reached.
                        soldierInfoFromSolID.AddHelpExp = 0L;
                        USER_FRIEND_INFO info3 = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_unset_ack.i64FriendPersonID);
                        if (info3 != null)
                        {
                            info3.MyHelpSol = 0L;
                        }
                        soldierInfoFromSolID.SetFriendPersonID(0L);
                    }
                    // These refreshes run whenever m_kMyCharInfo exists, even if the soldier was
                    // not found.
                    CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                    if (form != null)
                    {
                        form.UpdateFriend(gs_friend_helpsol_unset_ack.i64FriendPersonID, true);
                        form.SetBnt_ItemAll();
                    }
                    NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
                    // The compose dialog rebuilds its sub-soldier list when it holds this soldier
                    // or is in LIMIT_BREAK mode. It separately refreshes the extract selection
                    // when the soldier is among the extract picks.
                    if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLCOMPOSEMAIN_DLG))
                    {
                        if (SolComposeMainDlg.Instance.ContainSubSoldier(gs_friend_helpsol_unset_ack.i64SolID) || (SolComposeMainDlg.Instance.GetComposeType() == SOLCOMPOSE_TYPE.LIMIT_BREAK))
                        {
                            SolComposeMainDlg.Instance.MakeSubSolList();
                        }
                        if (SolComposeMainDlg.Instance.ContainExtractSoldier(gs_friend_helpsol_unset_ack.i64SolID))
                        {
                            SolComposeMainDlg.Instance.RefreshSelectExtract();
                        }
                    }
                    SolDetail_Info_Dlg dlg2 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDETAIL_INFO_DLG) as SolDetail_Info_Dlg;
                    if (dlg2 != null)
                    {
                        dlg2.GetSelectToolBarRefresh(gs_friend_helpsol_unset_ack.i64SolID);
                    }
                    Myth_Legend_Info_DLG myth_legend_info_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MYTH_LEGEND_INFO_DLG) as Myth_Legend_Info_DLG;
                    if (myth_legend_info_dlg != null)
                    {
                        // If the soldier cannot be found here, the handler returns at once, so the
                        // SolMilitarySelectDlg refresh below is skipped.
                        NkSoldierInfo info4 = charPersonInfo.GetSoldierInfoFromSolID(gs_friend_helpsol_unset_ack.i64SolID);
                        if (info4 == null)
                        {
                            return;
                        }
                        myth_legend_info_dlg.InitSetCharKind(info4.GetCharKind());
                    }
                    SolMilitarySelectDlg dlg4 = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_SELECT_DLG) as SolMilitarySelectDlg;
                    if (dlg4 != null)
                    {
                        dlg4.Refresh();
                    }
                }
            }
            else if (gs_friend_helpsol_unset_ack.i32Result == 0x1f)
            {
                // Result 0x1f shows notice 46 and 0x4d shows notice 773, both with the default
                // message type; any other failure code shows nothing.
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
            }
            else if (gs_friend_helpsol_unset_ack.i32Result == 0x4d)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
            }
        }

        /// <summary>
        /// Marks that the player sent the help reward to one friend, then redraws that friend's
        /// entry and the send-all button. Notice 1170 appears only when the friend id is positive.
        /// No result code is checked, so the flag is set on any reply.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ACK gs_friend_helpsol_reward_give_to_friend_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ACK>();
            USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_reward_give_to_friend_ack.i64FriendPersonID);
            if (friend != null)
            {
                friend.bIsISendReward = true;
            }
            CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            if (form != null)
            {
                form.UpdateFriend(gs_friend_helpsol_reward_give_to_friend_ack.i64FriendPersonID, true);
                form.SetBnt_ItemAll();
            }
            if (gs_friend_helpsol_reward_give_to_friend_ack.i64FriendPersonID > 0L)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1170"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
        }

        /// <summary>
        /// Handles the reply to sending help rewards to all friends at once. The send-all dialog is
        /// closed first. Then i8Count sub-records are read, and each named friend is marked as sent
        /// to and redrawn, whatever i32Result is. Only on result 0 does the button state refresh,
        /// and notice 1170 appears only when at least one record was present.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK gs_friend_helpsol_reward_give_to_friend_all_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK>();
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.COMMUNITY_HELPSOL_SEND_ALL_DLG);
            // The community dialog is fetched once before the loop and reused for every
            // sub-record.
            CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            for (int i = 0; i < gs_friend_helpsol_reward_give_to_friend_all_ack.i8Count; i++)
            {
                GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK_SUB gs_friend_helpsol_reward_give_to_friend_all_ack_sub = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_ALL_ACK_SUB>();
                USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_reward_give_to_friend_all_ack_sub.i64FriendPersonID);
                if (friend != null)
                {
                    friend.bIsISendReward = true;
                }
                if (form != null)
                {
                    form.UpdateFriend(gs_friend_helpsol_reward_give_to_friend_all_ack_sub.i64FriendPersonID, true);
                }
            }
            if (gs_friend_helpsol_reward_give_to_friend_all_ack.i32Result == 0)
            {
                if (form != null)
                {
                    form.SetBnt_ItemAll();
                }
                if (gs_friend_helpsol_reward_give_to_friend_all_ack.i8Count > 0)
                {
                    Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1170"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
                }
            }
        }

        /// <summary>
        /// Pushed when a friend sends this player a help reward. It sets bIsFriendSendReward for
        /// that friend, redraws the friend's entry and the send-all button, and updates the
        /// community bookmark notice.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_REWARD_INFO_UPDATE_NFY(NkDeserializePacket kDeserializePacket)
        {
            GS_FRIEND_HELPSOL_REWARD_INFO_UPDATE_NFY gs_friend_helpsol_reward_info_update_nfy = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_INFO_UPDATE_NFY>();
            USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_reward_info_update_nfy.i64FriendPersonID);
            if (friend != null)
            {
                friend.bIsFriendSendReward = true;
            }
            CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            if (form != null)
            {
                form.UpdateFriend(gs_friend_helpsol_reward_info_update_nfy.i64FriendPersonID, true);
                form.SetBnt_ItemAll();
            }
            NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
        }

        /// <summary>
        /// Reply to a GM command that resets help rewards: every friend in the list has the five
        /// reward and usage flags cleared and the use count set to 0. With an empty list nothing
        /// changes; with no community dialog open, only the data is reset.
        /// </summary>
        public static void GS_GMCOMMAND_FRIEND_REWARD_RESET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_GMCOMMAND_FRIEND_REWARD_RESET_ACK gs_gmcommand_friend_reward_reset_ack = kDeserializePacket.GetPacket<GS_GMCOMMAND_FRIEND_REWARD_RESET_ACK>();
            CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
            System.Collections.Generic.Dictionary<long, USER_FRIEND_INFO> friendList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendList();
            using (System.Collections.Generic.Dictionary<long, USER_FRIEND_INFO>.ValueCollection.Enumerator enumerator = friendList.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    USER_FRIEND_INFO current = enumerator.Current;
                    current.bIsFriendSendReward = false;
                    current.bIsGetReward = false;
                    current.bUsedMySol = false;
                    current.bIsISendReward = false;
                    current.bIsFriendGetReward = false;
                    current.ui8UseFriendSolCount = 0;
                    if (form != null)
                    {
                        form.UpdateFriend(current.nPersonID, true);
                        // SetBnt_ItemAll runs once per friend inside the loop rather than once
                        // after it.
                        form.SetBnt_ItemAll();
                    }
                }
            }
        }

        /// <summary>
        /// Reports a help reward the player claimed. On i32Result 0 with m_kMyCharInfo present: the
        /// soldier's AddHelpExp is cleared, a gold or item message is shown, and a VIP notice may
        /// follow. The friend is then marked as rewarded, char detail 9 takes the server count,
        /// dialogs refresh, and one hearts-inflow unit is logged. Codes 0x1f and 0x4d map to fixed
        /// notices; any other code is shown as 'Fail: ' plus the number.
        /// </summary>
        public static void GS_FRIEND_HELPSOL_REWARD_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            string textFormat;
            GS_FRIEND_HELPSOL_REWARD_GET_ACK gs_friend_helpsol_reward_get_ack = kDeserializePacket.GetPacket<GS_FRIEND_HELPSOL_REWARD_GET_ACK>();
            if (gs_friend_helpsol_reward_get_ack.i32Result == 0)
            {
                textFormat = string.Empty;
                string str2 = string.Empty;
                NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
                NrMyCharInfo m_kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
                if (m_kMyCharInfo != null)
                {
                    // AddHelpExp ends at 0 for a found soldier, whatever its level.
                    NkSoldierInfo soldierInfoFromSolID = charPersonInfo.GetSoldierInfoFromSolID(gs_friend_helpsol_reward_get_ack.i64SolID);
                    if (soldierInfoFromSolID != null)
                    {
                        if (soldierInfoFromSolID.GetSolMaxLevel() <= soldierInfoFromSolID.GetLevel())
                        {
                            soldierInfoFromSolID.AddHelpExp = 0L;
                        }
                        soldierInfoFromSolID.AddHelpExp = 0L;
                    }
                    byte byRewardType = gs_friend_helpsol_reward_get_ack.byRewardType;
                    // Type 1 is gold and produces a message and money update only when
                    // i64GiveMoney is positive. Every other type is treated as an item reward and
                    // always fills notice 1165.
                    if (byRewardType == 1)
                    {
                        if ((byRewardType == 1) && (gs_friend_helpsol_reward_get_ack.i64GiveMoney > 0))
                        {
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("600"), "count", gs_friend_helpsol_reward_get_ack.i64GiveMoney });
                            NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = gs_friend_helpsol_reward_get_ack.i64TotalMoney;
                        }
                    }
                    else
                    {
                        // The displayed count excludes the VIP share: i32ItemNum 12 with
                        // i32VipItemNum 2 shows 10.
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1165"), "itemnum", (gs_friend_helpsol_reward_get_ack.i32ItemNum - gs_friend_helpsol_reward_get_ack.i32VipItemNum).ToString() });
                    }
                    if (str2 != string.Empty)
                    {
                        Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                    }
                    // The VIP notice is named after the VIP item when it has a positive id,
                    // otherwise after the base item. With neither id positive, the name stays
                    // empty and no notice is shown.
                    if (!NrTSingleton<ContentsLimitManager>.Instance.IsVipExp() && (gs_friend_helpsol_reward_get_ack.i32VipItemNum > 0))
                    {
                        string itemName = string.Empty;
                        if (gs_friend_helpsol_reward_get_ack.i32VipItemUnique > 0)
                        {
                            itemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(gs_friend_helpsol_reward_get_ack.i32VipItemUnique);
                        }
                        else if (gs_friend_helpsol_reward_get_ack.i32ItemUnique > 0)
                        {
                            itemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(gs_friend_helpsol_reward_get_ack.i32ItemUnique);
                        }
                        if ((itemName != string.Empty) && (itemName != string.Empty))
                        {
                            NrTSingleton<CTextParser>.Instance.ReplaceParam(ref str2, new object[] { NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("779"), "itemname", itemName, "itemnum", gs_friend_helpsol_reward_get_ack.i32VipItemNum.ToString() });
                            Main_UI_SystemMessage.ADDMessage(str2, SYSTEM_MESSAGE_TYPE.FRIEND_ATATCHED_MSG);
                        }
                    }
                    // The friend flag and char detail are updated after the messages. A missing
                    // friend does not stop the rest of the success path.
                    USER_FRIEND_INFO friend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(gs_friend_helpsol_reward_get_ack.i64FriendPersonID);
                    if (friend != null)
                    {
                        friend.bIsGetReward = true;
                    }
                    m_kMyCharInfo.SetCharDetail(9, gs_friend_helpsol_reward_get_ack.i64CharDetailCount_HelpSolGiveItem);
                    CommunityUI_DLG form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
                    if (form != null)
                    {
                        form.UpdateFriend(gs_friend_helpsol_reward_get_ack.i64FriendPersonID, true);
                        form.SetBnt_ItemAll();
                    }
                    NrTSingleton<NoticeManager>.Instance.Update_BookMarkNotice(BookmarkDlg.TYPE.COMMUNITY);
                    SolMilitaryGroupRenew_DLG guild_mil_dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) as SolMilitaryGroupRenew_DLG;
                    if (guild_mil_dlg != null)
                    {
                        guild_mil_dlg.RefreshSolList();
                    }
                    // Each successful claim logs one unit under EHEARTS_INFLOW_FRIEND_SENDREWARD.
                    NrTSingleton<FiveRocksEventManager>.Instance.HeartsInflow(eHEARTS_INFLOW.EHEARTS_INFLOW_FRIEND_SENDREWARD, 1L);
                }
            }
            else if (gs_friend_helpsol_reward_get_ack.i32Result == 0x1f)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("46"));
            }
            else if (gs_friend_helpsol_reward_get_ack.i32Result == 0x4d)
            {
                Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("773"));
            }
            else
            {
                Main_UI_SystemMessage.ADDMessage(string.Format("Fail: {0}", gs_friend_helpsol_reward_get_ack.i32Result), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
            }
        }
    }
}
