using System;
using System.Collections;
using System.Collections.Generic;
using GAME;
using PROTOCOL.GAME;
using UnityEngine;

/// <summary>
/// A quest of the quest table. Its group is the part of its unique before '_' ("40101_110" is in
/// group 40101).
/// </summary>
public class CQuest
{
	private QUEST_COMMON m_kCommon;

	public CQuest(QUEST_COMMON kCommon)
	{
		m_kCommon = kCommon;
	}

	public QUEST_COMMON GetQuestCommon()	{ return m_kCommon; }
	public string GetQuestUnique()			{ return m_kCommon.strQuestUnique; }

	public int GetQuestGroupUnique()
	{
		string strUnique = m_kCommon.strQuestUnique;
		int nSep = strUnique.IndexOf('_');
		int nGroup = 0;
		int.TryParse((nSep < 0) ? strUnique : strUnique.Substring(0, nSep), out nGroup);
		return nGroup;
	}
}

/// <summary>
/// A quest group (chapter page) with its quests in order, and the own progress in it.
/// </summary>
public class CQuestGroup
{
	private QUEST_GROUP_INFO m_kInfo;
	public List<CQuest> m_kQuestList = new List<CQuest>();
	public byte m_byCompleteQuest;
	public bool m_bCleared;

	public CQuestGroup(QUEST_GROUP_INFO kInfo)
	{
		m_kInfo = kInfo;
	}

	public int GetGroupUnique()				{ return m_kInfo.m_i32QuestGroupUniuque; }
	public int GetChapterUnique()			{ return m_kInfo.m_i32ChapterUnique; }
	public short GetPage()					{ return m_kInfo.m_i16Page; }

	public string GetGroupTitle()
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromQuest_Title(m_kInfo.m_strGroupTitleKey);
	}

	/// <summary>
	/// The quest's place in the group, -1 when it is not in it.
	/// </summary>
	public int GetQuestIndex(string strQuestUnique)
	{
		return m_kQuestList.FindIndex(x => x.GetQuestUnique() == strQuestUnique);
	}
}

/// <summary>
/// The quests: the quest, group, reward, NPC match and auto quest tables, and the own progress
/// (current quests with their conditions, completed quests per group), the rewards and NPC lines
/// waiting to be shown, and the automatic move towards a quest's place.
/// </summary>
public class NkQuestManager
{
	private Dictionary<string, CQuest> m_kQuest = new Dictionary<string, CQuest>();
	private Dictionary<int, CQuestGroup> m_kGroup = new Dictionary<int, CQuestGroup>();
	private Dictionary<int, QUEST_GROUP_REWARD_TEMP> m_kGroupReward = new Dictionary<int, QUEST_GROUP_REWARD_TEMP>();
	private Dictionary<string, QEUST_REWARD_ITEM> m_kQuestReward = new Dictionary<string, QEUST_REWARD_ITEM>();
	private List<NPC_QUEST_MATCH> m_kNpcQuestMatch = new List<NPC_QUEST_MATCH>();
	private List<CAutoQuest> m_kAutoQuest = new List<CAutoQuest>();
	private List<string> m_kCurrentQuest = new List<string>();
	private Dictionary<string, QUEST_CONDITION[]> m_kQuestCondition = new Dictionary<string, QUEST_CONDITION[]>();
	private Queue<CQuestNpcTell> m_kNpcTell = new Queue<CQuestNpcTell>();
	private Dictionary<int, QUEST_CONST.eQUESTSTATE> m_kNpcQuestState = new Dictionary<int, QUEST_CONST.eQUESTSTATE>();
	private string m_strRewardQuestUnique = string.Empty;

	public bool Request;
	public bool RewardShow;
	public bool m_showMsgDlg;
	public bool AutoMove;
	public Vector3 AutoMoveDestPos = Vector3.zero;
	public int AutoMoveMapIndex;
	public Action<string> p_deQuestUpdate;

	private NkQuestManager()
	{
	}

	// ================================================================ tables

	public void AddQuest(QUEST_COMMON kData)
	{
		CQuest kQuest = new CQuest(kData);
		m_kQuest[kData.strQuestUnique] = kQuest;
		CQuestGroup kGroup = GetQuestGroupByGroupUnique(kQuest.GetQuestGroupUnique());
		if (kGroup != null)
			kGroup.m_kQuestList.Add(kQuest);
	}

