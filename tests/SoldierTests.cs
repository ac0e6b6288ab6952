/*
 * Drives the soldier-related lobby windows through the shared FormsManager. Most tests start with
 * HasSoldiers, which dispatches a soldier notification for the own character. Each test then loads
 * or opens forms, clicks controls by name, and checks either the text DescribeShown reports or the
 * bytes of the request a click sends. Requests are read at fixed offsets past
 * SendPacket.HEADER_SIZE, so each such assertion pins down that request's field order. Characters,
 * lists and forms live in singletons across tests, so most tests end with CloseAllExcepts.
 */
using System;
using System.Linq;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

public class SoldierTests
{
	/// <summary>
	/// Read from the singleton on each access instead of being cached in a field.
	/// </summary>
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>
	/// The own character (kinds and interface texts read) with three soldiers from GS_SOLDIERS_NFY:
	/// the leader knight 101 (its wings sub data given) and archers 102 and 103 ready, all of grade 2.
	/// </summary>
	internal static void HasSoldiers(int i32WingsSubData)
	{
		NpcTests.MyCharWithKinds();
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		// The character manager is shared by all tests, so without this clear, soldiers from an
		// earlier test would remain and counts such as (3) in the list text would differ.
		kCharManager.m_kMyCharInfo.GetReadySolList().Clear();
		// The wings value rides on leader 101 as an EVOLUTION_EXP sub data entry. The wings test
		// passes 100001 and reads it as 1 * 100000 + 1; the other tests pass 0.
		GAME.SOLDIER_SUBDATA kWings = new GAME.SOLDIER_SUBDATA();
		kWings.nSolID = 101;
		kWings.nSubDataType = (int)GAME.eSOL_SUBDATA.EVOLUTION_EXP;
		kWings.nSubDataValue = i32WingsSubData;
		// Only 101 gets SOLPOS_BATTLE. The fourth argument matches the kind the list shows (1
		// Knight, 2 Archer) and the fifth the number after it, as the text Knight 10 | Archer 5 |
		// Archer 7 below bears out.
		Soldiers(new[] { ModelTests.Soldier(101, NkSoldierInfo.SOLPOS_BATTLE, 0, 1, 10), ModelTests.Soldier(102, 0, 0, 2, 5), ModelTests.Soldier(103, 0, 0, 2, 7) }, kWings);
	}

	/// <summary>The server's GS_SOLDIERS_NFY with these soldiers and, after them, their sub data.</summary>
	internal static void Soldiers(GAME.SOLDIER_INFO[] arSol, params GAME.SOLDIER_SUBDATA[] arSubData)
	{
		GS_SOLDIERS_NFY kNfy = new GS_SOLDIERS_NFY();
		// The two counts tell the handler how many SOLDIER_INFO and then SOLDIER_SUBDATA records
		// follow. With no sub data passed, arSubData is an empty array and the count is 0.
		kNfy.SolCount = arSol.Length;
		kNfy.SolSubDataCount = arSubData.Length;
		// Concat<object> puts both record types into one sequence, all soldiers first and all sub
		// data after, in the order the counts describe.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLDIERS_NFY, kNfy, arSol.Concat<object>(arSubData).ToArray());
	}

