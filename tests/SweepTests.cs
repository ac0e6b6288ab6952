using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PROTOCOL;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;
using Xunit;

/// <summary>
/// Every screen and every packet handler runs from the started program, with the player's character
/// loaded as the login loads it and a battle's object present for the battle packets.
/// </summary>
public class SweepTests
{
	// Screens that need more than the logged-in program holds when they open: a running battle, a server
	// reply they are opened after, or effect art with parts that is not in the tree.
	private static readonly HashSet<string> s_kScreensNeedingMore = new HashSet<string>
	{
		"ARENA_BATTLE_CONTROL_DLG", "BATTLE_ARENA_CONTROL_TOP_DLG", "BATTLE_RESULT",
		"AGIT_PRODUCTION_DLG", "ARENA_RANK_REWARD_DLG", "ARENA_RECORD_DLG", "ARTIFACTSGUIDE_DLG", "BOXGACHA_DLG",
		"NEWBOUNTY_DLG", "EVENTLABEL_DLG",
	};

	// Handlers whose default packet names nothing the game knows (id 0), that need a screen or room the
	// server opens first, or effect art with parts.
	private static readonly HashSet<string> s_kHandlersNeedingMore = new HashSet<string>
	{
		"GS_CHARACTER_ADVENTURE_STAR_REWARD_ACK", "GS_DEMIGOD_KNIGHT_RELEASE_ACK", "GS_SOLDIER_KNIGHTS_RELEASE_ACK",
		"GS_SOLDIER_WAREHOUSE_MOVE_ACK", "GS_ITEMMALL_TRADE_ACK", "GS_KINGSWAR_CHALLENGE_ACK", "GS_CHALLENGE_RENEW_REWARD_ACK",
		"GS_ARENA_RECORD_ACK", "GS_BANNER_INFO_ACK", "GS_BATTLE_COLOSSEUM_WAIT_NFY", "GS_INFIBATTLE_MATCH_ACK",
		"GS_PLUNDER_MATCH_PLAYER_INFO_ACK", "GS_SPECIALRECRUIT_BANNER_ACK",
	};

	// Handlers that read the running battle; they are run with the battle's object present.
	private static readonly HashSet<string> s_kBattleHandlers = new HashSet<string>
	{
		"GS_BATTLE_ANGERLY_POINT_NFY", "GS_BATTLE_ANGRYPOINT_NFY", "GS_BATTLE_CHAR_POS_NFY", "GS_BATTLE_COLOSSEUM_INFO_NFY",
		"GS_BATTLE_INFO_NFY", "GS_BATTLE_MYTHRAID_PARTY_BESTDAMAGE_NFY", "GS_BATTLE_NEWCOLOSSEUM_ADDTIME_NFY",
		"GS_BATTLE_SLOW_ACK", "GS_BATTLE_SOLDIER_LIST_NFY", "GS_BF_ANGELANGERLYPOINT_NFY", "GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY",
		"GS_BF_ORDER_ACK", "GS_COLOSSEUM_SUPPORTSOL_INFO_ACK",
	};

	// Handlers that read a packet of another name.
	private static readonly Dictionary<string, string> s_kReadAs = new Dictionary<string, string>
	{
		{ "GS_CLOSE_SESSION_ACK", "CLOSE_SESSION_ACK" },
		{ "GS_KINGSWAR_BATTLE_ERASECHAR_NFY", "GS_BATTLE_KINGSWAR_ERASECHAR_NFY" },
	};

	// Records a handler always reads after its packet.
	private static readonly Dictionary<string, Type[]> s_kTrailing = new Dictionary<string, Type[]>
	{
		{ "GS_LOAD_CHAR_NFY", new[] { typeof(GAME.NEW_MAKECHAR_INFO), typeof(GAME.SUBCHAR_INFO) } },
		{ "GS_WARP_ACK", new[] { typeof(GAME.NEW_MAKECHAR_INFO) } },
		{ "GS_DEMIGOD_STATINFO_NFY", new[] { typeof(PROTOCOL.GAME.SOLDIER_STAT) } },
		{ "GS_KINGSWAR_REWARD_APPOINT_RANK_SET_ACK", new[] { typeof(PROTOCOL.KINGSWAR_REWARD_APPOINT_RANK_INFO) } },
		{ "GS_PERIOD_EVENT_ADD_NFY", new[] { typeof(PROTOCOL.PERIOD_EVENT_INFO) } },
		{ "GS_MESSAGE_NFY", new[] { typeof(PROTOCOL.GAME.MESSAGE_HEADER), typeof(PROTOCOL.GAME.MESSAGE_TEST) } },
		{ "GS_ITEMMALL_FREE_TRADE_ACK", new[] { typeof(GAME.SOLDIER_TOTAL_INFO) } },
		{ "GS_SOLDIER_KNIGHTS_SET_ACK", new[] { typeof(GAME.SOLDIER_SIMPLE_KNIGHTS_INFO) } },
		{ "GS_DEMIGOD_ALCHEMY_ACK", new[] { typeof(GAME.SOLDIER_TOTAL_INFO), typeof(GAME.SOLDIER_SUBDATA) } },
	};

	private static int Dispatch(int nType, byte[] arBody)
	{
		PROTOCOL.BASE.PacketHeader kHeader = new PROTOCOL.BASE.PacketHeader();
		kHeader.size = arBody.Length;
		kHeader.type = nType;
		return NrReceiveGame.Receive_GamePacket(arBody, 0, kHeader);
	}

