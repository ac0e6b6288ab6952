using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// Sweep (instant) battles of the tower: the result with its soldiers and rewards goes to the
/// sweep result dialog, a failure is told to the player.
/// </summary>
public class SweepBattleManager
{
	private SweepBattleManager()
	{
	}

	/// <summary>
	/// Header, then i8SolCount soldier records, then i8RewardCount reward records, read in that
	/// order.
	/// </summary>
	public void RECV_GS_SWEEPBATTLE_BABELTOWER_ACK(NkDeserializePacket kDeserializePacket)
	{
		GS_SWEEPBATTLE_BABELTOWER_ACK kAck = kDeserializePacket.GetPacket<GS_SWEEPBATTLE_BABELTOWER_ACK>();
		if (kAck.i8Result != 0)
		{
			ServerError(kAck.i8Result);
			return;
		}

		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseForm(G_ID.SWEEPBATTLE_RESULT_DLG);
		SweepBattle_Result kResult = kForms.LoadForm(G_ID.SWEEPBATTLE_RESULT_DLG) as SweepBattle_Result;
		if (kResult == null)
		{
			return;
		}
		kResult.SetRepeatType(eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_BABEL);
		for (int i = 0; i < kAck.i8SolCount; i++)
		{
			kResult.AddSolInfo(kDeserializePacket.GetPacket<GS_BATTLE_NEWRESULT_SOLDIER>());
		}
		for (int i = 0; i < kAck.i8RewardCount; i++)
		{
			kResult.AddRewardInfo(kDeserializePacket.GetPacket<GS_SWEEPBATTLE_REWARD_DATA>());
		}
		kResult.SetRepeatButton(eSWEEP_BATTLE_REPEAT_TYPE.eSWEEP_BATTLE_REPEAT_BABEL);
		kResult.ShowSweepBattleResult();
	}

	/// <summary>
	/// Result 1 means too few activity points (the shop for them opens); any other code is shown
	/// as a failure with its number.
	/// </summary>
	public void ServerError(int iResult)
	{
		if (iResult == 1)
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("488"));
			NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.BUY_BP_DLG);
			return;
		}
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("614") + " (" + iResult + ")");
	}
}
