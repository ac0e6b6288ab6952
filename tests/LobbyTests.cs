/*
 * Drives lobby dialogs and packet handlers end to end through the shared FormsManager. Packet
 * builds the bytes the network would carry, and Dispatch parses the header and hands the body to
 * NrReceiveGame's handler table. Printed captures console output, and ManagerTests.Sent and
 * SentPacket capture the packets a click sends. Each test closes every form first and last, and
 * undoes the manager state it changed, so later tests start clean.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NLibCs.NexonAgent.PROTOCOL;
using PROTOCOL;
using PROTOCOL.BASE;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
using Xunit;

public class LobbyTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>The packet as the network carries it: header, body and its trailing records.</summary>
	internal static byte[] Packet(eGAME_PACKET_ID eID, object kPacket, params object[] arRecord)
	{
		// MakePacket gives the header and body. The records are appended after the body in the
		// order given, which is the order the handler reads them back in.
		List<byte> kBytes = new List<byte>(SendPacket.MakePacket((int)eID, kPacket));
		foreach (object kRecord in arRecord)
		{
			kBytes.AddRange(PacketSerializer.Serialize(kRecord));
		}
		byte[] btBuffer = kBytes.ToArray();
		// The int at offset 0 is the body length. A 60-byte buffer gets 60 minus HEADER_SIZE.
		// Without this rewrite, the size MakePacket wrote would leave out the appended records.
		BitConverter.GetBytes(btBuffer.Length - SendPacket.HEADER_SIZE).CopyTo(btBuffer, 0);
		return btBuffer;
	}

	/// <summary>Hands a packet (and its trailing records) to the game as the network does.</summary>
	internal static void Dispatch(eGAME_PACKET_ID eID, object kPacket, params object[] arRecord)
	{
		Dispatch(Packet(eID, kPacket, arRecord));
	}

	/// <summary>Hands a whole packet, header first, to the game as the network does; its handler reads all of it.</summary>
	internal static void Dispatch(byte[] btBuffer)
	{
		// The handler table is registered lazily on the first dispatch, so a test can dispatch
		// whether or not any earlier test did.
		if (NrReceiveGame.m_kDicReceivePacketFunction == null)
		{
			NrReceiveGame.RegisterReceivePacketFunction();
		}
		int nHeaderSize = 0;
		// nHeaderSize comes back as the number of bytes the header took, and the handler starts
		// reading the body at that offset.
		PacketHeader header = (PacketHeader)ReceivePakcet.DeserializePacket(btBuffer, 0, ref nHeaderSize, typeof(PacketHeader));
		// The handler's return must equal the header's size, so a handler that leaves trailing
		// records unread fails the test.
		Assert.Equal(header.size, NrReceiveGame.Receive_GamePacket(btBuffer, nHeaderSize, header));
	}

	/// <summary>What kRun prints on the console (the stand-ins' lines).</summary>
	private static string Printed(Action kRun)
	{
		TextWriter kOut = Console.Out;
		StringWriter kLog = new StringWriter();
		Console.SetOut(kLog);
		try
		{
			kRun();
		}
		finally
		{
			// Restored in finally so that a failing kRun doesn't leave the console redirected for
			// later tests.
			Console.SetOut(kOut);
		}
		return kLog.ToString();
	}

	[Fact]
	public void TheLobbysChatButtonSwapsTheMainChatForTheDockedOne()
	{
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.LOBBY_DLG);
		Forms.ShowForm(G_ID.CHAT_MOBILE_DLG);

		Assert.True(Forms.ClickControl("Btn_Chat"));
		Assert.False(Forms.IsShow(G_ID.CHAT_MOBILE_DLG));
		Assert.True(Forms.GetForm(G_ID.CHAT_RENEWAL_DLG) is ChatRenewal_DLG);
		Assert.True(Forms.IsShow(G_ID.CHAT_RENEWAL_DLG));
		Assert.False(Forms.IsForm(G_ID.BABELTOWER_CHAT_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheProposeButtonOpensTheWindowThatAsksForTheName()
	{
		Forms.CloseAllExcepts();
		Forms.LoadForm(G_ID.WEDDING_MAIN_DLG);
		Assert.True(Forms.ClickControl("BT_Propose"));
		Assert.True(Forms.GetForm(G_ID.WEDDING_PROPOSEMSG_DLG) is WeddingProposeMsgDLG);
		Assert.False(Forms.IsForm(G_ID.WEDDING_PROPOSE_MAIN_DLG));
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheWhisperWindowCountsItsUsersAndItsColourPickSetsTheWhisperColour()
	{
		Forms.CloseAllExcepts();
		WhisperManager kWhisper = NrTSingleton<WhisperManager>.Instance;
		// Adds the text the whisper count label is formatted from, so the expected label reads as
		// the user count over the maximum.
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_INTERFACE, "4153", "{count1}/{count2}");
		GS_CHAT_ADDUSER_NFY kNfy = new GS_CHAT_ADDUSER_NFY();
		kNfy.RoomUnique = 71;
		kNfy.Request = true;
		kNfy.Type = (byte)CHAT_TYPE.NUM;
		kNfy.UserCount = 2;
		CHAT_USERINFO kHero = new CHAT_USERINFO();
		kHero.PersonID = 1001;
		CHAT_USERINFO kBob = new CHAT_USERINFO();
		kBob.PersonID = 2002;
		// Two user records follow the notification, matching UserCount 2. They give the label 2
		// over MAX_WHISPER_USER_COUNT.
		Dispatch(eGAME_PACKET_ID.GS_CHAT_ADDUSER_NFY, kNfy, kHero, kBob);
		Assert.Contains("LB_WhisperNum [Label] 2/" + NrTDefine.MAX_WHISPER_USER_COUNT, Forms.DescribeShown());

		Assert.True(Forms.ClickControl("Btn_ChangeColor"));
		Assert.True(Forms.IsShow(G_ID.WHISPER_COLORCHANGE_DLG));
		Assert.True(Forms.ClickControl("Btn_Color02"));
		Assert.Equal("1303", kWhisper.ChatColor);
		Assert.False(Forms.IsShow(G_ID.WHISPER_COLORCHANGE_DLG));
		Assert.Contains("DT_ColorSample [DrawTexture] Win_I_ChatColor02", Forms.DescribeShown());

		// Minimising the window closes an open picker.
		Assert.True(Forms.ClickControl("Btn_ChangeColor"));
		Assert.True(Forms.ClickControl("Btn_Minimum"));
		Assert.False(Forms.IsForm(G_ID.WHISPER_COLORCHANGE_DLG));
		// Resets the colour and removes room 71 so later tests see neither the picked colour nor
		// the room.
		kWhisper.ChatColor = "1107";
		kWhisper.DelRoom(71);
		Forms.CloseAllExcepts();
	}

	/// <summary>
	/// The store name is built from the index: 9301 gives "product_9301", the name the purchase
	/// line printed below quotes.
	/// </summary>
	private static ITEM_MALL_ITEM Product(long i64Idx, int nMoneyType)
	{
		ITEM_MALL_ITEM kItem = new ITEM_MALL_ITEM();
		kItem.m_Idx = i64Idx;
		kItem.m_nMoneyType = nMoneyType;
		kItem.m_strStoreItem = "product_" + i64Idx;
		return kItem;
	}

	[Fact]
	public void ACashPurchaseGoesToTheStoreWhichLeavesItUnpaid()
	{
		Forms.CloseAllExcepts();
		ItemMallItemManager kMall = NrTSingleton<ItemMallItemManager>.Instance;
		BillingManager_Google kStore = BillingManager_Google.Instance.GetComponent<BillingManager_Google>();
		NrTSingleton<NrTextMgr>.Instance.AddText(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY, "211", "purchase failed");
		// The client's store type has to match the billing type, or the cash purchase would not
		// reach this store component.
		Assert.Equal((int)BillingManager.eBillingType, NrTSingleton<NkClientLogic>.Instance.GetStoreType());

		kMall.SetTradeItem(Product(9301, ItemMallItemManager.MONEY_CASH), ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		// With a cash product, the trade-check reply hands the purchase to the store, which prints
		// that it was not paid. Afterwards there is no recovery item, no trade and no billing in
		// progress, and the failure text is shown.
		Assert.Contains("purchase of product_9301 : not paid", Printed(() => Dispatch(eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_ACK, new GS_ITEMMALL_CHECK_CAN_TRADE_ACK())));
		Assert.Null(kStore.m_RecoveryItem);
		Assert.False(kMall.Trading);
		Assert.False(NrTSingleton<NrMainSystem>.Instance.m_bIsBilling);
		Assert.Contains("purchase failed", Forms.DescribeShown());

		// A hearts product needs no store: it waits for the server's trade reply.
		kMall.SetTradeItem(Product(9302, ItemMallItemManager.MONEY_HEARTS), ItemMallItemManager.eItemMall_SellType.ITEMMALL);
		Dispatch(eGAME_PACKET_ID.GS_ITEMMALL_CHECK_CAN_TRADE_ACK, new GS_ITEMMALL_CHECK_CAN_TRADE_ACK());
		Assert.True(kMall.Trading);
		// Cleared so that later tests do not start mid-trade.
		kMall.Trading = false;
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheSignInGivesTheAccountItsSerialNumber()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		long i64Before = kMyCharInfo.m_SN;
		// result keeps its default of false, so the serial 88 must not reach m_SN.
		CN_VERIFY_WELVIVIK_TOKEN_ACK kFailed = new CN_VERIFY_WELVIVIK_TOKEN_ACK();
		kFailed.npSN = 88;
		new NexonHandler().OnWELVIVIK_Verify_Token_REQ(kFailed);
		Assert.Equal(i64Before, kMyCharInfo.m_SN);

		CN_VERIFY_WELVIVIK_TOKEN_ACK kAck = new CN_VERIFY_WELVIVIK_TOKEN_ACK();
		kAck.result = true;
		kAck.npSN = 77;
		new NexonHandler().OnWELVIVIK_Verify_Token_REQ(kAck);
		Assert.Equal(77, kMyCharInfo.m_SN);
		// The network is quit and the old serial restored so later tests see the account as it
		// was.
		BaseNet_Game.GetInstance().Quit();
		kMyCharInfo.m_SN = i64Before;
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheLanguageGuideTheEventTriggerNamesShowsItsLineAndItsButtonOpensTheOptionsOnTheLanguageTab()
	{
		Forms.CloseAllExcepts();
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_TOOLTIP);
		Behavior_GameGuide kBehavior = new UnityEngine.GameObject("GameGuideTrigger").AddComponent<Behavior_GameGuide>();
		// The unique is the enum's int value written as a string.
		kBehavior.GameGuideUnique = ((int)GameGuideType.MULTI_LANG).ToString();
		Assert.True(kBehavior.Excute());
		Assert.True(Forms.GetForm(G_ID.GAMEGUIDE_DLG) is GameGuideDlg);
		Assert.Contains("NLB_Guide [NewListBox] (1) Choose the language of the game in the options.", Forms.DescribeShown());

		// The guide's button opens the options window, which asks for the push blocks.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_PUSH_BLOCK_GET_REQ, () => Forms.ClickControl("NLB_Guide:0:1"));
		Forms.Update();
		Assert.False(Forms.IsForm(G_ID.GAMEGUIDE_DLG));
		Assert.True(Forms.IsShow(G_ID.SYSTEM_OPTION_DLG));
		Assert.Contains("TB_Tab [Toolbar] Push Game [Language]", Forms.DescribeShown());
		Assert.DoesNotContain("CB_NoticePushBlock", Forms.DescribeShown());
		UnityEngine.Object.Destroy(kBehavior.gameObject);
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheOptionsWindowShowsTheServersPushBlocksAndAChangeOfABoxSendsThemToBeSaved()
	{
		Forms.CloseAllExcepts();
		// Loading the options window sends the push-block request. Sent waits at most five seconds
		// for it.
		ManagerTests.Sent(eGAME_PACKET_ID.GS_PUSH_BLOCK_GET_REQ, () => Forms.LoadForm(G_ID.SYSTEM_OPTION_DLG));
		GS_PUSH_BLOCK_GET_ACK kBlocks = new GS_PUSH_BLOCK_GET_ACK();
		kBlocks.byFriend = 1;
		// Only byFriend is set, so the friend box is checked and the guild box, left at 0, is not.
		Dispatch(eGAME_PACKET_ID.GS_PUSH_BLOCK_GET_ACK, kBlocks);
		Assert.Contains("CB_FriendPushBlock [CheckBox] [x]", Forms.DescribeShown());
		Assert.Contains("CB_GuildPushBlock [CheckBox] [ ]", Forms.DescribeShown());

		GS_PUSH_BLOCK_SET_REQ kReq = ManagerTests.SentPacket<GS_PUSH_BLOCK_SET_REQ>(eGAME_PACKET_ID.GS_PUSH_BLOCK_SET_REQ, () => Forms.ClickControl("CB_GuildPushBlock"));
		// The request carries every box's state with the guild box toggled on: notice 0, friend 1,
		// guild 1.
		Assert.Equal(new byte[] { 0, 1, 1 }, new byte[] { kReq.byNotice, kReq.byFriend, kReq.byGuild });

		// The boxes show what the server saved.
		GS_PUSH_BLOCK_SET_ACK kSaved = new GS_PUSH_BLOCK_SET_ACK();
		kSaved.byNotice = 1;
		// The boxes follow the saved reply rather than the request: notice becomes checked and
		// guild goes back to unchecked.
		Dispatch(eGAME_PACKET_ID.GS_PUSH_BLOCK_SET_ACK, kSaved);
		Assert.Contains("CB_NoticePushBlock [CheckBox] [x]", Forms.DescribeShown());
		Assert.Contains("CB_GuildPushBlock [CheckBox] [ ]", Forms.DescribeShown());
		Forms.CloseAllExcepts();
	}

	private static GAME.USER_FRIEND_INFO Friend(long nPersonID, string strName, bool bSentReward)
	{
		GAME.USER_FRIEND_INFO kInfo = new GAME.USER_FRIEND_INFO();
		kInfo.nPersonID = nPersonID;
		// The name's characters are copied into szName from index 0. A name longer than szName
		// makes CopyTo throw.
		strName.ToCharArray().CopyTo(kInfo.szName, 0);
		kInfo.bIsFriendSendReward = bSentReward;
		return kInfo;
	}

	[Fact]
	public void TheFriendsRewardsAreTakenAllAtOnceOrOneByOneAndGivenOneByOne()
	{
		StageTests.InLobby();
		Forms.CloseAllExcepts();
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		GS_FRIEND_LIST_NFY kList = new GS_FRIEND_LIST_NFY();
		kList.byFriendInfoCount = 2;
		// Two friend records follow the list, matching byFriendInfoCount. Friend 3001 has not sent
		// a reward and friend 3002 has.
		Dispatch(eGAME_PACKET_ID.GS_FRIEND_LIST_NFY, kList, Friend(3001, "Amy", false), Friend(3002, "Zed", true));
		CommunityUI_DLG kDlg = Forms.LoadForm(G_ID.COMMUNITYUI_DLG) as CommunityUI_DLG;
		kDlg.Show(1);

		// Row 0, column 4 gives a reward to friend 3001. Row 1, column 3 takes friend 3002's
		// reward, and BT_ItemAll asks for all of them.
		Assert.Equal(3001L, ManagerTests.SentPacket<GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ>(eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ, () => Forms.ClickControl("NLB_Friend:0:4")).i64FriendPersonID);
		Assert.Equal(3002L, ManagerTests.SentPacket<GS_FRIEND_HELPSOL_REWARD_GET_REQ>(eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_REQ, () => Forms.ClickControl("NLB_Friend:1:3")).i64FriendPersonID);
		ManagerTests.Sent(eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_ALL_REQ, () => Forms.ClickControl("BT_ItemAll"));

		GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK kAck = new GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK();
		kAck.i32ItemUnique = 70001;
		kAck.i32ItemNum = 2;
		kAck.i64GiveMoney = 100;
		kAck.i64TotalMoney = 5100;
		// The reply's arrays hold 30 entries. Only the first friend ID is set and the rest stay 0.
		kAck.i64FriendPersonID = new long[30];
		kAck.i64FriendPersonID[0] = 3002;
		kAck.i64SolID = new long[30];
		Dispatch(eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK, kAck);
		// The message names the 100 gold and the item of i32ItemUnique with its count of 2. Friend
		// 3002 is then marked as rewarded.
		Assert.Contains("You got 100 gold and Iron Ore x2.", Forms.DescribeShown());
		Assert.True(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(3002).bIsGetReward);
		Assert.True(Forms.IsShow(G_ID.COMMUNITYUI_DLG));

		// Gold with a VIP share and no item to name it: the friends window comes back all the same.
		kAck.i32ItemUnique = 0;
		kAck.i32ItemNum = 0;
		kAck.i32VipItemNum = 1;
		Dispatch(eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_ALL_ACK, kAck);
		Assert.True(Forms.IsShow(G_ID.COMMUNITYUI_DLG));
		// Emptied so that later tests start with no friends.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendList().Clear();
		Forms.CloseAllExcepts();
	}

	[Fact]
	public void TheQuestionAndPurchaseRulesButtonsOpenTheirPagesOnTheWebHost()
	{
		Forms.CloseAllExcepts();
		string strLog = Printed(() =>
		{
			Forms.LoadForm(G_ID.POPUPSHOP_BANNER_TODAYBUY_DLG);
			Assert.True(Forms.ClickControl("BTN_BuyRule"));
			CustomerCenterDlg kCenter = Forms.LoadForm(G_ID.CUSTOMER_CENTER_DLG) as CustomerCenterDlg;
			Assert.True(Forms.ClickControl("BT_03"));
			kCenter.SetOTP("k1", "Hero");
		});
		Assert.Contains("[OpenURL] http://127.0.0.1/customer/policy.aspx", strLog);
		// The question page's query carries the OTP and the character name passed to SetOTP, along
		// with the category.
		Assert.Contains("[OpenURL] http://127.0.0.1/customer/question.aspx?otp=k1&CharacterName=Hero&Category=1", strLog);
		Forms.CloseAllExcepts();
	}
}
