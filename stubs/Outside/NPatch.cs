// Stands in for the NPatch patch launcher (NPatch.Launcher with its tasks and status, NPatch.Logger,
// NPatchLauncherBehaviour, LauncherHandler). There is no patch server: the patch list is always
// empty, so nothing is downloaded or installed. The handler's start check still runs every frame
// until it answers: RETURN goes on (the patch ends without error), WAIT asks again next frame and
// EXIT ends the patch with an error.
using UnityEngine;

namespace NPatch
{
	public class Launcher
	{
		public class Task
		{
			public enum TaskResult
			{
				RETURN,
				WAIT,
				EXIT
			}
		}

		/// <summary>
		/// Sizes in bytes of the whole patch and of the current task; all stay 0 with an empty
		/// patch list.
		/// </summary>
		public class Status
		{
			public long totalSize;
			public long totalProcessedSize;
			public long totalDownloadSize;
			public long taskSize;
			public long taskProcessedSize;
			public long packInstallSize;
			public string taskStatus = string.Empty;
		}

		private const string PREFS_PATCH_LEVEL = "NPatch.LocalPatchLevel";

		private static Launcher s_kInstance;

		public Status _status = new Status();

		private bool m_bRunning;
		private bool m_bFullPatchLevel;

		public static Launcher Instance
		{
			get
			{
				if (s_kInstance == null)
				{
					s_kInstance = new Launcher();
				}
				return s_kInstance;
			}
		}

		public bool IsRunning
		{
			get { return m_bRunning; }
		}

		/// <summary>True while the whole game is being patched rather than the added content.</summary>
		public bool IsFullPatchLevel
		{
			get { return m_bFullPatchLevel; }
		}

		/// <summary>
		/// The highest content level there is. With no patch server the only content is what ships
		/// with the game: level 1.
		/// </summary>
		public int PatchLevelMax
		{
			get { return 1; }
		}

		/// <summary>The content level on the device, as last saved; the shipped content until then.</summary>
		public int LocalPatchLevel
		{
			get { return PlayerPrefs.GetInt(PREFS_PATCH_LEVEL, PatchLevelMax); }
		}

		public void SavePatchLevel(int iPatchLevel)
		{
			PlayerPrefs.SetInt(PREFS_PATCH_LEVEL, iPatchLevel);
			PlayerPrefs.Save();
		}

		public bool IsPatchLevelMax()
		{
			return LocalPatchLevel >= PatchLevelMax;
		}

		internal void Begin(bool bFullPatch)
		{
			_status = new Status();
			m_bFullPatchLevel = bFullPatch;
			m_bRunning = true;
		}

		internal void End()
		{
			m_bRunning = false;
		}
	}

	public static class Logger
	{
		public static void WriteLog(string strLog)
		{
			Debug.Log("[NPatch] " + strLog);
		}
	}
}

/// <summary>
/// The game's side of the launcher: it picks the download root, confirms the start and hears about
/// each pack.
/// </summary>
public class LauncherHandler
{
	public virtual void SetEdgeURL(ref string url_root)
	{
	}

	public virtual NPatch.Launcher.Task.TaskResult OnCheckStart()
	{
		return NPatch.Launcher.Task.TaskResult.RETURN;
	}

	public virtual void OnStartDownloadPack(string fileName, int order, bool isOverSize = false)
	{
	}

	public virtual void OnStartInstallPack(string fileName, int order)
	{
	}

	public virtual void OnEndPrepack()
	{
	}
}

/// <summary>
/// Runs one patch: PatchStart begins it, each Update asks the handler's start check until it
/// answers, then the (empty) patch ends.
/// </summary>
public class NPatchLauncherBehaviour : MonoBehaviour
{
	private static NPatchLauncherBehaviour s_kInstance;

	private LauncherHandler m_kHandler;
	private string m_strUrlRoot = string.Empty;
	private bool m_bUrlSet;
	private bool m_bFinish;
	private string m_strError = string.Empty;
	private int m_iErrorLevel;

	public static NPatchLauncherBehaviour Instance
	{
		get { return s_kInstance; }
	}

	public bool IsFinish
	{
		get { return m_bFinish; }
	}

	/// <summary>Empty when the patch ended well.</summary>
	public string ErrorString
	{
		get { return m_strError; }
	}

	public int ErrorLevel
	{
		get { return m_iErrorLevel; }
	}

	/// <summary>
	/// bFullPatch patches the whole game instead of the added content; bRepair and strPackName
	/// choose a repair run or a single pack, which an empty patch list makes no different.
	/// </summary>
	public static void PatchStart(string strLocalPath, string strUrlRoot, LauncherHandler kHandler, bool bFullPatch, int iResourceVersion, bool bRepair, string strPackName)
	{
		if (s_kInstance == null)
		{
			GameObject kGo = new GameObject("NPatchLauncher");
			Object.DontDestroyOnLoad(kGo);
			s_kInstance = kGo.AddComponent<NPatchLauncherBehaviour>();
		}
		s_kInstance.Begin(strLocalPath, strUrlRoot, kHandler, bFullPatch, iResourceVersion);
	}

	private void Begin(string strLocalPath, string strUrlRoot, LauncherHandler kHandler, bool bFullPatch, int iResourceVersion)
	{
		m_kHandler = kHandler;
		m_strUrlRoot = strUrlRoot;
		m_bFinish = false;
		m_strError = string.Empty;
		m_iErrorLevel = 0;
		m_bUrlSet = false;
		NPatch.Launcher.Instance.Begin(bFullPatch);
		NPatch.Logger.WriteLog(string.Format("Patch start : {0} version {1}", strLocalPath, iResourceVersion));
	}

	private void Update()
	{
		if (m_bFinish || !NPatch.Launcher.Instance.IsRunning)
		{
			return;
		}

		// First the handler picks the root the patch list would come from.
		if (!m_bUrlSet)
		{
			m_bUrlSet = true;
			if (m_kHandler != null)
			{
				m_kHandler.SetEdgeURL(ref m_strUrlRoot);
			}
			NPatch.Logger.WriteLog("Patch list root : " + m_strUrlRoot);
		}

		NPatch.Launcher.Task.TaskResult eResult = (m_kHandler == null) ? NPatch.Launcher.Task.TaskResult.RETURN : m_kHandler.OnCheckStart();
		if (eResult == NPatch.Launcher.Task.TaskResult.WAIT)
		{
			return;
		}

		if (eResult == NPatch.Launcher.Task.TaskResult.EXIT)
		{
			Finish("Patch stopped at the start check", 1);
			return;
		}

		// The patch list is empty: no pack to download or install.
		if (m_kHandler != null)
		{
			m_kHandler.OnEndPrepack();
		}
		Finish(string.Empty, 0);
	}

	private void Finish(string strError, int iErrorLevel)
	{
		m_strError = strError;
		m_iErrorLevel = iErrorLevel;
		m_bFinish = true;
		NPatch.Launcher.Instance.End();
		NPatch.Logger.WriteLog(strError.Length == 0 ? "Patch end" : strError);
	}
}
