using System;
using Teldetec.Framework.Stage;
using UnityEngine;

/// <summary>
/// The battle-side calls of the main system: the server's battle stop and the escape-key (quit
/// battle) prompt; nothing reads them back.
/// </summary>
public class NrMainCore
{
	public void BattleTimeStop(bool bStop)
	{
	}

	public void EscGame_Cancle()
	{
	}
}

/// <summary>
/// The running game's state: relogin, the world server to join, memory and quitting.
/// </summary>
public class NrMainSystem : NrTSingleton<NrMainSystem>
{
	private const string LATEST_PERSONID_KEY = "LATEST_PERSONID";

	public bool m_ReLogin;
	// Show the login background when the login stage is entered again.
	public bool m_Login_BG;
	public string m_strWorldServerIP = string.Empty;
	public int m_nWorldServerPort;
	public int m_nWorldServerPingCount;
	public bool m_bIsBilling;
	public float WorldEnterTime;

	private readonly NrMainCore m_kMainCore = new NrMainCore();

	private NrMainSystem()
	{
	}

	/// <summary>Memory (MB) the process uses.</summary>
	public long AppMemory
	{
		get { return System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / (1024 * 1024); }
	}

	public NrMainCore GetMainCore()
	{
		return m_kMainCore;
	}

	/// <summary>Back to the login stage (bDisconnect: the game server connection is dropped first).</summary>
	public void ReLogin()
	{
		ReLogin(true);
	}

	public void ReLogin(bool bDisconnect)
	{
		if (bDisconnect)
		{
			PROTOCOL.BaseNet_Game.GetInstance().Quit();
		}
		m_ReLogin = true;
		GameMessage.Private.FacadeHandler.MoveStage(Scene.Type.LOGIN);
	}

	/// <summary>On a relogin the login camera is turned back on.</summary>
	public static void CheckAndSetReLoginMainCamera()
	{
		if (NrTSingleton<NrMainSystem>.Instance.m_ReLogin && NmMainFrameWork.loginCamera != null)
		{
			NmMainFrameWork.loginCamera.gameObject.SetActive(true);
		}
	}

	public void SetLatestPersonID(string strPersonID)
	{
		PlayerPrefs.SetString(LATEST_PERSONID_KEY, strPersonID);
	}

	public long GetLatestPersonID()
	{
		long lPersonID;
		return long.TryParse(PlayerPrefs.GetString(LATEST_PERSONID_KEY), out lPersonID) ? lPersonID : 0L;
	}

	public void Alert(string strMessage)
	{
		TsLog.LogError("Alert: {0}", strMessage);
	}

	public void CleanUpImmediate()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	/// <summary>Ends the game (bRestart: goes back to login instead).</summary>
	public void QuitGame(bool bRestart = false)
	{
		if (bRestart)
		{
			ReLogin(true);
			return;
		}
		Application.Quit();
	}
}
