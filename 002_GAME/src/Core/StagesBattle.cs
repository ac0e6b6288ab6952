using PROTOCOL.GAME;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

/// <summary>
/// A line-up (soldier batch) stage, pushed by the handler that opened the room after it set
/// SoldierBatch.SOLDIER_BATCH_MODE and stored the room's data. The scene's object carries
/// SoldierBatch (SOLDIERBATCH, which the room's handlers then fill); the soldier-batch form opens
/// in that mode with that data. The line-up is made on the battle's scene, whose object also
/// carries Battle (BATTLE), so the battle packets that follow the start request play on it.
/// Closing the form outside a battle leaves the line-up: back to the stage below.
/// </summary>
public abstract class StageSoldierBatchBase : AStage
{
	private GameObject m_goBattle;
	private GameObject m_goSoldierBatch;
	private SoldierBatchDlg m_kBatchDlg;

	public override void OnPrepareSceneChange()
	{
		NrLoadPageScreen.DecideLoadingType(Scene.CurScene, SceneType());
		ResetCoTasks();
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
		m_goBattle = new GameObject("Battle");
		m_goBattle.AddComponent<Battle>();
		m_goSoldierBatch = new GameObject("SoldierBatch");
		m_goSoldierBatch.AddComponent<SoldierBatch>();
		m_kBatchDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SOLDIER_BATCH_DLG) as SoldierBatchDlg;
		if (m_kBatchDlg != null)
		{
			InitBatchDlg(m_kBatchDlg, SoldierBatch.SOLDIER_BATCH_MODE);
		}
	}

	public override void OnExit()
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SOLDIER_BATCH_DLG);
		m_kBatchDlg = null;
		Object.Destroy(m_goSoldierBatch);
		m_goSoldierBatch = null;
		Object.Destroy(m_goBattle);
		m_goBattle = null;
	}

	protected override void OnUpdateAfterStagePrework()
	{
		if (m_kBatchDlg != null && m_kBatchDlg.IsClosed && !m_kBatchDlg.IsInBattle)
		{
			m_kBatchDlg = null;
			StageSystem.ReservePopStage();
		}
	}

	private static void InitBatchDlg(SoldierBatchDlg kDlg, eSOLDIER_BATCH_MODE eMode)
	{
		switch (eMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
			kDlg.SetDataFromTimeDungeon(SoldierBatch.TIMEDUNGEONENTERINFO_SOLDERIBATCH);
			break;
		case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			{
				GS_NEWGUILD_BOSS_ROOMCHECK_ACK kRoom = new GS_NEWGUILD_BOSS_ROOMCHECK_ACK();
				kRoom.i16Floor = SoldierBatch.GUILDBOSS_INFO.m_i16Floor;
				kRoom.i64CurPlayPersonID = SoldierBatch.GUILDBOSS_INFO.m_i64CurPlayer;
				kRoom.i64BossHP = SoldierBatch.GUILDBOSS_INFO.m_i64BossHP;
				kDlg.InitDataFromGuildBoss(kRoom);
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			kDlg.InitDataFromNewExlploration(SoldierBatch.NEWEXPLORATION_CHALLENGE_INFO);
			break;
		case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
			{
				DailyDungeonManager kDaily = NrTSingleton<DailyDungeonManager>.Instance;
				DAILYDUNGEON_INFO kDay = kDaily.GetDailyDungeonInfo(kDaily.GetDayOfWeek());
				kDlg.InitDataFromDailyDungeon((kDay == null) ? 0 : kDay.m_i8Diff);
			}
			break;
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			kDlg.InitDataFromRaid(MythRaidRoom());
			break;
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			kDlg.InitDataFromBabelTower(BabelTowerRoom());
			break;
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
			kDlg.InitDataFromBountyHunt(BabelTowerRoom());
			break;
		case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
			{
				GS_BABELABYSS_GOLOBBY_ACK kRoom = new GS_BABELABYSS_GOLOBBY_ACK();
				kRoom.i16Floor = SoldierBatch.BABELABYSSINFO.GetFloor();
				kRoom.i32RoomIndex = SoldierBatch.BABELABYSSINFO.GetRoomIndex();
				kDlg.InitDataFromBabelAbyss(kRoom);
			}
			break;
		}
	}

	/// <summary>The raid room as its lobby answer stored it (the own entry is the one entering).</summary>
	private static GS_MYTHRAID_GOLOBBY_ACK MythRaidRoom()
	{
		SoldierBatch.PartyBatchInfo kInfo = SoldierBatch.MYTHRAID_INFO;
		GS_MYTHRAID_GOLOBBY_ACK kRoom = new GS_MYTHRAID_GOLOBBY_ACK();
		kRoom.nBabelRoomIndex = kInfo.m_nRoomIndex;
		kRoom.nLeaderPersonID = kInfo.m_i64LeaderPersonID;
		kRoom.nEnterPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		kRoom.enumDifficulty = kInfo.m_i32Difficulty;
		kRoom.nMinLevel = kInfo.m_i16MinLevel;
		kRoom.nMaxLevel = kInfo.m_i16MaxLevel;
		for (int i = 0; i < SoldierBatch.MAX_PARTY; i++)
		{
			SoldierBatch.PartyPersonInfo kPerson = kInfo.stMythRaidPersonInfo[i];
			kRoom.stMythRaidPersonInfo[i].nPartyPersonID = kPerson.nPartyPersonID;
			kRoom.stMythRaidPersonInfo[i].nCharKind = kPerson.i32CharKind;
			TKString.StringChar(kPerson.strCharName, ref kRoom.stMythRaidPersonInfo[i].szCharName);
			kRoom.stMythRaidPersonInfo[i].nLevel = kPerson.nLevel;
			kRoom.stMythRaidPersonInfo[i].bReady = kPerson.bReady;
			kRoom.stMythRaidPersonInfo[i].nSlotType = kPerson.ui8SlotType;
			kRoom.stMythRaidPersonInfo[i].i16GuardianAngel = kPerson.i16GuardianAngel;
		}
		return kRoom;
	}

	/// <summary>The tower (or bounty hunt) room as its lobby answer stored it.</summary>
	private static GS_BABELTOWER_GOLOBBY_ACK BabelTowerRoom()
	{
		SoldierBatch.PartyBatchInfo kInfo = SoldierBatch.BABELTOWER_INFO;
		GS_BABELTOWER_GOLOBBY_ACK kRoom = new GS_BABELTOWER_GOLOBBY_ACK();
		kRoom.nBabelRoomIndex = (short)kInfo.m_nRoomIndex;
		kRoom.nLeaderPersonID = kInfo.m_i64LeaderPersonID;
		kRoom.nEnterPersonID = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_PersonID;
		kRoom.babel_floor = kInfo.m_i16Floor;
		kRoom.babel_subfloor = kInfo.m_i16SubFloor;
		kRoom.i16babel_floortype = kInfo.m_i16FloorType;
		kRoom.i16BountyHuntUnique = kInfo.m_i16BountyHuntUnique;
		kRoom.i32BountyHuntKind = kInfo.m_i32BountyHuntKind;
		kRoom.i16BountyHuntPage = kInfo.m_i16BountyHuntPage;
		kRoom.nMinLevel = kInfo.m_i16MinLevel;
		kRoom.nMaxLevel = kInfo.m_i16MaxLevel;
		for (int i = 0; i < SoldierBatch.MAX_PARTY; i++)
		{
			SoldierBatch.PartyPersonInfo kPerson = kInfo.stBabelPersonInfo[i];
			kRoom.stBabelPersonInfo[i].nPartyPersonID = kPerson.nPartyPersonID;
			kRoom.stBabelPersonInfo[i].nCharKind = kPerson.i32CharKind;
			TKString.StringChar(kPerson.strCharName, ref kRoom.stBabelPersonInfo[i].szCharName);
			kRoom.stBabelPersonInfo[i].nLevel = kPerson.nLevel;
			kRoom.stBabelPersonInfo[i].bReady = kPerson.bReady;
			kRoom.stBabelPersonInfo[i].nSlotType = kPerson.ui8SlotType;
		}
		return kRoom;
	}
}

