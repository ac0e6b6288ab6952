/*
 * Checks how outside input reaches the game: server packets built with MakePacket, JSON replies
 * from web services, the store's pending purchase, and the patch check at start-up. Received wraps
 * a packet body with MakePacket and reads it from offset 8, so each handler parses a fully built
 * packet. Tests that change shared state, such as the common constants or the main framework
 * object, put it back at the end.
 */
using System;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using SimpleJSON;
using Teldetec.Framework.Stage;
using UnityEngine;
using Xunit;

public class EnumOutsideTests
{
	private static NkDeserializePacket Received(eGAME_PACKET_ID eID, object kPacket)
	{
		return new NkDeserializePacket(SendPacket.MakePacket((int)eID, kPacket), 8);
	}

	[Fact]
	public void TheServersConstantsReachEveryNameTheGameReads()
	{
		COMMON_CONSTANT_Manager kManager = COMMON_CONSTANT_Manager.GetInstance();
		GS_COMMONCONSTANT_ACK kAck = new GS_COMMONCONSTANT_ACK();
		GS_COMMONCONSTANT_ACK kBefore = new GS_COMMONCONSTANT_ACK();
		// Fills 259 slots; every enum name must then read 1000 plus its own number, so the name
		// valued 5 reads 1005, which ties each name to the slot of its number.
		kAck.i32Constant = new int[259];
		kBefore.i32Constant = new int[259];
		for (int i = 0; i < 259; i++)
		{
			kAck.i32Constant[i] = 1000 + i;
			// Keeps the current values in the same packet shape so they can be sent back
			// afterwards.
			kBefore.i32Constant[i] = kManager.GetValue((GAME.eCOMMON_CONSTANT)i);
		}
		NrReceiveGame.GS_COMMONCONSTANT_ACK(Received(eGAME_PACKET_ID.GS_COMMONCONSTANT_ACK, kAck));

		foreach (GAME.eCOMMON_CONSTANT eConst in Enum.GetValues(typeof(GAME.eCOMMON_CONSTANT)))
		{
			Assert.Equal(1000 + (int)eConst, kManager.GetValue(eConst));
		}
		// A name the dialogs read and the key the table fills are one slot.
		Assert.Equal(kManager.GetValue(GAME.eCOMMON_CONSTANT.eCC_BABELTOWER_LV), kManager.GetValue(GAME.eCOMMON_CONSTANT.BABEL_ENTER_LEVEL));
		// The other tests run in this process with the constants the game had.
		NrReceiveGame.GS_COMMONCONSTANT_ACK(Received(eGAME_PACKET_ID.GS_COMMONCONSTANT_ACK, kBefore));
	}

	[Fact]
	public void TheCustomerCenterReplyIsReadIntoNoticesAndRating()
	{
		JSONNode kReply = JSON.Parse("[[{\"CenterID\":7,\"Type\":\"2\",\"Title\":\"Maintenance\",\"Contents\":\"Tonight\",\"LinkUrl\":\"http://127.0.0.1/n\",\"TypeName\":\"Notice\"}],"
			+ "[{\"TotalCount\":\"120\",\"RatingCount\":40,\"Rate\":4}]]");
		Assert.Equal(2, kReply.Count);

		// The reply is an array of two arrays, with the notices first and the rating second.
		CustomerCenterDlg.ConstomerCenterData kNotice = new CustomerCenterDlg.ConstomerCenterData(kReply[0][0]);
		Assert.Equal(7, kNotice.CenterID);
		// The Type string "2" is read into the byte field.
		Assert.Equal(2, kNotice.byType);
		Assert.Equal("Maintenance", kNotice.strTitle);
		Assert.Equal("http://127.0.0.1/n", kNotice.LinkURL);

		CustomerCenterDlg.RatingData kRating = new CustomerCenterDlg.RatingData(kReply[1][0]);
		Assert.Equal(120, kRating.i32TotalCount);
		Assert.Equal(40, kRating.i32RatingCount);
		Assert.Equal(4, kRating.i32Rate);
	}

