using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// The battle being fought: its room type and state, which side is the own one and whose turn it
/// is, the turn count, the target buttons of the arena, the selected characters and the battle
/// records the server sends. It lives on the battle scene's object (BATTLE while that exists).
/// </summary>
public class Battle : MonoBehaviour
{
	/// <summary>
	/// The soldier the player is about to call onto the field.
	/// </summary>
	public class BatchSolInfo
	{
		public long m_SolID;
		public GameObject m_goChar;

		public void Init()
		{
			m_SolID = 0L;
			if (m_goChar != null)
			{
				Object.Destroy(m_goChar);
				m_goChar = null;
			}
		}

		public long GetSolID()
		{
			return m_SolID;
		}
	}

	/// <summary>
	/// The rules of the battle room.
	/// </summary>
	public class BattleRoomInfo
	{
		public int m_MAXCHANGESOLDIERNUM = 3;
	}

	/// <summary>
	/// The battle grid (drawn only).
	/// </summary>
	public class GridManager
	{
		public void ActiveAttackGridCanTarget()
		{
		}
	}

	private static Battle s_kBattle;
	private static bool s_bReplay;

	public static long i64LeaderPersonID;
	public static bool isLeader;
	public static int BabelPartyCount;
	public static int BattleSolComBinationUnique;
	public static float PlayAddRate;

	public eBATTLE_ROOMTYPE BattleRoomtype;
	public eBATTLE_ALLY MyAlly;
	public eBATTLE_ALLY CurrentTurnAlly;
	public eBATTLE_ORDER REQUEST_ORDER;
	public bool Observer;
	public bool ColosseumObserver;
	public bool ExitReservation;
	public bool ShowColosseumSummonEffect;
	public int ChangeSolCount;
	public int m_nTurnCount;
	public GameObject ResultEffect;
	public GS_BF_TURN_ACTIVE_POWER[] m_TurnActivePower;
	public Dictionary<eBATTLE_ALLY, GS_BATTLE_MINE_GUILD_INFO> m_dicMineGuildInfo = new Dictionary<eBATTLE_ALLY, GS_BATTLE_MINE_GUILD_INFO>();
	public BatchSolInfo BattleBatch = new BatchSolInfo();
	public BattleRoomInfo BattleInfo = new BattleRoomInfo();
	public GridManager GRID_MANAGER = new GridManager();
	public List<short> SelectCharList = new List<short>();
	public List<short> MyNewColoSelectCharBUID = new List<short>();

	private eBATTLE_ROOM_STATE m_eRoomState;
	private int m_nTargetBtCount;
	private bool m_bCheckTargetBt;
	private List<GS_BF_CHARINFO_NFY> m_kCharInfo = new List<GS_BF_CHARINFO_NFY>();
	private List<GS_BF_NEW_CHARINFO_NFY> m_kNewCharInfo = new List<GS_BF_NEW_CHARINFO_NFY>();
	private int m_nSlowCount;
	private int m_nEmoticonCount;

	public static Battle BATTLE
	{
		get { return s_kBattle; }
	}

	public static bool Replay
	{
		get { return s_bReplay; }
		set { s_bReplay = value; }
	}

	/// <summary>
	/// The battle's scene loads the result effect (its "result" part plays victory or defeat) that the
	/// result screens show.
	/// </summary>
	private void Awake()
	{
		s_kBattle = this;
		TsBundle.WWWItem kItem = NkEffectManager.CreateWItem("FX_BATTLE_RESULT");
		kItem.SetItemType(TsBundle.ItemType.EFFECT);
		kItem.SetCallback(delegate(TsBundle.WWWItem wItem, object obj)
		{
			ResultEffect = wItem.mainAsset as GameObject;
		}, null);
		TsImmortal.bundleService.RequestDownloadCoroutine(kItem, TsBundle.DownGroup.RUNTIME, false);
	}

	private void OnDestroy()
	{
		if (s_kBattle == this)
			s_kBattle = null;
	}

	public eBATTLE_ROOM_STATE GetBattleRoomState()
	{
		return m_eRoomState;
	}

