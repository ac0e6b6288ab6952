using System.Collections.Generic;
using Teldetec.Framework.Stage;
using UnityForms;

/// <summary>
/// The stage stack. Changes asked for during a frame are kept and made at the start of the next
/// Update: the stage left gets OnExit, the stage entered OnPrepareSceneChange then OnEnter.
/// </summary>
public static class StageSystem
{
	private enum ChangeKind
	{
		MOVE,
		PUSH,
		POP,
		RELOAD
	}

	private struct Change
	{
		public ChangeKind eKind;
		public AStage kStage;
	}

	private static readonly List<AStage> s_kStack = new List<AStage>();
	private static readonly Queue<Change> s_kReserved = new Queue<Change>();

	public static AStage CurrentStage
	{
		get { return s_kStack.Count == 0 ? null : s_kStack[s_kStack.Count - 1]; }
	}

	/// <summary>No change is waiting and the current stage has finished its loading steps.</summary>
	public static bool IsStable
	{
		get { return s_kReserved.Count == 0 && CurrentStage != null && CurrentStage.IsEndOfPrework; }
	}

	public static void MoveStage(AStage kStage)
	{
		Reserve(ChangeKind.MOVE, kStage);
	}

	public static void PushStage(AStage kStage)
	{
		Reserve(ChangeKind.PUSH, kStage);
	}

	public static void ReservePopStage()
	{
		Reserve(ChangeKind.POP, null);
	}

	/// <summary>Enters the current stage again.</summary>
	public static void ReloadStage()
	{
		Reserve(ChangeKind.RELOAD, null);
	}

	private static void Reserve(ChangeKind eKind, AStage kStage)
	{
		Change kChange;
		kChange.eKind = eKind;
		kChange.kStage = kStage;
		s_kReserved.Enqueue(kChange);
	}

	/// <summary>Passes a message to the current stage (see AStage.HandleMessage).</summary>
	public static void CurrentStageHandleMessage(string strMessage, params object[] arArgs)
	{
		AStage kStage = CurrentStage;
		if (kStage == null)
		{
			TsLog.LogWarning("StageSystem: no stage for message {0}", strMessage);
			return;
		}
		kStage.HandleMessage(strMessage, arArgs);
	}

	public static void Update()
	{
		while (s_kReserved.Count > 0)
		{
			ApplyChange(s_kReserved.Dequeue());
		}
		AStage kStage = CurrentStage;
		if (kStage != null)
		{
			kStage.Update();
		}
	}

	private static void ApplyChange(Change kChange)
	{
		// An adventure result kept over the change learns that the battle's scene is left.
		Battle_Adventure_ResultDlg kResultDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
		if (kResultDlg != null)
		{
			kResultDlg.IsSceneChange = true;
		}
		AStage kOld = CurrentStage;
		switch (kChange.eKind)
		{
		case ChangeKind.MOVE:
			if (kOld != null)
			{
				kOld.OnExit();
				s_kStack.RemoveAt(s_kStack.Count - 1);
			}
			Enter(kChange.kStage);
			break;
		case ChangeKind.PUSH:
			if (kOld != null)
			{
				kOld.OnExit();
			}
			Enter(kChange.kStage);
			break;
		case ChangeKind.POP:
			if (kOld == null || s_kStack.Count < 2)
			{
				TsLog.LogWarning("StageSystem: no stage to pop back to");
				return;
			}
			kOld.OnExit();
			s_kStack.RemoveAt(s_kStack.Count - 1);
			CurrentStage.OnPrepareSceneChange();
			CurrentStage.OnEnter();
			break;
		case ChangeKind.RELOAD:
			if (kOld != null)
			{
				kOld.OnPrepareSceneChange();
				kOld.OnEnter();
			}
			break;
		}
	}

	private static void Enter(AStage kStage)
	{
		s_kStack.Add(kStage);
		kStage.OnPrepareSceneChange();
		kStage.OnEnter();
	}

	/// <summary>Drops every stage and waiting change (a new start of the game).</summary>
	public static void Clear()
	{
		s_kStack.Clear();
		s_kReserved.Clear();
	}
}