	[Fact]
	public void ANoticeWithoutSomeKeysKeepsItsDefaultsAndABrokenReplyGivesNoNode()
	{
		JSONNode kBoard = JSON.Parse("[{\"Title\":\"Event\"}]");
		NoticeBoardDlg.NoticeData kNotice = new NoticeBoardDlg.NoticeData(kBoard[0]);
		// Keys missing from the node leave 0 and the empty string, not null.
		Assert.Equal(0, kNotice.BoardID);
		Assert.Equal("Event", kNotice.strTitle);
		Assert.Equal(string.Empty, kNotice.LinkURL);
		// An index past the end gives a node that compares equal to null.
		Assert.True(kBoard[1] == null);

		// CustomerCenterDlg and NoticeBoardDlg close on a null node.
		Assert.True(JSON.Parse("<html>error</html>") == null);
	}

	[Fact]
	public void AFailedMallTradeConsumesOnlyAPurchaseThatWaits()
	{
		BillingManager.eBillingType = BillingManager.eBillingManager_Type.BillingManager_Google;
		BillingManager_Google kMarket = BillingManager_Google.Instance.GetComponent<BillingManager_Google>();
		Assert.Null(kMarket.m_RecoveryItem);

		GS_ITEMMALL_TRADE_ACK kAck = new GS_ITEMMALL_TRADE_ACK();
		// Result 31 is a failure that must leave the waiting purchase in place.
		kAck.m_nResult = 31;
		kMarket.m_RecoveryItem = "cash_100";
		NrReceiveGame.GS_ITEMMALL_TRADE_ACK(Received(eGAME_PACKET_ID.GS_ITEMMALL_TRADE_ACK, kAck));
		Assert.Equal("cash_100", kMarket.m_RecoveryItem);

		// 802 and negative results release the store's pending purchase.
		kAck.m_nResult = 802;
		NrReceiveGame.GS_ITEMMALL_TRADE_ACK(Received(eGAME_PACKET_ID.GS_ITEMMALL_TRADE_ACK, kAck));
		Assert.Null(kMarket.m_RecoveryItem);
	}

	[Fact]
	public void ThePatchCheckEndsWithoutErrorAndTheGameGoesOnToLogin()
	{
		StageSystem.Clear();
		Scene.ChangeSceneType(Scene.Type.NONE);
		GameObject goMain = new GameObject("NmMainFrameWork");
		goMain.AddComponent<NmMainFrameWork>();
		// The first stage starts the patch when it is entered.
		for (int i = 0; i < 10 && Scene.CurScene != Scene.Type.SYSTEMCHECK; i++)
		{
			// Each frame advances 0.03 seconds; every loop stops after a fixed count, so a stuck
			// step fails at the assert instead of hanging.
			EngineHost.Frame(0.03f);
		}
		Assert.Equal(Scene.Type.SYSTEMCHECK, Scene.CurScene);
		// On the phone the patch starts once the device's permissions are granted (OK on the first start).
		for (int i = 0; i < 50 && !PermissionCheckManager.Instance.IsPermissionCheck(); i++)
		{
			NrTSingleton<UnityForms.FormsManager>.Instance.ClickControl("BT_OK");
			EngineHost.Frame(0.03f);
		}
		EngineHost.Frame(0.03f);
		for (int i = 0; i < 200 && !NPatchLauncherBehaviour.Instance.IsFinish; i++)
		{
			EngineHost.Frame(0.03f);
		}
		Assert.True(NPatchLauncherBehaviour.Instance.IsFinish);
		Assert.Equal(string.Empty, NPatchLauncherBehaviour.Instance.ErrorString);
		Assert.True(NPatch.Launcher.Instance.IsPatchLevelMax());

		// The ended patch offers the start button, which moves on to login.
		EngineHost.Frame(0.03f);
		Assert.True(NrTSingleton<UnityForms.FormsManager>.Instance.ClickControl("Button_GameStart"));
		for (int i = 0; i < 10 && Scene.CurScene != Scene.Type.LOGIN; i++)
		{
			EngineHost.Frame(0.03f);
		}
		Assert.Equal(Scene.Type.LOGIN, Scene.CurScene);
		// The framework object is destroyed so later tests in the process do not run its stages.
		UnityEngine.Object.DestroyImmediate(goMain);
	}
}
