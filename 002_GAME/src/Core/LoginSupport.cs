using UnityEngine;

/// <summary>Login with the key saved on the device (mobile auth).</summary>
public class NrMobileAuthSystem : NrTSingleton<NrMobileAuthSystem>
{
	public class AuthInfo
	{
		/// <summary>Logs in through the login message; the saved key goes with it.</summary>
		public void RequestLogin()
		{
			GameMessage.MsgHandler.Handle("RequestLogin");
		}

		public void DeleteAuthInfo()
		{
			PlayerPrefs.DeleteKey(NrPrefsKey.PLAYER_PREFS_MOBILEAUTHKEY);
		}
	}

	private readonly AuthInfo m_kAuth = new AuthInfo();

	private NrMobileAuthSystem()
	{
	}

	public AuthInfo Auth
	{
		get { return m_kAuth; }
	}
}

/// <summary>
/// Logs in again by itself after the connection drops, once a login has succeeded (SetActivity).
/// Relogin starts it: the connection is made again and the server's encrypt key continues it.
/// </summary>
public class NkAutoRelogin : NrTSingleton<NkAutoRelogin>
{
	private bool m_bActivity;
	private bool m_bWaitingEncryptKey;

	private NkAutoRelogin()
	{
	}

	public void SetActivity(bool bActivity)
	{
		m_bActivity = bActivity;
	}

	public bool IsWaitingEncryptKey()
	{
		return m_bWaitingEncryptKey;
	}

	/// <summary>The connection has dropped: false when auto relogin is off (the game goes back to login).</summary>
	public bool Relogin()
	{
		if (!m_bActivity)
		{
			return false;
		}
		m_bWaitingEncryptKey = GameMessage.MsgHandler.Handle("RequestLogin");
		return m_bWaitingEncryptKey;
	}

	public void OnReceivedEncryptKey()
	{
		m_bWaitingEncryptKey = false;
		GameMessage.MsgHandler.Handle("Req_CLIENT_VERIFY_REQ");
	}

	public void OnReloginSuccessed()
	{
		m_bWaitingEncryptKey = false;
	}

	public void OnReloginFailed()
	{
		m_bWaitingEncryptKey = false;
		m_bActivity = false;
		NrTSingleton<NrMainSystem>.Instance.ReLogin(true);
	}
}

/// <summary>A move to another world server: after the new server's encrypt key the client verifies again.</summary>
public class CMovingServer : NrTSingleton<CMovingServer>
{
	private bool m_bMovingWorld;

	private CMovingServer()
	{
	}

	public bool IsMovingWorld()
	{
		return m_bMovingWorld;
	}

	/// <summary>Connects to the world server at the address; its encrypt key then goes to OnReceivedEncryptKey.</summary>
	public bool MoveWorld(string strIP, int iPort)
	{
		m_bMovingWorld = GameMessage.MsgHandler.Handle("RequestWorldLogin", strIP, iPort);
		return m_bMovingWorld;
	}

	public void OnReceivedEncryptKey()
	{
		m_bMovingWorld = false;
		GameMessage.MsgHandler.Handle("Req_CLIENT_VERIFY_REQ");
	}
}

/// <summary>The camera work of cut scenes; this host has no camera to move.</summary>
public class NkCutScene_Camera_Manager : NrTSingleton<NkCutScene_Camera_Manager>
{
	private NkCutScene_Camera_Manager()
	{
	}

	public void ReadCutScneData(string strCode, int iStep, GAME.eCharAnimationType eSoundActionType, int iParam1, int iParam2, bool bPlay)
	{
	}
}
