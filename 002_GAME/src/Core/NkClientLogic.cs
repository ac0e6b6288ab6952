using System.Collections.Generic;
using Teldetec.Framework.Stage;
using UnityEngine;

/// <summary>
/// The client's running state between the packet handlers and the UI: sign-in platform, warps,
/// one-time web keys, lobby-first flag and what the local character may do now.
/// </summary>
public class NkClientLogic : NrTSingleton<NkClientLogic>
{
	public enum GOTO_MODE
	{
		EM_200_LOGIN_KR = 200
	}

	public SERVICE.eAuthPlatformType AuthPlatformType = SERVICE.eAuthPlatformType.NONE;
	// True while a platform account link is being signed in.
	public bool PlatformLinking;
	// Whether the "resources downloading" message may show.
	public bool showDown = true;
	private bool m_bNPCTalk;
	private bool m_bWarp;
	private bool m_bCanOpenTicket = true;
	// No character data here marks the tutorial as running, so it counts as done.
	private bool m_bTutorialEnd = true;
	private readonly Dictionary<int, string> m_kOTPAuthKeys = new Dictionary<int, string>();

	private NkClientLogic()
	{
	}

	public int GetAuthPlatformType()
	{
		return (int)AuthPlatformType;
	}

	// The device platform as the engine names it.
	public int GetPlayerPlatformType()
	{
		return (int)Application.platform;
	}

	// The store this build sells through (the billing type).
	public int GetStoreType()
	{
		return (int)BillingManager.eBillingType;
	}

	public void SetGuestLogin(bool bGuest)
	{
	}

	public void SetGameWorld(bool bGameWorld)
	{
	}

	public void SetLoginGameServer(bool bLogin)
	{
	}

	public void SetReadyResponse(bool bReady)
	{
	}

	public void SetServerTickCount(long lTickCount)
	{
	}

	public void SetNPCTalkState(bool bTalk)
	{
		m_bNPCTalk = bTalk;
	}

	/// <summary>The character picked on the map: an NPC with a menu opens its talk window.</summary>
	public void SetPickChar(NrCharBase kChar)
	{
		if (kChar == null || NrTSingleton<CNpcUIManager>.Instance.GetNpcUI(kChar.GetCharKind()) == null)
		{
			return;
		}
		NpcTalkUI_DLG kTalk = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.NPC_TALK_DLG) as NpcTalkUI_DLG;
		if (kTalk != null)
		{
			kTalk.SetNpcID(kChar.GetCharKind(), kChar.GetCharUnique());
		}
	}

	public void SetWarp(bool bWarp)
	{
		m_bWarp = bWarp;
	}

	public void SetWarp(bool bWarp, int iGateIndex, int iMapIndex)
	{
		m_bWarp = bWarp;
	}

	public void SetWarpGateIndex(int iGateIndex)
	{
	}

	/// <summary>Asks the server to move the character by gate (0: the world gate).</summary>
	public void CharWarpRequest(int iGateIndex)
	{
		GameMessage.MsgHandler.Handle("CharWarpRequest", iGateIndex);
	}

	/// <summary>The character may move: no warp or NPC talk going on and the stage has loaded.</summary>
	public bool IsMovable()
	{
		return !m_bWarp && !m_bNPCTalk && StageSystem.IsStable;
	}

	public bool IsWeddingRoom()
	{
		return Scene.CurScene == Scene.Type.WEDDING_ROOM;
	}

	public bool IsWorldScene()
	{
		return Scene.CurScene == Scene.Type.WORLD || Scene.CurScene == Scene.Type.WORLDPVP;
	}

	public bool IsEffectEnable()
	{
		return !NrTSingleton<NkEffectManager>.Instance.DontMakeEffect;
	}

	public bool IsTutorialEnd()
	{
		return m_bTutorialEnd;
	}

	/// <summary>True once after a character has been set to see the lobby first (the flag is used up).</summary>
	public bool isLobbyFist()
	{
		NrMyCharInfo kMyChar = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyChar == null)
		{
			return false;
		}
		string strKey = NrPrefsKey.IS_LOBBY_FIRST + kMyChar.m_PersonID;
		if (PlayerPrefs.GetString(strKey) != "true")
		{
			return false;
		}
		PlayerPrefs.SetString(strKey, "false");
		return true;
	}

	public void Request_LobbyEffect()
	{
		GameMessage.MsgHandler.Handle("Request_LobbyEffect");
	}

	/// <summary>
	/// Every map's resources are on this host, so nothing needs downloading and the caller may go
	/// on.
	/// </summary>
	public bool ShowDownLoadUI(int iType, int iMapIndex)
	{
		return true;
	}

	public void SetCanOpenTicket(bool bCan)
	{
		m_bCanOpenTicket = bCan;
	}

	public bool GetCanOpenTicket()
	{
		return m_bCanOpenTicket;
	}

	/// <summary>Marks that the stage in between (formation before a battle) is to be dropped on return.</summary>
	public void SetClearMiddleStage()
	{
	}

	/// <summary>In the editor, swaps the effect's materials to shaders found by the same names.</summary>
	public void SetEditorShaderConvert(ref GameObject goEffect)
	{
		if (goEffect == null)
		{
			return;
		}
		foreach (Renderer kRenderer in goEffect.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material kMaterial in kRenderer.sharedMaterials)
			{
				if (kMaterial != null && kMaterial.shader != null)
				{
					kMaterial.shader = Shader.Find(kMaterial.shader.name);
				}
			}
		}
	}

	/// <summary>Asks for the one-time key of this request type (entering the lobby asks for ENTER's).</summary>
	public void SetOTPRequestInfo(SERVICE.eOTPRequestType eType)
	{
		RequestOTPAuthKey(eType);
	}

	/// <summary>Asks the world server for a one-time key; WS_OTPAUTH_ACK brings it to SetOTPAuthKey.</summary>
	public void RequestOTPAuthKey(SERVICE.eOTPRequestType eType)
	{
		GameMessage.MsgHandler.Handle("RequestOTPAuthKey", (int)eType);
	}

	public void SetOTPAuthKey(int iRequestType, string strKey)
	{
		m_kOTPAuthKeys[iRequestType] = strKey;
	}
}
