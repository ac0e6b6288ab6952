/*
 * Handles server packets for in-game notes, community broadcast events and the mine system. Each
 * static handler reads a fixed header struct from the deserializer, then reads the body records
 * its fields call for, in packet order. GS_MESSAGE_NFY turns a note type into text for the chat
 * system line. GS_COMMUNITY_MESSAGE_ACK routes broadcast events to the congratulation dialog. The
 * mine handlers update the player's money, the shared SoldierBatch mine and guild boss state, and
 * the mine search, detail and status dialogs; failure codes become notify texts through
 * Main_UI_SystemMessage, and codes with no mapping show nothing.
 */
using System.Net.Sockets;
using System.Collections.Generic;
using GAME;
using SERVICE;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

namespace PROTOCOL
{
    partial class NrReceiveGame
    {
        /// <summary>
        /// Decodes a note notification into a title, a body and a chat caption. A non-empty body is
        /// pushed to the chat manager as a system message. The three strings start empty, so any
        /// note type that sets no body shows nothing.
        /// </summary>
        public static void GS_MESSAGE_NFY(NkDeserializePacket kDeserializePacket)
        {
            string title = string.Empty;
            string message = string.Empty;
            string chat_message = string.Empty;

            // Placeholder value only; it is overwritten from the header before the switch reads
            // it.
            PROTOCOL.MESSAGE.ID.eMESSAGE_ID eID = PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_TEST;

            // The outer notification struct is read first so the reader is positioned at the note
            // header. Its fields are not used afterwards.
            GS_MESSAGE_NFY kGS_MESSAGE_NFY = kDeserializePacket.GetPacket<GS_MESSAGE_NFY>();

            MESSAGE_HEADER kMESSAGE_HEADER = kDeserializePacket.GetPacket<MESSAGE_HEADER>();

            // The header's 16-bit type selects which body struct follows. The matching GetPacket
            // call in each case must use that struct, or the remaining bytes are read with the
            // wrong layout.
            eID = (PROTOCOL.MESSAGE.ID.eMESSAGE_ID)kMESSAGE_HEADER.i16Type;

            switch (eID)
            {
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_TEST:
                    MESSAGE_TEST kMESSAGE_TEST = kDeserializePacket.GetPacket<MESSAGE_TEST>();

                    title = "테스트용 쪽지";
                    // The test body's raw character buffer is converted to a string with
                    // TKString.NEWString.
                    message = TKString.NEWString(kMESSAGE_TEST.msg);
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_MARKET_ITEMSOLD:
                    MESSAGE_TESTMESSAGE_MARKET_ITEMSOLD kMESSAGE_TESTMESSAGE_MARKET_ITEMSOLD = kDeserializePacket.GetPacket<MESSAGE_TESTMESSAGE_MARKET_ITEMSOLD>();

                    title = "아이템이 판매되었습니다.";
                    // Builds the text by plain concatenation of the item unique, the count and the
                    // total price. For unique 1001, count 3 and price 500, the result begins
                    // "[1001]", then has "[3]", and ends with 500 followed by the closing Korean
                    // phrase.
                    message = "[" + kMESSAGE_TESTMESSAGE_MARKET_ITEMSOLD.nItemUnique + "]" +
                                                    "아이템이 [" + kMESSAGE_TESTMESSAGE_MARKET_ITEMSOLD.i32ItemNum + "]" + " 개 판매되어 서신으로 " +
                                                    kMESSAGE_TESTMESSAGE_MARKET_ITEMSOLD.i64TotalPrice + "이 들어왔습니다.";
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_MAKEITEM_COMPLETED:
                    MESSAGE_MAKEITEM_COMPLETED kMESSAGE_MAKEITEM_COMPLETED = kDeserializePacket.GetPacket<MESSAGE_MAKEITEM_COMPLETED>();

                    string kTextParam = string.Empty;
                    string kNotityText = string.Empty;
                    string kItemName = string.Empty;
                    // Looks up the display name from the item unique, so the text shows the item's
                    // name rather than its number.
                    kItemName = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kMESSAGE_MAKEITEM_COMPLETED.nItemUnique);

                    // As used throughout this file, ReplaceParam takes an array whose first item
                    // is the template text, followed by pairs of placeholder name and value. The
                    // filled text comes back through the ref argument.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kNotityText, new object[] {
                                        kTextParam , "Target_Item" , kItemName ,  
                                        "Count" ,kMESSAGE_MAKEITEM_COMPLETED.i32ItemNum.ToString() });
                    // This case leaves the title and the chat caption empty, so only the filled
                    // text reaches the chat push below.
                    title = string.Empty; 
                    message = kNotityText;
                    chat_message = string.Empty;
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_GUILD_MEMBER_JOINED:
                    MESSAGE_GUILD_MEMBER_JOINED kMESSAGE_GUILD_MEMBER_JOINED = kDeserializePacket.GetPacket<MESSAGE_GUILD_MEMBER_JOINED>();

