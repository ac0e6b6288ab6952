/*
 * Covers FormsManager's life cycle as the game uses it. This includes opening a form by id and
 * reusing an open one, hiding versus closing, message box answers, and list rows with their column
 * buttons. It also covers windows that NPC talks, missions and events open. Most tests first set
 * up state through helpers of other test classes, then act through ClickControl or InputText by
 * control name. They check the result through IsShow, GetForm or DescribeShown. ManagerTests.Sent
 * and SentPacket wrap the action expected to send the named packet. Tests end with
 * CloseAllExcepts, and those that add contents limits clear them.
 */
using System.Collections.Generic;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

public class UiTests
{
	/// <summary>
	/// One FormsManager singleton serves every test here, which is why each test closes its forms
	/// before and after.
	/// </summary>
	private static FormsManager Forms
	{
		get
		{
			return NrTSingleton<FormsManager>.Instance;
		}
	}

	[Fact]
	public void AFirstCommitFormOpensByItsGIdAndRunsItsOwnHandlers()
	{
		Forms.CloseAllExcepts();
		// The login window opens under the raw id its own loader uses.
		RENROMEXLoginDlg dlg = Forms.LoadForm((G_ID)10501) as RENROMEXLoginDlg;
		Assert.NotNull(dlg);
		// Casting WindowID back must give LOGIN_RENROMEX_DLG, so the raw 10501 and that id are the
		// same value.
		Assert.Equal(G_ID.LOGIN_RENROMEX_DLG, (G_ID)dlg.WindowID);
		string shown = Forms.DescribeShown();
		Assert.Contains("== RENROMEXLoginDlg LOGIN_RENROMEX_DLG", shown);
		// DescribeShown writes each form as a == line with its class and id, then its controls
		// indented two spaces with their type in brackets.
		Assert.Contains("  TextField_TextField2 [TextField]", shown);

		// The typed value has spaces around it, and GetUserID must return it trimmed, as hero.
		Assert.True(Forms.InputText("TextField_TextField2", "  hero  "));
		Assert.Equal("hero", dlg.GetUserID());

		// Btn_Close is not the layout's default close button: only the form's Click_Close closes it.
		Assert.True(Forms.ClickControl("Btn_Close"));
		Assert.False(Forms.IsShow(G_ID.LOGIN_RENROMEX_DLG));
		Assert.Null(Forms.GetForm(G_ID.LOGIN_RENROMEX_DLG));
		// Once the form is gone its control is too, so a second click finds nothing and returns
		// false.
		Assert.False(Forms.ClickControl("Btn_Close"));
	}