	/// <summary>
	/// A packet the handlers pass on in order: the battle's room information starts the battle; a
	/// server error ends it.
	/// </summary>
	public void InPacket(PacketClientOrder kOrder)
	{
		if (kOrder == null)
			return;
		if (kOrder.Packet is GS_BATTLE_INFO_NFY)
		{
			SetBattleInfo((GS_BATTLE_INFO_NFY)kOrder.Packet);
		}
		else if (kOrder.Packet is GS_BATTLE_SERVER_ERROR_NFY)
		{
			m_eRoomState = eBATTLE_ROOM_STATE.BATTLE_TARGET_SELECT;
			ExitReservation = true;
		}
	}

	private void SetBattleInfo(GS_BATTLE_INFO_NFY kPacket)
	{
		BattleRoomtype = kPacket.eBattleRoomType;
		m_nTurnCount = 0;
		ExitReservation = false;
		m_eRoomState = eBATTLE_ROOM_STATE.BATTLE;
	}

	/// <summary>The battle's soldiers are put on the field under their battle uniques (BUID).</summary>
	public void GS_BATTLE_SOLDIER_LIST_NFY(BATTLE_SOLDIER_INFO[] arSoldier)
	{
		for (int i = 0; i < arSoldier.Length; i++)
		{
			NkBattleChar kChar = new NkBattleChar();
			kChar.Ally = (eBATTLE_ALLY)arSoldier[i].Ally;
			kChar.GetSoldierInfo().Set(arSoldier[i].SolID, arSoldier[i].CharKind, arSoldier[i].Level);
			kChar.GetSoldierInfo().SetHP(arSoldier[i].HP, 0L);
			kChar.SetKind(arSoldier[i].CharKind, false);
			NrTSingleton<NkBattleCharManager>.Instance.SetChar((short)arSoldier[i].BUID, kChar);
		}
	}

	public void DoGS_BF_CHARINFO_NFY(GS_BF_CHARINFO_NFY kPacket)
	{
		m_kCharInfo.Add(kPacket);
	}

	public void DoGS_BF_NEW_CHARINFO_NFY(GS_BF_NEW_CHARINFO_NFY kPacket)
	{
		m_kNewCharInfo.Add(kPacket);
	}

	/// <summary>
	/// A new turn: the count goes up and the turn passes to the other side.
	/// </summary>
	public void GS_BF_TURNINFO_NFY(GS_BF_TURNINFO_NFY kPacket)
	{
		m_nTurnCount++;
		CurrentTurnAlly = (CurrentTurnAlly == eBATTLE_ALLY.ALLY_0) ? eBATTLE_ALLY.ALLY_1 : eBATTLE_ALLY.ALLY_0;
		m_nTargetBtCount = 0;
		m_bCheckTargetBt = false;
		SelectCharList.Clear();
	}

