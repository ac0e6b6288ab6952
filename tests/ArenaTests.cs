/*
 * Drives the arena and bounty-hunt screens by handing server replies to the client's packet
 * handlers, then checks the windows that result through the forms manager's shown-window
 * description, its clicks and the player's character info. Tests start from LoggedIn, or from
 * InArena, which adds a first rank reply on top of it. Requests the client sends are caught by
 * wrapping the action that triggers them in ManagerTests.Sent or SentPacket. Each test ends by
 * closing all windows, because the forms manager and the character info are singletons that carry
 * over into the next test.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

public class ArenaTests
{
	/// <summary>
	/// The one forms manager every test shares, so a window one test leaves open is still open in
	/// the next.
	/// </summary>
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>
	/// The player's own character info: the arena and bounty replies write into it and the
	/// assertions read it back.
	/// </summary>
	private static NrMyCharInfo Me
	{
		get { return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo; }
	}

	/// <summary>In the lobby with the arena, bounty and char kind tables read and the player's character in place.</summary>
	private static void LoggedIn()
	{
		// Each load is asserted so that a missing table fails here, not later in a window that
		// looks a row up.
		TableDataLoad kLoad = NrTSingleton<TableDataLoad>.Instance;
		Assert.True(kLoad.LoadTableData(new NrTable_ARENARANK()));
		Assert.True(kLoad.LoadTableData(new NrTable_NewBountyInfo()));
		Assert.True(kLoad.LoadTableData(new NrTableCharKindInfo()));
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_CHARINFO);
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		StageTests.InLobby();
		// Starts from no open windows, so that later IsShow checks see only what this test's
		// packets open.
		Forms.CloseAllExcepts();
	}

	/// <summary>The logged-in program with the arena's first reply (tickets) taken, no screen open.</summary>
	private static void InArena(int i32Tickets)
	{
		LoggedIn();
		// Reset before the reply so every test starts from the same ticket state, whatever an
		// earlier test's reply left in the shared character info.
		Me.Arena_TicketNum = -1;
		GS_ARENA_RANK_GET_ACK kAck = new GS_ARENA_RANK_GET_ACK();
		kAck.i32ArenaTicketNum = i32Tickets;
		kAck.i32Arena_Point = 1500;
		kAck.i32timeLeftToFinishArena = 7200;
		kAck.i32timeLeftToOpenArena = 9000;
		// Rank 40 out of LASTRANK 200 is the top 20%, the figure the reward test matches against a
		// reward row's rate range.
		kAck.LAST_RANK_DATA = new ARENA_USER_RANK_DATA { RANK = 40, LASTRANK = 200, GRADE = 2, POINT = 1500 };
		kAck.LASTWEEK_RANK_DATA = new ARENA_USER_RANK_DATA { RANK = 3, LASTRANK = 10, GRADE = 1, POINT = 3100 };
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_RANK_GET_ACK, kAck);
	}

	/// <summary>
	/// Fills the first iCount soldier slots with ids 101, 102, … and a position and attack order
	/// equal to the slot index. Lineup(10) ends at id 110, and Lineup(0) fills nothing.
	/// </summary>
	private static ARENA_SOL_BATCH_DATA Lineup(int iCount)
	{
		ARENA_SOL_BATCH_DATA kData = new ARENA_SOL_BATCH_DATA();
		for (int i = 0; i < iCount; i++)
		{
			kData.SOLDIER_DATA[i].i64SolID = 101 + i;
			kData.SOLDIER_DATA[i].ui8Position = (byte)i;
			kData.SOLDIER_DATA[i].ui8AttackOrder = (byte)i;
		}
		return kData;
	}

	[Fact]
	public void TheRankReplyGivesTheGradeAndRankTheRecordAndRewardListsShow()
	{
		InArena(3);
		Assert.Equal(2, Me.Arena_Grade);
		Assert.Equal(40, Me.Arena_Rank);
		Assert.Equal(1, Me.Arena_LastWeek_Grade);

		GS_ARENA_RECORD_ACK kRecord = new GS_ARENA_RECORD_ACK();
		kRecord.i32RecordCount = 2;
		// The two records follow the header whose count is 2, and the record list is expected to
		// show one row for each.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_RECORD_ACK, kRecord, new ARENA_RECORDINFO { i32WinPoint = 20 }, new ARENA_RECORDINFO { i32WinPoint = -10 });
		Assert.Contains("NLB_Recordlist [NewListBox] (2)", Forms.DescribeShown());

		GS_ARENA_GET_REWARDINFO_ACK kReward = new GS_ARENA_GET_REWARDINFO_ACK();
		kReward.count = 2;
		kReward.param = 1;
		ARENA_REWARD_DATA kMine = new ARENA_REWARD_DATA { RANK = 2, RANK_TYPE = 1, MIN_RATE = 10, MAX_RATE = 30, REWARD_UNIQUE_1 = 1001, REWARD_NUM_1 = 3, POINT = 1000 };
		// The second row covers 31..100%, which does not contain 20%, so only kMine can give the
		// player's rewards.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_GET_REWARDINFO_ACK, kReward, kMine, new ARENA_REWARD_DATA { RANK = 3, RANK_TYPE = 1, MIN_RATE = 31, MAX_RATE = 100 });
		Assert.Contains("NLB_ArenaRewardInfo [NewListBox] (2)", Forms.DescribeShown());
		// Rank 40 of 200 is the top 20%: the grade-2 row of 10..30% gives the player's two rewards.
		Assert.Contains("+", ColosseumTests.LabelText(G_ID.ARENA_REWARD_DLG, "LB_CurrentReward"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ASavedLineupPassesTheDeckCheckAndTheFightOpensTheMatchWait()
	{
		InArena(0);
		GS_ARENA_SOLDIER_BATCH_GET_ACK kGet = new GS_ARENA_SOLDIER_BATCH_GET_ACK();
		// Only lineup index 2 is filled; index 0 stays empty with id 0, as checked below.
		kGet.BATCH_DATA[2] = Lineup(1);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_GET_ACK, kGet);
		Assert.Equal(101, Me.GetArenaBatchSolData(2).SOLDIER_DATA[0].i64SolID);
		Assert.Equal(0, Me.GetArenaBatchSolData(0).SOLDIER_DATA[0].i64SolID);

		// Sending the reply again with index 2 set to null leaves no lineup, which is why the
		// fight button below gets no match window.
		kGet.BATCH_DATA[2] = null;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_GET_ACK, kGet);
		GS_ARENA_RANK_GET_ACK kOpen = new GS_ARENA_RANK_GET_ACK();
		kOpen.i32ArenaTicketNum = 3;
		// Unlike InArena's first reply, which leaves no screen open, this later reply is expected
		// to show the arena main dialog.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_RANK_GET_ACK, kOpen);
		Assert.True(Forms.IsShow(G_ID.DLG_ARENA_MAIN));
		Assert.True(Forms.ClickControl("Btn_FightIcon"));	// no lineup: "no deck"
		Assert.False(Forms.IsShow(G_ID.ARENA_MATCH_NOTIFY));

		GS_ARENA_SOLDIER_BATCH_SET_ACK kSet = new GS_ARENA_SOLDIER_BATCH_SET_ACK();
		kSet.ui8BatchIndex = 1;
		kSet.BATCH_DATA = Lineup(10);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_SET_ACK, kSet);
		// The tenth soldier of Lineup(10) has id 101 + 9 = 110.
		Assert.Equal(110, Me.GetArenaBatchSolData(1).SOLDIER_DATA[9].i64SolID);
		Assert.True(Forms.ClickControl("Btn_FightIcon"));
		Assert.True(Forms.GetForm(G_ID.ARENA_MATCH_NOTIFY) is ArenaMatchNotifyDlg);

		// A refused save keeps the saved lineup.
		kSet.i32Result = 1;
		kSet.BATCH_DATA = Lineup(0);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_SET_ACK, kSet);
		// Lineup(0) would have left id 0 here, so id 101 still being present shows the refused
		// reply's data was not applied.
		Assert.Equal(101, Me.GetArenaBatchSolData(1).SOLDIER_DATA[0].i64SolID);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void LastWeeksTopRanksShowInTheRankDialogThatTheRewardInfoReplyOpens()
	{
		InArena(3);
		// Loaded first so that the assertions below can show the reply replacing it with the rank
		// dialog.
		Forms.LoadForm(G_ID.ARENA_REWARD_DLG);
		GS_ARENA_REWARDINFO_ACK kAck = new GS_ARENA_REWARDINFO_ACK();
		// MyTopRank is the player's own row. The two records passed to Dispatch fill the list,
		// whose points 3500 and 3300 are then looked for in the description.
		kAck.MyTopRank = new ARENA_TOPRANK { i32Grade = 2, i32GradeRank = 40, i32Point = 1200 };
		kAck.i32TopRankCount = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_REWARDINFO_ACK, kAck, new ARENA_TOPRANK { i32Grade = 1, i32GradeRank = 1, i32Point = 3500 }, new ARENA_TOPRANK { i32Grade = 1, i32GradeRank = 2, i32Point = 3300 });
		Assert.True(Forms.IsShow(G_ID.ARENA_RANK_DLG));
		Assert.False(Forms.IsShow(G_ID.ARENA_REWARD_DLG));
		string strShown = Forms.DescribeShown();
		Assert.Contains("NLB_ArenaRankList [NewListBox] (2)", strShown);
		Assert.Contains("3500", strShown);
		Assert.Contains("3300", strShown);

		// Nobody ranked last week: the dialog opens on the current ranking it asks for.
		Forms.CloseAllExcepts();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_REWARDINFO_ACK, new GS_ARENA_REWARDINFO_ACK());
		Assert.True(Forms.IsShow(G_ID.ARENA_RANK_DLG));
		Assert.Contains("NLB_ArenaRankList [NewListBox] (0)", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AMatchThatMayGoOnAsksForOpponentsAndTheirListOpensFromTheWait()
	{
		InArena(3);
		// The test expects a can-match reply with the default result 0 to make the client send the
		// match request.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_ARENA_MATCH_REQ, () => LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_CAN_MATCH_ACK, new GS_ARENA_CAN_MATCH_ACK()));

		Forms.LoadForm(G_ID.ARENA_MATCH_NOTIFY);
		GS_ARENA_MATCH_ACK kMatch = new GS_ARENA_MATCH_ACK();
		kMatch.TARGET_INFO[0].PersonID = 2002;
		kMatch.TARGET_INFO[1].PersonID = 2003;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_MATCH_ACK, kMatch);
		// Engine time moves on 3.1 seconds before the forms update; only then is the wait window
		// expected closed and the enemy list open.
		EngineHost.Frame(3.1f);
		Forms.Update();
		Assert.False(Forms.IsShow(G_ID.ARENA_MATCH_NOTIFY));
		Assert.True(Forms.IsShow(G_ID.ARENA_ENEMY_SELECT_DLG));
		Assert.Contains("NLB_EnemyList [NewListBox] (3)", Forms.DescribeShown());
		GS_ARENA_MATCH_LOG_GET_ACK kLog = new GS_ARENA_MATCH_LOG_GET_ACK();
		// Ten log slots, with only slot 4 filled, for target 2003.
		kLog.i64TargetID = new long[10];
		kLog.szMatchLog = new ARENA_MATCH_LOG[10];
		kLog.i64TargetID[4] = 2003;
		kLog.szMatchLog[4].szLog = "Beat you twice".ToCharArray();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_MATCH_LOG_GET_ACK, kLog);
		// Target 2003 was TARGET_INFO[1] and its log sits in slot 4, yet the text lands on row 1,
		// so logs are placed by target id, not by slot index.
		Assert.Equal("Beat you twice", (Forms.GetForm(G_ID.ARENA_ENEMY_SELECT_DLG).GetControl("NLB_EnemyList") as NewListBox).GetItem(1).GetElement(13).Text);

		// A refused match closes the wait without a list.
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.ARENA_MATCH_NOTIFY);
		GS_ARENA_CAN_MATCH_ACK kRefused = new GS_ARENA_CAN_MATCH_ACK();
		kRefused.i32Result = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_CAN_MATCH_ACK, kRefused);
		EngineHost.Frame(3.1f);
		Forms.Update();
		Assert.False(Forms.IsShow(G_ID.ARENA_MATCH_NOTIFY));
		Assert.False(Forms.IsShow(G_ID.ARENA_ENEMY_SELECT_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheBattleResultShowsTheNextGradesPointThatItsRewardInfoRequestBringsBack()
	{
		LoggedIn();
		// The result reply is sent during a battle, and one frame is run first.
		BattleTests.InBattle();
		EngineHost.Frame(0.1f);
		GS_ARENA_RESULT_ACK kResult = new GS_ARENA_RESULT_ACK();
		kResult.i8NumSoldiers = 1;
		kResult.i32Point = 700;
		GS_ARENA_GET_REWARDINFO_ACK kReward = new GS_ARENA_GET_REWARDINFO_ACK();
		// The server answers with the param it was asked for.
		kReward.param = ManagerTests.SentPacket<GS_ARENA_GET_REWARDINFO_REQ>(eGAME_PACKET_ID.GS_ARENA_GET_REWARDINFO_REQ, () => LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_RESULT_ACK, kResult, new GS_BATTLE_RESULT_SOLDIER())).param;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_GET_REWARDINFO_ACK, kReward);
		// The label is checked only after the reward reply, which carries the param of the request
		// the result reply sent, has been handled.
		Assert.Equal("300 points to go", ColosseumTests.LabelText(G_ID.DLG_PVP_BATTLE_RESULT, "LB_TargetPointInfo"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheGradeInfoButtonOpensTheGradeList()
	{
		InArena(3);
		Forms.LoadForm(G_ID.DLG_ARENA_MAIN);
		Assert.True(Forms.ClickControl("Btn_Gradeinfo"));
		// The grade-info button is expected to open the grade list window, not just any window.
		Assert.True(Forms.GetForm(G_ID.ARENA_RANKINFO_DLG) is ArenaRankInfoDlg);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheHuntReplyOpensTheBountyScreenThatListsTheOfferedMonsters()
	{
		LoggedIn();
		GS_BOUNTYHUNT_DETAILINFO_ACK kRefused = new GS_BOUNTYHUNT_DETAILINFO_ACK();
		kRefused.i32Result = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BOUNTYHUNT_DETAILINFO_ACK, kRefused);
		// A non-zero result must not open the bounty window.
		Assert.False(Forms.IsShow(G_ID.NEWBOUNTY_DLG));

		GS_NEWBOUNTYHUNT_INFO_GET_ACK kInfo = new GS_NEWBOUNTYHUNT_INFO_GET_ACK();
		kInfo.i16BountyHuntPage = 1;
		// The two arrays run in parallel: slot 1 holds bounty kind 1 and character kind 6, which
		// is the value read back below.
		kInfo.i32RandomBountyHuntKind = new int[] { 2, 1, 3 };
		kInfo.i32RandomKind = new int[] { 5, 6, 7 };
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_INFO_GET_ACK, kInfo);
		Assert.Equal(1, Me.GetNewBountyHuntCur().i6Page);
		Assert.Equal(6, Me.GetNewBountyHuntKindInfoFromIndex(1).i32CharKind);

		// A detail reply with the default result 0 is expected both to send the bounty info
		// request and to show the bounty window.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_INFO_GET_REQ, () => LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BOUNTYHUNT_DETAILINFO_ACK, new GS_BOUNTYHUNT_DETAILINFO_ACK()));
		Assert.True(Forms.IsShow(G_ID.NEWBOUNTY_DLG));
		// Kind 1 (page 1) is the table's goblin, offered in the second slot.
		string strGoblin = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode("MON_GOBLIN"));
		Assert.NotEmpty(strGoblin);
		Assert.Contains("Label_Monname2 [Label] " + strGoblin, Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}
}
