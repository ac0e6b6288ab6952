using System.Collections.Generic;
using UnityEngine;
using UnityForms;
using PROTOCOL.GAME;

/// <summary>
/// The two team panels of a new-colosseum battle (the player's team and the enemy's), the demigod
/// info of the battle, and the infos of players other than the local one (kept for a
/// third-person viewer).
/// </summary>
public class Battle_NewColosseumBatchTeamManager
{
	private static Battle_NewColosseumBatchTeamManager s_Instance = null;

	public static Battle_NewColosseumBatchTeamManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new Battle_NewColosseumBatchTeamManager();
			}
			return s_Instance;
		}
	}

	private List<GS_BATTLE_DEMIGOD_INFO_SUB> m_lstDemiGodInfo = new List<GS_BATTLE_DEMIGOD_INFO_SUB>();
	private List<GS_BATTLE_NEWCOLOSSEUM_INFO_NFY> m_lstNotMatchInfo = new List<GS_BATTLE_NEWCOLOSSEUM_INFO_NFY>();

	private Battle_NewColosseumBatchTeamDlg m_MyTeamDlg = null;
	private Battle_NewColosseumBatchTeamDlg m_EnemyTeamDlg = null;

	/// <summary>The local client only watches this battle.</summary>
	public bool IsThirdPerson = false;

	private Battle_NewColosseumBatchTeamManager()
	{
	}

	/// <summary>Loads both team panels for the battle described by the packet.</summary>
	public void Initialize(GS_BATTLE_NEWCOLOSSEUM_INFO_NFY kInfo)
	{
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		m_MyTeamDlg = kForms.LoadForm(G_ID.DLG_NEWCOLOSSEUM_MYTEAMLIST_DLG) as Battle_NewColosseumBatchTeamDlg;
		m_EnemyTeamDlg = kForms.LoadForm(G_ID.DLG_NEWCOLOSSEUM_ENEMYTEAMLIST_DLG) as Battle_NewColosseumBatchTeamDlg;

		eBATTLE_ALLY eMyAlly = Battle.BATTLE.MyAlly;
		eBATTLE_ALLY eEnemyAlly = (eMyAlly == eBATTLE_ALLY.ALLY_0) ? eBATTLE_ALLY.ALLY_1 : eBATTLE_ALLY.ALLY_0;

		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (m_MyTeamDlg != null)
		{
			m_MyTeamDlg.Initialize(m_lstDemiGodInfo, NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1).GetCharName(), kMyCharInfo.NewColosseumGrade, eMyAlly, true);
			m_MyTeamDlg.SetBattleInfo(kInfo);
			m_MyTeamDlg.SetSoldierData();
		}
		if (m_EnemyTeamDlg != null)
		{
			m_EnemyTeamDlg.Initialize(m_lstDemiGodInfo, TKString.NEWString(kInfo.szEnemyName), kInfo.ui8EnemyGrade, eEnemyAlly, false);
			m_EnemyTeamDlg.SetBattleInfo(kInfo);
			m_EnemyTeamDlg.SetSoldierData();
		}
	}

	private Battle_NewColosseumBatchTeamDlg GetTeamDlg(eBATTLE_ALLY eAlly)
	{
		if (m_MyTeamDlg != null && m_MyTeamDlg.BattleAlly == eAlly)
		{
			return m_MyTeamDlg;
		}
		if (m_EnemyTeamDlg != null && m_EnemyTeamDlg.BattleAlly == eAlly)
		{
			return m_EnemyTeamDlg;
		}
		return null;
	}

	/// <summary>Below the player's team panel, where the waiting-soldier list goes.</summary>
	public Vector3 GetWaitSoldierDlgPos()
	{
		return (m_MyTeamDlg != null) ? m_MyTeamDlg.GetWaitSoldierDlgPos() : Vector3.zero;
	}

	public void SetVisible(bool bVisible)
	{
		if (m_MyTeamDlg != null)
		{
			m_MyTeamDlg.Visible = bVisible;
		}
		if (m_EnemyTeamDlg != null)
		{
			m_EnemyTeamDlg.Visible = bVisible;
		}
	}

	public void SetSoldierDie(eBATTLE_ALLY eAlly, int i32CharKind)
	{
		Battle_NewColosseumBatchTeamDlg kDlg = GetTeamDlg(eAlly);
		if (kDlg != null)
		{
			kDlg.SetSoldierDie(i32CharKind);
		}
	}

	public void SetSoldierState(eBATTLE_ALLY eAlly, int i32CharKind)
	{
		Battle_NewColosseumBatchTeamDlg kDlg = GetTeamDlg(eAlly);
		if (kDlg != null)
		{
			kDlg.SetSoldierState(i32CharKind);
		}
	}

	/// <summary>A soldier became its demigod: both panels look for it.</summary>
	public void SetAdventSoldier(long i64SolID, int i32CharKind)
	{
		if (m_MyTeamDlg != null)
		{
			m_MyTeamDlg.SetAdventSoldier(i64SolID, i32CharKind);
		}
		if (m_EnemyTeamDlg != null)
		{
			m_EnemyTeamDlg.SetAdventSoldier(i64SolID, i32CharKind);
		}
	}

	public void AddDemiGodInfo(GS_BATTLE_DEMIGOD_INFO_SUB kInfo)
	{
		m_lstDemiGodInfo.Add(kInfo);
		if (m_MyTeamDlg != null)
		{
			m_MyTeamDlg.UpdateDemiGodIcon(kInfo);
		}
		if (m_EnemyTeamDlg != null)
		{
			m_EnemyTeamDlg.UpdateDemiGodIcon(kInfo);
		}
	}

	public void AddNotMatchNewColoInfo(GS_BATTLE_NEWCOLOSSEUM_INFO_NFY kInfo)
	{
		m_lstNotMatchInfo.Add(kInfo);
	}

	public GS_BATTLE_NEWCOLOSSEUM_INFO_NFY GetNotMatchNewColoInfo(int iIndex)
	{
		return (0 <= iIndex && iIndex < m_lstNotMatchInfo.Count) ? m_lstNotMatchInfo[iIndex] : null;
	}

	/// <summary>The battle is over: the panels close and its data is dropped.</summary>
	public void Close()
	{
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		kForms.CloseForm(G_ID.DLG_NEWCOLOSSEUM_MYTEAMLIST_DLG);
		kForms.CloseForm(G_ID.DLG_NEWCOLOSSEUM_ENEMYTEAMLIST_DLG);
		m_MyTeamDlg = null;
		m_EnemyTeamDlg = null;
		m_lstDemiGodInfo.Clear();
		m_lstNotMatchInfo.Clear();
		IsThirdPerson = false;
	}
}