	/// <summary>
	/// False when the group is already known.
	/// </summary>
	public bool AddQuestGroupInfo(QUEST_GROUP_INFO kData)
	{
		if (m_kGroup.ContainsKey(kData.m_i32QuestGroupUniuque))
			return false;
		CQuestGroup kGroup = new CQuestGroup(kData);
		m_kGroup.Add(kData.m_i32QuestGroupUniuque, kGroup);
		foreach (CQuest kQuest in m_kQuest.Values)
		{
			if (kQuest.GetQuestGroupUnique() == kData.m_i32QuestGroupUniuque)
				kGroup.m_kQuestList.Add(kQuest);
		}
		SortingQuestInGroup();
		return true;
	}

	public bool AddQuestGroupReward(QUEST_GROUP_REWARD_TEMP kData)
	{
		if (m_kGroupReward.ContainsKey(kData.i32GroupUnique))
			return false;
		m_kGroupReward.Add(kData.i32GroupUnique, kData);
		return true;
	}

	public bool AddQuestReward(QEUST_REWARD_ITEM kData)
	{
		if (m_kQuestReward.ContainsKey(kData.strQuestUnique))
			return false;
		m_kQuestReward.Add(kData.strQuestUnique, kData);
		return true;
	}

	public bool AddNpcQuestMatchTable(NPC_QUEST_MATCH kData)
	{
		if (m_kNpcQuestMatch.Exists(x => x.NNPCID == kData.NNPCID && x.strQuestUnique == kData.strQuestUnique))
			return false;
		m_kNpcQuestMatch.Add(kData);
		return true;
	}

	public void AddAutoQuest(CAutoQuest kAutoQuest)
	{
		m_kAutoQuest.Add(kAutoQuest);
	}

	/// <summary>
	/// Orders each group's quests by unique.
	/// </summary>
	public void SortingQuestInGroup()
	{
		foreach (CQuestGroup kGroup in m_kGroup.Values)
			kGroup.m_kQuestList.Sort((a, b) => string.CompareOrdinal(a.GetQuestUnique(), b.GetQuestUnique()));
	}

	public CQuest GetQuestByQuestUnique(string strQuestUnique)
	{
		CQuest kQuest = null;
		if (strQuestUnique != null)
			m_kQuest.TryGetValue(strQuestUnique, out kQuest);
		return kQuest;
	}

	public CQuestGroup GetQuestGroupByGroupUnique(int i32GroupUnique)
	{
		CQuestGroup kGroup = null;
		m_kGroup.TryGetValue(i32GroupUnique, out kGroup);
		return kGroup;
	}

	public CQuestGroup GetQuestGroupByQuestUnique(string strQuestUnique)
	{
		CQuest kQuest = GetQuestByQuestUnique(strQuestUnique);
		return (kQuest == null) ? null : GetQuestGroupByGroupUnique(kQuest.GetQuestGroupUnique());
	}

	public Dictionary<int, CQuestGroup> GetHashQuestGroup()
	{
		return m_kGroup;
	}

	/// <summary>
	/// The quest after this one in its group, null for the last one.
	/// </summary>
	public CQuest GetNextQuest(string strQuestUnique)
	{
		CQuestGroup kGroup = GetQuestGroupByQuestUnique(strQuestUnique);
		if (kGroup == null)
			return null;
		int nIndex = kGroup.GetQuestIndex(strQuestUnique);
		if (nIndex < 0 || nIndex + 1 >= kGroup.m_kQuestList.Count)
			return null;
		return kGroup.m_kQuestList[nIndex + 1];
	}

	// ================================================================ progress

	public void ClearCurrentQuest()
	{
		m_kCurrentQuest.Clear();
		m_kQuestCondition.Clear();
	}

	public void AddCurrentQuest(USER_CURRENT_QUEST_INFO_PACKET kInfo)
	{
		string strQuestUnique = TKString.NEWString(kInfo.strQuestUnique);
		if (!m_kCurrentQuest.Contains(strQuestUnique))
			m_kCurrentQuest.Add(strQuestUnique);
	}

	public void SortCurrentQuest()
	{
		m_kCurrentQuest.Sort(string.CompareOrdinal);
	}

