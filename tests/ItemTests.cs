/*
 * Exercises the inventory, the item mall, its pop-up banners, the magic box, the jewel exchange
 * and the costume room. It feeds server notifies and replies through the client's handlers, clicks
 * named controls, and reads back both the shown windows and the packets the client sends. GmItem
 * places items through the server's item notify, and OpenInventory resets the windows and the
 * inventory before opening the inventory from the lobby button. Tests clear the shared forms,
 * inventory, mall and ready-list state at their end, because these are singletons. One purchase
 * test opens a loopback TCP listener so that it can read the raw bytes the client writes to its
 * game connection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

/// <summary>The inventory, the item mall with its banners and magic box, and the costume room.</summary>
public class ItemTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>The windows name their items and tabs from the tables and texts that the start loads.</summary>
	public ItemTests()
	{
		// xUnit builds a new instance of the class for each test, so the base tables are loaded,
		// and asserted, before every test.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
	}

	/// <summary>The server's item notify, through its handler.</summary>
	internal static void GmItem(long i64ItemID, int nUnique, int nNum, int nPosType, int nPos, int nLock = 0)
	{
		GS_GMCOMMAND_CITEM_NFY kNfy = new GS_GMCOMMAND_CITEM_NFY();
		kNfy.item = new ITEM();
		kNfy.item.m_nItemID = i64ItemID;
		kNfy.item.m_nItemUnique = nUnique;
		kNfy.item.m_nItemNum = nNum;
		kNfy.item.m_nPosType = nPosType;
		kNfy.item.m_nItemPos = nPos;
		kNfy.item.m_nLock = nLock;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GMCOMMAND_CITEM_NFY, kNfy);
	}

	private static void OpenInventory()
	{
		Forms.CloseAllExcepts();
		// Clearing makes the slot contents below come only from this test's items.
		NkUserInventory.GetInstance().Clear();
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Assert.True(Forms.ClickControl("Btn_Inventory"));
		Assert.True(Forms.GetForm(G_ID.INVENTORY_DLG) is Inventory_Dlg);
	}

	[Fact]
	public void TheInventoryListsTheItemsAndSellingOneSendsItsRequestWhoseReplyEmptiesTheSlot()
	{
		OpenInventory();
		// Items 501 and 502 have position type 1 and show on the first tab. Item 503 has type 2,
		// so " x2 " only appears once the second tab is chosen.
		GmItem(501, 10001, 3, 1, 0);
		GmItem(502, 10002, 7, 1, 1);
		GmItem(503, 10002, 2, 2, 0);
		string strShown = Forms.DescribeShown();
		// The page view has 30 slots whether or not they are filled.
		Assert.Contains("ImageView_Inven [ImageView] (30)", strShown);
		Assert.Contains(" x3 | ", strShown);
		Assert.Contains(" x7 | ", strShown);
		Assert.DoesNotContain(" x2 ", strShown);

		Assert.True(Forms.ClickControl("ImageView_Inven:0"));
		Assert.True(Forms.ClickControl("BT_ItemSell"));
		Assert.True(Forms.IsShow(G_ID.MESSETERIDL));
		// Pressing slot 0 selected item 501, so the sale request carries its id, position type 1,
		// slot 0 and its whole stack of 3.
		GS_SELLITEM_REQ kReq = ManagerTests.SentPacket<GS_SELLITEM_REQ>(eGAME_PACKET_ID.GS_SELLITEM_REQ, () => Forms.ClickControl("BT_OK"));
		Assert.Equal(501, kReq.i64ItemID);
		Assert.Equal(1, kReq.i32PosType);
		Assert.Equal(0, kReq.i32ItemPos);
		Assert.Equal(3, kReq.i32ItemNum);

		// The same item id with a count of 0 stands in for the server's sale reply and is expected
		// to empty its slot, while 502 stays.
		GmItem(501, 10001, 0, 1, 0);
		Assert.DoesNotContain(" x3 | ", Forms.DescribeShown());
		Assert.Contains(" x7 | ", Forms.DescribeShown());

		// The second tab shows the next position type.
		Assert.True(Forms.ClickControl("ToolBar#1"));
		Assert.Contains(" x2 | ", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
	}

	[Fact]
	public void APressedItemShowsItsTooltipWhoseBreakConfirmedAloneIsSentAndALockedOneIsRefused()
	{
		OpenInventory();
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		// Item 601 is locked and sits in slot 4 of the first tab; item 602 is on the second tab.
		GmItem(601, 10001, 1, 1, 4, 1);
		GmItem(602, 10002, 1, 2, 0);
		Inventory_Dlg kDlg = Forms.GetForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;
		Assert.True(Forms.ClickControl("ImageView_Inven:4"));
		// Pressing the slot opens the tooltip on the very item object the inventory holds, and
		// pressing alone puts nothing on the break list.
		Assert.Same(NkUserInventory.GetInstance().GetItem(1, 4), (Forms.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg).Item);
		Assert.Empty(kDlg.BreakItemList);
		// On a locked item the lock button asks for 0, that is, unlocked. No reply is dispatched,
		// so the item stays locked and the break below is refused.
		Assert.Equal(0, ManagerTests.SentPacket<GS_ITEM_LOCK_REQ>(eGAME_PACKET_ID.GS_ITEM_LOCK_REQ, () => Forms.ClickControl("BT_Lock")).i32Lock);
		Assert.True(Forms.ClickControl("BT_Break"));
		Assert.Contains("A locked item cannot be broken down.", Forms.DescribeShown());
		Assert.False(Forms.IsShow(G_ID.MESSETERIDL));

		// Another tab's item pressed before is not broken with the one confirmed.
		Forms.CloseForm(G_ID.ITEM_TOOLTIP_DLG);
		Assert.True(Forms.ClickControl("ToolBar#1"));
		// Item 602 is pressed on the second tab before going back to the first.
		Assert.True(Forms.ClickControl("ImageView_Inven:0"));
		Assert.True(Forms.ClickControl("ToolBar#0"));
		// The notify with nLock 0 unlocks 601, so its break now reaches the confirmation box.
		GmItem(601, 10001, 1, 1, 4, 0);
		Assert.True(Forms.ClickControl("ImageView_Inven:4"));
		Assert.True(Forms.ClickControl("BT_Break"));
		Assert.True(Forms.IsShow(G_ID.MESSETERIDL));
		Assert.False(Forms.IsShow(G_ID.ITEM_TOOLTIP_DLG));
		byte[] arPacket = ManagerTests.Sent(eGAME_PACKET_ID.GS_DISASSEMBLEITEM_REQ, () => Forms.ClickControl("BT_OK"));
		// The first int32 of the raw packet is its body length, that is, the total length minus
		// the header.
		Assert.Equal(arPacket.Length - SendPacket.HEADER_SIZE, BitConverter.ToInt32(arPacket, 0));
		// The body, read from just after the header, names only 601, not the 602 pressed earlier.
		Assert.Equal(601, new NkDeserializePacket(arPacket, SendPacket.HEADER_SIZE).GetPacket<GS_DISASSEMBLEITEM_REQ>().i64ItemID);
		Forms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
	}

	[Fact]
	public void TheInventoryTurnsItsPagesAndItsMoveWindowMovesThePressedItemToTheFirstFreeSlotOfAPage()
	{
		OpenInventory();
		GmItem(701, 10001, 1, 1, 2);
		// Slot INVENTORY_ITEMSLOT_MAX is the first slot of page 2, which is why 702 is the first
		// item shown after one page turn.
		GmItem(702, 10002, 1, 1, ItemDefine.INVENTORY_ITEMSLOT_MAX);
		Assert.Contains("LB_Page [Label] 1/4", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("BT_PageNext"));
		Assert.Contains("LB_Page [Label] 2/4", Forms.DescribeShown());
		Assert.Contains("ImageView_Inven [ImageView] (30) Mana Herb | ", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("BT_PagePrev"));
		// Pressing back twice from page 2 is expected to stop at page 1, not wrap round to the
		// last page.
		Assert.True(Forms.ClickControl("BT_PagePrev"));
		Assert.Contains("LB_Page [Label] 1/4", Forms.DescribeShown());

		Assert.True(Forms.ClickControl("ImageView_Inven:2"));
		Assert.True(Forms.ClickControl("BT_ItemMove"));
		Assert.Contains("Label_Note [Label] 2", Forms.DescribeShown());
		GS_ITEM_MOVE_REQ kReq = ManagerTests.SentPacket<GS_ITEM_MOVE_REQ>(eGAME_PACKET_ID.GS_ITEM_MOVE_REQ, () => Forms.ClickControl("Button_ok"));
		Assert.Equal(701, kReq.m_nSrcItemID);
		Assert.Equal(2, kReq.m_nSrcItemPos);
		// Page 2's first slot, INVENTORY_ITEMSLOT_MAX, holds 702, so the first free slot there is
		// INVENTORY_ITEMSLOT_MAX + 1.
		Assert.Equal(ItemDefine.INVENTORY_ITEMSLOT_MAX + 1, kReq.m_nDestItemPos);
		Assert.Empty((Forms.GetForm(G_ID.INVENTORY_DLG) as Inventory_Dlg).BreakItemList);
		Forms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
	}

	/// <summary>
	/// Registers a mall product whose text key is its index and whose shown name is "Product"
	/// followed by the index, selling 2 units for 30.
	/// </summary>
	private static ITEM_MALL_ITEM Product(long i64Idx, int nGroup, int nMoneyType)
	{
		ITEM_MALL_ITEM kItem = new ITEM_MALL_ITEM();
		kItem.m_Idx = i64Idx;
		kItem.m_nGroup = nGroup;
		kItem.m_nMoneyType = nMoneyType;
		kItem.m_strTextKey = i64Idx.ToString();
		kItem.m_nItemNum = 2;
		kItem.m_nPrice = 30;
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_ITEM, kItem.m_strTextKey, "Product" + i64Idx);
		NrTSingleton<ItemMallItemManager>.Instance.Set_Value(kItem, -1);
		return kItem;
	}

	/// <summary>
	/// A single-chunk sale list reply, since both start and end are set, with one record per mall
	/// id. With no ids it empties the list for that type.
	/// </summary>
	private static void OnSale(int nType, bool bShowDlg, params long[] arIdx)
	{
		GS_ITEMMALL_INFO_ACK kAck = new GS_ITEMMALL_INFO_ACK();
		kAck.bStart = true;
		kAck.bEnd = true;
		kAck.bShowDLG = bShowDlg;
		kAck.i32ItemMallType = nType;
		kAck.i16Count = (short)arIdx.Length;
		List<object> kRecords = new List<object>();
		foreach (long i64Idx in arIdx)
		{
			ITEMMALL_DATA kData = new ITEMMALL_DATA();
			kData.i64ItemMallID = i64Idx;
			kRecords.Add(kData);
		}
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ITEMMALL_INFO_ACK, kAck, kRecords.ToArray());
	}

	[Fact]
	public void TheMallAsksForItsSaleListListsWhatIsOnSaleAndSendsAPurchaseToTheServersCheck()
	{
		Forms.CloseAllExcepts();
		int nPack = (int)eITEMMALL_TYPE.ITEMMALL_TYPE_PACK;
		// One cash product and two gold ones; 9803 is registered but left out of the sale reply,
		// so the list has two rows.
		Product(9801, nPack, ItemMallItemManager.MONEY_CASH);
		Product(9802, nPack, ItemMallItemManager.MONEY_GOLD);
		Product(9803, nPack, ItemMallItemManager.MONEY_GOLD);
		OnSale(0, false);

		ItemMallDlg kMall = Forms.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		// Choosing the pack page sends the info request for that type, and the list stays empty
		// until the sale reply arrives.
		GS_ITEMMALL_INFO_REQ kInfoReq = ManagerTests.SentPacket<GS_ITEMMALL_INFO_REQ>(eGAME_PACKET_ID.GS_ITEMMALL_INFO_REQ, () => kMall.SetShowType(eITEMMALL_TYPE.ITEMMALL_TYPE_PACK));
		Assert.Equal(nPack, kInfoReq.i32ItemMallType);
		Assert.Contains("NLB_ItemMall [NewListBox] (0)", Forms.DescribeShown());
		Assert.Contains("Hearts Gold Item Box Protection", Forms.DescribeShown());
		Assert.Equal((int)eITEMMALL_TYPE.GOLD, ManagerTests.SentPacket<GS_ITEMMALL_INFO_REQ>(eGAME_PACKET_ID.GS_ITEMMALL_INFO_REQ, () => Forms.ClickControl("ToolBar_Tap#4")).i32ItemMallType);
		Assert.Contains("[Gold]", Forms.DescribeShown());
		kMall.SetShowType(eITEMMALL_TYPE.ITEMMALL_TYPE_PACK);

		OnSale(nPack, false, 9801, 9802);
		// Rows follow the reply's order; the cash product 9801 is expected to show 0 and the gold
		// 9802 to show 30.
		Assert.Contains("NLB_ItemMall [NewListBox] (2) Product9801 x2 0 | Product9802 x2 30", Forms.DescribeShown());

		// Port 0 gives a free loopback port; the client connects to it as its game server, so the
		// purchase packet can be read raw.
		TcpListener kListener = new TcpListener(IPAddress.Loopback, 0);
		kListener.Start();
		try
		{
			Assert.True(BaseNet_Game.GetInstance().ConnectGameServer("127.0.0.1", ((IPEndPoint)kListener.LocalEndpoint).Port));
			using (Socket kServer = kListener.AcceptSocket())
			{
				// Element 3 of row 0 is pressed and then OK, to buy 9801.
				Assert.True(Forms.ClickControl("NLB_ItemMall:0:3"));
				Assert.True(Forms.ClickControl("BT_OK"));
				byte[] arPacket = new byte[256];
				// The timeout makes a missing packet fail the test instead of hanging it. The
				// packet id is read at offset 4, after the length int32 at offset 0.
				kServer.ReceiveTimeout = 3000;
				kServer.Receive(arPacket);
				Assert.Equal((int)eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_REQ, BitConverter.ToInt32(arPacket, 4));
				Assert.Equal(9801, new NkDeserializePacket(arPacket, SendPacket.HEADER_SIZE).GetPacket<GS_ITEMMALL_CHECK_CAN_TRADE_REQ>().MallIndex);
			}
		}
		finally
		{
			// Done in finally so the connection and the listener do not outlast a failed
			// assertion.
			BaseNet_Game.GetInstance().Quit();
			kListener.Stop();
		}

		// Gold the player lacks stops the purchase before the box.
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY, "89", "not enough gold");
		// 10 gold against 9802's price of 30, so the notice is expected instead of the
		// confirmation box.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money = 10;
		Forms.CloseForm(G_ID.MSGBOX_DLG);
		Assert.True(Forms.ClickControl("NLB_ItemMall:1:3"));
		Assert.False(Forms.IsShow(G_ID.MSGBOX_DLG));
		Assert.Contains("not enough gold", Forms.DescribeShown());

		// Without the connection a confirmed purchase is refused.
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY, "658", "not on sale");
		NrTSingleton<ItemMallItemManager>.Instance.SetTradeItem(null, ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		Assert.True(Forms.ClickControl("NLB_ItemMall:0:3"));
		Assert.True(Forms.ClickControl("BT_OK"));
		Assert.Contains("not on sale", Forms.DescribeShown());
		// Empties the type-0 sale list again for later tests.
		OnSale(0, false);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMallPopsTheDaysBannersUpOnceAndAStoppedBannerStaysAwayForTheDay()
	{
		Forms.CloseAllExcepts();
		GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK kAck = new GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK();
		kAck.i32DataCount = 1;
		ITEMMALL_BANNER kBanner = new ITEMMALL_BANNER();
		kBanner.m_i64Banner_ItemShopUnique = 0;
		// A banner whose shop unique is 0, the image-only kind.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_ITEMMALL_POPUPSHOP_BANNER_INFO_ACK, kAck, kBanner);
		// Deleting the stop key lets the banner pop up on the first mall open.
		PlayerPrefs.DeleteKey("ItemMallBannerStop_0");

		Forms.LoadForm(G_ID.ITEMMALL_DLG);
		Assert.True(Forms.IsShow(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG));
		Forms.CloseForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG);
		Forms.LoadForm(G_ID.ITEMMALL_DLG);
		// A second mall open the same run does not pop the banner again.
		Assert.False(Forms.IsForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG));

		// The test expects this to mark banner 0 stopped, under the key deleted just below, so
		// that even a fresh mall open does not show it.
		NrTSingleton<ItemMallPoPupShopManager>.Instance.SetItemMallBannerCondition(kBanner);
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.ITEMMALL_DLG);
		Assert.False(Forms.IsForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG));
		PlayerPrefs.DeleteKey("ItemMallBannerStop_0");

		// A product banner after an image-only one shows its price with its buy button.
		Product(9804, (int)eITEMMALL_TYPE.ITEMMALL_TYPE_PACK, ItemMallItemManager.MONEY_GOLD);
		ITEMMALL_BANNER kProduct = new ITEMMALL_BANNER();
		kProduct.m_i64Banner_ItemShopUnique = 9804;
		PoPupShop_Banner_DLG kBannerDlg = Forms.LoadForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG) as PoPupShop_Banner_DLG;
		// The image-only banner comes first, so no price shows until BTN_Close steps to the
		// product banner with its buy button and its price of 30.
		kBannerDlg.SetItemMallBannerData(new List<ITEMMALL_BANNER> { kBanner, kProduct });
		Assert.DoesNotContain("LB_Price", Forms.DescribeShown());
		Assert.True(Forms.ClickControl("BTN_Close"));
		Assert.Contains("BTN_Buy", Forms.DescribeShown());
		Assert.Contains("LB_Price [Label] 30", Forms.DescribeShown());
		Forms.CloseAllExcepts();
		// Resets the shared banner data so later mall opens pop nothing.
		NrTSingleton<ItemMallPoPupShopManager>.Instance.InitItemMallBannerData();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheMallsBoxPageOpensTheMagicBoxWithTheStateTheServerSends()
	{
		Forms.CloseAllExcepts();
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE, "2544", "{itemname} x{count}");
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(COMMON_CONSTANT_Manager.GetInstance()));
		ItemMallDlg kMall = Forms.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		kMall.SetShowType(eITEMMALL_TYPE.ITEMMALL_TYPE_BOX);
		// The box page alone does not open the box window; the gacha reply does.
		Assert.False(Forms.IsForm(G_ID.BOXGACHA_DLG));

		GS_GACHA_INFO_ACK kAck = new GS_GACHA_INFO_ACK();
		kAck.i8GachaIndex = 1;
		kAck.i8RewardDataCount = 1;
		kAck.i32NowSelectNum = 3;
		// The two need arrays run in parallel: 4 of item 70002 for the first summon, which is the
		// 4 shown on its button.
		kAck.i32NeedItemNum = new int[] { 4, 6 };
		kAck.i32NeedItemUnique = new int[] { 70002, 70003 };
		BoxGachaRewardInfo kReward = new BoxGachaRewardInfo();
		kReward.i8RewardIndex = 1;
		kReward.i32RewardItemUnique = 70101;
		kReward.i32RewardItemNum = 9;
		kReward.i32GachaCount = 7;
		kReward.bIsJackpot = true;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GACHA_INFO_ACK, kAck, kReward);
		Assert.True(Forms.IsShow(G_ID.BOXGACHA_DLG));
		Assert.Contains("Btn_First_Summon [Button] 4", Forms.DescribeShown());
		// "3/7" comes from i32NowSelectNum 3 and the reward's i32GachaCount 7, and " x9" from its
		// i32RewardItemNum.
		Assert.Contains("3/7", Forms.DescribeShown());
		Assert.Contains(" x9", Forms.DescribeShown());
		Assert.EndsWith("0/10", ColosseumTests.LabelText(G_ID.BOXGACHA_DLG, "LB_todaycount"));

		// With the tickets owned a summon asks for confirmation, but not while the box is out of play.
		NkUserInventory.GetInstance().Clear();
		// 5 owned against the 4 needed, so the summon asks for confirmation.
		GmItem(702, 70002, 5, 1, 0);
		Assert.True(Forms.ClickControl("Btn_First_Summon"));
		Assert.True(Forms.IsShow(G_ID.MSGBOX_DLG));
		Forms.CloseForm(G_ID.MSGBOX_DLG);
		// State 1 takes the box out of play; the same summon then opens no box.
		kAck.i8GachaState = 1;
		kAck.i8RewardDataCount = 0;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GACHA_INFO_ACK, kAck);
		Assert.True(Forms.ClickControl("Btn_First_Summon"));
		Assert.False(Forms.IsShow(G_ID.MSGBOX_DLG));
		NkUserInventory.GetInstance().Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void AMagicBoxOutOfPlayWithNoRewardsListedOpensAndItsDetailClicks()
	{
		Forms.CloseAllExcepts();
		ItemMallDlg kMall = Forms.LoadForm(G_ID.ITEMMALL_DLG) as ItemMallDlg;
		kMall.SetShowType(eITEMMALL_TYPE.ITEMMALL_TYPE_BOX);
		GS_GACHA_INFO_ACK kAck = new GS_GACHA_INFO_ACK();
		kAck.i8GachaIndex = 2;
		kAck.i8GachaState = 1;
		kAck.i32NeedItemNum = new int[] { 4, 6 };
		kAck.i32NeedItemUnique = new int[] { 70002, 70003 };
		// State 1 with no reward records, to check that the window still opens and its detail
		// button still takes a click.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_GACHA_INFO_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.BOXGACHA_DLG));
		Assert.True(Forms.ClickControl("Btn_Detail"));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheBountyNpcsJewelExchangeOpensWithItsFirstRowPricedAndItsConfirmOn()
	{
		Forms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
		// 12 of item 70001 owned, the count the first row is priced against.
		GmItem(701, 70001, 12, 1, 0);
		GS_NEWBOUNTYHUNT_INFO_GET_ACK kInfo = new GS_NEWBOUNTYHUNT_INFO_GET_ACK();
		kInfo.i16BountyHuntPage = 1;
		// The page-1 bounty info is sent before the bounty window is loaded.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWBOUNTYHUNT_INFO_GET_ACK, kInfo);
		Forms.LoadForm(G_ID.NEWBOUNTY_DLG);
		Assert.True(Forms.ClickControl("BT_NPC"));
		// Row 0 (5 iron ore for a gem dust) is chosen and priced against the 12 owned, no tap needed.
		string strShown = Forms.DescribeShown();
		Assert.Contains("Label_text2 [Label] 5/12", strShown);
		Assert.Contains("TextField_Count [TextField] 1", strShown);
		Assert.True(Forms.ClickControl("Button_confirm"));
		// Confirming and then pressing OK sends the exchange naming item 70002 with a count of 1.
		GS_EXCHANGE_JEWELRY_REQ kReq = ManagerTests.SentPacket<GS_EXCHANGE_JEWELRY_REQ>(eGAME_PACKET_ID.GS_EXCHANGE_JEWELRY_REQ, () => Forms.ClickControl("BT_OK"));
		Assert.Equal(70002, kReq.nItemUnique);
		Assert.Equal(1, kReq.nSelectNum);
		Forms.CloseAllExcepts();
		NkUserInventory.GetInstance().Clear();
	}

	[Fact]
	public void TheCostumeRoomListsThePlayersCharactersOfItsKindStrongestFirst()
	{
		Forms.CloseAllExcepts();
		NkReadySolList kReady = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		kReady.Clear();
		// Rows of kind and level, with ids 9100 to 9102. For kind 7731, 9102 at level 7 comes
		// before 9100 at level 3, and 9101 is left out as another kind.
		int[,] arSol = { { 7731, 3 }, { 7732, 3 }, { 7731, 7 } };
		for (int i = 0; i < arSol.GetLength(0); i++)
		{
			NkSoldierInfo kSol = new NkSoldierInfo();
			kSol.SetSolID(9100 + i);
			kSol.SetCharKind(arSol[i, 0]);
			kSol.SetLevel(arSol[i, 1]);
			kReady.AddSolInfo(kSol);
		}
		CostumeRoom_Dlg kRoom = Forms.LoadForm(G_ID.COSTUMEROOM_DLG) as CostumeRoom_Dlg;
		kRoom.InitCostumeRoom(7731);
		NewListBox kList = kRoom._variables._mySolKindListBox;
		Assert.Equal(2, kList.Count);
		Assert.Equal(9102, ((NkSoldierInfo)kList.GetItem(0).Data).GetSolID());
		Assert.Equal(9100, ((NkSoldierInfo)kList.GetItem(1).Data).GetSolID());
		// The first row, the strongest, is also the one selected.
		Assert.Same(kList.GetItem(0).Data, kRoom._myCharListSetter._SelectedSolInfo);
		// The ready list belongs to the shared character info, so it is emptied for later tests.
		kReady.Clear();
		Forms.CloseAllExcepts();
	}
}
