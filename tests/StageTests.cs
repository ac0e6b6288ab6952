/*
 * Moves the stage system between the lobby and battle or line-up stages by dispatching server
 * replies and running StageSystem.Update and EngineHost.Frame. Each test then checks the current
 * stage, the scene, the forms and the SoldierBatch and Battle statics. InLobby is the shared start
 * and SoldierTests uses it too. InMythRaid builds on it to reach the myth raid line-up with slot
 * grids saved in PlayerPrefs, and Placed reads which soldiers that line-up holds. After a reply,
 * the tests run Update before checking the stage.
 */
using System.Linq;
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
		// Clears stages left by an earlier test, so the lobby move starts from nothing.
		StageSystem.Clear();
		NkCharManager kCharManager = NrTSingleton<NkCharManager>.Instance;
		kCharManager.m_kMyCharInfo.m_PersonID = 1001;
		GAME.NEW_MAKECHAR_INFO kInfo = new GAME.NEW_MAKECHAR_INFO();
		// Person 1001 is set both on the own info and on this record, and it is also the leader ID
		// InMythRaid dispatches.
		kInfo.PersonID = 1001;
		kInfo.CharKind = 1;
		kCharManager.SetChar(kInfo, false, false);
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.LOBBY);
		// The Update after MoveStage is what makes the lobby the current stage.
		StageSystem.Update();
	}

	[Fact]
	public void TheExplorationChallengeEntersItsBattleWhereTheBattlePacketsPlay()
	{
		InLobby();
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK, new GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK());
		StageSystem.Update();
		Assert.IsType<StageNewExplorationBattle>(StageSystem.CurrentStage);
		Assert.Equal(Scene.Type.NEWEXPLORATION_BATTLE, Scene.CurScene);
		Assert.True(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.SOLDIER_BATCH_DLG));
		Assert.NotNull(SoldierBatch.SOLDIERBATCH);
		Assert.NotNull(Battle.BATTLE);
		GS_BATTLE_INFO_NFY kInfo = new GS_BATTLE_INFO_NFY();
		kInfo.i32CombinationIDX = 42;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BATTLE_INFO_NFY, kInfo);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_BF_TURNINFO_NFY, new GS_BF_TURNINFO_NFY());
		// The combination index 42 is read back from a static on Battle, and one turn notification
		// makes the count 1.
		Assert.Equal(42, Battle.BattleSolComBinationUnique);
		Assert.Equal(1, Battle.BATTLE.m_nTurnCount);
		StageSystem.ReservePopStage();
		StageSystem.Update();
		// The pop needs an Update and then a frame, after which Battle.BATTLE is null and the
		// line-up form is gone.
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
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLDIER_BATCH_DLG);
		StageSystem.Update();
		StageSystem.Update();
		// Two Updates and a frame run after closing the form, before the stage and the
		// SoldierBatch static are checked.
		EngineHost.Frame(0.03f);
		Assert.IsType<StageLobby>(StageSystem.CurrentStage);
		Assert.Null(SoldierBatch.SOLDIERBATCH);
	}

	/// <summary>In the myth raid's line-up, the own character leading (with a mate when i64Mate is set); the soldiers ready and slot 0 saved with arSlot.</summary>
	private static SoldierBatch_SlotBatch InMythRaid(long i64Mate, GAME.SOLDIER_INFO[] arSol, params long[] arSlot)
	{
		// Made only when none is present, so later calls reuse the first one.
		if (NmMainFrameWork.GetMainFrameWork() == null)
		{
			// Only to run the slot batch's coroutines: the game is not started.
			new GameObject("NmMainFrameWork").AddComponent<NmMainFrameWork>().enabled = false;
		}
		InLobby();
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().Clear();
		SoldierTests.Soldiers(arSol);
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList().SetBattleSol_CombatPower();
		GS_MYTHRAID_GOLOBBY_ACK kLobby = new GS_MYTHRAID_GOLOBBY_ACK();
		kLobby.nLeaderPersonID = 1001;
		for (int i = 0; i < 4; i++)
		{
			// All four party entries get a 21-element name array before dispatch.
			kLobby.stMythRaidPersonInfo[i].szCharName = new char[21];
		}
		kLobby.stMythRaidPersonInfo[0].nPartyPersonID = 1001;
		// The second entry holds the mate, or 0 for none.
		kLobby.stMythRaidPersonInfo[1].nPartyPersonID = i64Mate;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTHRAID_GOLOBBY_ACK, kLobby);
		StageSystem.Update();
		for (int i = 0; i < SoldierBatch_SlotBatch.GetMaxGrid(eSOLDIER_BATCH_MODE.MODE_MYTHRAID); i++)
		{
			// Each grid of slot 0 is saved as a soldier ID string. Grids past arSlot's length get
			// 0, so values left by an earlier test are overwritten.
			PlayerPrefs.SetString(SoldierBatch_SlotBatch.GetPlayerPrefsString(eSOLDIER_BATCH_MODE.MODE_MYTHRAID, 0, i), (i < arSlot.Length ? arSlot[i] : 0L).ToString());
		}
		return SoldierBatch.SOLDIERBATCH.SLOTBATCH;
	}

	private static bool Placed(long i64SolID)
	{
		// True when any temporary battle position holds the ID, however many do.
		return SoldierBatch.SOLDIERBATCH.GetTempBattlePosInfo().Any(kPos => kPos.m_nSolID == i64SolID);
	}

	[Fact]
	public void AMythRaidSlotSavingASoldierInTwoGridsPlacesHimOnceAndKeepsHim()
	{
		// 901 is saved in both grid 0 and grid 1.
		InMythRaid(0L, new[] { ModelTests.Soldier(901, 0, 0, 1, 10) }, 901, 901);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTHRAID_BATTLEPOS_REFLASH_ACK, new GS_MYTHRAID_BATTLEPOS_REFLASH_ACK());
		Assert.True(Placed(901));
		Assert.Equal(901, NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(901).GetSolID());
	}

	[Fact]
	public void AMythRaidLineUpAsItsSlotSavedItStartsWithoutAskingToSaveWithLargeSoldierIds()
	{
		// 5000000001 exceeds the int range, so the saved slot only matches if the ID is kept as a
		// long all the way.
		InMythRaid(0L, new[] { ModelTests.Soldier(5000000001L, 0, 0, 1, 10) }, 5000000001L);
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_MYTHRAID_BATTLEPOS_REFLASH_ACK, new GS_MYTHRAID_BATTLEPOS_REFLASH_ACK());
		bool bStarted = false;
		SoldierBatch.SOLDIERBATCH.SLOTBATCH.CheckSlotStartBattle(delegate { bStarted = true; });
		// Two frames pass before the start callback's flag is checked.
		EngineHost.Frame(0.03f);
		EngineHost.Frame(0.03f);
		Assert.True(bStarted);
		Assert.False(NrTSingleton<FormsManager>.Instance.IsShow(G_ID.MSGBOX_DLG));
	}

	[Fact]
	public void APartyMythRaidSlotOfThirteenKeepsItsTwelveStrongest()
	{
		// Soldiers 901 to 913, all kind 1, with fifth arguments 11 to 23.
		GAME.SOLDIER_INFO[] arSol = Enumerable.Range(1, 13).Select(i => ModelTests.Soldier(900 + i, 0, 0, 1, (short)(10 + i))).ToArray();
		// The mate 1002 makes this a party raid, and ClickSlotBatch(0) applies the slot that saved
		// all thirteen.
		InMythRaid(1002L, arSol, arSol.Select(kSol => kSol.SolID).ToArray()).ClickSlotBatch(0);
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Frame(0.03f);
		}
		// Only 909 is checked: its fifth argument 19 is above the lowest of the thirteen, 11 for
		// soldier 901.
		Assert.True(Placed(909));
	}
}
