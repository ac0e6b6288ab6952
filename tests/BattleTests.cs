/*
 * Drives the game's battle windows and stages from the outside, as a frame loop and a server
 * would. Each test closes all forms and usually enters the lobby first, then dispatches packets
 * built in place through LobbyTests.Dispatch. It steps the stage machine with StageSystem.Update
 * and time with Frame, then checks the current stage, what the forms show, or the request a click
 * sent. FormsManager, the managers and SoldierBatch's statics are singletons that outlive each
 * test. So every test ends with CloseAllExcepts, and a test that changes a shared value, such as
 * the adventure mode, sets it back. InBattle, ResultSoldier, ResultItem and AdventureResult build
 * the setup and packets that several tests share.
 */
using System.Collections;
using GAME;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// The one FormsManager every test shares; forms left open by one test stay open for the next
	/// unless closed, hence the CloseAllExcepts at each test's start and end.
	/// </summary>
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>A frame of the player: time goes on, then the forms update (as NmMainFrameWork runs them).</summary>
	private static void Frame()
	{
		// Engine time goes on first, so whatever that frame loads or plays (a result effect, the
		// reward cards) is in place when Forms.Update reads it.
		EngineHost.Frame(0.1f);
		Forms.Update();
	}

	/// <summary>In an exploration's battle (its line-up, with the battle's object).</summary>
	internal static void InBattle()
	{
		// Forms are closed before entering the lobby so a dialog left by an earlier test cannot
		// take the challenge reply's line-up.
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		// A default reply has i32Result 0, the successful case that the floor-click test shows
		// leads to the exploration battle; the stage itself changes only on the StageSystem.Update
		// that follows.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK());
		StageSystem.Update();
		Assert.NotNull(Battle.BATTLE);
	}

	private static GS_BATTLE_NEWRESULT_SOLDIER ResultSoldier()
	{
		// SolID 501 is the soldier other tests set up with SoldierTests.Soldiers, and i32AddExp
		// 150 is what the result test finds as "+150" in the shown text.
		GS_BATTLE_NEWRESULT_SOLDIER kSol = new GS_BATTLE_NEWRESULT_SOLDIER();
		kSol.SolID = 501;
		kSol.CharKind = 2;
		kSol.i16Level = 11;
		kSol.i32AddExp = 150;
		return kSol;
	}

	private static GS_BATTLE_RESULT_ITEM ResultItem()
	{
		// Both counts are 3, so the one item entry a result lists is the same stack whichever
		// field a dialog reads.
		GS_BATTLE_RESULT_ITEM kItem = new GS_BATTLE_RESULT_ITEM();
		kItem.ItemNum = 3;
		kItem.m_sItem.m_nItemUnique = 70001;
		kItem.m_sItem.m_nItemNum = 3;
		return kItem;
	}

	private static void AdventureResult(byte ui8WinAlly)
	{
		// The soldier and item counts of 1 tell the handler how many trailing packets follow
		// kResult, matching the one ResultSoldier and one ResultItem passed to Dispatch.
		GS_BATTLE_ADVENTURE_RESULT_NFY kResult = new GS_BATTLE_ADVENTURE_RESULT_NFY();
		kResult.i32QuestUnique = 10101;
		// Unique 5 is what a touched reward card must send back as m_nRewardUnique in the
		// won-adventure test.
		kResult.i32SpecialRewardUnique = 5;
		kResult.ui8SoldierCount = 1;
		kResult.ui8AcquiredItemCount = 1;
		// In the tests below, 1 gives the lost case with its soldier and item lists, 0 the won
		// case with the reward cards and no experience list.
		kResult.ui8WinAlly = ui8WinAlly;
		kResult.arrSpecialRewardIndex = new byte[5];
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_ADVENTURE_RESULT_NFY, kResult, ResultSoldier(), ResultItem());
	}

	[Fact]
	public void AFloorClickChallengesItsFloorAndOnlyASuccessfulReplyOpensTheLineUpWithTheReply()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		// The exploration info table is read from its path so the main window has floors to list;
		// its first row is the one list row 0 shows and whose floor the click must send.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTable_NewExplorationInfoTable(CDefinePath.NEWEXPLORATION_INFO_URL)));
		IEnumerator kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<NEWEXPLORATION_INFO>().GetEnumerator();
		Assert.True(kRows.MoveNext());
		Forms.LoadForm(G_ID.NEWEXPLORATION_MAIN_DLG);
		// Clicking row 0 of the floor list must send a challenge request whose i8Floor equals the
		// first table row's m_nFloor.
		Assert.Equal(((NEWEXPLORATION_INFO)kRows.Current).m_nFloor, ManagerTests.SentPacket<GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ>(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ, () => Forms.ClickControl("NLB_FloorList:0")).i8Floor);

		// Cleared first so the refused reply's effect shows: with i32Result 1 the stage stays the
		// lobby and nothing is stored.
		SoldierBatch.NEWEXPLORATION_CHALLENGE_INFO = null;
		GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK kRefused = new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK();
		kRefused.i32Result = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, kRefused);
		StageSystem.Update();
		Assert.IsType<StageLobby>(StageSystem.CurrentStage);
		Assert.Null(SoldierBatch.NEWEXPLORATION_CHALLENGE_INFO);

		// A default reply (i32Result 0) moves to the exploration battle on Update, keeps the reply
		// in SoldierBatch and shows the line-up dialog.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK());
		StageSystem.Update();
		Assert.IsType<StageNewExplorationBattle>(StageSystem.CurrentStage);
		Assert.Equal(0, SoldierBatch.NEWEXPLORATION_CHALLENGE_INFO.i32Result);
		Assert.True(Forms.IsShow(G_ID.SOLDIER_BATCH_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheBattleInfoKeepsTheRoomTypeSoAnArenaBattleLoadsItsControls()
	{
		InBattle();
		// The room type must be kept on Battle.BATTLE, because the demigod notice that follows
		// loads the arena's top control dialog only for an arena room.
		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.eBattleRoomType = eBATTLE_ROOMTYPE.BR_ARENA;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		Assert.Equal(eBATTLE_ROOMTYPE.BR_ARENA, Battle.BATTLE.BattleRoomtype);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_DEMIGOD_INFO_NFY, new GS_BATTLE_DEMIGOD_INFO_NFY());
		Assert.IsType<Battle_Arena_Control_TopDlg>(Forms.GetForm(G_ID.BATTLE_ARENA_CONTROL_TOP_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheResultShowsThePacketsSoldiersItemsAndOutcomeOnceTheResultEffectHasPlayed()
	{
		InBattle();
		// One frame after entering is needed before the result packet: the battle's ResultEffect
		// exists only then, as the assert checks.
		Frame();
		Assert.NotNull(Battle.BATTLE.ResultEffect);
		GS_BABELABYSS_RESULT_NFY kResult = new GS_BABELABYSS_RESULT_NFY();
		// One soldier and one item, matching the ResultSoldier and ResultItem passed after the
		// packet.
		kResult.i8NumSoldiers = 1;
		kResult.i16NumItems = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BABELABYSS_RESULT_NFY, kResult, ResultSoldier(), ResultItem());
		// The result dialog does not show when the packet arrives; it waits for the next frame,
		// after the effect.
		Assert.False(Forms.IsShow(G_ID.BATTLE_RESULTSCONTENTS_DLG));
		Frame();
		string strShown = Forms.DescribeShown();
		Assert.Contains("LB_Result [Label] WIN", strShown);
		Assert.Contains("NLB_Soldier [NewListBox] (1)", strShown);
		Assert.Contains("+150", strShown);
		Assert.Contains("NLB_Item [NewListBox] (1)", strShown);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ALostAdventureListsItsSoldiersAndItemsAndOffersTheNextBattleOnceTheBattleClosesAndTheSceneChanges()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		// The lost result is handled straight from the lobby; both lists show their one entry, but
		// the ok button stays hidden until the battle closes and the scene changes.
		AdventureResult(1);
		Battle_Adventure_ResultDlg kDlg = Forms.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
		string strShown = Forms.DescribeShown();
		Assert.Contains("NewListBox_SolGetEXP [NewListBox] (1)", strShown);
		Assert.Contains("ListBox_RootItemList [ListBox] (1)", strShown);
		Assert.DoesNotContain("Button_ok [Button]", strShown);

		// A successful challenge reply changes the stage, and the dialog marks IsSceneChange only
		// when StageSystem.Update runs that change, not at dispatch.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK());
		Assert.False(kDlg.IsSceneChange);
		StageSystem.Update();
		Assert.True(kDlg.IsSceneChange);
		Assert.False(kDlg.IsReceiveBattleClose);
		// The battle-close notice sets the dialog's second flag; with both flags set, the
		// following frame shows Button_ok.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_CLOSE_NFY, new GS_BATTLE_CLOSE_NFY());
		Assert.True(kDlg.IsReceiveBattleClose);
		Frame();
		Assert.Contains("Button_ok [Button]", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AWonAdventureOffersTheRewardCardsAndATouchedCardAsksForTheSpecialRewardThatTheReplyShows()
	{
		Forms.CloseAllExcepts();
		// Cards of an earlier result go at the end of the frame.
		Frame();
		// After a won result the experience list does not show; the reward cards take its place.
		StageTests.InLobby();
		AdventureResult(0);
		Assert.DoesNotContain("NewListBox_SolGetEXP", Forms.DescribeShown());
		// The cards' effect loads on a later frame, and then the pick notice shows.
		Frame();
		Assert.Contains("Label_Notify [Label]", Forms.DescribeShown());
		// The card is found by its path under FX_REWARD, and SendMessage("OnMouseUpAsButton")
		// plays the touch; the request must carry the unique 5 that AdventureResult set.
		GameObject goCard = GameObject.Find("FX_REWARD/card2");
		Assert.NotNull(goCard);
		Assert.Equal(5, ManagerTests.SentPacket<GS_BATTLE_SREWARD_REQ>(eGAME_PACKET_ID.GS_BATTLE_SREWARD_REQ, () => goCard.SendMessage("OnMouseUpAsButton")).m_nRewardUnique);
		GS_BATTLE_SREWARD_ACK kReward = new GS_BATTLE_SREWARD_ACK();
		kReward.m_nRewardUnique = 5;
		// The reply's 300 is the money that fills {money} in interface text 1911, and one reward
		// item follows it.
		kReward.m_nRewardRealMoney = 300;
		kReward.m_nRewardNumItems = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_SREWARD_ACK, kReward, ResultItem());
		Frame();
		Assert.Contains("Label_RewardExplain [Label] " + NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1911").Replace("{money}", "300"), Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheSoldierWindowsArtifactButtonOffersItsKindsArtifactsAndOnceEquippedOpensTheArtifactWindow()
	{
		// Base tables and common constants are loaded, then soldier 501 of kind 2 is placed. The
		// artifact manager outlives each test, so kind 2's base data is added only when it has
		// none.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(COMMON_CONSTANT_Manager.GetInstance()));
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		SoldierTests.Soldiers(new[] { ModelTests.Soldier(501, 1, 0, 2, 10) });
		ArtifactsManager kArtifacts = NrTSingleton<ArtifactsManager>.Instance;
		if (!kArtifacts.IsArtifactBaseData_ByCharKind(2))
		{
			ARTIFACT_BASE kBase = new ARTIFACT_BASE();
			kBase.i32ArtifactUnique = 1;
			kBase.i8ArtifactLevel = 1;
			kBase.i32ArtifactCharKind = 2;
			kArtifacts.AddArtifactBaseData(kBase);
		}
		Forms.LoadForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG);
		Assert.True(Forms.ClickControl("NLB_SolList:0"));
		// The soldier has no artifact yet, so the button opens the select dialog rather than the
		// artifact window.
		Assert.True(Forms.ClickControl("BT_Artifact"));
		Assert.True(Forms.IsShow(G_ID.ARTIFACTSSELECT_DLG));
		Assert.False(Forms.IsForm(G_ID.ARTIFACTS_DLG));

		SOL_ARTIFACTSINFO kInfo = new SOL_ARTIFACTSINFO();
		kInfo.i64SolID = 501;
		kInfo.i32ArtifactsUnique = 1;
		kInfo.i8ArtifactsLevel = 2;
		// Once soldier 501 holds artifact 1 at level 2, the same button opens the artifact window
		// instead.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(501).SetArtifactData(kInfo);
		Assert.True(Forms.ClickControl("BT_Artifact"));
		Assert.True(Forms.IsShow(G_ID.ARTIFACTS_DLG));

		// The upgrade of a grade's top level names its cost, the grades it steps between and its chance.
		Assert.True(Forms.ClickControl("BT_UpGrade"));
		string strShown = Forms.DescribeShown();
		// These texts come from the loaded tables and item names, so the checks also depend on
		// those tables' rows.
		Assert.Contains("LB_Notice05 [Label] Upgrade needs Iron Ore x1.", strShown);
		Assert.Contains("LB_Notice04 [Label] Grade D -> C", strShown);
		Assert.Contains("LB_AddPercentComment [Label] Base chance 100%", strShown);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMineDetailsSavedLineUpsOpenForTheMine()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		// The mode is reset first so the later assert shows it is the save-list button that sets
		// MODE_MINE_MAKEUP.
		SoldierBatch.SOLDIER_BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_NONE;
		Forms.LoadForm(G_ID.MINE_SEARCH_DETAIL_INFO_DLG);
		Assert.True(Forms.ClickControl("BT_SaveSolList"));
		Assert.True(Forms.IsShow(G_ID.BATTLE_SAVESOLLIST_DLG));
		Assert.Equal(eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP, SoldierBatch.SOLDIER_BATCH_MODE);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheAdventureMapNamesItsChapterModeAndVipSwitchesToHardWhereAStageOffersItsResetAndShowsTheActsStarRewards()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		NrTextMgr kTexts = NrTSingleton<NrTextMgr>.Instance;
		// Page 0 and normal mode are set first, so the map opens on chapter 1 with the normal
		// mode's label, interface text 4994.
		AdventureDlg.SetAdventurePage(0);
		NrTSingleton<AdventureManager>.Instance.SetLastPlayAdventureMode(eADVENTURE_MODE.NORMAL);
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_AdventureStory"));
		string strShown = Forms.DescribeShown();
		Assert.Contains("LB_Title [Label] Chapter 1", strShown);
		Assert.Contains("LB_Mode [Label] " + kTexts.GetTextFromInterface("4994"), strShown);
		Assert.Contains("LB_VipLevel [Label] VIP " + NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.VipLevel, strShown);

		// BT_Mode switches to hard: the label becomes interface text 5203 and the manager's
		// last-played mode is HARD.
		Assert.True(Forms.ClickControl("BT_Mode"));
		Assert.Contains("LB_Mode [Label] " + kTexts.GetTextFromInterface("5203"), Forms.DescribeShown());
		Assert.Equal(eADVENTURE_MODE.HARD, NrTSingleton<AdventureManager>.Instance.GetLastPlayAdventureMode());
		Assert.True(Forms.ClickControl("NLB_Stage:0"));
		Assert.True(Forms.ClickControl("BT_Reset"));
		Assert.True(Forms.IsShow(G_ID.ADVENTURE_RESET_DLG));

		Assert.True(Forms.ClickControl("BT_StarReward"));
		Assert.Contains("Label_title [Label] Act 1", Forms.DescribeShown());
		// AdventureManager is shared, so the mode BT_Mode left on HARD goes back to NORMAL for
		// later tests.
		NrTSingleton<AdventureManager>.Instance.SetLastPlayAdventureMode(eADVENTURE_MODE.NORMAL);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheExplorationWindowAsksForItsRankAndShowsTheResetsLeftAndTheWaitingTreasureFromTheCharacterDataAndSendsItsResetAndRankRewardRequests()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		// Both reset the character's counters, so the reset label starts at max/max and no
		// treasure floor is opened.
		kMyCharInfo.InitCharDetail();
		kMyCharInfo.InitCharWeekData();
		GS_CHARACTER_SUBDATA_ACK kSubData = new GS_CHARACTER_SUBDATA_ACK();
		// One subdata entry follows the packet: the play floor, 2.
		kSubData.nDataCount = 1;
		CHARACTER_SUBDATA kFloor = new CHARACTER_SUBDATA();
		kFloor.nSubDataType = (int)eCHAR_SUBDATA.NEWEXPLORATION_PLAY_FLOOR;
		kFloor.nSubDataValue = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_SUBDATA_ACK, kSubData, kFloor);
		// Loading the exploration window sends the rank request by itself.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_GET_REQ, () => Forms.LoadForm(G_ID.NEWEXPLORATION_MAIN_DLG));
		int iMax = NrTSingleton<NewExplorationManager>.Instance.GetMaxResetCount();
		// iMax must be positive for the later (iMax - 1) label to mean one reset spent.
		Assert.True(0 < iMax);
		Assert.Equal(iMax + "/" + iMax, ColosseumTests.LabelText(G_ID.NEWEXPLORATION_MAIN_DLG, "LB_ResetCount"));
		// With floor 2 played and no treasure floor opened, boxes are waiting and the take-all
		// button shows.
		Assert.Contains("BT_TreasureAllGet [Button]", Forms.DescribeShown());

		// Opening the boxes up to the floor reached leaves none waiting.
		GS_NEWEXPLORATION_TREASURE_ACK kTreasure = new GS_NEWEXPLORATION_TREASURE_ACK();
		kTreasure.i32WeekDataType = (int)eCHAR_WEEKDATA.NEWEXPLORATION_TREASURE_FLOOR;
		// Treasure floor 2 equals the play floor, so nothing waits and the button goes.
		kTreasure.i64WeekDataValue = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_TREASURE_ACK, kTreasure);
		Assert.DoesNotContain("BT_TreasureAllGet [Button]", Forms.DescribeShown());

		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWEXPLORATION_RESET_REQ, () => Forms.ClickControl("BT_Reset"));
		GS_NEWEXPLORATION_RESET_ACK kReset = new GS_NEWEXPLORATION_RESET_ACK();
		// The first detail pair sets the reset count to 1, so the label reads (iMax - 1)/iMax,
		// e.g. "2/3" when iMax is 3; the second pair is type 0, value 0.
		kReset.i32DetailType = new int[] { (int)eCHAR_DETAIL.NEWEXPLORATION_RESET_COUNT, 0 };
		kReset.i64DetailValue = new long[] { 1, 0 };
		// The play floor subdata comes back with its default value, after which DoNotPlay holds.
		kReset.i32SubDataType = (int)eCHAR_SUBDATA.NEWEXPLORATION_PLAY_FLOOR;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_RESET_ACK, kReset);
		Assert.Equal((iMax - 1) + "/" + iMax, ColosseumTests.LabelText(G_ID.NEWEXPLORATION_MAIN_DLG, "LB_ResetCount"));
		Assert.True(NrTSingleton<NewExplorationManager>.Instance.DoNotPlay());

		GS_NEWEXPLORATION_RANK_GET_ACK kRank = new GS_NEWEXPLORATION_RANK_GET_ACK();
		// With bCanGetRankReward true, BT_RankReward sends the rank reward request.
		kRank.bCanGetRankReward = true;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_GET_ACK, kRank);
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_REWARD_GET_REQ, () => Forms.ClickControl("BT_RankReward"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ADailyDungeonDayAsksForItsResetAndRewardAndEntersItsLineUpWhoseStartSendsTheSetRequestForTheDay()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		SoldierTests.Soldiers(new[] { ModelTests.Soldier(501, 1, 1, 2, 10) });
		DailyDungeonManager kDaily = NrTSingleton<DailyDungeonManager>.Instance;
		// The manager is cleared so the one day added, day 3 at difficulty 4, is row 0 of the list
		// SetData fills.
		kDaily.ClearDailyDungeon();
		DAILYDUNGEON_INFO kDay = new DAILYDUNGEON_INFO();
		kDay.m_i32DayOfWeek = 3;
		kDay.m_i8Diff = 4;
		kDaily.AddDailyDungeonInfo(kDay);
		(Forms.LoadForm(G_ID.DAILYDUNGEON_SELECT_DLG) as DailyDungeon_Select_Dlg).SetData();
		Assert.True(Forms.ClickControl("NLB_Day:0"));
		// Reset and reward both send the day of the selected row, 3.
		Assert.Equal(3, ManagerTests.SentPacket<GS_CHARACTER_DAILYDUNGEON_RESET_REQ>(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_RESET_REQ, () => Forms.ClickControl("BT_Reset")).i32DayOfWeek);
		Assert.Equal(3, ManagerTests.SentPacket<GS_CHARACTER_DAILYDUNGEON_REWARD_REQ>(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_REWARD_REQ, () => Forms.ClickControl("BT_Reward")).i32DayOfWeek);

		Assert.True(Forms.ClickControl("BT_Start"));
		// BT_Start reserves the line-up stage; StageSystem.Update makes it current.
		StageSystem.Update();
		Assert.IsType<StageSoldierBatch>(StageSystem.CurrentStage);
		// The line-up shows once its entry direction has played.
		for (int i = 0; i < 30 && !Forms.IsShow(G_ID.SOLDIER_BATCH_DLG); i++)
		{
			Frame();
		}
		// Auto placement puts the owned soldier in; Start then OK sends the set request with day
		// 3, difficulty 4 and soldier 501 among the positions.
		Assert.True(Forms.ClickControl("BT_AUTO_BATCH"));
		Assert.True(Forms.ClickControl("Button_Base_Start"));
		GS_CHARACTER_DAILYDUNGEON_SET_REQ kSet = ManagerTests.SentPacket<GS_CHARACTER_DAILYDUNGEON_SET_REQ>(eGAME_PACKET_ID.GS_CHARACTER_DAILYDUNGEON_SET_REQ, () => Forms.ClickControl("BT_OK"));
		Assert.Equal(3, kSet.i32DayOfWeek);
		Assert.Equal(4, kSet.i8Diff);
		Assert.Contains(kSet.clSolBatchPosInfo, kPos => kPos.SolID == 501);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMythRaidModeWindowAsksForTheOpenRaidNamesItByItsBossAndAModeAsksForThatModesLobbyWhereTheBattlePacketsPlay()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		// Loading the mode window sends the open-info request by itself.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_MYTHRAID_OPENINFO_GET_REQ, () => Forms.LoadForm(G_ID.MYTHRAID_MODESELETE_DLG));
		PROTOCOL.GS_MYTHRAID_OPENINFO_GET_ACK kOpen = new PROTOCOL.GS_MYTHRAID_OPENINFO_GET_ACK();
		// With open type 1, the label must name the boss of MYTHRAIDINFO_DATA row "1", looked up
		// through the char kind manager.
		kOpen.nRaidOpenType = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTHRAID_OPENINFO_GET_ACK, kOpen);
		string strBoss = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(NrTSingleton<NrBaseTableManager>.Instance.GetResource<MYTHRAIDINFO_DATA>("1").strBossCharCode);
		Assert.NotEmpty(strBoss);
		Assert.Equal(strBoss, ColosseumTests.LabelText(G_ID.MYTHRAID_MODESELETE_DLG, "LB_OpenType"));
		// The hero button sends the lobby request with the hero difficulty.
		Assert.Equal((int)eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_HERO, ManagerTests.SentPacket<GS_MYTHRAID_GOLOBBY_REQ>(eGAME_PACKET_ID.GS_MYTHRAID_GOLOBBY_REQ, () => Forms.ClickControl("BT_Hero")).enumDifficulty);

		GS_MYTHRAID_GOLOBBY_ACK kLobby = new GS_MYTHRAID_GOLOBBY_ACK();
		kLobby.enumDifficulty = (int)eMYTHRAID_DIFFICULTY.eMYTHRAID_DIFFICULTY_HERO;
		// The lobby reply for that difficulty leads, on Update, to the batch scene stage.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTHRAID_GOLOBBY_ACK, kLobby);
		StageSystem.Update();
		Assert.IsType<StageBatchScene>(StageSystem.CurrentStage);
		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.eBattleRoomType = eBATTLE_ROOMTYPE.BATTLE_ROOM_MYTHRAID;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		Assert.Equal(eBATTLE_ROOMTYPE.BATTLE_ROOM_MYTHRAID, Battle.BATTLE.BattleRoomtype);
		// Popping the stage and running a frame must leave Battle.BATTLE null once the battle
		// stage is gone.
		StageSystem.ReservePopStage();
		StageSystem.Update();
		EngineHost.Frame(0.03f);
		Assert.Null(Battle.BATTLE);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheTowerResultsSpecialRewardNamesItsProductsWithTheirCounts()
	{
		InBattle();
		// Row "1" of the tower's special rewards must be an item reward, so the label uses
		// interface text 1827 with {itemname} and {num} filled from its first value pair.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		BATTLE_BABEL_SREWARD_DATA kRow = NrTSingleton<NrBaseTableManager>.Instance.GetResource<BATTLE_BABEL_SREWARD_DATA>("1");
		Assert.Equal((int)eBATTLE_SREWARD_TYPE.ADVENTURE_SREWARD_TYPE_ITEM, kRow.m_nRewardType[0]);
		(Forms.LoadForm(G_ID.BATTLE_RESULT) as Battle_NewResultDlg).LinkData(1);
		string strItem = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kRow.m_nRewardValue1[0]);
		Assert.Equal(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1827").Replace("{itemname}", strItem).Replace("{num}", kRow.m_nRewardValue2[0].ToString()), ColosseumTests.LabelText(G_ID.BATTLE_RESULTSCONTENTS_DLG, "LB_SReward"));
		Forms.CloseAllExcepts();
	}
}