	public List<int> GetCurrentQuestGroups()
	{
		List<int> kGroups = new List<int>();
		foreach (string strQuestUnique in m_kCurrentQuest)
		{
			CQuest kQuest = GetQuestByQuestUnique(strQuestUnique);
			if (kQuest != null)
				kGroups.Add(kQuest.GetQuestGroupUnique());
		}
		return kGroups;
	}

	public int GetSubQuestCount()
	{
		return m_kCurrentQuest.Count;
	}

	public void CancleQuest(string strQuestUnique)
	{
		m_kCurrentQuest.Remove(strQuestUnique);
		m_kQuestCondition.Remove(strQuestUnique);
	}

	public void ClearCompleteQuest()
	{
		foreach (CQuestGroup kGroup in m_kGroup.Values)
		{
			kGroup.m_byCompleteQuest = 0;
			kGroup.m_bCleared = false;
		}
	}

	public void AddCompleteQuest(USER_QUEST_COMPLETE_INFO kInfo)
	{
		SetResetQuestGroup(GetQuestGroupByGroupUnique(kInfo.i32GroupUnique), kInfo.i32GroupUnique, kInfo.byCompleteQuest, kInfo.bCurrentGrade, kInfo.bCleared);
	}

	public void SetLoadCompletedQuest(bool bLoad)
	{
	}

	/// <summary>
	/// A group's progress: how many of its quests are done, its grade and whether it is cleared.
	/// </summary>
	public void SetResetQuestGroup(CQuestGroup kGroup, int i32GroupUnique, byte byCompleteQuest, int i32CurGrade, bool bCleared)
	{
		if (kGroup == null)
			return;
		kGroup.m_byCompleteQuest = byCompleteQuest;
		kGroup.m_bCleared = bCleared;
	}

	public void SetQuestCompleteInfo(int i32GroupUnique, byte byCompleteQuest)
	{
		CQuestGroup kGroup = GetQuestGroupByGroupUnique(i32GroupUnique);
		if (kGroup != null)
			kGroup.m_byCompleteQuest = byCompleteQuest;
	}

	public void GroupCompleteQuest(int i32GroupUnique, byte byCompleteQuest)
	{
		SetQuestCompleteInfo(i32GroupUnique, byCompleteQuest);
	}

	/// <summary>
	/// The quest is done: it leaves the current quests and its group's progress is taken.
	/// </summary>
	public void CompleteQuest(string strQuestUnique, int i32GroupUnique, byte byCompleteQuest, bool bCleared, int i32Grade, int i32CurGrade)
	{
		CancleQuest(strQuestUnique);
		SetResetQuestGroup(GetQuestGroupByGroupUnique(i32GroupUnique), i32GroupUnique, byCompleteQuest, i32CurGrade, bCleared);
	}

	/// <summary>
	/// Done when its group is cleared or it is among the first byCompleteQuest quests of the group.
	/// </summary>
	public bool IsCompletedQuest(string strQuestUnique)
	{
		CQuestGroup kGroup = GetQuestGroupByQuestUnique(strQuestUnique);
		if (kGroup == null)
			return false;
		if (kGroup.m_bCleared)
			return true;
		int nIndex = kGroup.GetQuestIndex(strQuestUnique);
		return nIndex >= 0 && nIndex < kGroup.m_byCompleteQuest;
	}

	public bool IsCompletedQuestGroup(int i32GroupUnique)
	{
		CQuestGroup kGroup = GetQuestGroupByGroupUnique(i32GroupUnique);
		return kGroup != null && kGroup.m_bCleared;
	}

	/// <summary>
	/// A cleared group is OPEN (the next one opens), one whose quests are all done but not yet
	/// cleared is PROCESSING_COMPLETED, any other (or an unknown one) is LOCK.
	/// </summary>
	public QUEST_CONST.E_QUEST_GROUP_STATE QuestGroupClearCheck(int i32GroupUnique)
	{
		CQuestGroup kGroup = GetQuestGroupByGroupUnique(i32GroupUnique);
		if (kGroup == null)
			return QUEST_CONST.E_QUEST_GROUP_STATE.LOCK;
		if (kGroup.m_bCleared)
			return QUEST_CONST.E_QUEST_GROUP_STATE.E_QUEST_GROUP_STATE_OPEN;
		if (kGroup.m_kQuestList.Count > 0 && kGroup.m_byCompleteQuest >= kGroup.m_kQuestList.Count)
			return QUEST_CONST.E_QUEST_GROUP_STATE.QUEST_GROUP_STATE_PROCESSING_COMPLETED;
		return QUEST_CONST.E_QUEST_GROUP_STATE.LOCK;
	}

