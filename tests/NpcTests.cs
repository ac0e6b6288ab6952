/*
 * Checks the NPC talk window. An NPC placed by a make-char packet and approached with NPCAutoMove
 * opens its talk with a menu, and the menu's entries open other screens or send requests.
 * NpcStands prepares each test the same way before placing the NPC: char kinds and texts loaded,
 * the own character set up, contents limits cleared and then received. Screens are found and
 * clicked by control name through the FormsManager singleton, and every test closes all windows at
 * its end.
 */
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
using Xunit;

public class NpcTests
{
	private const int ALCHEMY_NPC = 6138;
	private const int WEDDING_NPC = 6131;
	private const int SPECIAL_EVENT_NPC = 6134;

	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>
	/// The char kinds and their names read, the own character in place, the contents limits known (no limit set: the
	/// menus are made) and the NPC of the kind standing next to the character.
	/// </summary>
	private static void NpcStands(int i32CharKind, short i16CharUnique)
	{
		MyCharWithKinds();
		// Receiving the contents-limits ack is what builds the NPC menus; the third test
		// dispatches it again to restore a deleted talk.
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CONTENTSLIMIT_ACK, new GS_CONTENTSLIMIT_ACK());
		Stand(i32CharKind, i16CharUnique);
	}

	/// <summary>The char kinds and their names read and the own character in place.</summary>
	internal static void MyCharWithKinds()
	{
		// Asserted, so a missing table fails here and not in a later kind lookup.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableCharKindInfo()));
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_CHARINFO);
		// All windows are closed first, so IsShow sees only what the current test opens.
		Forms.CloseAllExcepts();
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		// Init(false) resets the manager before SetChar makes the own character, with person ID
		// 1001 and kind 1.
		kCharManager.Init(false);
		kCharManager.m_kMyCharInfo.m_PersonID = 1001;
		GAME.NEW_MAKECHAR_INFO kMe = new GAME.NEW_MAKECHAR_INFO();
		kMe.PersonID = 1001;
		kMe.CharKind = 1;
		kCharManager.SetChar(kMe, false, false);
	}

	internal static void Stand(int i32CharKind, short i16CharUnique)
	{
		GS_MAKE_CHAR_NFY kNpc = new GS_MAKE_CHAR_NFY();
		kNpc.MakeCharInfo = new GAME.NEW_MAKECHAR_INFO();
		kNpc.MakeCharInfo.CharKind = i32CharKind;
		kNpc.MakeCharInfo.CharUnique = i16CharUnique;
		// The NPC stands at x = 5; the first test checks that NPCAutoMove brings the own character
		// to that x.
		kNpc.MakeCharInfo.CharPos.x = 5f;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MAKE_CHAR_NFY, kNpc);
	}

	[Fact]
	public void WalkingToTheAlchemyNpcOpensItsTalkAndAnEntryOpensItsScreenWhoseBackReturns()
	{
		NpcStands(ALCHEMY_NPC, 50);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(ALCHEMY_NPC);

		NpcTalkUI_DLG kTalk = Forms.GetForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
		Assert.True(Forms.IsShow(G_ID.NPC_TALK_DLG));
		Assert.Equal(50, kTalk.NPCCharUnique);
		// DescribeShown lists each shown control by name and kind; the menu line is matched
		// together with its entry count in parentheses.
		Assert.Contains("LB_NpcName [Label] Alchemist", Forms.DescribeShown());
		Assert.Contains("LB_Menu [ListBox] (1)", Forms.DescribeShown());
		Assert.Equal(5f, NrTSingleton<NkCharManager>.Instance.GetChar(1).GetPersonInfo().GetCharPos().x);

		// Alchemy is off: the demigod entry takes slot 0.
		Assert.True(Forms.ClickControl("LB_Menu:0"));
		Form kDemigod = Forms.GetForm(G_ID.DEMIGOD_ALCHEMY_DLG);
		Assert.True(Forms.IsShow(G_ID.DEMIGOD_ALCHEMY_DLG));
		// The opened screen keeps the char kind of the NPC it came from.
		Assert.Equal(ALCHEMY_NPC, kDemigod.p_nCharKind);
		Assert.False(Forms.IsShow(G_ID.NPC_TALK_DLG));

		// BACK closes the alchemy screen and shows the talk again with its single-entry menu.
		Assert.True(Forms.ClickControl("Button_BACK"));
		Assert.True(Forms.IsShow(G_ID.NPC_TALK_DLG));
		Assert.Contains("LB_Menu [ListBox] (1)", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheWeddingNpcsFirstEntryOpensTheWeddingScreenOfTheUnmarried()
	{
		NpcStands(WEDDING_NPC, 51);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(WEDDING_NPC);
		Assert.Contains("LB_Menu [ListBox] (2)", Forms.DescribeShown());

		// Entry 0 opens the main wedding screen and not the married one, because the own character
		// here is unmarried.
		Assert.True(Forms.ClickControl("LB_Menu:0"));
		Assert.True(Forms.IsShow(G_ID.WEDDING_MAIN_DLG));
		Assert.False(Forms.IsShow(G_ID.WEDDING_MARRIED_MAIN_DLG));
		Assert.False(Forms.IsShow(G_ID.NPC_TALK_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AnNpcWithoutMenuOrNotStandingOrWithItsTalkTakenAwayOpensNoTalk()
	{
		NpcStands(ALCHEMY_NPC, 52);
		// A goblin has no menu; the wedding NPC does not stand on this map.
		int i32Goblin = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode("MON_GOBLIN");
		Stand(i32Goblin, 53);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(i32Goblin);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(WEDDING_NPC);
		Assert.False(Forms.IsShow(G_ID.NPC_TALK_DLG));

		// Once the talk for a kind is deleted, NPCAutoMove no longer opens it, until the next
		// contents-limits ack rebuilds the menus.
		NrTSingleton<CNpcUIManager>.Instance.DeleteNPCTalk(ALCHEMY_NPC);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(ALCHEMY_NPC);
		Assert.False(Forms.IsShow(G_ID.NPC_TALK_DLG));

		// The next contents limits make the menus again.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CONTENTSLIMIT_ACK, new GS_CONTENTSLIMIT_ACK());
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(ALCHEMY_NPC);
		Assert.True(Forms.IsShow(G_ID.NPC_TALK_DLG));

		// A warp asked for ends the talk.
		NrTSingleton<NkClientLogic>.Instance.CharWarpRequest(0);
		Assert.False(Forms.IsShow(G_ID.NPC_TALK_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheSpecialEventNpcsEntrySendsTheTalkWindowsNpcUnique()
	{
		NpcStands(SPECIAL_EVENT_NPC, 77);
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(SPECIAL_EVENT_NPC);
		// SentPacket captures the request the click sends: entry 2 sends a treasure-box click
		// carrying the talk's NPC unique 77 and the selected index 2.
		GS_TREASUREBOX_CLICK_REQ kReq = ManagerTests.SentPacket<GS_TREASUREBOX_CLICK_REQ>(eGAME_PACKET_ID.GS_TREASUREBOX_CLICK_REQ, () => Forms.ClickControl("LB_Menu:2"));
		Assert.Equal(77, kReq.i32CharUnique);
		Assert.Equal(2, kReq.i32SelectNum);
		Forms.CloseAllExcepts();
	}
}
