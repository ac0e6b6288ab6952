using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

/// <summary>
/// The repeat-battle macro of the tower: started from the tower dialogs, it walks its statuses
/// every frame until a packet or the player stops it. It opens the room of the floor last played
/// (unless already in the tower's line-up), waits for the own line-up placed there, waits while a
/// placed soldier is injured, starts the battle with the request the line-up screen sends, waits
/// for the battle's end and goes round again. The end of a run shows the repeat result.
/// </summary>
public class NkBabelMacroManager
{
	private eBABEL_MACRO_STATUS m_eStatus = eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE;
	private List<long> m_lstInjurySolID = new List<long>();
	private float m_fNextTime;
	private bool m_bStop;
	private int m_nBattleCount;

	/// <summary>The run continues a battle series rather than starting a new one.</summary>
	public bool IsContinueBattle = false;

	private NkBabelMacroManager()
	{
	}

	/// <summary>
	/// The quick and friend options are the battle's own settings, which the starting windows keep
	/// in the player's preferences; every run repeats until it is stopped.
	/// </summary>
	public void Start(bool bRepeat, bool bQuickBattle, bool bFriendBattle)
	{
		m_lstInjurySolID.Clear();
		m_bStop = false;
		m_nBattleCount = 0;
		NrTSingleton<NrUpdateProcessor>.Instance.AddUpdate(Update);
		SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_INIT);
	}

	public bool IsMacro()
	{
		return m_eStatus != eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE;
	}

	public void SetStatus(eBABEL_MACRO_STATUS eStatus)
	{
		SetStatus(eStatus, 0f);
	}

	/// <summary>Moves to a status that goes on after fDelay seconds. NONE ends the run.</summary>
	public void SetStatus(eBABEL_MACRO_STATUS eStatus, float fDelay)
	{
		bool bEnd = IsMacro() && eStatus == eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE;
		m_eStatus = eStatus;
		m_fNextTime = Time.realtimeSinceStartup + fDelay;
		if (eStatus == eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE)
		{
			IsContinueBattle = false;
			NrTSingleton<NrUpdateProcessor>.Instance.DellUpdate(Update);
		}
		if (bEnd)
		{
			ShowResult();
		}
	}

	/// <summary>Stop asked for (true: the run ends before its next battle) or withdrawn (false).</summary>
	public void SetStop(bool bStop)
	{
		m_bStop = bStop;
	}

	/// <summary>A soldier's injury changed while the macro runs: the injury check waits for its cure.</summary>
	public void SetRequestInjury(long i64SolID)
	{
		if (!IsMacro())
		{
			return;
		}
		if (!m_lstInjurySolID.Contains(i64SolID))
		{
			m_lstInjurySolID.Add(i64SolID);
		}
	}

	private void Update()
	{
		if (Time.realtimeSinceStartup < m_fNextTime)
		{
			return;
		}
		switch (m_eStatus)
		{
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_INIT:
			UpdateInit();
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_CHECK_BATTLEPOS:
			if (Scene.IsCurScene(Scene.Type.BABEL_TOWER_BATCH) && SoldierBatch.SOLDIERBATCH != null && SoldierBatch.SOLDIERBATCH.GetBabelTowerSolCount(MyCharInfo.m_PersonID) > 0)
			{
				SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_CHECK_INJURY);
			}
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_CHECK_INJURY:
			foreach (long i64SolID in BabelTower_FunctionDlg.GetInjurySolIDs())
			{
				SetRequestInjury(i64SolID);
			}
			SetStatus((m_lstInjurySolID.Count > 0) ? eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_WAIT_CURE : eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_START);
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_WAIT_CURE:
			m_lstInjurySolID.RemoveAll(IsCured);
			if (m_lstInjurySolID.Count == 0)
			{
				SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_CHECK_BATTLEPOS);
			}
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_START:
			SendBattleStart();
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_ING:
			UpdateBattle();
			break;
		case eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_END:
			SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_INIT);
			break;
		}
	}

	private static NrMyCharInfo MyCharInfo
	{
		get { return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo; }
	}

	/// <summary>
	/// A stop asked for ends the run here, before the next battle. The last battle's results close
	/// (as BabelAbyss_MainDlg.RepeatBabelStart closes them); outside the tower's line-up the room of
	/// the floor last played is opened, as choosing it does.
	/// </summary>
	private void UpdateInit()
	{
		if (m_bStop)
		{
			SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE);
			return;
		}
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_RESULT_CONTENT_DLG);
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.BATTLE_RESULT);
		if (!Scene.IsCurScene(Scene.Type.BABEL_TOWER_BATCH))
		{
			short i16FloorType = GetFloorType();
			bool bHard = i16FloorType == 2;
			int nFloor = PlayerPrefs.GetInt(bHard ? NrPrefsKey.LASTPLAY_BABELFLOOR_HARD : NrPrefsKey.LASTPLAY_BABELFLOOR, 0);
			int nSubFloor = PlayerPrefs.GetInt(bHard ? NrPrefsKey.LASTPLAY_BABELSUBFLOOR_HARD : NrPrefsKey.LASTPLAY_BABELSUBFLOOR, -1);
			if (nFloor <= 0 || nSubFloor < 0)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("614"));
				SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_NONE);
				return;
			}
			BabelTowerMainDlg.RequestGoLobby(GS_BABELTOWER_GOLOBBY_REQ.MODE.OPEN, 0L, (short)nFloor, (short)nSubFloor, i16FloorType);
		}
		SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_CHECK_BATTLEPOS);
	}

	/// <summary>The floor type the tower window lists, else the one last entered (normal until then).</summary>
	private static short GetFloorType()
	{
		BabelTowerMainDlg kMain = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.BABELTOWER_MAIN_DLG) as BabelTowerMainDlg;
		if (kMain != null)
		{
			return kMain.FloorType;
		}
		short i16Entered = NrTSingleton<BabelTowerManager>.Instance.GetEnterFloorType();
		return (i16Entered > 0) ? i16Entered : (short)1;
	}

	/// <summary>Not an own soldier, or not injured.</summary>
	private static bool IsCured(long i64SolID)
	{
		NkSoldierInfo kSol = MyCharInfo.GetSoldierInfoBySolID(i64SolID);
		return kSol == null || !kSol.IsInjuryStatus();
	}

	/// <summary>The start request of the line-up screen (SoldierBatchDlg), for the room and the combination kept.</summary>
	private void SendBattleStart()
	{
		GS_BABELTOWER_START_REQ kReq = new GS_BABELTOWER_START_REQ();
		kReq.nBabelRoomIndex = SoldierBatch.BABELTOWER_INFO.m_nRoomIndex;
		kReq.nPersonID = MyCharInfo.m_PersonID;
		kReq.nCombinationUnique = Battle.BattleSolComBinationUnique;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_BABELTOWER_START_REQ, kReq);
		m_nBattleCount++;
		// The last battle's close is taken, so only this battle's close ends the wait.
		if (Battle.BATTLE != null)
		{
			Battle.BATTLE.ExitReservation = false;
		}
		SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_ING);
	}

	/// <summary>The battle has ended when the battle's object has its close (GS_BATTLE_CLOSE_NFY or a server error).</summary>
	private void UpdateBattle()
	{
		if (Battle.BATTLE != null && Battle.BATTLE.ExitReservation)
		{
			SetStatus(eBABEL_MACRO_STATUS.eBABEL_MACRO_STATUS_BATTLE_END);
		}
	}

	/// <summary>The repeat result: how many battles the run started.</summary>
	private void ShowResult()
	{
		BabelTower_MacroResultDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.RESULT_TACTICS) as BabelTower_MacroResultDlg;
		if (kDlg == null)
		{
			return;
		}
		string strCount = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strCount, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4281"), "count", m_nBattleCount);
		kDlg.SetMsg(NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("185"), string.Empty, string.Empty, strCount);
	}
}