	public const int MAX_READY_SOLDIER = 100;

	/// <summary>
	/// When the waiting heroes are at their limit, asks whether to go on anyway (yes calls
	/// kYes with kObject) and returns true; otherwise false and the caller goes on itself.
	/// </summary>
	public bool CheckSoldierCount(YesDelegate kYes, object kObject)
	{
		NkReadySolList kReadySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
		if (kReadySolList == null || kReadySolList.GetCount() < MAX_READY_SOLDIER)
			return false;
		MsgBoxUI kMsgBox = NrTSingleton<UnityForms.FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (kMsgBox == null)
			return false;
		kMsgBox.SetMsg(kYes, kObject, null, null, string.Empty, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("507"), eMsgType.MB_OK_CANCEL);
		return true;
	}

	/// <summary>
	/// No group is cleared yet.
	/// </summary>
	public bool IsWorldFirst()
	{
		foreach (CQuestGroup kGroup in m_kGroup.Values)
		{
			if (kGroup.m_bCleared)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Running (Excute) when it is a current quest, waiting (Pending) when the quest before it in
	/// its group is done (or it comes first) and it is not done itself, otherwise None.
	/// </summary>
	public QUEST_CONST.eQUESTSTATE GetQuestState(string strQuestUnique)
	{
		if (m_kCurrentQuest.Contains(strQuestUnique))
			return QUEST_CONST.eQUESTSTATE.Excute;
		CQuestGroup kGroup = GetQuestGroupByQuestUnique(strQuestUnique);
		if (kGroup == null || IsCompletedQuest(strQuestUnique))
			return QUEST_CONST.eQUESTSTATE.None;
		int nIndex = kGroup.GetQuestIndex(strQuestUnique);
		if (nIndex == 0 || IsCompletedQuest(kGroup.m_kQuestList[nIndex - 1].GetQuestUnique()))
			return QUEST_CONST.eQUESTSTATE.Pending;
		return QUEST_CONST.eQUESTSTATE.None;
	}

	public void UpdateQuestParamVal(string strQuestUnique, QUEST_CONDITION[] arCondition)
	{
		m_kQuestCondition[strQuestUnique] = arCondition;
	}

	/// <summary>
	/// A current quest's conditions changed (the quest becomes current if it was not).
	/// </summary>
	public void Update(string strQuestUnique, QUEST_CONDITION[] arCondition, long i64Unique)
	{
		if (!m_kCurrentQuest.Contains(strQuestUnique))
			m_kCurrentQuest.Add(strQuestUnique);
		m_kQuestCondition[strQuestUnique] = arCondition;
	}

	// ================================================================ rewards and lines

	public void SetQuestUnique(string strQuestUnique)
	{
		m_strRewardQuestUnique = strQuestUnique;
	}

	public void SetQuestReward(CQuest kQuest, int i32CurGrade, int i32RewardType)
	{
	}

	/// <summary>
	/// The reward of the quest set with SetQuestUnique is being shown.
	/// </summary>
	public void ShowReward()
	{
		RewardShow = m_kQuestReward.ContainsKey(m_strRewardQuestUnique);
	}

	public void EnqueueNpcTell(CQuestNpcTell kTell)
	{
		m_kNpcTell.Enqueue(kTell);
	}

	/// <summary>
	/// Works out, for each NPC of the match table, the state of its quest.
	/// </summary>
	public void UpdateClientNpc()
	{
		m_kNpcQuestState.Clear();
		foreach (NPC_QUEST_MATCH kMatch in m_kNpcQuestMatch)
		{
			QUEST_CONST.eQUESTSTATE eState = GetQuestState(kMatch.strQuestUnique);
			if (eState != QUEST_CONST.eQUESTSTATE.None)
				m_kNpcQuestState[kMatch.NNPCID] = eState;
		}
	}

	/// <summary>
	/// Sends the own character towards the NPC of the current auto quest.
	/// </summary>
	public void AutoQuestExcute()
	{
		foreach (CAutoQuest kAuto in m_kAutoQuest)
		{
			if (!m_kCurrentQuest.Contains(kAuto.strQuestUnique))
				continue;
			NPCAutoMove(NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindByCode(kAuto.strCharCode));
			return;
		}
	}

	/// <summary>
	/// Moves the own character to the NPC of the kind, on its map. An NPC standing on the map is
	/// walked up to and picked (its talk opens).
	/// </summary>
	public void NPCAutoMove(int i32CharKind)
	{
		NrCharBase kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
		NrCharKindInfo kKind = NrTSingleton<NrCharKindInfoManager>.Instance.GetCharKindInfo(i32CharKind);
		if (kMyChar == null || kKind == null)
			return;
		int nMapIndex = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kCharMapInfo.MapIndex;
		NrNpcPos kPos = NrTSingleton<NrNpcPosManager>.Instance.GetNpcPos(kKind.GetPosKey(), i32CharKind, nMapIndex);
		if (kPos == null)
		{
			NrCharBase kNpc = NrTSingleton<NkCharManager>.Instance.GetCharByCharKind(i32CharKind);
			if (kNpc != null)
			{
				kMyChar.MoveTo(kNpc.GetPersonInfo().GetCharPos());
				NrTSingleton<NkClientLogic>.Instance.SetPickChar(kNpc);
			}
			return;
		}
		AutoMove = true;
		AutoMoveMapIndex = kPos.nMapIndex;
		AutoMoveDestPos = kPos.kPos;
		kMyChar.m_kCharMove.AutoMoveTo(kPos.nMapIndex, (short)kPos.kPos.x, (short)kPos.kPos.z, true);
	}

	public void SetAutoPathInfo(NPC_QUEST_MATCH kInfo)
	{
		if (kInfo == null)
			AutoMove = false;
	}

	public void TreadureFindPath(int i32MapIndex, float fX, float fY, float fZ)
	{
		NrCharBase kMyChar = NrTSingleton<NkCharManager>.Instance.GetChar(1);
		AutoMove = true;
		AutoMoveMapIndex = i32MapIndex;
		AutoMoveDestPos = new Vector3(fX, fY, fZ);
		if (kMyChar != null)
			kMyChar.m_kCharMove.AutoMoveTo(i32MapIndex, (short)fX, (short)fZ, true);
	}

	/// <summary>
	/// The client NPCs of the map (table rows of the map).
	/// </summary>
	public NrClientNpcPosList GetClientNpcPosList(int i32MapIndex)
	{
		NrClientNpcPosList kList = new NrClientNpcPosList();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<CLIENT_NPC_INFO>();
		if (kRows == null)
			return kList;
		foreach (CLIENT_NPC_INFO kRow in kRows)
		{
			if (kRow.m_nMapIndex != i32MapIndex)
				continue;
			NrClientNpcInfo kInfo = new NrClientNpcInfo();
			kInfo.strCharCode = kRow.m_strCharCode;
			kInfo.i32MapIndex = kRow.m_nMapIndex;
			kInfo.fFixPosX = kRow.m_fPosX;
			kInfo.fFixPosY = kRow.m_fPosZ;
			kList.ClientNpcPosList.Add(kInfo);
		}
		return kList;
	}

	/// <summary>
	/// A client NPC stands while its start condition quest is done and its end condition quest is
	/// not (0 meaning no condition); the conditions are quest group uniques.
	/// </summary>
	public bool ClinetNpcCreateCheck(int i32StartCon, int i32EndCon)
	{
		if (i32StartCon > 0 && !IsCompletedQuestGroup(i32StartCon))
			return false;
		if (i32EndCon > 0 && IsCompletedQuestGroup(i32EndCon))
			return false;
		return true;
	}

	/// <summary>
	/// The victory message of the current quest's condition is refreshed (shown by the quest UI).
	/// </summary>
	public void UpdateVictoryQuestMessage()
	{
		m_showMsgDlg = m_kCurrentQuest.Count > 0;
	}

	public void PlayMovie(string strMovie)
	{
	}
}
