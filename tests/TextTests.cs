/*
 * Checks that packet handlers and a lobby button put the right notify texts on screen. Each test
 * loads the notify texts first. It then dispatches a server packet through LobbyTests.Dispatch or
 * clicks a control, and reads the visible forms back as text through FormsManager.DescribeShown.
 * Forms are closed with CloseAllExcepts between steps, so a message left from one step cannot
 * satisfy the next step's assertion.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;
using Xunit;

public class TextTests
{
	[Fact]
	public void AMessageTheHandlerBuildsComesOutWithItsValueFilledIn()
	{
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		GS_NEWGUILD_CHANGE_LEVEL_ACK kAck = new GS_NEWGUILD_CHANGE_LEVEL_ACK();
		kAck.i16Level = 7;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_CHANGE_LEVEL_ACK, kAck);

		string shown = NrTSingleton<FormsManager>.Instance.DescribeShown();
		// The level 7 from the ack must appear in the message, and no unfilled {count} placeholder
		// may remain.
		Assert.Contains("The guild reached level 7.", shown);
		Assert.DoesNotContain("{count}", shown);
	}

	[Fact]
	public void ARaidClickBelowTheEntryLevelSaysSo()
	{
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		Assert.True(NrTSingleton<TableDataLoad>.Instance.LoadTableData(COMMON_CONSTANT_Manager.GetInstance()));
		// The common constants and the MYTHIC_RAID_ON limit are set up before the lobby opens.
		// Set_LimitInit then makes the lobby apply them before Btn_Raid is clicked.
		NrTSingleton<ContentsLimitManager>.Instance.AddLimitData(ManagerTests.Limit(eCONTENTSLIMIT.MYTHIC_RAID_ON, 1));
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		// The finally block clears the limit and closes the forms even when an assertion fails, so
		// later tests do not inherit the raid limit.
		try
		{
			LobbyMain_DLG kLobby = kForms.LoadForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
			kLobby.Set_LimitInit();
			Assert.True(kForms.ClickControl("Btn_Raid"));
			Assert.Contains("Your level is too low for the raid.", kForms.DescribeShown());
		}
		finally
		{
			NrTSingleton<ContentsLimitManager>.Instance.Clear();
			kForms.CloseAllExcepts();
		}
	}

	[Fact]
	public void TheWeddingAttendanceReplySaysTakenOnSuccessAndAlreadyTakenWhenTakenBefore()
	{
		ColosseumTests.LoadTexts(NrTextMgr.eTEXTMGR.eTEXTMGR_NOTIFY);
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseAllExcepts();
		GS_WEDDING_ATTENDANCE_REWARD_GET_ACK kAck = new GS_WEDDING_ATTENDANCE_REWARD_GET_ACK();
		kAck.i32Result = (int)CWeddingSystem.eAttendanceRewardResult.eAttendanceRewardResult_Success;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_WEDDING_ATTENDANCE_REWARD_GET_ACK, kAck);
		Assert.Contains("The wedding attendance reward was taken.", kForms.DescribeShown());
		Assert.DoesNotContain("already", kForms.DescribeShown());

		// Closing between the two dispatches matters: the first check requires that already is
		// absent, and a box left open would mix the two replies.
		kForms.CloseAllExcepts();
		kAck.i32Result = (int)CWeddingSystem.eAttendanceRewardResult.eAttendanceRewardResult_AlreadyReceive;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_WEDDING_ATTENDANCE_REWARD_GET_ACK, kAck);
		Assert.Contains("The wedding attendance reward was already taken.", kForms.DescribeShown());
		kForms.CloseAllExcepts();
	}
}
