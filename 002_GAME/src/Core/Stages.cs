using System.Collections;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

/// <summary>
/// The first stage: readies the analytics object and runs the patch check, on a phone once the
/// device's permissions are granted. When the patch has ended, the download dialog's start button
/// moves on to login.
/// </summary>
public class StageSystemCheck : AStage
{
	public static GameObject pkGoOminiata;

	public override Scene.Type SceneType()
	{
		return Scene.Type.SYSTEMCHECK;
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
		if (pkGoOminiata == null)
		{
			pkGoOminiata = new GameObject("OmniataManager");
			pkGoOminiata.AddComponent<omniata.OmniataComponent>();
			Object.DontDestroyOnLoad(pkGoOminiata);
		}
		if (NrTSingleton<NrPlatform>.Instance.IsMobile)
		{
			PermissionCheckManager.Instance.PermissionCheckStart();
		}
		StartTaskSerial(StartPatch());
	}

	private IEnumerator StartPatch()
	{
		while (NrTSingleton<NrPlatform>.Instance.IsMobile && !PermissionCheckManager.Instance.IsPermissionCheck())
		{
			yield return null;
		}
		StageNPatchManager kPatch = NrTSingleton<StageNPatchManager>.Instance;
		kPatch.Init(SceneType());
		kPatch.Start();
	}

	protected override void OnUpdateAfterStagePrework()
	{
		NrTSingleton<StageNPatchManager>.Instance.Update();
	}
}

/// <summary>The login stage: the sign-in platform dialog opens; signing in goes on from it.</summary>
public class StageLogin : AStage
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.LOGIN;
	}

	public override void OnPrepareSceneChange()
	{
		NrLoadPageScreen.DecideLoadingType(Scene.CurScene, SceneType());
		ResetCoTasks();
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MOBILE_NEW_DOWNLOAD);
		NrMainSystem.CheckAndSetReLoginMainCamera();
		NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.LOGIN_SELECT_PLATFORM);
	}

	public override void OnExit()
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.LOGIN_SELECT_PLATFORM);
	}
}

/// <summary>
/// Between the character list and the game server: the chosen character's connection is asked for
/// (WS_CHARLIST_ACK); the game server's session answer then moves on to the lobby.
/// </summary>
public class StageSelectAvatar : AStage
{
	public override Scene.Type SceneType()
	{
		return Scene.Type.STAGE_SELECT_AVATAR;
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
	}
}

/// <summary>The world stage's shared state, set by the packet handlers.</summary>
public class StageWorld : AStage
{
	// The formation mode the next battle batch opens in.
	public static eSOLDIER_BATCH_MODE BATCH_MODE = eSOLDIER_BATCH_MODE.MODE_NONE;
	// The mine notice to show when the world is entered again.
	public static string MINE_MESSAGE = string.Empty;
	public static GAME.ePLUNDER_MESSAGE PLUNDERMSG_TYPE;

	public override Scene.Type SceneType()
	{
		return Scene.Type.WORLD;
	}

	public override void OnEnter()
	{
		TsLog.Log("====== {0}.OnEnter", GetType().FullName);
		Scene.ChangeSceneType(SceneType());
	}
}