	[Fact]
	public void TheSoldierButtonListsTheOwnSoldiersAndOpensTheScreensOfThePickedOne()
	{
		// The result is asserted so that a table that fails to load stops the test here, not at a
		// text mismatch further down.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		HasSoldiers(0);
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Soldier"));
		// Rows follow the notification's order. Row 1 is 102, as the immortal request below shows.
		Assert.Contains("NLB_SolList [NewListBox] (3) Knight 10 | Archer 5 | Archer 7", Forms.DescribeShown());

		// The leader's knights.
		Assert.True(Forms.ClickControl("BT_Knights"));
		Assert.True(Forms.IsShow(G_ID.KNIGHTSMAIN_DLG));
		// The window is tied to soldier 101, the one soldier HasSoldiers gives SOLPOS_BATTLE.
		Assert.Equal(101, ((KnightMain_DLG)Forms.GetForm(G_ID.KNIGHTSMAIN_DLG)).MainSoldierInfo.GetSolID());

		// An archer becomes immortal with the other archer as material.
		Assert.True(Forms.ClickControl("NLB_SolList:1"));
		Assert.Contains("LB_SolName [Label] Archer", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("BT_Immortal"));
		// Sent runs the delegate and returns the bytes of the GS_ADVENT_IMMORTAL_REQ it produced.
		// The confirmation's BTN_OK, not BT_Immortal, is what sends it.
		byte[] arSent = ManagerTests.Sent(eGAME_PACKET_ID.GS_ADVENT_IMMORTAL_REQ, delegate { Assert.True(Forms.ClickControl("BTN_OK")); });
		// The body starts right after the header: the picked archer 102 as an 8-byte ID, then the
		// material 103 at HEADER_SIZE + 8.
		Assert.Equal(102L, BitConverter.ToInt64(arSent, SendPacket.HEADER_SIZE));
		Assert.Equal(103L, BitConverter.ToInt64(arSent, SendPacket.HEADER_SIZE + 8));

		// A grade 2 archer may have no knights: the knights window closes itself.
		Assert.True(Forms.ClickControl("BT_Knights"));
		// ClickControl still returned true, so only the window's state shows the refusal.
		Assert.False(Forms.IsShow(G_ID.KNIGHTSMAIN_DLG));

		Assert.True(Forms.ClickControl("BT_MythSkill"));
		Assert.True(Forms.IsShow(G_ID.HEROMYTHSKILLLIST_DLG));
		// (2) is the row count of the picked archer's myth skills, and only the first row's name
		// is checked.
		Assert.Contains("NLB_HeroMythskill [NewListBox] (2) Holy Blade", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("BT_DemigodSkill"));
		Assert.True(Forms.IsShow(G_ID.DLG_SOLDIER_DEMIGODSKILLUPDATE));
		Assert.Contains("LB_skillname [Label] Arrow Storm", Forms.DescribeShown());
		// Leaves no window open in the shared FormsManager for the next test.
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheTraitWindowOfThePickedSoldierSendsTheSlotsUpgradeAndShowsTheNewLevel()
	{
		HasSoldiers(0);
		// The three nature tables are loaded after HasSoldiers and before the character window,
		// each load asserted on its own line.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableSoldierNatureUpdateSlotInfo()));
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTable_SoldierNatureUpdateSpecial()));
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableSoldierNatureUpdateInfo()));
		Forms.LoadForm(G_ID.CHAR_INIT_DLG);
		Assert.True(Forms.ClickControl("BT_Nature"));
		SolNatureUpdateMainDlg kMain = Forms.GetForm(G_ID.NATURE_UPDATE_MAIN_DLG) as SolNatureUpdateMainDlg;
		Assert.True(kMain.Visible);

		// The tree's slot icons are copies of BT_ICON; slot 2 opens the upgrade window.
		Transform kSlot = NkUtil.GetChild(kMain.InteractivePanel.transform, "BT_ICON_2");
		Assert.True(kSlot.GetComponent<UnityForms.Button>().OnClick());
		Assert.True(Forms.IsShow(G_ID.SOLNATUREUPDATE_DLG));
		byte[] arSent = ManagerTests.Sent(eGAME_PACKET_ID.GS_SOLDIER_NATUREUPDATE_SET_REQ, delegate { Assert.True(Forms.ClickControl("Button_NatureSkillup")); });
		// The request carries the slot as a 4-byte int right after the header, then soldier 101 as
		// 8 bytes at HEADER_SIZE + 4.
		Assert.Equal(2, BitConverter.ToInt32(arSent, SendPacket.HEADER_SIZE));
		Assert.Equal(101L, BitConverter.ToInt64(arSent, SendPacket.HEADER_SIZE + 4));

		// The reply carries the soldier, the slot, the new level and the gold left. The window
		// prints the gold with a thousands separator, so 40000 shows as 40,000.
		GS_SOLDIER_NATUREUPDATE_SET_ACK kAck = new GS_SOLDIER_NATUREUPDATE_SET_ACK();
		kAck.i64SolID = 101;
		kAck.i32SlotID = 2;
		kAck.i32NatureLevel = 2;
		kAck.i64AfterGold = 40000;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLDIER_NATUREUPDATE_SET_ACK, kAck);
		Assert.Contains("Label_level [Label] Nature Lv 2", Forms.DescribeShown());
		Assert.Contains("LB_goldNum [Label] Gold: 40,000", Forms.DescribeShown());

		// An upgrade reply while the trait window is closed: the window its handler loads shows the new gold.
		Forms.CloseAllExcepts();
		// The same reply object is reused with level 3 and less gold, so the 30,000 checked below
		// can only come from this second dispatch.
		kAck.i32NatureLevel = 3;
		kAck.i64AfterGold = 30000;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLDIER_NATUREUPDATE_SET_ACK, kAck);
		Assert.Contains("LB_goldNum [Label] Gold: 30,000", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheWingsRoomShowsTheLeadersWingsAndItsExperienceWindowSendsTheStepsChosen()
	{
		// In the lobby, where frames run as they do there. Worn wings level 1, own wings level 1 (sub data 1 * 100000 + 1).
		StageTests.InLobby();
		HasSoldiers(100001);
		// Loaded before the item grant, which asks NrCharFlyTableManager for the experience
		// material's unique.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableCharFly(CDefinePath.CHAR_FLY)));
		// The 5 passed here is what the experience window later shows as LB_MyPowderNum.
		ItemTests.GmItem(701, NrTSingleton<NrCharFlyTableManager>.Instance.GetExpMaterialUnique(), 5, 4, 0);

		CharFlyDlg kRoom = Forms.LoadForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
		kRoom.Init();
		// The hero's bundle loads on a later frame.
		EngineHost.Frame(0.03f);
		Assert.Contains("LB_LvNum [Label] Lv 1", Forms.DescribeShown());
		Assert.Contains("LB_Change [Label] Equipped", Forms.DescribeShown());

		// A touch turns the hero a half turn.
		Transform kHero = kRoom.InteractivePanel.transform.Find("hero_knight");
		Assert.True(Forms.ClickControl("DT_MainBG"));
		// The y angle is compared to two decimal places, 0 after the touch.
		Assert.Equal(0f, kHero.localRotation.eulerAngles.y, 2);

		// The experience window covers the hero until it closes.
		Assert.True(Forms.ClickControl("Btn_EXPUP"));
		Assert.False(kHero.gameObject.activeSelf);
		Assert.Contains("LB_MyPowderNum [Label] 5", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("Btn_Plus"));
		Assert.True(Forms.ClickControl("Btn_Plus"));
		byte[] arSent = ManagerTests.Sent(eGAME_PACKET_ID.GS_FLY_EXP_UP_REQ, delegate { Assert.True(Forms.ClickControl("Btn_ExpUp")); });
		// Two Btn_Plus clicks chose two steps, and that count is the first int after the header.
		Assert.Equal(2, BitConverter.ToInt32(arSent, SendPacket.HEADER_SIZE));
		Forms.CloseForm(G_ID.CHAR_FLY_EXP_UP_DLG);
		// CloseForm on the experience window is what brings the hero back, before CloseAllExcepts
		// runs.
		Assert.True(kHero.gameObject.activeSelf);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void WithoutWingsTheExperienceWindowHasNoStepToSend()
	{
		HasSoldiers(0);
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableCharFly(CDefinePath.CHAR_FLY)));
		CharFlyDlg kRoom = Forms.LoadForm(G_ID.CHAR_FLY_DLG) as CharFlyDlg;
		kRoom.Init();
		// The list still offers levels 1 to 3 from the CHAR_FLY table, though the leader's wings
		// sub data is 0.
		Assert.Contains("NLB_WingsList [NewListBox] (3) Lv.1 | Lv.2 | Lv.3", Forms.DescribeShown());
		// With no wings, the level label holds only a line break.
		Assert.Contains("LB_LvNum [Label] \n", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("Btn_EXPUP"));
		Assert.True(Forms.ClickControl("Btn_Plus"));
		// Btn_Plus was pressed once, yet the step count stays 0.
		Assert.Contains("LB_Num [Label] 0", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheDemigodStatBoardPrintsTheStatsOfItsBlock()
	{
		HasSoldiers(0);
		GS_DEMIGOD_STATINFO_NFY kNfy = new GS_DEMIGOD_STATINFO_NFY();
		// Type 1 with one SOLDIER_STAT after it. The board names the soldier by m_Kind (2 prints
		// Archer) and prints max HP and the damage range as min ~ max.
		kNfy.ui8Type = 1;
		SOLDIER_STAT kStat = new SOLDIER_STAT();
		kStat.m_Kind = 2;
		kStat.m_MaxHP = 1200;
		kStat.m_MinDamage = 30;
		kStat.m_MaxDamage = 45;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_DEMIGOD_STATINFO_NFY, kNfy, kStat);
		string strShown = Forms.DescribeShown();
		Assert.Contains("NAME : Archer(버프 스텟)", strShown);
		Assert.Contains(" - Max HP : 1200", strShown);
		Assert.Contains(" - Damage : 30 ~ 45", strShown);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void MythEvolutionListsTheGuidesSoldiersThatHaveAStepLeftAndImmortalityAsksForAnImmortalEvolution()
	{
		HasSoldiers(0);
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableMythEvolution()));
		GS_SOLGUIDE_INFO_ACK kAck = new GS_SOLGUIDE_INFO_ACK();
		kAck.i8ElementType = (byte)SolGuide_Dlg.AWAKEN_ELEMENT.LEGEND;
		// The count 2 announces the two SOLGUIDE_DATA records dispatched after the reply, kinds 1
		// and 3.
		kAck.i16Count = 2;
		SOLGUIDE_DATA kKnight = new SOLGUIDE_DATA();
		kKnight.i32CharKind = 1;
		SOLGUIDE_DATA kGoblin = new SOLGUIDE_DATA();
		kGoblin.i32CharKind = 3;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck, kKnight, kGoblin);
		Myth_Evolution_Main_DLG kDlg = Forms.GetForm(G_ID.MYTH_EVOLUTION_MAIN_DLG) as Myth_Evolution_Main_DLG;
		// The knight's next season has a cost row; the archers are not of the guide's kinds.
		Assert.Contains("NLB_SolList [NewListBox] (1) Knight 10", Forms.DescribeShown());
		// GetSoldierInfo finds 101 among the listed soldiers and returns null for 102, which was
		// left out.
		Assert.NotNull(kDlg.GetSoldierInfo(101));
		Assert.Null(kDlg.GetSoldierInfo(102));

		// Immortality takes every soldier of the guide's kinds not yet immortal.
		kAck.i8ElementType = (byte)SolGuide_Dlg.AWAKEN_ELEMENT.IMMORTALITY;
		// The first record now names kind 2, so the guide covers the archers instead of the
		// knight, and kGoblin stays as it was.
		kKnight.i32CharKind = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck, kKnight, kGoblin);
		// Both archers are listed, each with its level and then a 3, and the knight is gone.
		Assert.Contains("NLB_SolList [NewListBox] (2) Archer 5 3 | Archer 7 3", Forms.DescribeShown());

		// Its evolve button asks for the picked archer's immortal evolution, the other archer the material.
		Assert.True(Forms.ClickControl("NLB_SolList:0"));
		Assert.True(Forms.ClickControl("BT_Evolution"));
		byte[] arSent = ManagerTests.Sent(eGAME_PACKET_ID.GS_ADVENT_IMMORTAL_REQ, delegate { Assert.True(Forms.ClickControl("BTN_OK")); });
		Assert.Equal(102L, BitConverter.ToInt64(arSent, SendPacket.HEADER_SIZE));
		Assert.Equal(103L, BitConverter.ToInt64(arSent, SendPacket.HEADER_SIZE + 8));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheDemigodAlchemyShowsTheItemItNeedsAndASoldierItRefusesLeavesItsSlotEmpty()
	{
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		HasSoldiers(0);
		// No arena line-up holds the knight.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ARENA_SOLDIER_BATCH_GET_ACK, new GS_ARENA_SOLDIER_BATCH_GET_ACK());
		GAME.SOLDIER_INFO kKnight = ModelTests.Soldier(104, 0, 0, 1, 10);
		// Grade 1 is set on the record before this second notification sends it.
		kKnight.Grade = 1;
		Soldiers(new[] { kKnight });
		GS_SOLGUIDE_INFO_ACK kAck = new GS_SOLGUIDE_INFO_ACK();
		kAck.i8ElementType = (byte)SolGuide_Dlg.AWAKEN_ELEMENT.ALCHEMY_DEMIGOD;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck);
		Assert.Contains("DT_Solimage_1 [DrawTexture] SMALL/1/1", Forms.DescribeShown());

		Assert.True(Forms.ClickControl("BT_iteminfo"));
		// The tooltip shows item 70001 and is closed on its own before the slot is clicked.
		Assert.Contains("IT_Item [ItemTexture] item/70001", Forms.DescribeShown());
		Forms.CloseForm(G_ID.ITEM_TOOLTIP_DLG);

		// The leader is offered for the knight's slot but is in the line-up: the slot stands empty.
		Assert.True(Forms.ClickControl("DT_Solimage_1"));
		Assert.True(Forms.ClickControl("NLB_SolList:0"));
		Assert.Contains("DT_Solimage_1 [DrawTexture] Win_T_ItemEmpty", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheEvolveButtonAsksForThePickedSoldiersMythEvolutionAndTheReplyShowsTheOldAndNewGrade()
	{
		HasSoldiers(0);
		GS_SOLGUIDE_INFO_ACK kAck = new GS_SOLGUIDE_INFO_ACK();
		kAck.i8ElementType = (byte)SolGuide_Dlg.AWAKEN_ELEMENT.MYTH;
		// One guide record of kind 2, so both archers are listed.
		kAck.i16Count = 1;
		SOLGUIDE_DATA kArcher = new SOLGUIDE_DATA();
		kArcher.i32CharKind = 2;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLGUIDE_INFO_ACK, kAck, kArcher);
		// Row 1 is archer 103, the soldier the request then names.
		Assert.True(Forms.ClickControl("NLB_SolList:1"));
		Assert.True(Forms.ClickControl("BT_Evolution"));
		// SentPacket decodes the request it captures, and its i64SolID is compared with 103.
		Assert.Equal(103, ManagerTests.SentPacket<GS_MYTH_EVOLUTION_SOL_REQ>(eGAME_PACKET_ID.GS_MYTH_EVOLUTION_SOL_REQ, () => Forms.ClickControl("BT_OK")).i64SolID);
		// The check window has closed once the request is sent.
		Assert.False(Forms.IsShow(G_ID.MYTH_EVOLUTION_CHECK_DLG));

		GS_MYTH_EVOLUTION_SOL_ACK kEvolved = new GS_MYTH_EVOLUTION_SOL_ACK();
		kEvolved.i64SolID = 103;
		kEvolved.i8Grade = 3;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTH_EVOLUTION_SOL_ACK, kEvolved);
		// The reply's grade 3 is shown as the old grade with the next one after it, 3 -> 4.
		Assert.Contains("LB_Grade [Label] 3 -> 4", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void ALikedPostShowsItsNewLikesBesideItsCommentCount()
	{
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE);
		(Forms.LoadForm(G_ID.SOLBOARD_DETAIL_DLG) as SolBoard_DetailDlg).SetInfo(2, 12);
		GS_SOLBOARD_TALK_DETAIL_GET_ACK kPost = new GS_SOLBOARD_TALK_DETAIL_GET_ACK();
		kPost.i16CharLevel = 30;
		kPost.i32CommentCount = 3;
		kPost.i32RecommendCount = 4;
		kPost.szCharName = new char[21];
		kPost.szText = new char[129];
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLBOARD_TALK_DETAIL_GET_ACK, kPost);
		GS_SOLBOARD_TALK_LIKE_SET_ACK kLike = new GS_SOLBOARD_TALK_LIKE_SET_ACK();
		kLike.i64TalkID = 12;
		// The count goes from 4 in the post to 5 in the like reply, and the row shows 5.
		kLike.i32RecommendCount = 5;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLBOARD_TALK_LIKE_SET_ACK, kLike);
		// The post's row: its comment count, then its likes as the like reply gives them.
		Assert.Contains("NLB_SolComment [NewListBox] (1) Lv 30 3 5", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AReleasedKnightWhoseMainHeroIsNotHeldStillReturnsToTheReadyList()
	{
		HasSoldiers(0);
		GS_SOLDIER_KNIGHTS_RELEASE_ACK kAck = new GS_SOLDIER_KNIGHTS_RELEASE_ACK();
		// 999 matches none of the soldiers HasSoldiers sets up, 101 to 103.
		kAck.i64MainSolID = 999;
		kAck.SoldierInfo = ModelTests.Soldier(104, 0, 0, 2, 7);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_SOLDIER_KNIGHTS_RELEASE_ACK, kAck);
		Assert.NotNull(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().GetSolInfo(104));
	}

	[Fact]
	public void TheSoldierGroupMissionOpensTheSoldierGroupWindow()
	{
		HasSoldiers(0);
		TableData_MissionData kMission = new TableData_MissionData();
		kMission.i32MissionUnique = 9014;
		kMission.i8MissionGroup = 99;
		// The string SOLMILITARYGROUP_DLG leads to the form registered as
		// SOL_MILITARY_GROUP_RENEW_DLG, whose type and visibility are both checked.
		kMission.strOpenUI = "SOLMILITARYGROUP_DLG";
		NrTSingleton<MissionManager>.Instance.AddMissionData(kMission);
		NrTSingleton<MissionManager>.Instance.GetMissionOpenUi(9014);
		Assert.True(Forms.GetForm(G_ID.SOL_MILITARY_GROUP_RENEW_DLG) is SolMilitaryGroupRenew_DLG);
		Assert.True(Forms.IsShow(G_ID.SOL_MILITARY_GROUP_RENEW_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheExplorationsDemigodTraitButtonOpensNothingWithoutADemigod()
	{
		HasSoldiers(0);
		Forms.LoadForm(G_ID.NEWEXPLORATION_MAIN_DLG);
		Assert.True(Forms.ClickControl("BT_DemigodNature"));
		// IsForm checks that the trait window was not created at all, not merely that it is
		// hidden.
		Assert.False(Forms.IsForm(G_ID.NATURE_UPDATE_MAIN_DLG));
		Forms.CloseAllExcepts();
	}
}