                    string kStrTextParam1 = string.Empty;
                    string kStrJoinMsg = string.Empty;
                    string kStrTextParam2 = string.Empty;
                    string kStrGuildJoinMsg = string.Empty;

                    // The same character name fills two separate strings, one used as the title
                    // and one as the body. Each has its own template variable.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrJoinMsg, new object[] {
                                        kStrTextParam1 , "Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_JOINED.szCharName) });

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrGuildJoinMsg, new object[] {
                                        kStrTextParam2 , "Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_JOINED.szCharName) });

                    // Interface text "17" becomes the caption of the chat system line for guild
                    // join and leave notes.
                    chat_message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("17");
                    title = kStrJoinMsg;
                    message = kStrGuildJoinMsg;
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_GUILD_MEMBER_LEFT:
                    MESSAGE_GUILD_MEMBER_LEFT kMESSAGE_GUILD_MEMBER_LEFT = kDeserializePacket.GetPacket<MESSAGE_GUILD_MEMBER_LEFT>();

                    string kStrTextParam3 = string.Empty;
                    string kStrLeaveMsg = string.Empty;
                    string kStrTextParam4 = string.Empty;
                    string kStrGuildLeaveMsg = string.Empty;

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrLeaveMsg, new object[] {
                                kStrTextParam3, "Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_LEFT.szCharName)});

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrGuildLeaveMsg, new object[] {
                               kStrTextParam4 ,"Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_LEFT.szCharName) });

                    chat_message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("17");
                    title = kStrLeaveMsg;
                    message = kStrGuildLeaveMsg;
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_GUILD_MEMBER_RANK_CHANGED:
                    MESSAGE_GUILD_MEMBER_RANK_CHANGED kMESSAGE_GUILD_MEMBER_RANK_CHANGED = kDeserializePacket.GetPacket<MESSAGE_GUILD_MEMBER_RANK_CHANGED>();

                    string kStrTextParam5 = string.Empty;
                    string kStrChangeMsg = string.Empty;
                    string kStrTextParam6 = string.Empty;
                    string kStrGuildChangeMsg = string.Empty;

                    // The rank byte is inserted as its decimal string, so rank 3 becomes "3" and
                    // not a rank name.
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrChangeMsg, new object[] {
                                kStrTextParam5, "Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_RANK_CHANGED.szCharName),
                                "Position" , kMESSAGE_GUILD_MEMBER_RANK_CHANGED.byRank.ToString() });
                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref kStrGuildChangeMsg, new object[] {
                                kStrTextParam6 ,"Targetname" , TKString.NEWString(kMESSAGE_GUILD_MEMBER_RANK_CHANGED.szCharName),
                                "Position" , kMESSAGE_GUILD_MEMBER_RANK_CHANGED.byRank.ToString() });

                    // No chat caption is set for a rank change, so the body is pushed with the
                    // empty caption.
                    title = kStrChangeMsg;
                    message = kStrGuildChangeMsg;
                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_FRIEND_LOGIN:
                    MESSAGE_FRIEND_LOGIN kMESSAGE_FRIEND_LOGIN = kDeserializePacket.GetPacket<MESSAGE_FRIEND_LOGIN>();
                    // Notify text "55" is the template. The friend's name fills its "Charname"
                    // placeholder, and the result goes straight into message.
                    string kLogin = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("55");
                    // Interface text "326" is the chat caption shared by the login and logout
                    // notes.
                    chat_message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("326");

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[] {
                                kLogin, "Charname" , TKString.NEWString(kMESSAGE_FRIEND_LOGIN.szCharName) });

                    break;
                case PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_FRIEND_LOGOUT:
                    MESSAGE_FRIEND_LOGOUT kMESSAGE_FRIEND_LOGOUT = kDeserializePacket.GetPacket<MESSAGE_FRIEND_LOGOUT>();
                    string kLogOut = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("56");
                    chat_message = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("326");