/// <summary>The myth raid's line-up (GS_MYTHRAID_GOLOBBY_ACK).</summary>
public class StageBatchScene : StageSoldierBatchBase
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.BATCH_SCENE;
	}
}

/// <summary>The time dungeon's line-up (its enter button, when the 3D batch is not limited), the abyss's (GS_BABELABYSS_GOLOBBY_ACK) and the daily dungeon's (the day's start button).</summary>
public class StageSoldierBatch : StageSoldierBatchBase
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.SOLDIERBATCH;
	}
}

/// <summary>The babel tower's or bounty hunt's line-up (GS_BABELTOWER_GOLOBBY_ACK).</summary>
public class StageBabelTowerBatch : StageSoldierBatchBase
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.BABEL_TOWER_BATCH;
	}
}

/// <summary>The guild boss's line-up (GS_NEWGUILD_BOSS_ROOMCHECK_ACK).</summary>
public class StageGuildBossMakeup : StageSoldierBatchBase
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.MOVE_GUILDBOSS_MAKEUP;
	}
}

/// <summary>
/// The new exploration's battle (GS_NEWEXPLORATION_STAGE_CHALLENGE_ACK), whose start request is
/// GS_NEWEXPLORATION_START_REQ.
/// </summary>
public class StageNewExplorationBattle : StageSoldierBatchBase
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.NEWEXPLORATION_BATTLE;
	}
}

/// <summary>
/// The new colosseum's battle, entered when the match answer says the battle starts
/// (R_OK_WAIT_NEWCOLOSSEUM_START_BATTLE): its object carries Battle (BATTLE), on which the battle
/// packets and the result play; the lobby's and the colosseum's main windows are hidden meanwhile.
/// It leaves once the battle has closed and its result is closed, and the lobby's window shows again.
/// </summary>
public class StageNewColosseumBattle : AStage
{
	private GameObject m_goBattle;

	public override Scene.Type SceneType()
	{
		return Scene.Type.BATTLE_NEWCOLOSSEUM;
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.NEWCOLOSSEUM_MATCH_NOTIFY_DLG);
		NrTSingleton<FormsManager>.Instance.HideMainUI();
		NrTSingleton<FormsManager>.Instance.Hide(G_ID.GENCO_MAIN);
		m_goBattle = new GameObject("Battle");
		m_goBattle.AddComponent<Battle>();
	}

	public override void OnExit()
	{
		Object.Destroy(m_goBattle);
		m_goBattle = null;
		NrTSingleton<FormsManager>.Instance.Main_UI_Show(FormsManager.eMAIN_UI_VISIBLE_MODE.NORMAL);
	}

	protected override void OnUpdateAfterStagePrework()
	{
		if (Battle.BATTLE != null && Battle.BATTLE.ExitReservation && NrTSingleton<FormsManager>.Instance.GetForm(G_ID.NEWCOLOSSEUM_RESULT_DLG) == null)
		{
			Battle.BATTLE.ExitReservation = false;
			StageSystem.ReservePopStage();
		}
	}
}

/// <summary>Where a warp or respawn in the world (WORLD, WORLDPVP) goes (GS_WARP_ACK).</summary>
public class StageWorldPvpReady : AStage
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.WORLDPVPREADY;
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
	}
}
