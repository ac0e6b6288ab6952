/*
 * Drives the colosseum, abyss and tower windows from outside: it puts table rows, packets and
 * saved preferences in place, clicks controls and runs frames or per-frame callbacks. It then
 * checks the stage, labels, the shown text and the requests a step sent. LoadTexts and LabelText
 * are also used by BattleTests. The forms manager, managers and character data outlive each test,
 * so tests close all forms and reset what they change: the clear floor, the tower's entered info,
 * the stages.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using Xunit;

/// <summary>
/// The way to the colosseum, the abyss's challenge, clear and daily reward, the tower's main window
/// with its open rooms, and the direction into them.
/// </summary>
public class ColosseumTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>
	/// The player's own character data; tests that set its clear floor put it back to 0, as the
	/// next test sees the same object.
	/// </summary>
	private static NrMyCharInfo MyInfo
	{
		get { return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo; }
	}

	/// <summary>The text table of eText, read from its file.</summary>
	internal static void LoadTexts(NrTextMgr.eTEXTMGR eText)
	{
		NrTextMgr kTextMgr = NrTSingleton<NrTextMgr>.Instance;
		// The assert makes a missing or unreadable text file fail here, at load, rather than later
		// at a label comparison.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTextTable_ForTsTxtMgr(eText, kTextMgr.GetTextFilePath(eText))));
	}

	internal static string LabelText(G_ID eForm, string strControl)
	{
		// The control is cast with as, so a name that is missing or not a Label makes .Text throw
		// NullReferenceException.
		return (Forms.GetForm(eForm).GetControl(strControl) as Label).Text;
	}

	[Fact]
	public void TheMissionRowNamingThePvpSelectOpensItAndItsColosseumButtonAsksForTheColosseum()
	{
		Forms.CloseAllExcepts();
		TableData_MissionData kRow = new TableData_MissionData();
		kRow.i32MissionUnique = 9190;
		kRow.strMissionType = "ARENA_CHALLENGE";
		// The row's strOpenUI names the form that GetMissionOpenUi(9190) opens: the PvP select,
		// not the arena main.
		kRow.strOpenUI = "PVPSELECT_DLG";
		kRow.i8MissionGroup = 1;
		kRow.i8PageGroup = 1;
		NrTSingleton<MissionManager>.Instance.AddMissionData(kRow);

		NrTSingleton<MissionManager>.Instance.GetMissionOpenUi(9190);
		Assert.True(Forms.IsShow(G_ID.PVPSELECT_DLG));
		Assert.False(Forms.IsShow(G_ID.DLG_ARENA_MAIN));
		// The first colosseum button sends the colosseum info request.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_INFO_REQ, () => Forms.ClickControl("BT_Colosseum1"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnAbyssChallengeAnswerOpensTheLineUpOfItsFloorInTheAbyssMode()
	{
		// Char kinds and interface texts are loaded so the line-up title can read "Abyss floor 7".
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableCharKindInfo()));
		LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		BabelAbyss_Info kInfo = new BabelAbyss_Info();
		// Floor 7 limits weapons to bows; the line-up must take that limit from this entry.
		kInfo.m_nFloor = 7;
		kInfo.m_strBossCharCode = "MON_GOBLIN";
		kInfo.m_eWeaponType = GAME.eWEAPON_TYPE.WT_BOW;
		NrTSingleton<BabelAbyssManager>.Instance.AddBabelAbyssInfo(kInfo);
		StageTests.InLobby();
		Forms.LoadForm(G_ID.BABELABYSS_MAIN_DLG);

		GS_BABELABYSS_GOLOBBY_ACK kAck = new GS_BABELABYSS_GOLOBBY_ACK();
		// Floor 7 and room 5 come back in the line-up's abyss info after Update.
		kAck.i16Floor = 7;
		kAck.i32RoomIndex = 5;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELABYSS_GOLOBBY_ACK, kAck);
		StageSystem.Update();
		Assert.False(Forms.IsShow(G_ID.BABELABYSS_MAIN_DLG));
		Assert.IsType<StageSoldierBatch>(StageSystem.CurrentStage);
		Assert.Equal(eSOLDIER_BATCH_MODE.MODE_BABELABYSS, SoldierBatch.SOLDIER_BATCH_MODE);
		Assert.Equal(7, SoldierBatch.BABELABYSSINFO.GetFloor());
		Assert.Equal(5, SoldierBatch.BABELABYSSINFO.GetRoomIndex());
		Assert.Equal((int)NrTSingleton<BabelAbyssManager>.Instance.GetBabelAbyssInfo(7).m_eWeaponType, SoldierBatch.BABELABYSSINFO.GetLimitWeaponType());
		Assert.Equal("Abyss floor 7", LabelText(G_ID.SOLDIER_BATCH_DLG, "Label_title1"));
		Forms.CloseForm(G_ID.SOLDIER_BATCH_DLG);
		// After the line-up closes, the stage machine is stepped twice before the forms are
		// cleared.
		StageSystem.Update();
		StageSystem.Update();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AClearedAbyssFloorIsKeptAndThenItsDailyRewardIsAskedFor()
	{
		Forms.CloseAllExcepts();
		// Starting from 0 shows that a failing notice (i32Result 5) keeps nothing.
		MyInfo.BabelAbyssClearFloor = 0;
		GS_BABELABYSS_CLEAR_REWARD_NFY kNfy = new GS_BABELABYSS_CLEAR_REWARD_NFY();
		kNfy.i32Result = 5;
		kNfy.i16Floor = 3;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELABYSS_CLEAR_REWARD_NFY, kNfy);
		Assert.Equal(0, MyInfo.BabelAbyssClearFloor);

		// The window is reloaded and SetInfo run on each click, so the reward button reflects the
		// current clear floor.
		Action kClickReward = () =>
		{
			(Forms.LoadForm(G_ID.BABELABYSS_MAIN_DLG) as BabelAbyss_MainDlg).SetInfo();
			Forms.ClickControl("Button_reward");
		};
		// Nothing cleared yet: the reward button offers nothing.
		kClickReward();
		Assert.False(Forms.IsShow(G_ID.DLG_BABELABYSS_END));

		kNfy.i32Result = 0;
		// A successful notice (i32Result 0) keeps floor 3, and the reward button then opens the
		// end dialog.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELABYSS_CLEAR_REWARD_NFY, kNfy);
		Assert.Equal(3, MyInfo.BabelAbyssClearFloor);
		kClickReward();
		Assert.True(Forms.IsShow(G_ID.DLG_BABELABYSS_END));
		// Its end button sends the daily reward request; the clear floor is then reset for later
		// tests.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_BABELABYSS_DAILYREWARD_GET_REQ, () => Forms.ClickControl("Button_End"));
		MyInfo.BabelAbyssClearFloor = 0;
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheTowerShowsTheTypeLastEnteredAndItsClearedStagesAndEntersAListedOpenRoom()
	{
		Forms.CloseAllExcepts();
		LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		BABELTOWER_DATA kStage = new BABELTOWER_DATA();
		// Type 2, floor 99, sub-floor 1: the table row, clear info and entered info all name this
		// stage, so the window opens on it.
		kStage.m_nFloorType = 2;
		kStage.m_nFloor = 99;
		kStage.m_nSubFloor = 1;
		NrTSingleton<NrBaseTableManager>.Instance.SetData(kStage);
		MyInfo.SetBabelClearInfo(99, 2L, 2);
		NrTSingleton<BabelTowerManager>.Instance.SetEnterBabelTowerInfo(2, 99, 1);

		// Opens on the type and floor last entered, the cleared stage (the last of the type) marked.
		Form kMain = Forms.LoadForm(G_ID.BABELTOWER_MAIN_DLG);
		Assert.Equal("Hidden Tower", LabelText(G_ID.BABELTOWER_MAIN_DLG, "LB_FloorType"));
		Assert.Contains("*Floor 99-2 Done", Forms.DescribeShown());
		// Clicks element 2 of the last floor row (index Count - 1), which opens the auto-clear
		// message box.
		Forms.ClickControl("NLB_Floor:" + ((kMain.GetControl("NLB_Floor") as NewListBox).Count - 1) + ":2");
		Assert.True(Forms.IsShow(G_ID.DLG_MSGBOX_AUTOCLEAR_DLG));
		Forms.CloseForm(G_ID.DLG_MSGBOX_AUTOCLEAR_DLG);

		// The room list request names the type shown, 2.
		Assert.Equal(2, ManagerTests.SentPacket<GS_BABELTOWER_OPENROOMLIST_GET_REQ>(eGAME_PACKET_ID.GS_BABELTOWER_OPENROOMLIST_GET_REQ, () => Forms.ClickControl("BT_RoomList")).i16FloorType);

		BABELTOWER_OPENROOMLIST kRoom = new BABELTOWER_OPENROOMLIST();
		kRoom.i64LeaderPersonID = 2002;
		kRoom.i16Floor = 99;
		kRoom.i16SubFloor = 1;
		GS_BABELTOWER_OPENROOMLIST_GET_ACK kAck = new GS_BABELTOWER_OPENROOMLIST_GET_ACK();
		// Count 1 tells the handler one room entry follows the reply.
		kAck.count = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELTOWER_OPENROOMLIST_GET_ACK, kAck, kRoom);
		Assert.True(Forms.IsShow(G_ID.BABELTOWER_OPENROOMLIST_DLG));
		// Clicking room 0 sends an enter request for leader 2002, floor 99, type 2, and closes the
		// list.
		GS_BABELTOWER_GOLOBBY_REQ kReq = ManagerTests.SentPacket<GS_BABELTOWER_GOLOBBY_REQ>(eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, () => Forms.ClickControl("NLB_Room:0"));
		Assert.Equal((byte)GS_BABELTOWER_GOLOBBY_REQ.MODE.ENTER, kReq.mode);
		Assert.Equal(2002, kReq.nPersonID);
		Assert.Equal(99, kReq.babel_floor);
		Assert.Equal(2, kReq.Babel_FloorType);
		Assert.False(Forms.IsShow(G_ID.BABELTOWER_OPENROOMLIST_DLG));

		// Switching to the normal type drops the hidden stage's line.
		Forms.ClickControl("BT_Normal");
		Assert.Equal("Normal", LabelText(G_ID.BABELTOWER_MAIN_DLG, "LB_FloorType"));
		Assert.DoesNotContain("Floor 99-2", Forms.DescribeShown());
		// The entered info is cleared so later tests do not open on type 2.
		NrTSingleton<BabelTowerManager>.Instance.SetEnterBabelTowerInfo(0, 0, 0);
		Forms.CloseAllExcepts();
	}

	/// <summary>The repeat runs' frames (NmMainFrameWork runs the per-frame callbacks each frame).</summary>
	private static void MacroFrames(int nCount)
	{
		for (int i = 0; i < nCount; i++)
		{
			// Each call stands for one frame of the registered per-frame callbacks.
			NrTSingleton<NrUpdateProcessor>.Instance.Update();
		}
	}

	[Fact]
	public void TheRepeatRunOpensTheFloorLastPlayedWaitsForACureAndStartsTheBattleAgainAfterItsEndUntilStopped()
	{
		LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_MESSAGEBOX);
		StageTests.InLobby();
		// Soldier 11 is in the battle position and injured, so the run must wait for its cure.
		SoldierTests.Soldiers(new[] { ModelTests.Soldier(11, NkSoldierInfo.SOLPOS_BATTLE, 0, 1, 10) });
		MyInfo.GetSoldierInfoBySolID(11).SetInjuryStatus(true);
		// The saved floor 2, sub-floor 1 is what the run's first frame asks the lobby for.
		PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELFLOOR, 2);
		PlayerPrefs.SetInt(NrPrefsKey.LASTPLAY_BABELSUBFLOOR, 1);
		Forms.LoadForm(G_ID.DLG_MSGBOX_AUTOCLEAR_DLG);
		Forms.ClickControl("Button_Start");
		Assert.True(NrTSingleton<NkBabelMacroManager>.Instance.IsMacro());
		GS_BABELTOWER_GOLOBBY_REQ kGoLobby = ManagerTests.SentPacket<GS_BABELTOWER_GOLOBBY_REQ>(eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_REQ, () => MacroFrames(1));
		Assert.Equal(2, kGoLobby.babel_floor);
		Assert.Equal(1, kGoLobby.babel_subfloor);

		GS_BABELTOWER_GOLOBBY_ACK kRoom = new GS_BABELTOWER_GOLOBBY_ACK();
		kRoom.nLeaderPersonID = 1001;
		kRoom.babel_floor = 2;
		kRoom.i16babel_floortype = 1;
		// Room index 3 is what the start request must carry once the soldier is cured.
		kRoom.nBabelRoomIndex = 3;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELTOWER_GOLOBBY_ACK, kRoom);
		StageSystem.Update();
		// The battle's object, on which the tower's battle plays.
		GameObject goBattle = new GameObject("Battle");
		goBattle.AddComponent<Battle>();
		GS_BABELTOWER_BATTLEPOS_SET_ACK kPos = new GS_BABELTOWER_BATTLEPOS_SET_ACK();
		kPos.nSolID = 11;
		kPos.nPersonID = 1001;
		// The injured soldier 11 is placed for leader 1001, the player's own ID in this reply.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELTOWER_BATTLEPOS_SET_ACK, kPos);
		// The placed soldier is injured: nothing starts before its cure.
		MacroFrames(5);
		GS_SOLDIER_INJURYCURE_ACK kCure = new GS_SOLDIER_INJURYCURE_ACK();
		kCure.nSolID = 11;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLDIER_INJURYCURE_ACK, kCure);
		// After the cure, a start request for room 3 is sent within four frames.
		Assert.Equal(3, ManagerTests.SentPacket<GS_BABELTOWER_START_REQ>(eGAME_PACKET_ID.GS_BABELTOWER_START_REQ, () => MacroFrames(4)).nBabelRoomIndex);

		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		// Combination 7 from the battle info must come back in the next start request.
		kInfo.i32CombinationIDX = 7;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		MacroFrames(5);
		// Once the battle closes, the run starts the battle again within six frames, with
		// combination 7.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_CLOSE_NFY, new GS_BATTLE_CLOSE_NFY());
		Assert.Equal(7, ManagerTests.SentPacket<GS_BABELTOWER_START_REQ>(eGAME_PACKET_ID.GS_BABELTOWER_START_REQ, () => MacroFrames(6)).nCombinationUnique);

		GS_NOTIFY_NFY kStop = new GS_NOTIFY_NFY();
		kStop.nNotifyCode = (ushort)eNOTIFY_CODE.SID_BABEL_MACRO_STOP;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NOTIFY_NFY, kStop);
		Assert.False(NrTSingleton<NkBabelMacroManager>.Instance.IsMacro());
		// The stop notice ends the run; its result counts the two starts as "Battles: 2".
		Assert.Equal("Battles: 2", LabelText(G_ID.RESULT_TACTICS, "LB_Turn"));
		// The battle object and stages are removed so later tests find neither.
		UnityEngine.Object.Destroy(goBattle);
		StageSystem.Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheAbyssDirectionNamesTheFloorToChallengeThenOpensTheAbyss()
	{
		Forms.CloseAllExcepts();
		LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		// With floor 3 cleared, the direction names the next floor, 4 (clear floor + 1).
		MyInfo.BabelAbyssClearFloor = 3;
		DirectionDLG kDlg = Forms.LoadForm(G_ID.DIRECTION_DLG) as DirectionDLG;
		kDlg.ShowDirection(DirectionDLG.eDIRECTIONTYPE.eDIRECTION_BABEL, (int)DirectionDLG.eDIRECTION_BABEL.BABEL_ABYSS);
		Assert.Equal("Abyss floor 4", LabelText(G_ID.DIRECTION_DLG, "LB_Direction"));
		Forms.ClickControl("BT_Skip");
		Assert.True(Forms.IsShow(G_ID.BABELABYSS_MAIN_DLG));
		MyInfo.BabelAbyssClearFloor = 0;
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheLineUpSaveSendsThePlacedBattleSoldiersInAttackOrderWithTheirPositions()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		NpcTests.MyCharWithKinds();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableNewColosseumConstant()));
		// Soldiers 12 and 13 are made champions; 11 is in the battle position.
		GAME.SOLDIER_INFO[] arSol = { ModelTests.Soldier(11, NkSoldierInfo.SOLPOS_BATTLE, 0, 1, 10), ModelTests.Soldier(12, 0, 0, 3, 11), ModelTests.Soldier(13, 0, 0, 4, 12) };
		arSol[1].Grade = arSol[2].Grade = (byte)SOLGRADE.CHAMPION;
		SoldierTests.Soldiers(arSol);
		NEWCOLOSSEUM_BATCH_DATA kSlot = new NEWCOLOSSEUM_BATCH_DATA();
		// Soldier 11 sits at position 2 with attack order 2, and soldier 12 at position 5 with
		// order 1; 13 waits.
		kSlot.i64BattleSolID = new long[] { 11, 12, 0 };
		kSlot.ui8BattleSolPosition = new byte[] { 2, 5, 0 };
		kSlot.ui8BattleSolAttackOrder = new byte[] { 2, 1, 0 };
		kSlot.i64WaitSolID[0] = 13;
		GS_NEWCOLOSSEUM_BATCH_GET_ACK kAck = new GS_NEWCOLOSSEUM_BATCH_GET_ACK();
		kAck.i32SubCount = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_BATCH_GET_ACK, kAck, kSlot);

		Forms.LoadForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG);
		// A placed soldier's face opens its skill panel (its kind's attack info is a base table) and
		// starts its drag, which follows the UI camera.
		if (GameObject.Find("UI Camera") == null)
		{
			new GameObject("UI Camera").AddComponent<Camera>();
		}
		Assert.False(Forms.GetForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG).GetControl("LB_CharName").Visible);
		Assert.True(Forms.ClickControl("DT_3x3SolFace_02"));
		Assert.True(Forms.GetForm(G_ID.NEWCOLOSSEUM_SOLGRIDSAVE_DLG).GetControl("LB_CharName").Visible);
		NEWCOLOSSEUM_BATCH_DATA kSent = ManagerTests.SentPacket<GS_NEWCOLOSSEUM_BATCH_SET_REQ>(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_BATCH_SET_REQ, () => Forms.ClickControl("Btn_Save")).BatchData;
		// The save sends the slots in attack order: 12 (order 1) then 11 (order 2), their
		// positions 5 and 2 moving with them, and 13 still waiting.
		Assert.Equal(new long[] { 12, 11, 0 }, kSent.i64BattleSolID);
		Assert.Equal(new byte[] { 5, 2, 0 }, kSent.ui8BattleSolPosition);
		Assert.Equal(new byte[] { 1, 2, 0 }, kSent.ui8BattleSolAttackOrder);
		Assert.Equal(13, kSent.i64WaitSolID[0]);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ARankingRowTakenOverByAPlayerWithBattlesShowsItsWinRate()
	{
		Forms.CloseAllExcepts();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		Forms.LoadForm(G_ID.NEW_COLOSSEUM_RANK_DLG);
		// Rank 2 comes first, without battles; the page before it then puts rank 1, with a win and a
		// loss, into the first row.
		foreach (short i16Battles in new short[] { 0, 1 })
		{
			NEWCOLOSSEUM_RANK_LIST_INFO kRank = new NEWCOLOSSEUM_RANK_LIST_INFO();
			kRank.i32Rank = 2 - i16Battles;
			kRank.i16WinCount = kRank.i16LoesCount = i16Battles;
			GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK kAck = new GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK();
			kAck.i8ListCount = 1;
			LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RANK_LIST_GET_ACK, kAck, kRank);
		}
		NewListBox kList = Forms.GetForm(G_ID.NEW_COLOSSEUM_RANK_DLG).GetControl("NLB_NewColosseumRankList") as NewListBox;
		// Element 4 shows on row 0, now rank 1's with battles, and stays hidden on row 1, rank 2's
		// without.
		Assert.True(kList.GetItem(0).GetElement(4).Visible);
		Assert.False(kList.GetItem(1).GetElement(4).Visible);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheStartingMatchEntersItsBattleWhoseTurnShowsTheTeamsAndWaitingSoldiersAndWhoseClosedResultLeadsBack()
	{
		Forms.CloseAllExcepts();
		// Grade and constant tables are loaded for the colosseum battle stage.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableNewColosseumGrade()));
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableNewColosseumConstant()));
		// The scene's UI camera (NmMainFrameWork makes it), which the waiting-soldier list looks up.
		if (GameObject.Find("UI Camera") == null)
		{
			new GameObject("UI Camera").AddComponent<Camera>();
		}
		StageTests.InLobby();
		// The lobby's prework tasks must finish before the lobby dialog loads.
		while (!StageHelper.CommonTasks.IsEndOfPrework)
		{
			StageSystem.Update();
		}
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Forms.LoadForm(G_ID.GENCO_MAIN);
		GS_NEWCOLOSSEUM_MATCH_ACK kMatch = new GS_NEWCOLOSSEUM_MATCH_ACK();
		// This result leads to the colosseum battle stage on the next Update.
		kMatch.i32Result = (int)eRESULT.R_OK_WAIT_NEWCOLOSSEUM_START_BATTLE;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_ACK, kMatch);
		StageSystem.Update();
		Assert.IsType<StageNewColosseumBattle>(StageSystem.CurrentStage);
		// The battle's result effect loads on a later frame.
		EngineHost.Frame(0.03f);
		Assert.False(Forms.IsShow(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG));
		Assert.False(Forms.IsShow(G_ID.LOBBY_DLG));
		Assert.False(Forms.IsShow(G_ID.GENCO_MAIN));

		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.eBattleRoomType = eBATTLE_ROOMTYPE.eBATTLE_ROOMTYPE_NEWCOLOSSEUM;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		GS_BATTLE_NEWCOLOSSEUM_INFO_NFY kColosseum = new GS_BATTLE_NEWCOLOSSEUM_INFO_NFY();
		kColosseum.i64PersonID = 1001;
		// One waiting soldier, 21 of kind 2, for player 1001.
		kColosseum.BattleWaitSolData.i64SolID[0] = 21;
		kColosseum.BattleWaitSolData.i32BaseCharKind[0] = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_NEWCOLOSSEUM_INFO_NFY, kColosseum);
		Assert.False(Forms.IsShow(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG));
		// The waiting list and the enemy team list do not show with the colosseum info; they show
		// on the action-turn notice.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY, new GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY());
		Assert.True(Forms.IsShow(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG));
		Assert.True(Forms.IsShow(G_ID.DLG_NEWCOLOSSEUM_ENEMYTEAMLIST_DLG));

		GS_NEWCOLOSSEUM_RESULT_ACK kResult = new GS_NEWCOLOSSEUM_RESULT_ACK();
		// The result, then the close notice, only reserve the exit: the stage stays the battle
		// until its dialog is closed.
		kResult.i64PersonID = 1001;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RESULT_ACK, kResult);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_CLOSE_NFY, new GS_BATTLE_CLOSE_NFY());
		Assert.True(Battle.BATTLE.ExitReservation);
		StageSystem.Update();
		Assert.IsType<StageNewColosseumBattle>(StageSystem.CurrentStage);
		// The result's effect plays out, then its close button shows.
		for (int i = 0; i < 2; i++)
		{
			EngineHost.Frame(0.5f);
			Forms.Update();
		}
		// After the two half-second frames, the OK button is clickable; Update and two stage steps
		// then return to the lobby with its dialog shown.
		Assert.True(Forms.ClickControl("Btn_OK"));
		Forms.Update();
		StageSystem.Update();
		StageSystem.Update();
		Assert.IsType<StageLobby>(StageSystem.CurrentStage);
		Assert.True(Forms.IsShow(G_ID.LOBBY_DLG));
		Forms.CloseAllExcepts();
	}
}