	/// <summary>
	/// A new colosseum turn: the team panels and the waiting-soldier list, which the battle's info
	/// loaded hidden, show and take the turn.
	/// </summary>
	public void GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY(GS_BF_NEWCOLOSSEUM_ACTIONTURN_NFY kPacket)
	{
		m_nTurnCount++;
		SelectCharList.Clear();
		Battle_NewColosseumBatchTeamManager.Instance.SetVisible(true);
		Battle_NewColosseumWaitSolDlg kWaitDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_NEWCOLOSSEUM_WAITLIST_DLG) as Battle_NewColosseumWaitSolDlg;
		if (kWaitDlg != null)
		{
			kWaitDlg.Visible = true;
			kWaitDlg.ReceiveActionTurnChange();
		}
	}

	public void GS_BF_TURN_STATE_NFY(GS_BF_TURN_STATE_NFY kPacket)
	{
		m_eRoomState = eBATTLE_ROOM_STATE.BATTLE;
	}

	public void GS_BF_ORDER_ACK(GS_BF_ORDER_ACK kPacket)
	{
	}

	public void GS_BATTLE_CHAR_POS_NFY(GS_BATTLE_CHAR_POS_NFY kPacket)
	{
	}

	public void GS_BF_MOVE_POS_LIST_NFY(GS_BF_MOVE_POS_LIST_NFY kPacket)
	{
	}

	/// <summary>
	/// The battle is over: no more orders, and the scene leaves when the result is shown (the
	/// adventure result learns of the close).
	/// </summary>
	public void GS_BATTLE_CLOSE_NFY(GS_BATTLE_CLOSE_NFY kPacket)
	{
		m_eRoomState = eBATTLE_ROOM_STATE.BATTLE_TARGET_SELECT;
		ExitReservation = true;
		Battle_Adventure_ResultDlg kResultDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BATTLE_ADVENTURE_NESULT_REPEATE_DLG) as Battle_Adventure_ResultDlg;
		if (kResultDlg != null)
		{
			kResultDlg.IsReceiveBattleClose = true;
		}
	}

	public void GS_BATTLE_SLOW_ACK(GS_BATTLE_SLOW_ACK kPacket)
	{
		m_nSlowCount++;
	}

	public void GS_BATTLE_EMOTICON_ACK(GS_BATTLE_EMOTICON_ACK kPacket)
	{
		m_nEmoticonCount++;
	}

	public void BATTLE_RECONNECT_PROCESS(BATTLE_SOLDIER_INFO[] arSoldier)
	{
		GS_BATTLE_SOLDIER_LIST_NFY(arSoldier);
	}

	public void BATTLE_RECONNECT_PROCESS(GS_BATTLE_RECONNECT_SOLDIERINFO[] arSoldier)
	{
	}

	public void BATTLE_RECONNECT_PROCESS(BATTLESKILL_BUF_RECONNECT[] arBuf)
	{
	}

	// ---- arena target buttons ----

	public void SetTargetBtCount(int nCount)
	{
		m_nTargetBtCount = nCount;
	}

	public int GetTargetBtCount()
	{
		return m_nTargetBtCount;
	}

	public void SetTargetBtDisCount()
	{
		if (m_nTargetBtCount > 0)
			m_nTargetBtCount--;
	}

	public void ClickCheckTargetBt()
	{
		m_bCheckTargetBt = !m_bCheckTargetBt;
	}

	public bool GetCheckTargetBt()
	{
		return m_bCheckTargetBt;
	}

	// ---- input ----

	public void SelectCharacter(short i16BUID)
	{
		if (!SelectCharList.Contains(i16BUID))
			SelectCharList.Add(i16BUID);
	}

	public void Init_BattleSkill_Input(bool bInit)
	{
		if (bInit)
			SelectCharList.Clear();
	}

	public void PlayTutorialEndBGM()
	{
	}

	// ---- requests ----

	public void Send_GS_BATTLE_CLOSE_REQ()
	{
		GS_BATTLE_CLOSE_REQ kReq = new GS_BATTLE_CLOSE_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_CLOSE_REQ, kReq);
		ExitReservation = true;
	}

	public void Send_GS_BATTLE_ARENA_AGGROADD_REQ(short i16TargetBUID, short i16Count)
	{
		GS_BATTLE_ARENA_AGGROADD_REQ kReq = new GS_BATTLE_ARENA_AGGROADD_REQ();
		kReq.i16TargetBUID = i16TargetBUID;
		kReq.i16AggroCount = i16Count;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_ARENA_AGGROADD_REQ, kReq);
	}

	/// <summary>
	/// Turns auto battle over and tells the server.
	/// </summary>
	public static void Send_GS_BATTLE_AUTO_REQ()
	{
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		E_BF_AUTO_TYPE eAuto = (kMyCharInfo.GetAutoBattle() == E_BF_AUTO_TYPE.AUTO) ? (E_BF_AUTO_TYPE)0 : E_BF_AUTO_TYPE.AUTO;
		kMyCharInfo.SetAutoBattle(eAuto);
		GS_BATTLE_AUTO_REQ kReq = new GS_BATTLE_AUTO_REQ();
		kReq.i8AutoType = (byte)eAuto;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BATTLE_AUTO_REQ, kReq);
	}
}