                    NrTSingleton<CTextParser>.Instance.ReplaceParam(ref message, new object[] {
                                kLogOut, "Charname" , TKString.NEWString(kMESSAGE_FRIEND_LOGOUT.szCharName) });
                    break;
                // A new-mail note carries no body here. It only lights the message notice icon,
                // and message stays empty, so nothing is pushed to chat.
                case  PROTOCOL.MESSAGE.ID.eMESSAGE_ID.MESSAGE_NEW_MAIL:
                    NoticeIconDlg.SetIcon(ICON_TYPE.ICON_MESSAGE, true);
                    break;
                default:
                    break;
            }
            title = string.Empty;
            if (title != string.Empty)
            {
                MessageDlg dlg = (MessageDlg)NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MESSAGE_DLG);

                if (dlg != null)
                {
                    dlg.AddMessage(title, message);
                }
            }
            else
            {
                // Only a non-empty body is sent to chat. This filters out new-mail notes, unknown
                // types and templates that came back empty.
                if (message != string.Empty)
                    NrTSingleton<ChatManager>.Instance.PushSystemMsg(chat_message, message);
            }

        }
        /// <summary>
        /// Handles broadcast community events. The common ack header supplies the type, the sender
        /// name and generic parameters. For most types, a type-specific body follows and is read
        /// next. Handled types push an entry into the congratulation dialog and then show it.
        /// </summary>
        public static void GS_COMMUNITY_MESSAGE_ACK(NkDeserializePacket kDeserializePacket)
        {
            // The header must be read before any body struct, because each branch reads its body
            // from the position right after it.
            GS_COMMUNITY_MESSAGE_ACK kGS_COMMUNITY_MESSAGE_ACK = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_ACK>();

            TsLog.LogWarning("GS_COMMUNITY_MESSAGE_ACK!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_LEVELUP)
            {
                GS_COMMUNITY_MESSAGE_LevelUP kGS_COMMUNITY_MESSAGE_LevelUP = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_LevelUP>();

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_QUESTCOMPLETE)
            {
                GS_COMMUNITY_MESSAGE_QUESTCOMPLETE kGS_COMMUNITY_MESSAGE_QUESTCOMPLETE = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_QUESTCOMPLETE>();

                Dictionary<int, CQuestGroup> hashQuestGroup = NrTSingleton<NkQuestManager>.Instance.GetHashQuestGroup();

                string text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1563");
                string textParam = string.Empty;

                foreach (CQuestGroup group in hashQuestGroup.Values)
                {
                    if (group.GetGroupUnique() == kGS_COMMUNITY_MESSAGE_QUESTCOMPLETE.i32QuestUniqe)
                    {
                        // Matches the group whose unique equals the quest unique from the packet.
                        // Its chapter unique and page fill the "count1" and "count2" placeholders
                        // of interface text "1563".
                        NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textParam, new object[] { 
                            text, "count1",group.GetChapterUnique(), "count2", group.GetPage()});
                    }
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_RECRUIT)
            {
                GS_COMMUNITY_MESSAGE_GENERAL_RECRUIT kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_GENERAL_RECRUIT>();

                string default_text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1567");
                string textParam = string.Empty;

                NrCharKindInfo kNrCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32CharKind);

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textParam, new object[] { 
                          default_text, "targetname",kNrCharKindInfo.GetName() });

                // LoadForm is expected to return the existing dialog or create it. The null check
                // covers a load that fails or returns another form type, in which case the event
                // is dropped.
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // Passes the recruited character kind, the grade and the item unique from the
                    // body, together with the sender name and receiver type from the header.
                    dlg.PushRECRUITMessage(kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32CharKind, kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.nGrade, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType, kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32ItemUnique);
                    dlg.Show();
                }


            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_TOWER)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_PVP)
            {
                // A PvP event reads a battle result body, which is passed whole to the dialog
                // along with the header's i32Param.
                GS_COMMUNITY_MESSAGE_BATTLE_RESULT kGS_COMMUNITY_MESSAGE_BATTLE_RESULT = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_BATTLE_RESULT>();

                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushBattleResultMessage(kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ACK.i32Param, kGS_COMMUNITY_MESSAGE_BATTLE_RESULT, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_DOWN_PREVENT_GRADE)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GIVEUP_GRADE)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ITEM_GET ||
                kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_COSTUME_MERGE ||
                kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ENCHANT_SUCCESS_NOTIFY)
            {
                // Item get, costume merge and enchant success notices share one body layout,
                // GS_COMMUNITY_MESSAGE_ITEMGET, and one dialog entry.
                GS_COMMUNITY_MESSAGE_ITEMGET kGS_COMMUNITY_MESSAGE_ITEMGET = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_ITEMGET>();
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushItemGetMessage(kGS_COMMUNITY_MESSAGE_ITEMGET, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_TAMER_EVOLUTION)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_TAMER_ACHIEVEMENT)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_POST_OPEN)
            {

            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_BABELTOWER_START)
            {
                GS_COMMUNITY_MESSAGE_BABELTOWER_START kGS_COMMUNITY_MESSAGE_BABELTOWER_START = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_BABELTOWER_START>();
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushBabelStartMessage(kGS_COMMUNITY_MESSAGE_BABELTOWER_START, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_MYTHRAID_START)
            {
                // A myth raid start is read with the Babel tower start struct, so both events
                // share that body layout but use different dialog entries.
                GS_COMMUNITY_MESSAGE_BABELTOWER_START kGS_COMMUNITY_MESSAGE_BABELTOWER_START = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_BABELTOWER_START>();
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushMythRaidStartMessage(kGS_COMMUNITY_MESSAGE_BABELTOWER_START, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ITEM_SKILL_GET)
            {
                GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET kGS_COMMUNITY_MESSAGE_ITEM_SKILL_GET = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_ITEM_SKILL_GET>();

                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushItemSkillGetMessage(kGS_COMMUNITY_MESSAGE_ITEM_SKILL_GET, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_ELEMENT_SOL_GET)
            {
                GS_COMMUNITY_MESSAGE_ELEMENTSOL_GET kGS_COMMUNITY_MESSAGE_ELEMENTSOL_GET = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_ELEMENTSOL_GET>();

                string default_text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1567");
                string textParam = string.Empty;

                NrCharKindInfo kNrCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kGS_COMMUNITY_MESSAGE_ELEMENTSOL_GET.i32CharKind);

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textParam, new object[] { 
                          default_text, "targetname",kNrCharKindInfo.GetName() });

                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushElementSolGetMessage(kGS_COMMUNITY_MESSAGE_ELEMENTSOL_GET.i32CharKind, kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ELEMENTSOL_GET.nGrade, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GUILD)
            {
                // A guild event always reaches the dialog first. Sub-types 1 and 2 also update
                // guild boss state, after the dialog push.
                GS_COMMUNITY_MESSAGE_GUILD kGS_COMMUNITY_MESSAGE_GUILD = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_GUILD>();

                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushGuildMessage(kGS_COMMUNITY_MESSAGE_GUILD, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType);
                    dlg.Show();
                }

                // 길드 보스 신청시
                if (kGS_COMMUNITY_MESSAGE_GUILD.i32SubMessageType == 2 || kGS_COMMUNITY_MESSAGE_GUILD.i32SubMessageType == 1)
                {
                    // Guild boss state may not exist yet. Returning here skips only the boss
                    // update, because the dialog has already been shown.
                    if (SoldierBatch.GUILDBOSS_INFO == null)
                        return;

                    // When the event's i32Param1 matches the stored boss floor, that floor's
                    // current player value is reset to 0.
                    if (SoldierBatch.GUILDBOSS_INFO.m_i16Floor == kGS_COMMUNITY_MESSAGE_GUILD.i32Param1)
                        SoldierBatch.GUILDBOSS_INFO.m_i64CurPlayer = 0;

                    // The plunder soldier-count dialog is only told to refresh the boss battle
                    // user name while arranging soldiers for a guild boss and while that dialog is
                    // open.
                    if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP && NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) != null)
                    {
                        PlunderSolNumDlg plunderSolNumDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLNUM_DLG) as PlunderSolNumDlg;
                        plunderSolNumDlg.GuildBossBattleUserName();
                    }
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_LUCKY_RECRUIT)
            {
                GS_COMMUNITY_MESSAGE_GENERAL_RECRUIT kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT = kDeserializePacket.GetPacket<GS_COMMUNITY_MESSAGE_GENERAL_RECRUIT>();

                string default_text = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1567");
                string textParam = string.Empty;

                NrCharKindInfo kNrCharKindInfo = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32CharKind);

                NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textParam, new object[] { 
                          default_text, "targetname",kNrCharKindInfo.GetName() });

                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // The received receiver type is overwritten with 3 before the push, so every
                    // lucky recruit entry reaches the dialog with type 3 whatever the server sent.
                    kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType = 3;
                    dlg.PushRECRUIT_LUCKYMessage(kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32CharKind, kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.nGrade, kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType, kGS_COMMUNITY_MESSAGE_GENERAL_RECRUIT.i32ItemUnique);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GUILDWAR_TEN_PER_READY)
            {
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // This event has no body struct; it uses only the header. The two trailing
                    // numbers are fixed arguments that differ between the ready and reward events.
                    dlg.PushGuildWar(kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ACK.i64Param, 2939, 278);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GUILDWAR_TEN_PER_REWARD)
            {
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    dlg.PushGuildWar(kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ACK.i64Param, 2546, 279);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_MINE_SEARCH_RESULT)
            {
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // The header's i32Param is narrowed to short; in C#'s default unchecked
                    // context, a value outside short range keeps only its low 16 bits.
                    dlg.PushMine(kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ACK.i64Param,
                        kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType, (short)kGS_COMMUNITY_MESSAGE_ACK.i32Param, 1307, 2954);
                    dlg.Show();
                }
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_KINGSWAR_GETINFO)
            {
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // The kings war entry uses the same header fields and the same two trailing
                    // constants as the mine search result above.
                    dlg.PushKingsWar(kGS_COMMUNITY_MESSAGE_ACK.szCharName, kGS_COMMUNITY_MESSAGE_ACK.i64Param,
                        kGS_COMMUNITY_MESSAGE_ACK.byReceibeUerType, (short)kGS_COMMUNITY_MESSAGE_ACK.i32Param, 1307, 2954);
                    dlg.Show();
                }
                
            }
            else if (kGS_COMMUNITY_MESSAGE_ACK.byMessageType == (byte)COMMUNITY_MESSAGE_TYPE.COMMUNITY_MESSAGE_TYPE_GOLDEGG)
            {
                Congraturation_DLG dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.CONGRATURATION_DLG) as Congraturation_DLG;

                if (dlg != null)
                {
                    // i64Param is narrowed to int for the golden egg entry; in an unchecked
                    // context, a value beyond int range is truncated to its low 32 bits.
                    dlg.PushGoldenEgg(kGS_COMMUNITY_MESSAGE_ACK.szCharName,
                        kGS_COMMUNITY_MESSAGE_ACK.i32Param, (int)kGS_COMMUNITY_MESSAGE_ACK.i64Param);
                    dlg.Show();
                }

            }

        }
        /// <summary>
        /// Handles the reply to a mine search. A non-zero result shows an error text and stops
        /// before any body is read or any state changes. On success it updates money, reads the
        /// mine and soldier records, and fills the search detail dialog.
        /// </summary>
        public static void GS_MINE_SEARCH_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MINE_SEARCH_ACK kGS_MINE_SEARCH_ACK = kDeserializePacket.GetPacket<GS_MINE_SEARCH_ACK>();

            if (kGS_MINE_SEARCH_ACK.i32Result != 0)
            {
                string kMsg = string.Empty;
                // Maps known result codes to notify text keys. Codes 9000 and 9003 share key
                // "428", and any code not listed leaves kMsg empty, so no message is shown.
                switch (kGS_MINE_SEARCH_ACK.i32Result)
                {
                    case 9000:
                        kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("428");
                        break;
                    case 9560:
                        kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("730");
                        break;
                    case 9561:
                        kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("827");
                        break;
                    case -10:
                        kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("89");
                        break;
                    case 9003:
                        kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("428");
                        break;
                    default:
                        break;
                }

                if (kMsg != string.Empty)
                {
                    Main_UI_SystemMessage.ADDMessage(kMsg);
                }

                // Returning here leaves the player's money and every dialog untouched for a failed
                // search.
                return;
            }

            NrMyCharInfo kChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
            // The money is replaced by the server's total, not adjusted by a difference, so the
            // client value matches the server after the search.
            kChar.m_Money = kGS_MINE_SEARCH_ACK.i64TotalMoney;

            MINE_INFO kMineInfo = new MINE_INFO();
            // Each MINE_INFO record is read in turn so the reader moves past all of them before
            // the soldier list. The variable ends up holding the last one read, or the fresh
            // default when the count is zero or less.
            for (int i = 0; i < kGS_MINE_SEARCH_ACK.i32MineInfoCount; ++i)
            {
                kMineInfo = kDeserializePacket.GetPacket<MINE_INFO>();
            }

            // The soldier array is sized from the packet count and filled in order. These records
            // follow the mine records, so the two loops must keep this order.
            MINE_MILITARY_USER_SOLINFO[] kMineMilitarySolInfo = new MINE_MILITARY_USER_SOLINFO[kGS_MINE_SEARCH_ACK.i32SolListCount];
            for (int i = 0; i < kGS_MINE_SEARCH_ACK.i32SolListCount; ++i)
            {
                kMineMilitarySolInfo[i] = kDeserializePacket.GetPacket<MINE_MILITARY_USER_SOLINFO>();
            }

            // 검색 상세 보기
            MineSearchDetailInfoDlg kMineSearchDetailInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG) as MineSearchDetailInfoDlg;
            if (kMineSearchDetailInfoDlg != null)
            {
                // The guild name buffer is converted to a string, and the packet's mode number is
                // cast to the dialog's detail mode enum.
                kMineSearchDetailInfoDlg.SetMineIninfo(kMineInfo, kGS_MINE_SEARCH_ACK.i64GuildID, TKString.NEWString(kGS_MINE_SEARCH_ACK.szGuildName), kMineMilitarySolInfo, (eMineSearchDetailInfo_Mode)kGS_MINE_SEARCH_ACK.m_nMode);
            }
        }

        /// <summary>
        /// Handles the reply that lists soldiers stationed at a mine. It stores the list and the
        /// mine identity in the shared SoldierBatch.MINE_INFO, queues a scene-change request built
        /// from that state, and starts soldier arrangement in mine make-up mode.
        /// </summary>
        public static void GS_MINE_MILITARY_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MINE_MILITARY_GET_ACK kGS_MINE_MILITARY_GET_ACK = kDeserializePacket.GetPacket<GS_MINE_MILITARY_GET_ACK>();

            // One record is read per soldier reported in i32MilitaryCount. A count of 0 gives an
            // empty list.
            MINE_MILITARY_USER_SOLINFO[] kMineMilitarySolInfo = new MINE_MILITARY_USER_SOLINFO[kGS_MINE_MILITARY_GET_ACK.i32MilitaryCount];
            for (int i = 0; i < kGS_MINE_MILITARY_GET_ACK.i32MilitaryCount; ++i)
            {
                kMineMilitarySolInfo[i] = kDeserializePacket.GetPacket<MINE_MILITARY_USER_SOLINFO>();
            }


            // The mine ID and grade are written to shared state first, because
            // SetReserveSceneChangePacket below reads them back from SoldierBatch.MINE_INFO.
            SoldierBatch.MINE_INFO.m_i64MineID = kGS_MINE_MILITARY_GET_ACK.i64MineID;
            SoldierBatch.MINE_INFO.m_nMineGrade = kGS_MINE_MILITARY_GET_ACK.m_nMineGrade;

            //광산현황 검색으로 넘어갈 data
            SoldierBatch.MINE_INFO.m_eLastSearchMode = NrTSingleton<MineManager>.Instance.m_eLastSearchMode;
            SoldierBatch.MINE_INFO.m_lastSearchGuildID = NrTSingleton<MineManager>.Instance.m_lastSearchGuildID;

            SoldierBatch.MINE_INFO.SetMineMilitarySolList(kMineMilitarySolInfo);

            // The queued packet is built entirely from the values just stored, with false as its
            // final flag.
            NrTSingleton<MineManager>.Instance.SetReserveSceneChangePacket(SoldierBatch.MINE_INFO.m_nMineGrade,
                SoldierBatch.MINE_INFO.m_i64MineID, SoldierBatch.MINE_INFO.m_lastSearchGuildID, SoldierBatch.MINE_INFO.m_eLastSearchMode, false);

            // Arrangement starts last, once the soldier list and scene-change request are in
            // place. The packet's go-military type byte is cast to the enum that selects how it
            // proceeds.
            SoldierBatch.SoldierBathProgressByGoMilitaryType(eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP, (eGO_MILITARY_TYPE)kGS_MINE_MILITARY_GET_ACK.i8GoMilitaryType);
        }

        /// <summary>
        /// Handles the guild mine status list. An empty reply either reports "no results" or opens
        /// the search dialog. A consecutive-search reply with no entries tears the status dialog
        /// down. Otherwise the entries fill the status dialog and the search, main select and
        /// refresh confirm dialogs are closed or reloaded around it.
        /// </summary>
        public static void GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK = kDeserializePacket.GetPacket<GS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK>();
            // The array is sized from the count before the count is checked. It is filled only in
            // the bShow branch, where the records are read from the packet.
            MINE_GUILD_CURRENTSTATUS_INFO[] kMineGuildCurrentStatusInfo = new MINE_GUILD_CURRENTSTATUS_INFO[kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32InfoCount];
            // bShow is true unless an empty reply comes from a consecutive search. It decides
            // between filling the status dialog and closing it.
            bool bShow = true;

            if (kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32InfoCount <= 0)
            {
                // If the search dialog is already open, an empty result only shows notify text
                // "401" and leaves the dialog as it is.
                MineSearchDlg kMineSearchDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_SEARCH_DLG) as MineSearchDlg;
                if (kMineSearchDlg != null)
                {
                    string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("401");
                    Main_UI_SystemMessage.ADDMessage(kMsg);
                }
                else
                {
                    // Otherwise the search dialog is loaded, but it is made visible only when the
                    // reply is not an individual search.
                    kMineSearchDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_SEARCH_DLG) as MineSearchDlg;
                    if (kMineSearchDlg != null)
                    {
                        if (kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.bType != (byte)eMINESEARCHOCCUPIE.eMINESEARCHOCCUPIE_INDIVIDUAL)
                            kMineSearchDlg.Show();
                    }
                }

                // 최초에 한번 검색 했는데 점령한 광산 갯수가 0 이면 모드 진입을 실패하였으므로 광산모드로 있지 않도록 수정함.
                // 앞으로 실행하는 루틴들은 전부 타지 않도록 설정한다.
                if (kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.bType == (byte)eMINESEARCHOCCUPIE.eMINESEARCHOCCUPIE_CONSECUTIVE)
                {
                    bShow = false;
                }
            }

            
            if (bShow)
            {
                // 광산 현황
                MineGuildCurrentStatusInfoDlg kMineGuildCurrentStatusInfoDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG) as MineGuildCurrentStatusInfoDlg;
                kMineGuildCurrentStatusInfoDlg.Clear();

                // The records are read here, after the dialog is cleared, so the entries passed to
                // AddInfo come only from this reply.
                for (int i = 0; i < kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32InfoCount; ++i)
                {
                    kMineGuildCurrentStatusInfo[i] = kDeserializePacket.GetPacket<MINE_GUILD_CURRENTSTATUS_INFO>();
                }
                // 남은 분배시간 갹신시간 세팅
                kMineGuildCurrentStatusInfoDlg.SetRemainderCountGiveTime(kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i64RemainderCounGiveTime);
                kMineGuildCurrentStatusInfoDlg.AddInfo(kMineGuildCurrentStatusInfo, kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.bType);
                // Page and total count are clamped to at least 1. A reply with page 0 and total 0
                // shows page 1 of 1, and page 4 of 7 passes through unchanged.
                kMineGuildCurrentStatusInfoDlg.Show(kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32Page > 0 ? kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32Page : 1, kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32TotalCount > 0 ? kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.i32TotalCount : 1);

                // After the status list is shown, an open search dialog is closed so the two do
                // not stay on screen together.
                MineSearchDlg kMineSearchDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_SEARCH_DLG) as MineSearchDlg;
                if (kMineSearchDlg != null)
                    kMineSearchDlg.Close();

                // 광산 시스템 메인 ui 가 있다면 지운다.
                MineMainSelectDlg kMineMainSelectDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.GUILD_MINE_SELECT_DLG) as MineMainSelectDlg;
                if (kMineMainSelectDlg != null)	kMineMainSelectDlg.Close();

                // "광산 수송선 습격 ui" 가 있다면 지우고 갹신한다.
                MineGuildPushConfirmDlg kMineGuildPushConfirmDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_REFRESH_CONFIRM_DLG) as MineGuildPushConfirmDlg;
                if (kMineGuildPushConfirmDlg != null)
                {
                    // The refresh confirm dialog is closed and loaded again rather than updated in
                    // place, so it is rebuilt against the new status data.
                    kMineGuildPushConfirmDlg.Close();
                    NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MINE_REFRESH_CONFIRM_DLG);
                }
            }
            else
            {
                // 광산 현황
                MineGuildCurrentStatusInfoDlg kMineGuildCurrentStatusInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG) as MineGuildCurrentStatusInfoDlg;
                if (kMineGuildCurrentStatusInfoDlg != null)
                {
                    // bShow is false only for an empty consecutive reply, so this check always
                    // passes here. An open status dialog is therefore cleared and then closed.
                    kMineGuildCurrentStatusInfoDlg.Clear();
                    if (kGS_MINE_GUILD_CURRENTSTATUS_INFO_GET_ACK.bType == (byte)eMINESEARCHOCCUPIE.eMINESEARCHOCCUPIE_CONSECUTIVE)
                    {
                        NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a burst of mine event notices. The sub-records are read first, and the whole
        /// notice is ignored when there are none. The event mode then routes them to the occupation
        /// guide or to the plunder guide and the guild status list.
        /// </summary>
        public static void GS_MINE_RURRYNOTIFY_NFY(NkDeserializePacket kDeserializePacket)
        {
            PROTOCOL.GAME.GS_MINE_RURRYNOTIFY_NFY kGS_MINE_RURRYNOTIFY_NFY = kDeserializePacket.GetPacket<GS_MINE_RURRYNOTIFY_NFY>();

            List<MINE_RURRYNOTIFY_NFY_SUB> lstSubData = new List<MINE_RURRYNOTIFY_NFY_SUB>();
            // i8Count gives how many sub-records follow. Zero or a negative value reads nothing,
            // and the handler returns just below.
            for (int i = 0; i < kGS_MINE_RURRYNOTIFY_NFY.i8Count; ++i)
            {
                lstSubData.Add(kDeserializePacket.GetPacket<MINE_RURRYNOTIFY_NFY_SUB>());
            }

            if (lstSubData.Count == 0)
                return;

            if (kGS_MINE_RURRYNOTIFY_NFY.byMode == (byte)MINE_RESULT_EVENT.eMINE_OCCUPIE)//--점령 이벤트
            {
                // For an occupation event, the guide is checked before its info is set, and the
                // whole list is handed to it. The check's return value is not used.
                bool isGuideUI = NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.MINE_NOTIFY);
                GameGuideMineNotify kGameGuideMine = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.MINE_NOTIFY) as GameGuideMineNotify;
				if(kGameGuideMine != null)
                {
                    kGameGuideMine.SetInfo(lstSubData);
                }
            }
            else if (kGS_MINE_RURRYNOTIFY_NFY.byMode == (byte)MINE_RESULT_EVENT.eMINE_ROB)//--강탈 이벤트 습격 이벤트는 강탈 이벤트와 동일하다
            {
                // For a rob event, the guide gets only the first record's item unique. Here the
                // info is set before CheckGameGuide runs, the reverse of the occupation path.
                GameGuideMinePlunder kGameGuideMinePlunder = NrTSingleton<GameGuideManager>.Instance.GetGuide(GameGuideType.MINE_PLUNDER) as GameGuideMinePlunder;
				if(kGameGuideMinePlunder != null)
                {
                    kGameGuideMinePlunder.SetInfo(lstSubData[0].i32ItemUnique);
                }
                NrTSingleton<GameGuideManager>.Instance.CheckGameGuide(GameGuideType.MINE_PLUNDER);

                // 길드 점령 리스트 ui 도 돌변되었을테니 갱신한다.
                MineGuildCurrentStatusInfoDlg kMineGuildCurrentStatusInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_GUILD_CURRENT_STATUS_INFO_DLG) as MineGuildCurrentStatusInfoDlg;
                if (kMineGuildCurrentStatusInfoDlg != null)
                {
                    // A rob changes which guild holds a mine, so an open status list is refreshed.
                    // If the list is closed, nothing is loaded.
                    kMineGuildCurrentStatusInfoDlg.RefreshList();
                }
            }
        }

        /// <summary>
        /// Reports the result of claiming items from an occupied mine. Result 0 is shown as a
        /// warning-type message, three listed failure codes each map to their own notify text, and
        /// any other code shows nothing.
        /// </summary>
        public static void GS_MINE_OCCUPIE_USER_ITEM_GET_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MINE_OCCUPIE_USER_ITEM_GET_ACK kGS_MINE_OCCUPIE_USER_ITEM_GET_ACK = kDeserializePacket.GetPacket<GS_MINE_OCCUPIE_USER_ITEM_GET_ACK>();
            if (kGS_MINE_OCCUPIE_USER_ITEM_GET_ACK.i32Result == 0)
            {
                string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("375");
                Main_UI_SystemMessage.ADDMessage(kMsg, SYSTEM_MESSAGE_TYPE.SYSTEM_MESSAGE_WARNING);
            }
            else if (kGS_MINE_OCCUPIE_USER_ITEM_GET_ACK.i32Result == 9002)
            {
                string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("376");
                Main_UI_SystemMessage.ADDMessage(kMsg);
            }
            else if (kGS_MINE_OCCUPIE_USER_ITEM_GET_ACK.i32Result == 9001)
            {
                string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("491");
                Main_UI_SystemMessage.ADDMessage(kMsg);
            }
            else if (kGS_MINE_OCCUPIE_USER_ITEM_GET_ACK.i32Result == 9003)
            {
                string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("500");
                Main_UI_SystemMessage.ADDMessage(kMsg);
            }
        }

        /// <summary>
        /// Reports the result of moving a soldier's battle position. Result 0 shows notify text
        /// "112" as a warning-type message and touches no dialog. Any other result first resets the
        /// dialog matching i8Mode, then shows a text for the three listed codes.
        /// </summary>
        public static void GS_MILITARY_CHANGE_POS_ACK(NkDeserializePacket kDeserializePacket)
        {
            GS_MILITARY_CHANGE_POS_ACK kGS_MILITARY_CHANGE_POS_ACK = kDeserializePacket.GetPacket<GS_MILITARY_CHANGE_POS_ACK>();

            if (kGS_MILITARY_CHANGE_POS_ACK.i32Result == 0)
            {
                string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("112");
                Main_UI_SystemMessage.ADDMessage(kMsg, SYSTEM_MESSAGE_TYPE.SYSTEM_MESSAGE_WARNING);
            }
            else
            {
                // Mode 0 is the mine search detail dialog, which rolls its battle positions back.
                // Mode 1 is the kings war detail dialog, which is refreshed. Other modes reset no
                // dialog.
                if (kGS_MILITARY_CHANGE_POS_ACK.i8Mode == 0)
                {
                    MineSearchDetailInfoDlg kMineSearchDetailInfoDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG) as MineSearchDetailInfoDlg;
                    if (kMineSearchDetailInfoDlg != null)
                    {
                        kMineSearchDetailInfoDlg.RollBackBattlePos();
                    }
                }
                else if (kGS_MILITARY_CHANGE_POS_ACK.i8Mode == 1)
                {
                    KingsWar_SearchDetailInfo_DLG kKingsWar_SearchDetailInfo_DLG = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.KINGSWAR_SEARCHDETAIL_DLG) as KingsWar_SearchDetailInfo_DLG;
                    if (kKingsWar_SearchDetailInfo_DLG != null)
                    {
                        kKingsWar_SearchDetailInfo_DLG.Refresh();
                    }
                }

                // These codes show their texts after the dialog reset. Any other non-zero code
                // resets the dialog without a message.
                if (kGS_MILITARY_CHANGE_POS_ACK.i32Result == 9107)
                {
                    string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("427");
                    Main_UI_SystemMessage.ADDMessage(kMsg);
                }
                else if (kGS_MILITARY_CHANGE_POS_ACK.i32Result == 9108)
                {
                    string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("426");
                    Main_UI_SystemMessage.ADDMessage(kMsg);
                }
                else if (kGS_MILITARY_CHANGE_POS_ACK.i32Result == 9110)
                {
                    string kMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("508");
                    Main_UI_SystemMessage.ADDMessage(kMsg);
                }
            }
        }
    }
}