	[Fact]
	public void AnOpenFormIsReusedAndCloseAllExceptsKeepsTheListedOnes()
	{
		Forms.CloseAllExcepts();
		Form login = Forms.LoadForm(G_ID.LOGIN_RENROMEX_DLG);
		// Loading an id that is already open returns the same object rather than a new form.
		Assert.Same(login, Forms.LoadForm(G_ID.LOGIN_RENROMEX_DLG));
		Forms.LoadForm(G_ID.MSGBOX_DLG);

		// CloseAllExcepts takes the ids to keep: the login closes and stops being a form, while
		// the message box stays shown.
		Forms.CloseAllExcepts(G_ID.MSGBOX_DLG);
		Assert.True(login.IsClosed);
		Assert.False(Forms.IsForm(G_ID.LOGIN_RENROMEX_DLG));
		Assert.True(Forms.IsShow(G_ID.MSGBOX_DLG));

		// Hide keeps the form registered, so IsForm is true. It drops the form from IsShow and
		// from DescribeShown.
		Forms.Hide(G_ID.MSGBOX_DLG);
		Assert.True(Forms.IsForm(G_ID.MSGBOX_DLG));
		Assert.False(Forms.IsShow(G_ID.MSGBOX_DLG));
		Assert.DoesNotContain("MsgBoxUI", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void MessageBoxOkRunsTheYesDelegateWithItsObjectAndCloses()
	{
		Forms.CloseAllExcepts();
		List<object> answers = new List<object>();
		MsgBoxUI box = Forms.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		// The second argument is handed back to the yes delegate, so the answer list must hold
		// param after OK.
		box.SetMsg(delegate(object o) { answers.Add(o); }, "param", "Title", "Sure?", eMsgType.MB_OK_CANCEL);
		// The system message opens its own form alongside the box, and both appear in
		// DescribeShown.
		Main_UI_SystemMessage.ADDMessage("saved");
		string shown = Forms.DescribeShown();
		Assert.Contains("== MsgBoxUI MSGBOX_DLG", shown);
		Assert.Contains("LB_Message [Label] Sure?", shown);
		Assert.Contains("== Main_UI_SystemMessage SYSTEM_MESSAGE_DLG", shown);
		Assert.Contains("saved", shown);

		Assert.True(Forms.ClickControl("BT_OK"));
		Assert.Equal(new object[] { "param" }, answers);
		Assert.False(Forms.IsShow(G_ID.MSGBOX_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AListRowClickSelectsThatRowAndItsColumnRunsItsOwnDelegate()
	{
		Forms.CloseAllExcepts();
		Form form = Forms.LoadForm(G_ID.MSGBOX_DLG);
		// A list built in code and added to the message box form, so ClickControl can find it by
		// its object name NLB_Test.
		NewListBox list = new GameObject("NLB_Test").AddComponent<NewListBox>();
		form.AddControl(list);
		List<string> log = new List<string>();
		// The list-level delegate reads SelectedItem, so it logs the row that the click has just
		// selected.
		list.AddValueChangedDelegate(delegate(IUIObject o) { log.Add("list " + list.SelectedItem.Data); });
		for (int i = 0; i < 3; i++)
		{
			NewListItem item = new NewListItem(2);
			item.Data = i;
			item.SetListItemData(0, "row" + i);
			// Column 1 gets its own data i and delegate, so a click on that cell logs the column's
			// data.
			item.SetListItemData(1, "buy", i, delegate(IUIObject o) { log.Add("buy " + o.Data); });
			list.Add(item);
		}
		list.RepositionItems();
		Assert.Equal(3, list.Count);

		// NLB_Test:1 clicks row 1, and NLB_Test:2:1 clicks row 2, column 1.
		Assert.True(Forms.ClickControl("NLB_Test:1"));
		Assert.Equal(1, list.SelectedItem.Data);
		Assert.True(Forms.ClickControl("NLB_Test:2:1"));
		// The log holds just two entries, so the column click ran only the column delegate and not
		// the list's. Row 3 does not exist, and clicking it fails.
		Assert.Equal(new[] { "list 1", "buy 2" }, log);
		Assert.False(Forms.ClickControl("NLB_Test:3"));

		// A hidden list takes no clicks, even on a row that exists.
		list.Visible = false;
		Assert.False(Forms.ClickControl("NLB_Test:0"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheRecruitsTimeShopButtonOpensTheTimeShopWhichAsksAndShowsItsLimits()
	{
		NpcTests.MyCharWithKinds();
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		NrTSingleton<ContentsLimitManager>.Instance.AddLimitData(ManagerTests.Limit(eCONTENTSLIMIT.TIMESHOP, 1));
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTableRankEvent()));
		// Both tables and the TIMESHOP limit are set before the recruit window opens, because the
		// time shop list is expected to show its Gem Dust row right away.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(new NrTable_EventExchangeTable(CDefinePath.EVENT_EXCHANGE_TABLE_PATH)));
		Forms.LoadForm(G_ID.INITHIRE_DLG);
		ManagerTests.Sent(eGAME_PACKET_ID.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_REQ, () => Assert.True(Forms.ClickControl("Btn_TimeShop")));
		Assert.True(Forms.IsShow(G_ID.TIMESHOPEXCHANGE_DLG));
		Assert.Contains("NLB_Timeshop [NewListBox] (2) Gem Dust", Forms.DescribeShown());

		GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK kAck = new GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK();
		kAck.i16Count = 1;
		ITEM_EXCHANGE_LIMIT kLimit = new ITEM_EXCHANGE_LIMIT();
		kLimit.i32EventUnique = 2;
		kLimit.i32ExchangeLimit = 3;
		// One limit entry, for event 2 with limit 3, must reach that row, which then shows 3/5.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK, kAck, kLimit);
		Assert.Contains("10    3/5", Forms.DescribeShown());

		// With the event trader's exchange open too, both read the same limits.
		Forms.LoadForm(G_ID.EVENTITEM_EXCHANGE_DLG);
		// With the event exchange open as well, a new limit of 4 must still reach the time shop
		// row, as 4/5.
		kLimit.i32ExchangeLimit = 4;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_EXCHANGE_EVENTITEM_LIMITCOUNT_INFO_ACK, kAck, kLimit);
		Assert.Contains("10    4/5", Forms.DescribeShown());
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}

	/// <summary>Walks to the NPC of the kind standing on the map and picks the entry of its talk.</summary>
	private static void Talk(int i32CharKind, short i16CharUnique, int iEntry)
	{
		NpcTests.Stand(i32CharKind, i16CharUnique);
		// After NPCAutoMove the talk menu must be open, since the click on LB_Menu entry iEntry is
		// asserted to succeed.
		NrTSingleton<NkQuestManager>.Instance.NPCAutoMove(i32CharKind);
		Assert.True(Forms.ClickControl("LB_Menu:" + iEntry));
	}

	[Fact]
	public void NpcMenusOpenTheExchangesAndTheMerchantTheyName()
	{
		NpcTests.MyCharWithKinds();
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		GS_CONTENTSLIMIT_ACK kLimits = new GS_CONTENTSLIMIT_ACK();
		kLimits.i16Count = 1;
		// Contents limits arrive as the server packet carries them, a count of 1 followed by one
		// ANABLE_SVR_ESCORT entry, rather than through AddLimitData.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_CONTENTSLIMIT_ACK, kLimits, ManagerTests.Limit(eCONTENTSLIMIT.ANABLE_SVR_ESCORT, 0, 0, 0, 1));

		// The wedding NPC's second entry is its goods exchange.
		Talk(6131, 60, 1);
		Assert.True(Forms.GetForm(G_ID.EXCHANGE_WEDDING_DLG) is Exchange_WeddingDLG);
		Assert.True(Forms.IsShow(G_ID.EXCHANGE_WEDDING_DLG));

		// The agit merchant asks for its goods; their answer fills the window it opened.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_MERCHANT_INFO_REQ, () => Talk(6141, 62, 0));
		// The talk to kind 6141 must both send the merchant info request and leave the merchant
		// window visible.
		Form kMerchant = Forms.GetForm(G_ID.AGIT_MERCHANT_DLG);
		Assert.True(kMerchant is Agit_MerchantDlg && kMerchant.Visible);
		NrTSingleton<ContentsLimitManager>.Instance.Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void OpenersOfAnotherNameReachTheWindowTheyMean()
	{
		NpcTests.MyCharWithKinds();
		// The kings war condition's record button: the battle records, which ask for their first page.
		Forms.LoadForm(G_ID.KINGSWAR_CONDITION_DLG);
		// The record button must send the first page request and open KINGSWARRECORD_DLG as a
		// KingsWar_Record_DLG.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_KINGSWAR_BATTLE_RESULT_LIST_REQ, () => Assert.True(Forms.ClickControl("BT_KingswarRecord")));
		Assert.True(Forms.GetForm(G_ID.KINGSWARRECORD_DLG) is KingsWar_Record_DLG);

		// A mission whose screen is the soldier compose.
		TableData_MissionData kMission = new TableData_MissionData();
		kMission.i32MissionUnique = 9015;
		kMission.i8MissionGroup = 99;
		// strOpenUI holds the text SOLCOMPOSE_MAIN_DLG, while the window expected is
		// SOLCOMPOSEMAIN_DLG, so GetMissionOpenUi must map the text to that id.
		kMission.strOpenUI = "SOLCOMPOSE_MAIN_DLG";
		NrTSingleton<MissionManager>.Instance.AddMissionData(kMission);
		NrTSingleton<MissionManager>.Instance.GetMissionOpenUi(9015);
		Assert.True(Forms.GetForm(G_ID.SOLCOMPOSEMAIN_DLG) is SolComposeMainDlg);
		Assert.True(Forms.IsShow(G_ID.SOLCOMPOSEMAIN_DLG));

		// The day challenge's move to the tower toggles the tower's main window.
		new CPeriodEvent_Challenge().CheckRewardContentMove(GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_5);
		Assert.True(Forms.GetForm(G_ID.BABELTOWER_MAIN_DLG) is BabelTowerMainDlg);
		Assert.True(Forms.IsShow(G_ID.BABELTOWER_MAIN_DLG));
		new CPeriodEvent_Challenge().CheckRewardContentMove(GAME.ePERIOD_EVENT_CHALLENGE_TYPE.E_CHALLENGE_5);
		Assert.False(Forms.IsShow(G_ID.BABELTOWER_MAIN_DLG));
		Forms.CloseAllExcepts();
	}
}
