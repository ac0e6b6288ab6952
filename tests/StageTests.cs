using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;
using Xunit;

public class StageTests
{
	/// <summary>In the lobby with the own character (as after entering the game).</summary>
	internal static void InLobby()
	{
		StageSystem.Clear();
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		kCharManager.m_kMyCharInfo.m_PersonID = 1001;
		GAME.NEW_MAKECHAR_INFO kInfo = new GAME.NEW_MAKECHAR_INFO();
		kInfo.PersonID = 1001;
		kInfo.CharKind = 1;
		kCharManager.SetChar(kInfo, false, false);
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.LOBBY);
		// The move to the lobby only takes effect on this Update.
		StageSystem.Update();
	}

	[Fact]
	public void TheExplorationChallengeEntersItsBattleWhereTheBattlePacketsPlay()
	{
		InLobby();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK());
		// The challenge reply only reserves the battle stage; this Update enters it.
		StageSystem.Update();
		Assert.IsType<StageNewExplorationBattle>(StageSystem.CurrentStage);
		Assert.Equal(Scene.Type.NEWEXPLORATION_BATTLE, Scene.CurScene);
		Assert.True(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDIER_BATCH_DLG));
		Assert.NotNull(SoldierBatch.SOLDIERBATCH);
		Assert.NotNull(Battle.BATTLE);
		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.i32CombinationIDX = 42;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		// On a fresh battle one turn-info packet brings the turn count to 1.
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BF_TURNINFO_NFY, new GS_BF_TURNINFO_NFY());
		Assert.Equal(42, Battle.BattleSolComBinationUnique);
		Assert.Equal(1, Battle.BATTLE.m_nTurnCount);
		StageSystem.ReservePopStage();
		StageSystem.Update();
		// The battle object and the batch dialog are only gone after this frame, not right after
		// the pop's Update.
		EngineHost.Frame(0.03f);
		Assert.IsType<StageLobby>(StageSystem.CurrentStage);
		Assert.Null(Battle.BATTLE);
		Assert.False(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDIER_BATCH_DLG));
	}

	[Fact]
	public void TheGuildBossLineUpOpensItsFormAndClosingItOutsideABattleGoesBack()
	{
		InLobby();
		GS_NEWGUILD_BOSS_ROOMCHECK_ACK kRoom = new GS_NEWGUILD_BOSS_ROOMCHECK_ACK();
		kRoom.i16Floor = 1;
		kRoom.i64BossHP = 500;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWGUILD_BOSS_ROOMCHECK_ACK, kRoom);
		StageSystem.Update();
		Assert.IsType<StageGuildBossMakeup>(StageSystem.CurrentStage);
		Assert.NotNull(SoldierBatch.SOLDIERBATCH);
		// Opened (with the tables loaded it waits hidden behind the entry direction).
		Assert.NotNull(NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SOLDIER_BATCH_DLG));
		// Closing the line-up outside a battle is what sends the stage back, over the next two
		// updates and a frame.
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLDIER_BATCH_DLG);
		StageSystem.Update();
		StageSystem.Update();
		EngineHost.Frame(0.03f);
		Assert.IsType<StageLobby>(StageSystem.CurrentStage);
		Assert.Null(SoldierBatch.SOLDIERBATCH);
	}
}
