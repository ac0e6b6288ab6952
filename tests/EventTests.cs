/*
 * Drives the event, wedding, achievement, friend and reward screens through server packets and
 * clicks. LoggedIn sets up most tests with the tables, the lobby, one soldier, and a fresh set of
 * content limits built only from the records passed in, so a test that passes none runs with no
 * limits. EventPages and CurrentEvent send the event hub's pages and its running event, and
 * ServerEvents combines them. ManagerTests.SentPacket captures the request sent around a click or
 * dispatch. Each test clears the limits and forms it used so the shared singletons start empty for
 * the next one.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using Xunit;

public class EventTests
{
	/// <summary>
	/// A shortcut to the shared forms singleton that every test drives.
	/// </summary>
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>The tables read, the own character (level 10 leader) in place and the limits of the given records only.</summary>
	private static void LoggedIn(params CONTENTSLIMIT_DATA[] arLimit)
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		StageTests.InLobby();
		Forms.CloseAllExcepts();
		SoldierTests.Soldiers(new[] { ModelTests.Soldier(101, 1, 0, 1, 10) });
		// The limits are cleared before the ack so records from an earlier test cannot remain.
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		GS_CONTENTSLIMIT_ACK kLimits = new GS_CONTENTSLIMIT_ACK();
		// The count tells the handler how many CONTENTSLIMIT_DATA records follow the ack; passing
		// no records gives a count of zero.
		kLimits.i16Count = (short)arLimit.Length;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CONTENTSLIMIT_ACK, kLimits, arLimit);
	}

	/// <summary>
	/// Builds one hub page from its sort order, show type (the screen the page opens), event unique
	/// and title text key.
	/// </summary>
	private static NEW_EVENTINFO_DATA NewEvent(byte i8Sort, byte i8ShowType, short i16Unique, int i32TitleTextKey)
	{
		NEW_EVENTINFO_DATA kData = new NEW_EVENTINFO_DATA();
		kData.i8Sort = i8Sort;
		kData.i8ShowType = i8ShowType;
		kData.i16EventUnique = i16Unique;
		kData.i32TitleTextKey = i32TitleTextKey;
		return kData;
	}

	/// <summary>The hub's pages the server names.</summary>
	private static void EventPages(params NEW_EVENTINFO_DATA[] arPage)
	{
		GS_NEWEVENTINFO_NFY kNew = new GS_NEWEVENTINFO_NFY();
		kNew.i16Count = (short)arPage.Length;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEVENTINFO_NFY, kNew, arPage);
	}

	/// <summary>The server's running event of a type, listed on the event list of unique 6.</summary>
	private static void CurrentEvent(eBUNNING_EVENT eType, int nTitleText, int nMoveNPC = 0)
	{
		// Sends one current-event entry attached to the hub page of unique 6. nMoveNPC is the
		// character kind whose spawn the tests below use as the target of the event's button.
		GS_GET_EVENT_INFO_ACK kAck = new GS_GET_EVENT_INFO_ACK();
		kAck.m_nCount = 1;
		kAck.m_nEventMode = (int)eEVENT_INFO_MODE.EVENTINFO_MODE_CURRENTEVENT;
		GS_GET_CURRENT_EVENT_LIST_ACK kEvent = new GS_GET_CURRENT_EVENT_LIST_ACK();
		kEvent.m_nEventType = (int)eType;
		kEvent.m_nMaxLimitCount = -1;
		kEvent.m_nTitleText = nTitleText;
		kEvent.m_i16NewEventUnique = 6;
		kEvent.m_nMoveNPC = nMoveNPC;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GET_EVENT_INFO_ACK, kAck, kEvent);
	}

	/// <summary>The server's events: a text page and an event list (unique 6) whose running event walks to the wedding NPC.</summary>
	private static void ServerEvents()
	{
		// Page unique 5 has show type 0, and page unique 6 opens the event list and sorts second,
		// so it becomes row 1 on the hub.
		EventPages(NewEvent(1, 0, 5, 3466), NewEvent(2, (byte)NewEventMain_DLG.eNEWEVENT_TYPE.EVENT_DLG, 6, 672));
		CurrentEvent(eBUNNING_EVENT.EVENT_MOVE_NPC_1, 0, 6131);
	}

	[Fact]
	public void TheWeddingRoomStageShowsTheRoomsCountdownWhichTheStartTurnsToTheWayOutThatWarpsToTheWorld()
	{
		StageTests.InLobby();
		// A 300-second wait gives a countdown of 00:05:00, which may read 00:04 after frames have
		// run, so the assertion accepts both.
		CWeddingSystem.Instance.GetConstantData().SetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDINGWAITING_TIME, 300);
		CWeddingSystem.Instance.GetConstantData().SetValue(WeddingConstantData.eCONSTANT_TYPE.eCONSTANT_TYPE_WEDDINGROOM_END_TIME, 3600);
		GS_WEDDING_ROOM_ENTER_ACK kAck = new GS_WEDDING_ROOM_ENTER_ACK();
		kAck.i64RoomCreatePersonID = 1001;
		kAck.i32RoomID = 7;
		kAck.i32CreateCharCount = 1;
		kAck.i32RoomState = (int)CWeddingRoom.eWeddingRoomState.eWeddingRoomState_Waiting;
		// The room is created now, and the own character, person 1001, is both its creator and its
		// only character.
		kAck.i64RoomCreateTime = PublicMethod.GetCurTime();
		NEW_MAKECHAR_INFO kMe = new NEW_MAKECHAR_INFO();
		kMe.PersonID = 1001;
		kMe.CharKind = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_WEDDING_ROOM_ENTER_ACK, kAck, kMe);
		// The stage change takes several updates, so up to 20 frames are pumped until the room
		// dialog shows.
		for (int i = 0; i < 20 && !Forms.IsShow(G_ID.WEDROOM_MAIN_DLG); i++)
		{
			StageSystem.Update();
			EngineHost.Frame(0.03f);
		}
		Assert.IsType<StageWeddingRoom>(StageSystem.CurrentStage);
		Assert.True(Forms.IsShow(G_ID.WEDROOM_MAIN_DLG));
		Forms.Update();
		Assert.Matches(@"Label_WeddingTime \[Label\] 00:0[45]:", Forms.DescribeShown());
		// While the room is waiting, there is no way out to the world.
		Assert.DoesNotContain("Btn_World", Forms.DescribeShown());

		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_WEDDING_START_NFY, new GS_WEDDING_START_NFY());
		Forms.Update();
		Assert.Contains("Btn_World [Button]", Forms.DescribeShown());
		// The way out sends a warp request for world map index 2.
		Assert.Equal(2, ManagerTests.SentPacket<GS_WARP_REQ>(eGAME_PACKET_ID.GS_WARP_REQ, () => Forms.ClickControl("Btn_World")).nWorldMapWarp_MapIDX);
		StageSystem.Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AProposalGoesToTheNamedPlayerAndAnEmptyNameSendsNothing()
	{
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.WEDDING_PROPOSEMSG_DLG);
		// With the name field empty, the click sends nothing and the dialog stays open.
		Assert.True(Forms.ClickControl("Button_add"));
		Assert.True(Forms.IsShow(G_ID.WEDDING_PROPOSEMSG_DLG));

		Assert.True(Forms.InputText("TextField_charname", "Juliet"));
		GS_WEDDING_PROPOSE_REQUEST_REQ kReq = ManagerTests.SentPacket<GS_WEDDING_PROPOSE_REQUEST_REQ>(eGAME_PACKET_ID.GS_WEDDING_PROPOSE_REQUEST_REQ, () => Forms.ClickControl("Button_add"));
		Assert.Equal("Juliet", TKString.NEWString(kReq.szCoupleName));
		// Only the name is sent; the couple ID stays 0.
		Assert.Equal(0L, kReq.i64CoupleID);
		// The dialog is gone after the next forms update.
		Forms.Update();
		Assert.False(Forms.IsForm(G_ID.WEDDING_PROPOSEMSG_DLG));
	}

	[Fact]
	public void WithLimitedEventsTheEventButtonOpensTheEventScreensWithTheServersEvents()
	{
		// LIMIT_EVENTS set to 1 is what routes the event button to the new hub.
		LoggedIn(ManagerTests.Limit(eCONTENTSLIMIT.LIMIT_EVENTS, 1));
		ServerEvents();
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Event"));
		Assert.True(Forms.GetForm(G_ID.NEWEVENT_MAIN_DLG) is NewEventMain_DLG);
		Assert.Contains("ListBox_NewEventList [NewListBox] (2)", Forms.DescribeShown());

		// Row 1 is the event-list page, unique 6, which shows the one running event.
		Assert.True(Forms.ClickControl("ListBox_NewEventList:1"));
		Assert.True(Forms.IsShow(G_ID.NEW_EVENTINFO_DLG));
		Assert.Contains("nlb_newevent [NewListBox] (1)", Forms.DescribeShown());

		// Its button walks to the event's NPC, the wedding NPC standing here, whose talk opens.
		GS_MAKE_CHAR_NFY kNpc = new GS_MAKE_CHAR_NFY();
		kNpc.MakeCharInfo = new NEW_MAKECHAR_INFO();
		// Character kind 6131 is the NPC the running event names; spawning it gives the button's
		// walk a target whose talk then opens.
		kNpc.MakeCharInfo.CharKind = 6131;
		kNpc.MakeCharInfo.CharUnique = 61;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MAKE_CHAR_NFY, kNpc);
		Assert.True(Forms.ClickControl("nlb_newevent:0:" + (int)EVENTLIST.COLUMN_BUTTON_02));
		Assert.True(Forms.IsShow(G_ID.NPC_TALK_DLG));

		// When the server names the event trader for the event, its button walks there, and the trader's entry opens its exchange.
		CurrentEvent(eBUNNING_EVENT.EVENT_MOVE_NPC_1, 0, 6137);
		kNpc.MakeCharInfo.CharKind = 6137;
		kNpc.MakeCharInfo.CharUnique = 62;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MAKE_CHAR_NFY, kNpc);
		Assert.True(Forms.ClickControl("nlb_newevent:0:" + (int)EVENTLIST.COLUMN_BUTTON_02));
		Assert.True(Forms.ClickControl("LB_Menu:0"));
		// The exchange opens on the trader's kind, and its goods list holds one row whose data is
		// 3.
		Assert.Equal(6137, Forms.GetForm(G_ID.EVENTITEM_EXCHANGE_DLG).p_nSelectIndex);
		NewListBox kGoods = Forms.GetForm(G_ID.EVENTITEM_EXCHANGE_DLG).GetControl("NLB_Item") as NewListBox;
		Assert.Equal(new object[] { 3 }, kGoods.GetItems().ConvertAll(kRow => kRow.Data).ToArray());

		// A second press of the event button closes both event windows.
		Assert.True(Forms.ClickControl("Btn_Event"));
		Forms.Update();
		Assert.False(Forms.IsForm(G_ID.NEWEVENT_MAIN_DLG));
		Assert.False(Forms.IsForm(G_ID.NEW_EVENTINFO_DLG));
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void WithoutLimitedEventsTheEventButtonOpensTheEventList()
	{
		LoggedIn();
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Event"));
		Assert.True(Forms.GetForm(G_ID.EVENT_DLG) is Event_Dlg);
		Assert.False(Forms.IsForm(G_ID.NEWEVENT_MAIN_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheCharacterPanelOpensTheAchievementWindowWithTheAchievementData()
	{
		LoggedIn();
		GS_PLAYERACHIEVEMENTPOINT_SET_ACK kPoint = new GS_PLAYERACHIEVEMENTPOINT_SET_ACK();
		kPoint.i64AchievementPoint = 1500;
		kPoint.i8PlayerTotalPoint = 3;
		kPoint.i8PlayerUsablePoint = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_PLAYERACHIEVEMENTPOINT_SET_ACK, kPoint);
		GS_SPECIALRECRUIT_MARK_ACK kMark = new GS_SPECIALRECRUIT_MARK_ACK();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SPECIALRECRUIT_MARK_ACK, kMark);
		Assert.True(Forms.IsShow(G_ID.MYCHARINFO_DLG));
		Assert.Contains("LB_AchievePoint [Label] 1500", Forms.DescribeShown());

		Assert.True(Forms.ClickControl("BT_AchieveMent"));
		Assert.True(Forms.GetForm(G_ID.ACHIEVE_MAIN_DLG) is AchieveMent_Main_DLG);
		Assert.True(Forms.IsShow(G_ID.ACHIEVE_MAIN_DLG));
		Assert.Contains("LB_PlayerLevel [Label] Achievement level 2/", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	private static USER_FRIEND_INFO Friend(long nPersonID, string strName, long i64HelpSolID)
	{
		USER_FRIEND_INFO kInfo = new USER_FRIEND_INFO();
		kInfo.nPersonID = nPersonID;
		kInfo.i32FaceCharKind = 1;
		// The name's characters are copied into the fixed szName buffer; the helper soldier ID
		// ties the friend to a soldier used in battle.
		strName.ToCharArray().CopyTo(kInfo.szName, 0);
		kInfo.FriendHelpSolInfo = new FRIEND_HELPSOL_INFO();
		kInfo.FriendHelpSolInfo.i64HelpSolID = i64HelpSolID;
		kInfo.FriendHelpSolInfo.i32SolKind = 1;
		return kInfo;
	}

	[Fact]
	public void TheFriendsWhoHelpedShowOnceTheirArenaGradesComeBack()
	{
		// The energy-event limit is the only record this test gets.
		LoggedIn(ManagerTests.Limit(eCONTENTSLIMIT.LIMIT_ENERGY_EVENT, 0, 0, 1));
		GS_RECOMMAND_FRIEND_SET_ACK kFriends = new GS_RECOMMAND_FRIEND_SET_ACK();
		// The third friend is empty: person 0, no name, and soldier 0.
		kFriends.arrFriendList = new USER_FRIEND_INFO[] { Friend(2002, "Juliet", 501), Friend(3003, "Romeo", 502), Friend(0, string.Empty, 0) };
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_RECOMMAND_FRIEND_SET_ACK, kFriends);
		GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY kUsed = new GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY();
		kUsed.i8Count = 3;
		kUsed.i64FriendSolID = new long[] { 501, 502, 503 };
		// The grade request carries 2002 and 3003, the persons whose helper soldiers 501 and 502
		// were used, followed by a 0.
		GS_ARENA_PERSON_GRADE_GET_REQ kReq = ManagerTests.SentPacket<GS_ARENA_PERSON_GRADE_GET_REQ>(eGAME_PACKET_ID.GS_ARENA_PERSON_GRADE_GET_REQ, () => LobbyTests.Dispatch(eGAME_PACKET_ID.GS_RECOMMAND_BATTLEUSE_FRIENDLIST_NFY, kUsed));
		Assert.Equal(new long[] { 2002, 3003, 0 }, kReq.i32TagetPersonIDs);
		// The friend window waits for the grades before it shows.
		Assert.False(Forms.IsShow(G_ID.RECOMMANDFRIEND_DLG));

		GS_ARENA_PERSON_GRADE_GET_ACK kGrades = new GS_ARENA_PERSON_GRADE_GET_ACK();
		kGrades.i64PersonIDs = new long[] { 2002, 3003, 0 };
		// Grade 3 gives Juliet the Arena03 mark and grade 2 gives Romeo the Arena02 mark, while
		// the empty friend is not listed, which leaves 2 rows.
		kGrades.i32Grades = new int[] { 3, 2, 0 };
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_PERSON_GRADE_GET_ACK, kGrades);
		Assert.True(Forms.IsShow(G_ID.RECOMMANDFRIEND_DLG));
		string strShown = Forms.DescribeShown();
		Assert.Contains("NLB_FriendList [NewListBox] (2)", strShown);
		Assert.Matches("Win_I_Arena03 [^|]*Juliet", strShown);
		Assert.Matches("Win_I_Arena02 [^|]*Romeo", strShown);

		// The helper whose soldier is no recommended friend's (503) is passed over when all are added.
		GS_RECOMMAND_FRIEND_ALL_APPLY_REQ kApply = ManagerTests.SentPacket<GS_RECOMMAND_FRIEND_ALL_APPLY_REQ>(eGAME_PACKET_ID.GS_RECOMMAND_FRIEND_ALL_APPLY_REQ, () => Forms.ClickControl("Btn_AddAllFriend"));
		Assert.Equal("Juliet", TKString.NEWString(kApply.szRecommandFriendName[0]));
		Assert.Equal("Romeo", TKString.NEWString(kApply.szRecommandFriendName[1]));
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ATreasureBoxRewardShowsAndTakingItSendsTheBoxAndClosesOnTheReply()
	{
		LoggedIn();
		GS_TREASUREBOX_REWARD_DLG_NFY kNfy = new GS_TREASUREBOX_REWARD_DLG_NFY();
		kNfy.i16TreasureUnique = 3;
		kNfy.i32SelectNum = 1;
		// The middle slot has unique 0, so the reward list shows only two entries, Iron Ore 5 and
		// Potion 2.
		kNfy.i32ItemUnique = new int[] { 70001, 0, 60001 };
		kNfy.i32ItemNum = new int[] { 5, 0, 2 };
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_TREASUREBOX_REWARD_DLG_NFY, kNfy);
		Assert.True(Forms.IsShow(G_ID.DLG4_SPECIALREWARD_DLG));
		Assert.Matches(@"ListBox_List \[ListBox\] \(2\) [^|]*Iron Ore 5 \|[^|]*Potion 2", Forms.DescribeShown());

		GS_TREASUREBOX_GETREWARD_REQ kReq = ManagerTests.SentPacket<GS_TREASUREBOX_GETREWARD_REQ>(eGAME_PACKET_ID.GS_TREASUREBOX_GETREWARD_REQ, () => Forms.ClickControl("Button_OK"));
		Assert.Equal(3, kReq.i16TreasureUnique);
		Assert.Equal(1, kReq.i32SelectNum);
		GS_TREASUREBOX_GETREWARD_ACK kAck = new GS_TREASUREBOX_GETREWARD_ACK();
		// Even a full-inventory result closes the reward window.
		kAck.i32Result = (int)ENUM_TREASUREBOX_GETREWARD_RESULT.ENUM_TREASUREBOX_GETREWARD_RESULT_FULLINVEN;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_TREASUREBOX_GETREWARD_ACK, kAck);
		Forms.Update();
		Assert.False(Forms.IsForm(G_ID.DLG4_SPECIALREWARD_DLG));
		// A reply with no reward window open is dropped.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_TREASUREBOX_GETREWARD_ACK, kAck);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnAttendanceEventInTheHubOpensItsWindowWithTheTablesDaysAndSendsItsRewardRequest()
	{
		LoggedIn(ManagerTests.Limit(eCONTENTSLIMIT.LIMIT_EVENTS, 1), ManagerTests.Limit(eCONTENTSLIMIT.EVENT_ATTENDANCE, 1));
		EventPages(NewEvent(1, (byte)NewEventMain_DLG.eNEWEVENT_TYPE.EVENT_DLG, 6, 672));
		// Sends the all-event state for attendance with a reward count of 1 and a limit count of
		// -1.
		GS_GET_EVENT_INFO_ACK kAll = new GS_GET_EVENT_INFO_ACK();
		kAll.m_nCount = 1;
		kAll.m_nEventMode = (int)eEVENT_INFO_MODE.EVENTINFO_MODE_ALLEVENT;
		GS_GET_EVENT_LIST_ACK kState = new GS_GET_EVENT_LIST_ACK();
		kState.m_eEventType = (int)eBUNNING_EVENT.EVENT_ATTENDANCE;
		kState.m_nLimitCount = -1;
		kState.m_nRewardCount = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GET_EVENT_INFO_ACK, kAll, kState);
		CurrentEvent(eBUNNING_EVENT.EVENT_ATTENDANCE, 9222);
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Event"));
		// The only hub page, the event list, is row 0.
		Assert.True(Forms.ClickControl("ListBox_NewEventList:0"));
		Assert.Contains("nlb_newevent [NewListBox] (1) Daily Attendance", Forms.DescribeShown());

		// The window draws the table's days and, the day being due, asks for the attendance and its reward.
		long i64ServerTime = PublicMethod.SERVERTIME;
		// The server time is pinned so the due-day check gives the same result on every run, and
		// it is restored right after the click.
		PublicMethod.SERVERTIME = 1700000000;
		byte[] arSent = ManagerTests.Sent(eGAME_PACKET_ID.GS_CHARACTER_GET_EVENT_ATTENDANCE_REQ, () => Forms.ClickControl("nlb_newevent:0:" + (int)EVENTLIST.COLUMN_BUTTON_01));
		PublicMethod.SERVERTIME = i64ServerTime;
		// The click puts two packets into one buffer. Its first 4 bytes hold the first body's
		// length, so the second packet starts at HEADER_SIZE plus that length, for example
		// HEADER_SIZE + 12 after a 12-byte body, and its ID sits 4 bytes into its header.
		int iNext = SendPacket.HEADER_SIZE + System.BitConverter.ToInt32(arSent, 0);
		Assert.Equal((int)eGAME_PACKET_ID.GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ, System.BitConverter.ToInt32(arSent, iNext + 4));
		// The reward request is read from its body, just past the second header.
		GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ kReq = new NkDeserializePacket(arSent, iNext + SendPacket.HEADER_SIZE).GetPacket<GS_CHARACTER_REWARD_EVENT_ATTENDANCE_REQ>();
		Assert.True(Forms.IsShow(G_ID.EVENT_ATTENDANCE_DLG));
		Assert.Contains("Label_ItemName01 [Label] Iron Ore x1", Forms.DescribeShown());
		Assert.Contains("Label_ItemName07 [Label] Iron Ore x5", Forms.DescribeShown());

		// The server answers with the reward type asked for: the reply's branch shows the reward and keeps the day.
		GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK kReward = new GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK();
		kReward.i8RewardType = kReq.i8RewardType;
		kReward.i32ItemUnique = 70001;
		kReward.i32ItemNum = 1;
		kReward.i8Seq = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_REWARD_EVENT_ATTENDANCE_ACK, kReward);
		Assert.True(Forms.IsShow(G_ID.GET_ITEM_DLG));
		Assert.Contains("NLB_Item [NewListBox] (1) Iron Ore 1", Forms.DescribeShown());
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		// The reply's day number 1 is stored as the last attendance.
		Assert.Equal(1, kMyCharInfo.LastEventAttendanceInfo.i8Seq);

		// Once the last day is reached the hub no longer lists the attendance.
		kMyCharInfo.LastEventAttendanceInfo.i8Seq = 7;
		(Forms.GetForm(G_ID.NEW_EVENTINFO_DLG) as NewEventInfo_DLG).Refresh_EventInfo();
		Assert.Contains("nlb_newevent [NewListBox] (0)", Forms.DescribeShown());
		// The attendance record is reset so later tests start with no day taken.
		kMyCharInfo.LastEventAttendanceInfo = new EVENT_ATTENDANCE();
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}

	private static Challenge_Data Challenge(short i16Unique, short i16Value)
	{
		Challenge_Data kData = new Challenge_Data();
		kData.Set(i16Unique, i16Value, 0);
		return kData;
	}

	[Fact]
	public void TheEventChallengeListsTheTablesChallengesAndAFinishedOneSendsItsRewardRequest()
	{
		LoggedIn(ManagerTests.Limit(eCONTENTSLIMIT.LIMIT_EVENTS, 1));
		EventPages(NewEvent(1, (byte)NewEventMain_DLG.eNEWEVENT_TYPE.CHALLENGE_DLG, 5, 9223));
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Event"));
		Assert.True(Forms.ClickControl("ListBox_NewEventList:0"));
		Assert.Contains("NLB_NeweventChallenge [NewListBox] (2) First steps", Forms.DescribeShown());

		GS_CHALLENGE_RENEW_ALLNFY kAll = new GS_CHALLENGE_RENEW_ALLNFY();
		kAll.i8Daily_Count = 2;
		// Two challenges follow the renew packet, 101 at value 3 and 102 at value 1, with a daily
		// count of 2.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHALLENGE_RENEW_ALLNFY, kAll, Challenge(101, 3), Challenge(102, 1));
		// Tab 1 of the toolbar is the daily list.
		Assert.True(Forms.ClickControl("TB_ToolBar1#1"));
		Assert.Contains("NLB_NeweventChallenge [NewListBox] (2) Daily battles", Forms.DescribeShown());
		// The daily counter starts at 0 of the 2 the packet gave.
		Assert.Contains("LB_Count [Label] 0/2", Forms.DescribeShown());

		// Column 8 of row 0 is the reward button of challenge 101, and its value of 3 is sent with
		// the request.
		GS_CHALLENGE_RENEW_REWARD_REQ kReq = ManagerTests.SentPacket<GS_CHALLENGE_RENEW_REWARD_REQ>(eGAME_PACKET_ID.GS_CHALLENGE_RENEW_REWARD_REQ, () => Forms.ClickControl("NLB_NeweventChallenge:0:8"));
		Assert.Equal(101, kReq.i16ChallengeUnique);
		Assert.Equal(3, kReq.i16ChallengeVaule);
		// The daily clear is reset on the shared character info so later tests see no cleared
		// daily.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetUserChallengeInfo().SetUserChallengeClear((int)ChallengeManager.TYPE.DAILY);
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}
}
