using System.Collections;
using Teldetec.Framework.Stage;
using UnityEngine;

/// <summary>Loading steps the stages share.</summary>
public static class StageHelper
{
	public static class CommonTasks
	{
		// False from the start of a stage change until its loading steps have finished; dialogs wait
		// for it before they run their own updates.
		public static bool IsEndOfPrework = true;

		public static IEnumerator InitializeChangeScene()
		{
			IsEndOfPrework = false;
			NkInputManager.IsInputMode = false;
			yield return true;
		}

		public static IEnumerator FinalizeChangeScene(bool bHideLoading)
		{
			if (bHideLoading)
			{
				NrLoadPageScreen.ShowHideLoadingImg(false);
			}
			NkInputManager.IsInputMode = true;
			IsEndOfPrework = true;
			yield return true;
		}

		/// <summary>Mutes (or unmutes) every sound but the BGM while loading.</summary>
		public static IEnumerator BGMExceptMuteAudio(bool bMute)
		{
			TsAudio.SetExceptMuteAllAudio(EAudioType.BGM, bMute);
			yield return true;
		}

		public static IEnumerator MuteAudio(bool bMute)
		{
			TsAudio.SetMuteAudioType(EAudioType.BGM, bMute);
			TsAudio.RefreshAllMuteAudio();
			yield return true;
		}

		public static IEnumerator ClearAudioStack()
		{
			NrTSingleton<NkBundleCallBack>.Instance.ClearAudioBundleStack();
			yield return true;
		}

		/// <summary>The scene the stage's objects go in (no map).</summary>
		public static IEnumerator LoadEmptyMainScene()
		{
			Resources.UnloadUnusedAssets();
			yield return true;
		}

		public static IEnumerator EnableCharacterLoad()
		{
			yield return true;
		}

		public static IEnumerator LoadEnvironment(bool bLight)
		{
			yield return true;
		}

		/// <summary>
		/// Runs beside the stage until its loading has finished, then goes back to the mine the
		/// line-up or battle came from (the reserved mine status search).
		/// </summary>
		public static IEnumerator WaitGoToBattleWorld()
		{
			while (!IsEndOfPrework)
			{
				yield return true;
			}
			NrTSingleton<MineManager>.Instance.SendReserveSceneChangePacket();
		}
	}

	/// <summary>
	/// Loads a stage's map as one loading step (the map itself is drawn only). A value type: a stage
	/// resets its loader in OnPrepareSceneChange before OnEnter makes the new one.
	/// </summary>
	public struct MapLoader
	{
		public MapLoader(AStage kStage, MAP_INFO kMapInfo)
		{
		}

		public void Reset()
		{
		}

		public IEnumerator StartLoadMap()
		{
			NrLoadPageScreen.AddLoadingItemCnt(1);
			yield return true;
			NrLoadPageScreen.IncreaseProgress(1f);
		}
	}
}
