using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>Result codes the servers send that the client checks by name.</summary>
public static class NrErrorCode
{
	public const int SUCCESS = 0;
}

public enum MsgResult
{
	ERR_SUCCESS = 0,
	Marriage_Present_none_received_DATE = 1,
	Marriage_Present_none_received_DATE_IS_NOT = 2
}

public enum NextError
{
	NX_WORLD_LOGGEDIN = 1,
	NX_NAME_CHECK_ERROR = 2
}

public static class GlobalDefine
{
	// What NrCharKindInfoManager.GetLegendType answers: 0 an ordinary soldier, above 0 legend kinds.
	public enum eLegendCardType
	{
		Normal = 0,
		Legend = 1,
		Immortal = 2
	}
}

public static class NmAnimationBlendingHelper
{
	public const float DEFAULT_BLENDING_TIME = 0.3f;
}

/// <summary>Times a block (using ... { }) and logs how long it took.</summary>
public static class Ts
{
	public class ScopeProfile : IDisposable
	{
		private readonly string m_strName;
		private readonly Stopwatch m_kWatch = Stopwatch.StartNew();

		public ScopeProfile(string strName)
		{
			m_strName = strName;
		}

		public void Dispose()
		{
			m_kWatch.Stop();
			TsLog.Log("[Profile] {0}: {1} ms", m_strName, m_kWatch.Elapsed.TotalMilliseconds);
		}
	}
}

/// <summary>Where the patched files are cached (the engine's own cache is not used with the custom one).</summary>
public static class TsCaching
{
	public static bool useCustomCacheOnly;

	public static void InitiailzeCustomCaching(string strWebPath, string strCachePath)
	{
	}
}

/// <summary>Client error reports; with no collector server here they go to the file log.</summary>
public static class ErrorCollectorManager
{
	public static void SendLogMessage(string strMessage)
	{
		UnityEngine.Debug.LogError(strMessage);
		TsPlatform.FileLog("[ErrorCollector] " + strMessage);
	}
}

/// <summary>Device and client state report sent once logged in to a world.</summary>
public static class Util
{
	public static class Json
	{
		public static class TroubleShooting
		{
			public static void Send()
			{
				ErrorCollectorManager.SendLogMessage(string.Format("TroubleShooting device={0} os={1} memory={2}MB", SystemInfo.deviceModel, SystemInfo.operatingSystem, NrTSingleton<NrMainSystem>.Instance.AppMemory));
			}
		}
	}
}

/// <summary>Lines for the in-game debug console.</summary>
public class NrDebugConsole : NrTSingleton<NrDebugConsole>
{
	private readonly List<string> m_kLines = new List<string>();

	private NrDebugConsole()
	{
	}

	public void Print(string strLine)
	{
		m_kLines.Add(strLine);
		UnityEngine.Debug.Log(strLine);
	}
}

/// <summary>The client's log lines (bShow: also shown to the player as a system line).</summary>
public class NrLogSystem : NrTSingleton<NrLogSystem>
{
	private readonly List<string> m_kLines = new List<string>();

	private NrLogSystem()
	{
	}

	public void AddString(string strLine, bool bShow)
	{
		m_kLines.Add(strLine);
		if (bShow)
		{
			UnityEngine.Debug.LogWarning(strLine);
		}
	}
}

/// <summary>Local (device) notifications by kind, with the time they are due (0: cancelled).</summary>
public class NkLocalPushManager : NrTSingleton<NkLocalPushManager>
{
	private readonly Dictionary<GAME.eLOCAL_PUSH_TYPE, long> m_kPushes = new Dictionary<GAME.eLOCAL_PUSH_TYPE, long>();

	private NkLocalPushManager()
	{
	}

	public void SetPush(GAME.eLOCAL_PUSH_TYPE eType, long lTime)
	{
		if (lTime == 0L)
		{
			m_kPushes.Remove(eType);
		}
		else
		{
			m_kPushes[eType] = lTime;
		}
	}
}

/// <summary>The ground: heights come from the loaded terrain; with no terrain the ground is at 0.</summary>
public class NrTerrain : NrTSingleton<NrTerrain>
{
	private Terrain m_kTerrain;

	private NrTerrain()
	{
	}

	/// <summary>Finds the terrain of the scene that has just been loaded.</summary>
	public void InitTerrainInfo()
	{
		m_kTerrain = null;
		GameObject goRoot = TsSceneSwitcher.Instance._GetBundle_RootSceneGO(TsSceneSwitcher.Instance.CurrentSceneType);
		if (goRoot != null)
		{
			m_kTerrain = goRoot.GetComponentInChildren<Terrain>();
		}
	}

	public Vector3 GetWorldHeight(Vector3 vPos)
	{
		float fHeight = m_kTerrain == null ? 0f : m_kTerrain.transform.position.y;
		return new Vector3(vPos.x, fHeight, vPos.z);
	}
}

/// <summary>The auto-move path of the local character.</summary>
public class NrAutoPath : NrTSingleton<NrAutoPath>
{
	private readonly List<Vector3> m_kRPPoints = new List<Vector3>();

	private NrAutoPath()
	{
	}

	public void ClearRPPoint()
	{
		m_kRPPoints.Clear();
	}

	public void ResetData()
	{
		m_kRPPoints.Clear();
	}
}

/// <summary>A component that keeps its object on the ground while it moves.</summary>
public class TsPositionFollowerTerrain : MonoBehaviour
{
	private void LateUpdate()
	{
		transform.position = NrTSingleton<NrTerrain>.Instance.GetWorldHeight(transform.position);
	}
}

/// <summary>Turns its object to face the target.</summary>
public class FX_BB_MakeBillboard : MonoBehaviour
{
	public Transform target;

	private void LateUpdate()
	{
		if (target != null)
		{
			transform.rotation = target.rotation;
		}
	}
}

/// <summary>The character camera: its mode (1-4 as the server's camera packets give) moves it to a point over a time.</summary>
public class maxCamera : MonoBehaviour
{
	private int m_iMode;
	private Vector3 m_vTarget;
	private float m_fTime;

	public int Mode
	{
		get { return m_iMode; }
	}

	public void SetCameraMode(int iMode, Vector3 vTarget, float fTime)
	{
		m_iMode = iMode;
		m_vTarget = vTarget;
		m_fTime = fTime;
		if (fTime <= 0f)
		{
			transform.position = vTarget;
		}
	}

	private void Update()
	{
		if (m_fTime > 0f)
		{
			transform.position = Vector3.Lerp(transform.position, m_vTarget, Time.deltaTime / m_fTime);
			m_fTime -= Time.deltaTime;
		}
	}
}

/// <summary>Kept on the "UserPlayState" object the stages make once; it lives through scene changes.</summary>
public class UserPlayState : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
}
