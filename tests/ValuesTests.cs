/*
 * Each test sets a value that the game's own code compares or reads, through a dispatched packet,
 * a parsed table or a field. It then checks the branch taken by the window shown, the request sent
 * or the value returned. Several tests put back singleton state they change, such as the colosseum
 * grade, the server time, the repeat battle state, the period event and the adventure stars.
 * AdventureReady sets up the lobby with six soldiers, two cleared quests with stars and a point
 * total, and three tests start from it.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using TsLibs;
using UnityForms;
using Xunit;

/// <summary>Values the first-commit code fixes, checked by the branch they send its own code down.</summary>
public class ValuesTests
{
	private static FormsManager Forms
	{
		get
		{
			return NrTSingleton<FormsManager>.Instance;
		}
	}

	[Fact]
	public void AColosseumWaitingResultKeepsTheMatchWindowAndAFailureClosesIt()
	{
		Forms.CloseAllExcepts();
		GS_NEWCOLOSSEUM_MATCH_ACK kAck = new GS_NEWCOLOSSEUM_MATCH_ACK();
		// Results 25050 and 25053 must both leave the match notice window shown. Only the user
		// cancel result closes it.
		kAck.i32Result = 25050;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG));
		kAck.i32Result = 25053;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG));
		kAck.i32Result = (int)eRESULT.R_FAIL_NEWCOLOSSEUM_MATCH_USER_CANCEL;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWCOLOSSEUM_MATCH_ACK, kAck);
		Assert.False(Forms.IsShow(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG));
	}

	[Fact]
	public void ColosseumConstantsReachTheNamesTheScreensReadAndGradesRunToEight()
	{
		NewColosseumManager kManager = NrTSingleton<NewColosseumManager>.Instance;
		// A table of constant names and values is parsed directly. The names in the text differ
		// from the enum members the manager is asked for: MAX_PLAY_COUNT 5 must answer for
		// DAILY_PLAY_COUNT, WAIT_SOLNUM 4 for the batch wait soldier count, and REAL_PLAY_GRADE 3
		// for the real play grade.
		new NrTableNewColosseumConstant().ParseDataFromNDT(new TsDataReader("Constant\tValue\nMAX_PLAY_COUNT\t5\nBATCH_HELPSOL\t1\nWAIT_SOLNUM\t4\nNO_PVP_MATCH_GRADE\t1\nREAL_PLAY_GRADE\t3\n"));
		Assert.Equal(5, kManager.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_DAILY_PLAY_COUNT));
		Assert.Equal(1, kManager.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_MAX_GM_BATCH_COUNT));
		Assert.Equal(4, kManager.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.NCCON_BATCH_WAIT_SOLDIER_ADD_COUNT));
		Assert.Equal(3, kManager.GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_REAL_PLAY_GRADE));
		kManager.ClearToConstData();

		NrMyCharInfo kMyInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		// The grade is saved here and written back at the end, so other tests see the grade they
		// set.
		byte ui8Before = kMyInfo.NewColosseumGrade;
		kMyInfo.NewColosseumGrade = 6;
		// The manager reads grade 6 from the character info. GetLowGrade of grade 6 with 5 must
		// give BRONZE_4.
		Assert.Equal((eNEWCOLOSSEUM_GRADE)6, kManager.GetNewColosseumGrade());
		Assert.Equal(eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4, kManager.GetLowGrade((eNEWCOLOSSEUM_GRADE)6, 5));
		kMyInfo.NewColosseumGrade = ui8Before;
	}

	[Fact]
	public void TheArenaRankingOpensOnTheCurrentWeek()
	{
		long i64ServerTime = PublicMethod.SERVERTIME;
		PublicMethod.SERVERTIME = 1700000000;	// as after entering the game; a request waits a second after the last
		Forms.CloseAllExcepts();
		Form kForm = Forms.LoadForm(G_ID.ARENA_RANK_DLG);
		// The current week toggle starts on and the old week toggle off.
		Assert.True((kForm.GetControl("Toggle_CurrentRank") as Toggle).GetToggleState());
		Assert.False((kForm.GetControl("Toggle_OldRank") as Toggle).GetToggleState());
		Forms.CloseAllExcepts();
		// The server time is restored only after the forms are closed.
		PublicMethod.SERVERTIME = i64ServerTime;
	}

	[Fact]
	public void TheGuideReplyOpensTheWindowItsSenderAskedFor()
	{
		Forms.CloseAllExcepts();
		GS_SOLGUIDE_INFO_ACK kAck = new GS_SOLGUIDE_INFO_ACK();
		kAck.i8ElementType = 1;	// ChallengeManager's hero guide
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.SOLGUIDE_DLG));
		// Type 1 opens only the hero guide, and type 3 only the myth evolution window, so one
		// reply serves both senders.
		Assert.False(Forms.IsShow(G_ID.MYTH_EVOLUTION_MAIN_DLG));
		Forms.CloseAllExcepts();
		kAck.i8ElementType = 3;	// MissionManager's myth evolution
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.MYTH_EVOLUTION_MAIN_DLG));
		Assert.False(Forms.IsShow(G_ID.SOLGUIDE_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnElevenRecruitOpensItsCardsAsTheElevenDraw()
	{
		Forms.CloseAllExcepts();
		SOLDIER_INFO[] arSol = { new SOLDIER_INFO(), new SOLDIER_INFO() };
		// With 11 passed to SolRecruitAfter, the card window's recruit type must come out as
		// SRT_ELEVEN.
		NrReceiveGame.SolRecruitAfter(arSol[0], arSol, 2, 11, new ITEM());
		CardOpendlg kDlg = Forms.GetForm(G_ID.CARDOPEN_DLG) as CardOpendlg;
		Assert.NotNull(kDlg);
		Assert.Equal(eSolRecruitType.SRT_ELEVEN, kDlg.eRecruitType);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnArenaLineupWithItsClientSideSoldierIsSentWithoutIt()
	{
		GS_ARENA_SOLDIER_BATCH_SET_REQ kReq = new GS_ARENA_SOLDIER_BATCH_SET_REQ();
		// kSolData is set on the first soldier so the test can show that it adds no bytes to the
		// packet.
		kReq.BATCH_DATA.SOLDIER_DATA[0].kSolData = new NkSoldierInfo();
		kReq.BATCH_DATA.SOLDIER_DATA[0].i64SolID = 77;
		byte[] btPacket = SendPacket.MakePacket((int)eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_SET_REQ, kReq);
		// Index, combination, then ten soldiers of id, order, skill and position.
		Assert.Equal(SendPacket.HEADER_SIZE + 1 + 4 + 10 * 11, btPacket.Length);
		// The first soldier's id comes after the one-byte index and the four-byte combination, at
		// HEADER_SIZE + 5, and must read back as 77. The length of 1 + 4 + 10 * 11 leaves no room
		// for kSolData.
		Assert.Equal(77, System.BitConverter.ToInt64(btPacket, SendPacket.HEADER_SIZE + 5));
	}

	[Fact]
	public void AKnightForTheLeaderIsAskedForFromTheOwnChar()
	{
		NpcTests.MyCharWithKinds();
		// Soldier 101 is placed at SOLPOS_BATTLE and soldier 103 at position 0.
		SoldierTests.Soldiers(new[] { ModelTests.Soldier(101, NkSoldierInfo.SOLPOS_BATTLE, 0, 1, 10), ModelTests.Soldier(103, 0, 0, 2, 7) });
		NrKnightsManager kKnights = NrTSingleton<NrKnightsManager>.Instance;
		kKnights.MainSolID = 101;
		kKnights.SlotIndex = 0;
		// Request_KnightsSet gets only the knight's id 103, and the main id 101 in the request
		// must come from MainSolID.
		GS_SOLDIER_KNIGHTS_SET_REQ kReq = ManagerTests.SentPacket<GS_SOLDIER_KNIGHTS_SET_REQ>(eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_SET_REQ, delegate { kKnights.Request_KnightsSet(103); });
		Assert.Equal(103L, kReq.i64KnightSolID);
		Assert.Equal(101L, kReq.i64MainSolID);
		kKnights.Init();
	}

	/// <summary>In the lobby with six soldiers, quest 10101 cleared with three stars, 10102 with two, 40 points.</summary>
	private static void AdventureReady()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		SOLDIER_INFO[] arSol = new SOLDIER_INFO[6];
		for (int i = 0; i < arSol.Length; i++)
			arSol[i] = ModelTests.Soldier(500 + i, NkSoldierInfo.SOLPOS_BATTLE, (byte)i, 2, 10);
		SoldierTests.Soldiers(arSol);
		GS_COMPLETED_QUEST_NFY kQuests = new GS_COMPLETED_QUEST_NFY();
		kQuests.i8QuestCount = 2;
		USER_QUEST_COMPLETE_INFO kFirst = new USER_QUEST_COMPLETE_INFO();
		kFirst.i32GroupUnique = 10101;
		kFirst.bCleared = true;
		kFirst.byCompleteQuest = 1;
		USER_QUEST_COMPLETE_INFO kSecond = new USER_QUEST_COMPLETE_INFO();
		kSecond.i32GroupUnique = 10102;
		kSecond.bCleared = true;
		kSecond.byCompleteQuest = 1;
		// Both quests go in one notice: the count 2 is followed by the two completion records.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_COMPLETED_QUEST_NFY, kQuests, kFirst, kSecond);
		GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY kStars = new GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY();
		kStars.i32ClearStar = 3;
		kStars.i32QuestGroupUnique = 10101;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		kStars.i32ClearStar = 2;
		kStars.i32QuestGroupUnique = 10102;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		GS_CHARACTER_ADVENTURE_POINT_NFY kPoint = new GS_CHARACTER_ADVENTURE_POINT_NFY();
		kPoint.i32Point = 40;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_POINT_NFY, kPoint);
	}

	[Fact]
	public void ASweepNeedsAllStarsAndGoesAsASweepAndAStoppedRepeatIsOneBattle()
	{
		AdventureReady();

		// AdventureSweepDlg's room.
		AdventureManager kAdventure = NrTSingleton<AdventureManager>.Instance;
		ADVENTURE_ROOM_INFO kRoom = new ADVENTURE_ROOM_INFO();
		kRoom.eBattleType = eADVENTURE_BATTLE_TYPE.eABT_SWEEP_BATTLE;
		kRoom.i32QuestUnique = 10102;
		kRoom.i32BattleCount = 1;
		// 10102 has two stars, so a sweep of it is refused with SHORT_STAR. 10101, with three
		// stars, may be swept.
		Assert.Equal(eADVENTURE_ROOM_OPEN_STATE.eADVENTURE_ROOM_OPEN_STATE_SHORT_STAR, kAdventure.GetRoomOpenState(kRoom));
		kRoom.i32QuestUnique = 10101;
		GS_CHARACTER_ADVENTURE_REQ kReq = ManagerTests.SentPacket<GS_CHARACTER_ADVENTURE_REQ>(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_REQ, delegate { Assert.True(kAdventure.RequestAdventureBattle(kRoom)); });
		// The request must go out flagged as a sweep.
		Assert.True(kReq.bIsSweepBattle);

		// NewEpisodeCheckDlg's repeat battle repeats until it is stopped.
		kAdventure.RoomInfo.eBattleType = eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_REPEAT;
		Assert.True(kAdventure.IsRepeatBattle());
		// CloseRepeatBattle must turn the repeat room into a single battle, eBATTLE_TYPE_ONE.
		Assert.True(kAdventure.CloseRepeatBattle());
		Assert.Equal(eADVENTURE_BATTLE_TYPE.eBATTLE_TYPE_ONE, kAdventure.RoomInfo.eBattleType);
		Assert.False(kAdventure.IsRepeatBattle());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AHardRepeatAsksForNoMoreBattlesThanTheMoraleAllows()
	{
		AdventureReady();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(COMMON_CONSTANT_Manager.GetInstance()));
		// Normal mode all cleared; 10 points pay for one hard battle of 10101, five hard plays are left.
		GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY kStars = new GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY();
		kStars.i32ClearStar = 1;
		kStars.i32QuestGroupUnique = 10201;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		kStars.i32QuestGroupUnique = 10202;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		GS_CHARACTER_ADVENTURE_POINT_NFY kPoint = new GS_CHARACTER_ADVENTURE_POINT_NFY();
		kPoint.i32Point = 10;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_POINT_NFY, kPoint);
		// The stage list opens on page 0 in normal mode. BT_Mode then switches to hard before
		// stage 0 is picked, so the request carries HARD.
		AdventureDlg.SetAdventurePage(0);
		NrTSingleton<AdventureManager>.Instance.SetLastPlayAdventureMode(eADVENTURE_MODE.NORMAL);
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_AdventureStory"));
		Assert.True(Forms.ClickControl("BT_Mode"));
		Assert.True(Forms.ClickControl("NLB_Stage:0"));
		GS_CHARACTER_ADVENTURE_REQ kReq = ManagerTests.SentPacket<GS_CHARACTER_ADVENTURE_REQ>(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_REQ, () => Forms.ClickControl("BT_repeat_Battle"));
		Assert.Equal((byte)eADVENTURE_MODE.HARD, kReq.ui8Difficulty);
		// The battle count is held to 1 by the 10 points, not by the five plays left.
		Assert.Equal(1, kReq.i32BattleCount);

		// The undo steps stop the repeat and reset the difficulty and mode. They then zero the
		// stars of 10202, still set in kStars, and then of 10201, so later tests see normal mode
		// uncleared.
		NrTSingleton<AdventureManager>.Instance.CloseRepeatBattle();
		NrTSingleton<AdventureManager>.Instance.RoomInfo.ui8Difficulty = (byte)eADVENTURE_MODE.NORMAL;
		NrTSingleton<AdventureManager>.Instance.SetLastPlayAdventureMode(eADVENTURE_MODE.NORMAL);
		kStars.i32ClearStar = 0;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		kStars.i32QuestGroupUnique = 10201;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CHARACTER_ADVENTURE_CLEARSTAR_NFY, kStars);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheAbyssNamesTheWeaponItsRowLimits()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		// The weapon text of a table row, as the abyss table turns it into the weapon type.
		GAME.eWEAPON_TYPE eSword = new NrTable_BabelAbyss_Info().GetWeaponType("SWORD");
		string strName = NrTSingleton<ItemManager>.Instance.GetWeaponTypeName(eSword);
		Assert.NotEqual(string.Empty, strName);
		Assert.Equal(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("9208"), strName);
	}

	[Fact]
	public void OnlyALegionThatGaveUpIsNotedSoInItsDetail()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		GS_KINGSWAR_MILITARY_SOLINFO_ACK kAck = new GS_KINGSWAR_MILITARY_SOLINFO_ACK();
		kAck.i16CastleID = 1;
		kAck.i64GuildID = 55;
		kAck.bShowMode = 1;
		kAck.IsAttack = true;
		kAck.i32UserListCount = 1;
		kAck.i32SolListCount = 1;
		// The guild name is a 21-char array left all NUL. The user name is copied into the array
		// kUser already holds.
		kAck.szGuildName = new char[21];
		KINGSWAR_MILITARY_USERINFO kUser = new KINGSWAR_MILITARY_USERINFO();
		kUser.i64PersonID = 2002;
		kUser.ui8MilitaryUnique = 1;
		kUser.i16CharLevel = 25;
		"Ally".CopyTo(0, kUser.szCharName, 0, 4);
		KINGSWAR_MILITARY_SOLINFO kSol = new KINGSWAR_MILITARY_SOLINFO();
		kSol.i64PersonID = 2002;
		kSol.ui8MilitaryUnique = 1;
		kSol.i32Kind = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_KINGSWAR_MILITARY_SOLINFO_ACK, kAck, kUser, kSol);
		// The same ack is sent twice, first with the default legion state and then with GIVEUP.
		// Only the second must add text 1526 to the detail label.
		string strGiveUp = NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1526");
		Assert.DoesNotContain(strGiveUp, ColosseumTests.LabelText(G_ID.KINGSWAR_SEARCHDETAIL_DLG, "LB_UserInform"));
		kAck.ui8LegionState = (byte)eLEGION_STATE.GIVEUP;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_KINGSWAR_MILITARY_SOLINFO_ACK, kAck, kUser, kSol);
		Assert.Contains(strGiveUp, ColosseumTests.LabelText(G_ID.KINGSWAR_SEARCHDETAIL_DLG, "LB_UserInform"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheOldColosseumsWaitActsInTheRoomItsBattleInfoNames()
	{
		BattleTests.InBattle();
		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.eBattleRoomType = eBATTLE_ROOMTYPE.COLOSSEUM;
		// The battle info notice names the room type COLOSSEUM first. The wait notice that follows
		// must then open the colosseum wait window.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		GS_BATTLE_COLOSSEUM_WAIT_NFY kWait = new GS_BATTLE_COLOSSEUM_WAIT_NFY();
		kWait.m_fRemainTime = 10f;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_COLOSSEUM_WAIT_NFY, kWait);
		Assert.True(Forms.IsShow(G_ID.BATTLE_COLOSSEUM_WAIT_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ALegendJewelIsLegendForTheJewelsAndForTheSocketRules()
	{
		ITEM_JEWELRY kLegend = new ITEM_JEWELRY();
		kLegend.JewelryUnique = 9901;
		kLegend.JewelryGrade = eITEM_RANK_TYPE.LEGEND;	// as ItemSocketManager's one-legend rule names it
		NrTSingleton<JewelryManager>.Instance.AddJewelryInfo(kLegend);
		// IsLegendJewelry must answer from the grade of the entry just added, looked up by its
		// unique 9901.
		Assert.True(NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(9901));
	}

	[Fact]
	public void APeriodEventRewardToTakeMarksTheLobbyUntilTheDailyReset()
	{
		Forms.CloseAllExcepts();
		StageTests.InLobby();
		PeriodEventManager kEvents = NrTSingleton<PeriodEventManager>.Instance;
		PERIOD_EVENT_INFO kInfo = new PERIOD_EVENT_INFO();
		kInfo.i8Type = (byte)PERIOD_EVENT_TYPE.DAILY_CHANGE;
		kInfo.i8Schedule = (byte)ePERIOD_EVENT_INIT_TYPE.INIT_DAILY;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_PERIOD_EVENT_ADD_NFY, new GS_PERIOD_EVENT_ADD_NFY(), kInfo);
		PERIOD_EVENT_REWARD_DATA kReward = new PERIOD_EVENT_REWARD_DATA();
		kReward.m_i8Type = kInfo.i8Type;
		kReward.m_i8index = 1;
		kReward.m_i32Param1 = 3;
		// The reward's Param1 of 3 equals the user count of 3 sent below, and with these the lobby
		// must report a reward to take.
		kEvents.Add_PeriodEvenRewardData(kReward);
		GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY kDaily = new GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY();
		kDaily.i32UserDataCount = 1;
		PERIOD_EVENT_USER_DATA kCount = new PERIOD_EVENT_USER_DATA();
		kCount.i32EventType = kInfo.i8Type;
		kCount.i32ParamValue = 3;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_PERIOD_EVENT_DAILY_USER_DATA_GET_NFY, kDaily, kCount);
		LobbyMain_DLG kLobby = Forms.LoadForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
		Assert.True(kLobby.EvnetRewardCheck());
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY, new GS_PERIOD_EVENT_USER_DATA_DAILY_INIT_NFY());
		// After the daily init notice the same check must be false.
		Assert.False(kLobby.EvnetRewardCheck());
		// The event is removed again so later tests do not see it.
		kEvents.Del_CurrentPeriodEvent(kInfo.i8Type);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ARepeatBattlesResultNamesItsSoldiersByKindAndLoadsTheNextBattleWhileTheRoomCanOpen()
	{
		AdventureReady();
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_CHARINFO);
		AdventureManager kAdventure = NrTSingleton<AdventureManager>.Instance;
		kAdventure.RoomInfo.eBattleType = eADVENTURE_BATTLE_TYPE.REPEAT_COUNT_BATTLE;
		kAdventure.RoomInfo.i32QuestUnique = 10101;
		// A repeat count battle of 10101 set to two battles. The result reports one soldier of
		// kind 2 at level 11.
		kAdventure.RoomInfo.i32BattleCount = 2;
		GS_BATTLE_ADVENTURE_RESULT_NFY kResult = new GS_BATTLE_ADVENTURE_RESULT_NFY();
		kResult.i32QuestUnique = 10101;
		kResult.ui8SoldierCount = 1;
		kResult.ui8WinAlly = 1;
		kResult.arrSpecialRewardIndex = new byte[5];
		GS_BATTLE_NEWRESULT_SOLDIER kSol = new GS_BATTLE_NEWRESULT_SOLDIER();
		kSol.SolID = 501;
		kSol.CharKind = 2;
		kSol.i16Level = 11;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_ADVENTURE_RESULT_NFY, kResult, kSol);
		// Kind 2 must be named Archer in the experience list, taken from the charinfo texts loaded
		// above.
		Assert.Contains("NewListBox_SolGetEXP [NewListBox] (1) Archer ", Forms.DescribeShown());
		Battle_Adventure_ResultDlg kDlg = Forms.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
		kDlg.IsSceneChange = true;	// as the stage system flags it
		// After two updates the repeat load window must be shown, since 10101, with its three
		// stars, can still open.
		kDlg.Update();
		kDlg.Update();
		Assert.True(Forms.IsShow(G_ID.BATTLE_ADVENTURE_REPEAT_LOAD_DLG));
		kAdventure.CloseRepeatBattle();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheResultNumbersTheHandlersCompareShowTheTextsTheirNamesShow()
	{
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		Forms.CloseAllExcepts();
		// The number the mine's sortie reply shows Notify 1221 for.
		LobbyTests.Dispatch(GameServer.PacketText.Build("GS_KINGSWAR_CHALLENGE_ACK i32Result=9103", new string[0]));
		Assert.Contains("The army is moving and cannot attack.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		// The number the guild boss reward shows Notify 915 for.
		LobbyTests.Dispatch(GameServer.PacketText.Build("GS_NEWEXPLORATION_NFY i32Result=40", new string[0]));
		Assert.Contains("The reward time has passed.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		// The numbers that the mine, friend and mall handlers compare their results with.
		NrReceiveGame.NewExplorationErrMessage(31);
		Assert.Contains("The inventory is full.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		NrReceiveGame.NewExplorationErrMessage(77);
		Assert.Contains("The material inventory is full.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		// Result 31 of the quest completion ack must show the quest's own inventory text, not the
		// plain inventory message.
		LobbyTests.Dispatch(GameServer.PacketText.Build("GS_QUEST_COMPLETE_ACK Result=31", new string[0]));
		Assert.Contains("The inventory is full, so the quest could not be completed.", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}
}
