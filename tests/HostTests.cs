using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using Xunit;

public class HostTests
{
	private static FormsManager Forms
	{
		get { return NrTSingleton<FormsManager>.Instance; }
	}

	/// <summary>Frames of the engine with the stages stepped, as the start object's Update does.</summary>
	private static void Frames(int iCount)
	{
		for (int i = 0; i < iCount; i++)
		{
			EngineHost.Frame(0.03f);
			StageSystem.Update();
		}
	}

	[Fact]
	public void OnThePhoneTheStartAsksForTheMissingPermissionThenPatches()
	{
		StartTests.UseTempFolders();
		// A fresh manager (as after a scene load) on a phone whose user took the permission back.
		GameObject goOld = GameObject.Find("PermissionCheckManager");
		if (goOld != null)
		{
			Object.DestroyImmediate(goOld);
		}
		AndroidDevice.Revoke("android.permission.WRITE_EXTERNAL_STORAGE");
		Forms.CloseForm(G_ID.MSGBOX_DLG);
		Forms.CloseForm(G_ID.MOBILE_NEW_DOWNLOAD);
		StageSystem.Clear();
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.SYSTEMCHECK);
		Frames(10);
		Assert.True(Forms.IsShow(G_ID.MSGBOX_DLG));
		Assert.Equal(NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("60"), ColosseumTests.LabelText(G_ID.MSGBOX_DLG, "LB_Message"));
		Assert.False(Forms.IsForm(G_ID.MOBILE_NEW_DOWNLOAD));

		// OK requests it; the device grants it through onRequestPermissionsResult, and the patch starts.
		Assert.True(Forms.ClickControl("BT_OK"));
		Frames(10);
		Assert.True(PermissionCheckManager.Instance.IsPermissionCheck());
		Assert.True(Forms.IsShow(G_ID.MOBILE_NEW_DOWNLOAD));
	}

	[Fact]
	public void TheChatWindowShowsEachLineOnceInTheOrderTheyCame()
	{
		// The colour keys of the lines are read in the font colour table, which the start loads.
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadBaseTables());
		// Lines as the chat packets hand them on, before the window is open.
		foreach (string strLine in new string[] { "one", "two", "three", "four" })
		{
			NrTSingleton<ChatManager>.Instance.PushMsg(CHAT_TYPE.NORMAL, "Bob", strLine, false);
		}

		// As the lobby's chat button opens it; the lines still waiting are then taken one a frame.
		Forms.CloseForm(G_ID.CHAT_RENEWAL_DLG);
		ChatRenewal_DLG kChat = Forms.LoadForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
		kChat.Init_ChatType(CHAT_TYPE.NORMAL);
		for (int i = 0; i < 10; i++)
		{
			Forms.Update();
		}
		Assert.Contains("[Bob] one / [#FFE65AFF][Bob] two / [#FFE65AFF][Bob] three / [#FFE65AFF][Bob] four\n", Forms.DescribeShown());
		Assert.Equal(0, NrTSingleton<ChatManager>.Instance.GetChatMsgCount());
		Forms.CloseForm(G_ID.CHAT_RENEWAL_DLG);
	}

	[Fact]
	public void TheLobbysCountryLookupReadsTheWebStandInAndRecordsTheCode()
	{
		GS_COUNTRY_CODE_RECORD_REQ kReq = ManagerTests.SentPacket<GS_COUNTRY_CODE_RECORD_REQ>(eGAME_PACKET_ID.GS_COUNTRY_CODE_RECORD_REQ, () =>
		{
			System.Collections.IEnumerator kLookup = new StageLobby().RequestIPCountryCode();
			while (kLookup.MoveNext())
			{
			}
		});
		Assert.Equal("KR", TKString.NEWString(kReq.CountryCode));
	}

	[Fact]
	public void TheNoticeBoardReadsItsNoticesFromTheWebStandIn()
	{
		// The phone is on the web once the engine runs.
		EngineHost.Frame(0.03f);
		Forms.CloseForm(G_ID.NOTICE_BOARD);
		Forms.LoadForm(G_ID.NOTICE_BOARD);
		Assert.True(Forms.IsShow(G_ID.NOTICE_BOARD));
		// Notices newest first; the event banner's image is fetched, which ends the loading.
		Assert.Equal("Server check at 6", ColosseumTests.LabelText(G_ID.NOTICE_BOARD, "LB_Notice01"));
		Assert.Equal("Double gold weekend", ColosseumTests.LabelText(G_ID.NOTICE_BOARD, "LB_Notice02"));
		Assert.Contains("Arena season opens", Forms.DescribeShown());
		Forms.CloseForm(G_ID.NOTICE_BOARD);
	}
}