	private static byte[] Body(Type kType, string strName)
	{
		List<byte> kBytes = new List<byte>(PacketSerializer.Serialize(Activator.CreateInstance(kType)));
		Type[] arTrailing;
		if (s_kTrailing.TryGetValue(strName, out arTrailing))
		{
			foreach (Type kRecord in arTrailing)
			{
				kBytes.AddRange(PacketSerializer.Serialize(Activator.CreateInstance(kRecord)));
			}
		}
		return kBytes.ToArray();
	}

	private static bool MyCharLoaded()
	{
		NkCharManager kChars = NrTSingleton<NkCharManager>.Instance;
		return kChars.m_kMyCharInfo != null && kChars.m_kMyCharInfo.m_PersonID == 1001 && kChars.GetChar(1) is NrCharUser && kChars.GetCharPersonInfo(1) != null;
	}

	private static void StartLoggedIn()
	{
		string strDir = Path.Combine(Path.GetTempPath(), "SweepTests");
		Directory.CreateDirectory(strDir);
		PlayerPrefs.FilePath = Path.Combine(strDir, "PlayerPrefs.txt");
		Application.persistentDataPath = strDir;
		new GameObject("NmMainFrameWork").AddComponent<NmMainFrameWork>();
		for (int i = 0; i < 5; i++)
		{
			EngineHost.Frame(0.03f);
		}
		LoadMyChar();
	}

	// The player's character, as the game server's GS_LOAD_CHAR_NFY gives it at login.
	internal static void LoadMyChar()
	{
		PROTOCOL.GAME.GS_LOAD_CHAR_NFY kLoad = new PROTOCOL.GAME.GS_LOAD_CHAR_NFY();
		kLoad.PersonID = 1001;
		GAME.NEW_MAKECHAR_INFO kChar = new GAME.NEW_MAKECHAR_INFO();
		kChar.PersonID = 1001;
		kChar.CharKind = 1;
		kChar.CharUnique = 1;
		LobbyTests.Dispatch(eGAME_PACKET_ID.GS_LOAD_CHAR_NFY, kLoad, kChar, new GAME.SUBCHAR_INFO());
	}

	private static string Fault(Exception e)
	{
		Exception x = (e is TargetInvocationException && e.InnerException != null) ? e.InnerException : e;
		return x.GetType().Name + " @ " + (x.StackTrace ?? string.Empty).Split('\n')[0].Trim();
	}

	[Fact]
	public void EveryScreenOpensByItsGId()
	{
		StartLoggedIn();
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		List<string> kFaults = new List<string>();
		foreach (G_ID eID in Enum.GetValues(typeof(G_ID)))
		{
			Type kType = FormRegistry.GetFormType(eID);
			if (kType == null || s_kScreensNeedingMore.Contains(eID.ToString()))
			{
				continue;
			}
			try
			{
				Form kForm = kForms.LoadForm(eID);
				// A window that waits for its downloads shows a few frames later (effects, then textures).
				for (int i = 0; i < 3; i++)
				{
					EngineHost.Frame(0.03f);
				}
				if (!kForms.DescribeShown().Contains("== " + kType.Name + " "))
				{
					kFaults.Add(eID + " not shown");
				}
				kForms.CloseForm(eID);
				EngineHost.Frame(0.03f);
			}
			catch (Exception e)
			{
				kFaults.Add(eID + " " + Fault(e));
				kForms.CloseForm(eID);
			}
		}
		Assert.Empty(kFaults);
	}

	[Fact]
	public void EveryHandlerReadsItsWholePacket()
	{
		StartLoggedIn();
		Dictionary<string, Type> kTypes = new Dictionary<string, Type>();
		foreach (Type kType in typeof(NrReceiveGame).Assembly.GetTypes())
		{
			if (!kTypes.ContainsKey(kType.Name) || kType.Namespace == "PROTOCOL.GAME")
			{
				kTypes[kType.Name] = kType;
			}
		}
		List<string> kFaults = new List<string>();
		for (int nPass = 0; nPass < 2; nPass++)
		{
			GameObject goBattle = (nPass == 1) ? new GameObject("Battle") : null;
			if (goBattle != null)
			{
				goBattle.AddComponent<Battle>();
			}
			foreach (int nType in NrReceiveGame.m_kDicReceivePacketFunction.Keys.ToList())
			{
				string strName = Enum.GetName(typeof(eGAME_PACKET_ID), nType);
				if (s_kHandlersNeedingMore.Contains(strName) || s_kBattleHandlers.Contains(strName) != (nPass == 1))
				{
					continue;
				}
				string strPacket;
				Type kType;
				byte[] arBody = kTypes.TryGetValue(s_kReadAs.TryGetValue(strName, out strPacket) ? strPacket : strName, out kType) ? Body(kType, strName) : new byte[0];
				try
				{
					if (!MyCharLoaded())
					{
						LoadMyChar();
					}
					int nRead = Dispatch(nType, arBody);
					// What the handler asked to download comes on the next frame, while its window is open.
					EngineHost.Frame(0.03f);
					if (nRead != arBody.Length)
					{
						kFaults.Add(strName + " read " + nRead + " of " + arBody.Length);
					}
				}
				catch (Exception e)
				{
					kFaults.Add(strName + " " + Fault(e));
				}
			}
			if (goBattle != null)
			{
				UnityEngine.Object.DestroyImmediate(goBattle);
			}
		}
		Assert.Empty(kFaults);
	}
}
