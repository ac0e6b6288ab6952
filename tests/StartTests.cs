/*
 * Checks startup and the stage system. Run for a few engine frames, the main framework object
 * enters the system-check stage with the packet handlers registered. Stage moves, pushes and pops
 * take effect only at the next StageSystem.Update. Serial tasks run one at a time while parallel
 * ones advance every update, and the stage's own update waits until no task is left.
 * RecordingStage writes each callback to a shared list, and the tests compare that list with the
 * expected order.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Teldetec.Framework.Stage;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Points PlayerPrefs and persistent data at a temp folder, so the files written at start land
	/// there; it is internal so other tests can call it.
	/// </summary>
	internal static void UseTempFolders()
	{
		string strDir = Path.Combine(Path.GetTempPath(), "StartTests");
		Directory.CreateDirectory(strDir);
		PlayerPrefs.FilePath = Path.Combine(strDir, "PlayerPrefs.txt");
		Application.persistentDataPath = strDir;
	}

	[Fact]
	public void TheStartObjectEntersTheFirstStage()
	{
		UseTempFolders();
		// StageSystem is static, so stages left by other tests are cleared first.
		StageSystem.Clear();
		GameObject goMain = new GameObject("NmMainFrameWork");
		goMain.AddComponent<NmMainFrameWork>();
		// Five frames of 0.03 s let the framework reach its first stage.
		for (int i = 0; i < 5; i++)
		{
			EngineHost.Frame(0.03f);
		}
		Assert.Same(goMain.GetComponent<NmMainFrameWork>(), NmMainFrameWork.GetMainFrameWork());
		Assert.Equal(Scene.Type.SYSTEMCHECK, Scene.CurScene);
		Assert.IsType<StageSystemCheck>(StageSystem.CurrentStage);
		Assert.True(PROTOCOL.NrReceiveGame.m_kDicReceivePacketFunction.Count > 0);
		Object.DestroyImmediate(goMain);
	}

	private class RecordingStage : AStage
	{
		public readonly List<string> Log;
		private readonly Scene.Type m_eType;

		public RecordingStage(Scene.Type eType, List<string> kLog)
		{
			m_eType = eType;
			Log = kLog;
		}

		public override Scene.Type SceneType()
		{
			return m_eType;
		}

		public override void OnPrepareSceneChange()
		{
			Log.Add("prepare " + m_eType);
		}

		public override void OnEnter()
		{
			Log.Add("enter " + m_eType);
			// Entering sets the current scene type, which the stage test reads back through
			// Scene.PreScene after a push.
			Scene.ChangeSceneType(m_eType);
		}

		public override void OnExit()
		{
			Log.Add("exit " + m_eType);
		}

		protected override void OnUpdateAfterStagePrework()
		{
			Log.Add("update " + m_eType);
		}

		/// <summary>
		/// Exposes the protected task starters: a serial task waits for the serial tasks queued
		/// before it, while a parallel one runs alongside them.
		/// </summary>
		public void Queue(IEnumerator kTask, bool bSerial)
		{
			if (bSerial)
			{
				StartTaskSerial(kTask);
			}
			else
			{
				StartTaskPararell(kTask);
			}
		}
	}

	[Fact]
	public void StageChangesWaitForTheNextUpdateAndPopReentersTheStageBelow()
	{
		StageSystem.Clear();
		List<string> kLog = new List<string>();
		RecordingStage kLogin = new RecordingStage(Scene.Type.LOGIN, kLog);
		RecordingStage kLobby = new RecordingStage(Scene.Type.LOBBY, kLog);
		StageSystem.MoveStage(kLogin);
		// MoveStage only reserves the change; no callback runs until Update.
		Assert.Empty(kLog);
		StageSystem.Update();
		StageSystem.PushStage(kLobby);
		StageSystem.Update();
		Assert.Equal(Scene.Type.LOGIN, Scene.PreScene);
		StageSystem.ReservePopStage();
		StageSystem.Update();
		// The pop exits LOBBY and runs prepare and enter on LOGIN again, so the stage below is
		// re-entered rather than resumed.
		Assert.Equal(new[] { "prepare LOGIN", "enter LOGIN", "update LOGIN", "exit LOGIN", "prepare LOBBY", "enter LOBBY", "update LOBBY", "exit LOBBY", "prepare LOGIN", "enter LOGIN", "update LOGIN" }, kLog);
		Assert.Same(kLogin, StageSystem.CurrentStage);
		// Nothing below the last stage: a pop leaves it in place.
		StageSystem.ReservePopStage();
		StageSystem.Update();
		Assert.Same(kLogin, StageSystem.CurrentStage);
	}

	private static IEnumerator Steps(List<string> kLog, string strName, int iSteps)
	{
		for (int i = 0; i < iSteps; i++)
		{
			kLog.Add(strName + i);
			// Each yield ends one step, and the task resumes here on the next update.
			yield return true;
		}
	}

	private static IEnumerator WithNested(List<string> kLog)
	{
		kLog.Add("outer");
		// Yielding an enumerator runs it as a nested task: its first step runs in the same update,
		// and outer resumes only after its last step.
		yield return Steps(kLog, "inner", 2);
		kLog.Add("outer-end");
	}

	[Fact]
	public void SerialTasksRunInTurnAndTheStageUpdatesOnlyAfterThem()
	{
		StageSystem.Clear();
		List<string> kLog = new List<string>();
		RecordingStage kStage = new RecordingStage(Scene.Type.LOBBY, kLog);
		kStage.Queue(WithNested(kLog), true);
		kStage.Queue(Steps(kLog, "b", 1), true);
		kStage.Queue(Steps(kLog, "p", 3), false);
		for (int i = 0; i < 4; i++)
		{
			kLog.Add("frame");
			kStage.Update();
		}
		// Trace: update 1 runs outer, inner0 and p0; update 2 runs inner1 and p1; update 3
		// finishes outer and runs b0 and p2; only update 4, with no task left, calls the stage's
		// own update.
		Assert.Equal(new[] { "frame", "outer", "inner0", "p0", "frame", "inner1", "p1", "frame", "outer-end", "b0", "p2", "frame", "update LOBBY" }, kLog);
	}
}
