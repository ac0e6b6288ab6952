/*
 * Runs the wedding-room stage. Before the scene changes, it shows the loading screen and resets
 * pending tasks and the map loader. On entry, it loads the wedding-room map resource and then
 * queues a chain of coroutines. These set up the scene change and audio, load the map, clean up
 * scenes and terrain, load characters and the environment, and finally open the room's forms. On
 * exit, it clears path points, extra map info, the keyboard, three forms and UI bundles.
 */
using System.Collections;
using UnityEngine;

public class StageWeddingRoom : Teldetec.Framework.Stage.AStage
{
	/// <summary>
	/// Created in BeforeMapLoad from the wedding-room map info. OnEnter queues its load coroutine,
	/// and OnPrepareSceneChange resets it.
	/// </summary>
	private StageHelper.MapLoader m_MapLoader;

	public override Teldetec.Framework.Stage.Scene.Type SceneType()
	{
		return Teldetec.Framework.Stage.Scene.Type.WEDDING_ROOM;
	}

	public override void OnPrepareSceneChange()
	{
		NrLoadPageScreen.DecideLoadingType(Teldetec.Framework.Stage.Scene.CurScene, SceneType());
		NrLoadPageScreen.StepUpMain(1);
		NrLoadPageScreen.ShowHideLoadingImg(true);
		NmMainFrameWork.DeleteImage();
		ResetCoTasks();
		m_MapLoader.Reset();
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Teldetec.Framework.Stage.Scene.ChangeSceneType(SceneType());
		// Must come before StartLoadMap is queued, because it is what creates m_MapLoader.
		BeforeMapLoad();
		StartTaskSerial(StageHelper.CommonTasks.InitializeChangeScene());
		StartTaskSerial(StageHelper.CommonTasks.BGMExceptMuteAudio(true));
		StartTaskSerial(StageHelper.CommonTasks.ClearAudioStack());
		// The map load is queued ahead of MainStageProcess, so scene cleanup and terrain setup run
		// after the map loading task.
		StartTaskSerial(m_MapLoader.StartLoadMap());
		StartTaskSerial(MainStageProcess());
		StartTaskSerial(StageHelper.CommonTasks.EnableCharacterLoad());
		StartTaskSerial(StageHelper.CommonTasks.LoadEnvironment(true));
		StartTaskSerial(StageHelper.CommonTasks.FinalizeChangeScene(true));
		// Called directly rather than queued, so this progress step happens while OnEnter runs,
		// before the queued tasks complete.
		NrLoadPageScreen.IncreaseProgress(2f);
		StartTaskSerial(EndLoad());
	}

	public override void OnExit()
	{
		NrTSingleton<NrAutoPath>.Instance.ClearRPPoint();
		NrTSingleton<MapManager>.Instance.ClearExtraMapInfo();
		NrTSingleton<UIManager>.Instance.CloseKeyboard();
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.EMOTICON_ACCESS_DLG);
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.CHARSELECT_ANI);
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseForm(G_ID.CHAT_RENEWAL_DLG);
		NrTSingleton<UnityForms.UIDataManager>.Instance.DeleteBundle();
	}

	protected override void OnUpdateAfterStagePrework()
	{
	}

	private IEnumerator MainStageProcess()
	{
		// Adds one loading item to the load screen; progress is raised by 1 at the end of this
		// task.
		NrLoadPageScreen.AddLoadingItemCnt(1);
		// Yields once, so the setup below runs on a later step rather than as soon as the task
		// starts.
		yield return true;
		NrTSingleton<NrTerrain>.Instance.InitTerrainInfo();
		Clean_Scenes();
		RequestUserStateIdle();
		GameObject goUserPlayState = GameObject.Find("UserPlayState");
		// Creates the UserPlayState object only when none exists, so entering the room again does
		// not add a second one.
		if (null == goUserPlayState)
		{
			GameObject gameObject = new GameObject("UserPlayState");
			gameObject.AddComponent(typeof(UserPlayState));
		}
		NrTSingleton<WhisperManager>.Instance.SendUserState(0);
		ChatRenewal_DLG chatRenewal_DLG = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.CHAT_RENEWAL_DLG) as ChatRenewal_DLG;
		if (chatRenewal_DLG != null)
		{
			chatRenewal_DLG.Change_ChatMode();
		}
		// Records the wedding room as the player character's current map.
		NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kCharMapInfo.MapUnique = CWeddingRoom.WEDDING_ROOM_MAP_UNIQUE;
		NrLoadPageScreen.IncreaseProgress(1f);
	}

	private void BeforeMapLoad()
	{
		// The map info lookup and loader creation happen only when loading the map resource
		// returns true.
		if (NrTSingleton<MapManager>.Instance.LoadCurrentMapResource(CWeddingRoom.WEDDING_ROOM_MAP_IDX, this))
		{
			MAP_INFO mapInfo = NrTSingleton<NrBaseTableManager>.Instance.GetMapInfo(CWeddingRoom.WEDDING_ROOM_MAP_IDX.ToString());
			if (mapInfo != null)
			{
				m_MapLoader = new StageHelper.MapLoader(this, mapInfo);
			}
		}
	}

	private void RequestUserStateIdle()
	{
		PROTOCOL.GAME.GS_LOAD_COMPLETED_REQ gS_LOAD_COMPLETED_REQ = new PROTOCOL.GAME.GS_LOAD_COMPLETED_REQ();
		gS_LOAD_COMPLETED_REQ.Status = 2L;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_LOAD_COMPLETED_REQ, gS_LOAD_COMPLETED_REQ);
	}

	private IEnumerator EndLoad()
	{
		yield return true;
		if (NmMainFrameWork.loginCamera != null)
		{
			NmMainFrameWork.loginCamera.gameObject.SetActive(false);
		}
		// Closes all forms except the friend window, then opens the chat, minimap and wedding-room
		// forms.
		NrTSingleton<UnityForms.FormsManager>.Instance.CloseAllExcepts(G_ID.FRIEND_WINDOW_DLG);
		NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.CHAT_MOBILE_DLG);
		NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.MINIMAP_DLG);
		NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.CHAT_RENEWAL_DLG);
		NrTSingleton<UnityForms.FormsManager>.Instance.ShowForm(G_ID.WEDROOM_MAIN_DLG);
		yield return true;
	}

	private void Clean_Scenes()
	{
		TsSceneSwitcher.Instance.ClearAllScene();
		TsSceneSwitcher.Instance.Switch(TsSceneSwitcher.ESceneType.WeddingRoom);
		TsSceneSwitcher.Instance.CollectAllMapGameObjects(TsSceneSwitcher.ESceneType.WeddingRoom, true);
		GameObject tSRootSceneGo = TsSceneSwitcher.Instance._GetBundle_RootSceneGO(TsSceneSwitcher.ESceneType.WeddingRoom);
		if (tSRootSceneGo != null)
		{
			NkUtil.RemoveAudioListener(tSRootSceneGo, false);
			// Puts every terrain found under the wedding-room root scene object on the TERRAIN
			// layer.
			Terrain[] componentsInChildren = tSRootSceneGo.GetComponentsInChildren<Terrain>();
			foreach (Terrain terrain in componentsInChildren)
			{
				if (terrain != null)
				{
					terrain.gameObject.layer = (int)TsLayer.TERRAIN;
				}
			}
		}
	}
}
