/*
 * Holds the formation being edited in a soldier-grid dialog as a fixed-length list with one entry
 * per grid cell, where null means an empty cell, and applies placement rules to it. Placement
 * requests enter through AddCurSoldierByPos, which looks up whether the soldier's character kind
 * is already placed and then moves, swaps, fills or clears cells through SetCurSoldierList. The
 * validation methods compare a candidate against this list and, in military modes, against a
 * per-slot cache that StartMilitaryCaching builds, so that cache must be filled before slot
 * lookups mean anything. The selected slot ID is static and shared by every instance, and is
 * loaded lazily from saved data. IsChangeSoldierBatch compares the edited list with the stored
 * arrangement, and PlayerPrefs hold the chosen batch mode and the soldier ID for each cell.
 */
using GAME;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoldierGridSave_CurrentInfo
{
	private const string SELECT_BATCH_MODE_PLAYER_PREFS_KEY = "SELECT_BATCH_MODE_PLAYER_PREFS_KEY";

	private const int BATCH_POS_INVALID = -1;

	private const int COMBINATION_INVALID = -1;

	public const int SLOTID_INVALID = -1;

	/// <summary>
	/// One entry per grid cell, and the index is the grid position. ClearCurSoldierList sizes the
	/// list to the mode's grid count and SetCurSoldierList never grows it, so the length stays
	/// fixed until the next clear.
	/// </summary>
	private List<NkSoldierInfo> m_CurSoldierGridSaveList = new List<NkSoldierInfo>();

	private SoldierGridSaveData m_CurSoldierGridSaveData = new SoldierGridSaveData();

	/// <summary>
	/// Combination ID currently chosen. -1 means none, and in that case IsChangeSoldierBatch skips
	/// the combination comparison.
	/// </summary>
	private int m_iCurCombinationID = -1;

	/// <summary>
	/// Compared with m_iCurCombinationID. A difference alone makes IsChangeSoldierBatch report a
	/// change.
	/// </summary>
	private int m_iClientCombinationID = -1;

	/// <summary>
	/// Maps a slot index to the non-null soldiers of that slot. StartMilitaryCaching fills it, and
	/// slots with no soldiers get no key.
	/// </summary>
	private Dictionary<int, List<NkSoldierInfo>> m_MilitaryCachingList = new Dictionary<int, List<NkSoldierInfo>>();

	/// <summary>
	/// Static, so every instance shares it. -1 means not yet loaded, and GetCurrentSlotID then
	/// triggers a load.
	/// </summary>
	private static int m_iCurSelectSlotID = -1;

	/// <summary>
	/// Resets the list to exactly GetMaxGrid entries for the current batch mode, all null. For
	/// example, a max grid of 9 gives nine empty cells.
	/// </summary>
	public void ClearCurSoldierList()
	{
		this.m_CurSoldierGridSaveList.Clear();
		int maxGrid = SoldierBatch_SlotBatch.GetMaxGrid(SoldierBatch.SOLDIER_BATCH_MODE);
		for (int i = 0; i < maxGrid; i++)
		{
			this.AddCurSoldierList(null);
		}
	}

	/// <summary>
	/// Copies the given list cell by cell after the reset. Entries past the grid count are dropped,
	/// so a 12-entry list on a 9-cell grid keeps only its first 9. Null entries stay as empty
	/// cells.
	/// </summary>
	public void AddRangeCurSoldierList(List<NkSoldierInfo> SoldierList)
	{
		this.ClearCurSoldierList();
		for (int i = 0; i < SoldierList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList.Count > i)
			{
				this.SetCurSoldierList(SoldierList[i], i);
			}
		}
	}

	private void AddCurSoldierList(NkSoldierInfo SoldierInfo)
	{
		this.m_CurSoldierGridSaveList.Add(SoldierInfo);
		if (SoldierInfo != null)
		{
			this.DEBUG_LOG(string.Format("AddCurSoldierList NAME : {0} BATTLEPOS : {1}", SoldierInfo.GetName(), SoldierInfo.GetBattlePos()));
		}
	}

	/// <summary>
	/// Indexes at or beyond the list length are ignored without notice.
	/// </summary>
	public void SetCurSoldierList(NkSoldierInfo SoldierInfo, int iIDX)
	{
		if (iIDX >= this.m_CurSoldierGridSaveList.Count)
		{
			return;
		}
		this.m_CurSoldierGridSaveList[iIDX] = SoldierInfo;
		if (SoldierInfo != null)
		{
			this.DEBUG_LOG(string.Format("AddCurSoldierList NAME : {0} BATTLEPOS : {1}", SoldierInfo.GetName(), iIDX));
		}
	}

	/// <summary>
	/// Handles a drop of SoldierInfo at iNewGridPos, where -1 means no cell. If the soldier's kind
	/// is not yet placed and the grid is full, it can only replace an occupied cell. If the grid is
	/// not full it is placed directly, unless SOLDIER mode's level check refuses it, in which case
	/// only replacing works. If the kind is already placed and a cell is given, the two cells swap.
	/// With no cell, the placed soldier is removed, subject to the leader and ready-list checks.
	/// Returns false only for null input, a cell-less drop of an unplaced kind, or a refused
	/// removal.
	/// </summary>
	public bool AddCurSoldierByPos(NkSoldierInfo SoldierInfo, int iNewGridPos)
	{
		if (SoldierInfo == null)
		{
			return false;
		}
		// The lookup is by character kind, not soldier ID, so a different soldier of an already
		// placed kind acts on the placed one's cell.
		int batchSoliderPos = this.GetBatchSoliderPos(SoldierInfo.GetCharKind());
		// Any exception in the branch below, such as an out-of-range grid index, is logged with
		// both positions and the list size, and the method still returns true.
		try
		{
			if (batchSoliderPos == -1)
			{
				if (iNewGridPos == -1)
				{
					return false;
				}
				if (this.IsSoldierFull())
				{
					if (!this.SoldierSwapProcess(SoldierInfo, iNewGridPos))
					{
						string pMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("123");
						string empty = string.Empty;
						// The message's num parameter is filled with the maximum batch count from
						// the current data.
						NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
						{
							pMsg,
							"num",
							this.m_CurSoldierGridSaveData.m_iSolBatchMaxCount
						});
						Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.IMPORTANT);
					}
				}
				else if (SoldierBatch.SOLDIER_BATCH_MODE != eSOLDIER_BATCH_MODE.SOLDIER || this.IsCheckLevel())
				{
					this.SetCurSoldierList(SoldierInfo, iNewGridPos);
				}
				else if (!this.SoldierSwapProcess(SoldierInfo, iNewGridPos))
				{
					string textColor = NrTSingleton<CTextParser>.Instance.GetTextColor("1501");
					string textFromNotify = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("28");
					string pMsg2 = string.Format("{0}{1}", textColor, textFromNotify);
					Main_UI_SystemMessage.ADDMessage(pMsg2, SYSTEM_MESSAGE_TYPE.NORMAL);
				}
			}
			else if (iNewGridPos != -1)
			{
				// Swap: the soldier's old cell receives whatever occupied the target cell, or
				// becomes empty, and then the target cell gets the soldier. Dropping a soldier
				// onto its own cell leaves the list unchanged.
				if (this.m_CurSoldierGridSaveList[iNewGridPos] == null)
				{
					this.SetCurSoldierList(null, batchSoliderPos);
				}
				else
				{
					this.SetCurSoldierList(this.m_CurSoldierGridSaveList[iNewGridPos], batchSoliderPos);
				}
				this.SetCurSoldierList(SoldierInfo, iNewGridPos);
			}
			else if (this.m_CurSoldierGridSaveList[batchSoliderPos] != null)
			{
				// Removing a leader is refused when the mode requires one.
				if (this.m_CurSoldierGridSaveList[batchSoliderPos].IsLeader() && SoldierBatch.IsNeedLeader(SoldierBatch.SOLDIER_BATCH_MODE))
				{
					Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("415"), SYSTEM_MESSAGE_TYPE.NORMAL);
					return false;
				}
				if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.SOLDIER)
				{
					NkReadySolList readySolList = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetReadySolList();
					// In SOLDIER mode, removal also needs a ready list with fewer than 100
					// entries. A missing list counts as full.
					if (readySolList == null || readySolList.GetCount() >= 100)
					{
						Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("118"), SYSTEM_MESSAGE_TYPE.NORMAL);
						return false;
					}
				}
				this.SetCurSoldierList(null, batchSoliderPos);
			}
		}
		catch
		{
			UnityEngine.Debug.LogError(string.Format("NewPOS : {0} BathPOS : {1} SolInfoCount :{2}", iNewGridPos, batchSoliderPos, this.m_CurSoldierGridSaveList.Count));
		}
		return true;
	}

	/// <summary>
	/// Replaces the soldier at iNewGridPos when that cell is in range and occupied. Returns true
	/// whenever the cell was occupied, even when SOLDIER mode blocks displacing a leader. Returns
	/// false for an empty or out-of-range cell, and AddCurSoldierByPos then shows its own message.
	/// </summary>
	public bool SoldierSwapProcess(NkSoldierInfo SoldierInfo, int iNewGridPos)
	{
		bool flag = this.m_CurSoldierGridSaveList.Count > iNewGridPos && this.m_CurSoldierGridSaveList[iNewGridPos] != null;
		if (flag)
		{
			bool flag2 = true;
			if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.SOLDIER && this.m_CurSoldierGridSaveList[iNewGridPos].IsLeader())
			{
				flag2 = false;
				string pStrSrc = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("124");
				string empty = string.Empty;
				NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
				{
					pStrSrc,
					"charname",
					NrTSingleton<NkCharManager>.Instance.GetChar(1).GetCharName()
				});
				Main_UI_SystemMessage.ADDMessage(empty, SYSTEM_MESSAGE_TYPE.IMPORTANT);
			}
			if (flag2)
			{
				this.SetCurSoldierList(SoldierInfo, iNewGridPos);
			}
		}
		return flag;
	}

	/// <summary>
	/// Counts occupied cells against the current data's limit. For example, 5 placed with a limit
	/// of 5 counts as full.
	/// </summary>
	private bool IsSoldierFull()
	{
		return this.GetCurSoldierCount() >= this.GetCurrentData().m_iSolBatchMaxCount;
	}

	private bool IsCheckLevel()
	{
		return NrTSingleton<NkCharManager>.Instance.GetMyCharInfo().IsAddBattleSoldier(this.GetCurSoldierCount());
	}

	private int GetCurSoldierCount()
	{
		int num = 0;
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the first cell index that holds this character kind, or -1 if none does.
	/// </summary>
	private int GetBatchSoliderPos(int iCharKind)
	{
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (this.m_CurSoldierGridSaveList[i].GetCharKind() == iCharKind)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Checks run in this order: exclusion rules, the same soldier ID already placed, the same
	/// character kind already placed, and, in military modes, the soldier belonging to a slot other
	/// than the selected one. The first failure found is returned.
	/// </summary>
	public eCanNotBatchResult IsCanSoldierBatch(NkSoldierInfo SoldierInfo)
	{
		if (this.IsCanUseSoldier(SoldierInfo) != eCanNotBatchResult.NO_ERROR)
		{
			return this.IsCanUseSoldier(SoldierInfo);
		}
		if (this.IsAlreadyBatchSoldier(SoldierInfo))
		{
			return eCanNotBatchResult.ALREADY_BATCH_SOLDIER;
		}
		if (this.IsAlreadyBatchCharKind(SoldierInfo))
		{
			return eCanNotBatchResult.ALREADY_BATCH_CHARKIND;
		}
		int soldierBatchSlotID = this.GetSoldierBatchSlotID(SoldierInfo, SoldierBatch.SOLDIER_BATCH_MODE);
		// GetSoldierBatchSlotID reads the military cache, so StartMilitaryCaching must have run
		// for this check to reflect saved slots.
		if (SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE) && soldierBatchSlotID != -1 && soldierBatchSlotID != SoldierGridSave_CurrentInfo.m_iCurSelectSlotID)
		{
			return eCanNotBatchResult.ALREADY_USING_SOLDIER;
		}
		return eCanNotBatchResult.NO_ERROR;
	}

	public eCanNotBatchResult IsCanUseSoldier(NkSoldierInfo SoldierInfo)
	{
		eCanNotBatchResult result = eCanNotBatchResult.NOT_EXIST_SOLDIER;
		if (SoldierInfo == null)
		{
			return result;
		}
		// The mine grade is 1 only while the exclusion check runs and is then set to 0, whatever
		// its value was before.
		SoldierBatch.MINE_INFO.m_nMineGrade = 1;
		result = SoldierBatch_SolList.IsNotExcludeSol(SoldierInfo, SoldierBatch.SOLDIER_BATCH_MODE);
		SoldierBatch.MINE_INFO.m_nMineGrade = 0;
		return result;
	}

	private bool IsAlreadyBatchSoldier(NkSoldierInfo SoldierInfo)
	{
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (this.m_CurSoldierGridSaveList[i].GetSolID() == SoldierInfo.GetSolID())
				{
					return true;
				}
			}
		}
		return false;
	}

	private bool IsAlreadyBatchCharKind(NkSoldierInfo SoldierInfo)
	{
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (this.m_CurSoldierGridSaveList[i].GetCharKind() == SoldierInfo.GetCharKind())
				{
					return true;
				}
			}
		}
		return false;
	}

	public List<int> GetBatchCharKindList()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				list.Add(this.m_CurSoldierGridSaveList[i].GetCharKind());
			}
		}
		return list;
	}

	public List<NkSoldierInfo> GetCurSolGridSaveList()
	{
		return this.m_CurSoldierGridSaveList;
	}

	/// <summary>
	/// bMine selects GetFightPower for each soldier instead of GetTotalFightPower. The values are
	/// summed as long.
	/// </summary>
	public long GetTotalPower(bool bMine = false)
	{
		long num = 0L;
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (bMine)
				{
					num += (long)this.m_CurSoldierGridSaveList[i].GetFightPower();
				}
				else
				{
					num += (long)this.m_CurSoldierGridSaveList[i].GetTotalFightPower();
				}
			}
		}
		return num;
	}

	public int GetCurSlodierBatchCount()
	{
		int num = 0;
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Builds the stored arrangement, pads it to the grid count, and compares it element by element
	/// with the edited list. Order matters, so moving a soldier to another cell counts as a change.
	/// In SOLDIER mode the stored arrangement is the character's soldiers placed at their battle
	/// positions; in other modes it comes from the selected slot.
	/// </summary>
	public bool IsChangeSoldierBatch()
	{
		int maxGrid = SoldierBatch_SlotBatch.GetMaxGrid(SoldierBatch.SOLDIER_BATCH_MODE);
		List<NkSoldierInfo> list = new List<NkSoldierInfo>();
		if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.SOLDIER)
		{
			List<NkSoldierInfo> plunderSoldierList = this.GetPlunderSoldierList();
			for (int i = 0; i < maxGrid; i++)
			{
				list.Add(null);
			}
			for (int j = 0; j < plunderSoldierList.Count; j++)
			{
				// Soldiers whose battle position is at or beyond the grid count are left out of
				// the comparison.
				if ((int)plunderSoldierList[j].GetBattlePos() < maxGrid)
				{
					list[(int)plunderSoldierList[j].GetBattlePos()] = plunderSoldierList[j];
				}
			}
		}
		else
		{
			list = SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(SoldierBatch.SOLDIER_BATCH_MODE, SoldierGridSave_CurrentInfo.GetCurrentSlotID(), true, false);
		}
		// Only pads up to maxGrid. A longer list is kept as is, and a length difference alone
		// makes the sequences unequal.
		int count = list.Count;
		for (int k = 0; k < maxGrid; k++)
		{
			if (k >= count)
			{
				list.Add(null);
			}
		}
		bool flag = false;
		if (this.m_iCurCombinationID != -1)
		{
			flag = (this.m_iCurCombinationID != this.m_iClientCombinationID);
		}
		// SequenceEqual uses the default equality comparer for NkSoldierInfo on each pair of
		// cells.
		return !Enumerable.SequenceEqual<NkSoldierInfo>(list, this.m_CurSoldierGridSaveList) || flag;
	}

	/// <summary>
	/// Collects entries of the character's soldier list whose position type is 1. Null entries pass
	/// the filter and are added as well.
	/// </summary>
	public List<NkSoldierInfo> GetPlunderSoldierList()
	{
		List<NkSoldierInfo> list = new List<NkSoldierInfo>();
		NrPersonInfoUser charPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		if (charPersonInfo != null)
		{
			NrSoldierList soldierList = charPersonInfo.GetSoldierList();
			foreach (NkSoldierInfo current in soldierList.m_kSolInfo)
			{
				if (current != null)
				{
					if (current.GetSolPosType() != 1)
					{
						continue;
					}
				}
				list.Add(current);
			}
		}
		return list;
	}

	/// <summary>
	/// True only when the mode needs a leader and no placed soldier is a leader.
	/// </summary>
	public bool IsNeedLeaderCheck()
	{
		bool flag = SoldierBatch.IsNeedLeader(SoldierBatch.SOLDIER_BATCH_MODE);
		bool flag2 = false;
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (this.m_CurSoldierGridSaveList[i].IsLeader())
				{
					flag2 = true;
					break;
				}
			}
		}
		return flag && !flag2;
	}

	/// <summary>
	/// Returns a non-selected slot that shares any soldier ID with the edited list, or -1. Later
	/// matches overwrite earlier ones, so the highest overlapping slot index is returned.
	/// </summary>
	public int IsOverlapSlotID()
	{
		int result = -1;
		for (int i = 0; i < SoldierBatch.GetSlotMax(); i++)
		{
			if (i != SoldierGridSave_CurrentInfo.m_iCurSelectSlotID)
			{
				List<NkSoldierInfo> curSoldierInfoListBySlot = SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(SoldierBatch.SOLDIER_BATCH_MODE, i, false, false);
				for (int j = 0; j < this.m_CurSoldierGridSaveList.Count; j++)
				{
					if (this.m_CurSoldierGridSaveList[j] != null)
					{
						for (int k = 0; k < curSoldierInfoListBySlot.Count; k++)
						{
							if (curSoldierInfoListBySlot[k] != null)
							{
								if (this.m_CurSoldierGridSaveList[j].GetSolID() == curSoldierInfoListBySlot[k].GetSolID())
								{
									result = i;
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Searches the cached slots first, and the last slot containing the soldier wins. Only when no
	/// cached slot has the soldier does the edited list count, and it then returns the selected
	/// slot ID, which may itself be -1.
	/// </summary>
	public int GetSoldierBatchSlotID(NkSoldierInfo SoldierInfo, eSOLDIER_BATCH_MODE eBatchMode)
	{
		int result = -1;
		for (int i = 0; i < SoldierBatch.GetSlotMax(eBatchMode); i++)
		{
			List<NkSoldierInfo> militaryCashingList = this.GetMilitaryCashingList(i);
			for (int j = 0; j < militaryCashingList.Count; j++)
			{
				if (militaryCashingList[j] != null)
				{
					if (militaryCashingList[j].GetSolID() == SoldierInfo.GetSolID())
					{
						result = i;
					}
				}
			}
		}
		if (result == -1)
		{
			for (int k = 0; k < this.m_CurSoldierGridSaveList.Count; k++)
			{
				if (this.m_CurSoldierGridSaveList[k] != null)
				{
					if (this.m_CurSoldierGridSaveList[k].GetSolID() == SoldierInfo.GetSolID())
					{
						result = SoldierGridSave_CurrentInfo.m_iCurSelectSlotID;
					}
				}
			}
		}
		return result;
	}

	public int GetCurSoldierBattlePos(long i64SolID)
	{
		for (int i = 0; i < this.m_CurSoldierGridSaveList.Count; i++)
		{
			if (this.m_CurSoldierGridSaveList[i] != null)
			{
				if (this.m_CurSoldierGridSaveList[i].GetSolID() == i64SolID)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public void SetCurrentData(SoldierGridSaveData CurData)
	{
		this.m_CurSoldierGridSaveData = CurData;
	}

	public SoldierGridSaveData GetCurrentData()
	{
		return this.m_CurSoldierGridSaveData;
	}

	/// <summary>
	/// Stored under a fixed PlayerPrefs key. GetClientBatchMode reads an unset key back as mode 0.
	/// </summary>
	public void SetClientBatchMode(eSOLDIER_BATCH_MODE eSelectBatchMode)
	{
		PlayerPrefs.SetInt("SELECT_BATCH_MODE_PLAYER_PREFS_KEY", (int)eSelectBatchMode);
	}

	public eSOLDIER_BATCH_MODE GetClientBatchMode()
	{
		return (eSOLDIER_BATCH_MODE)PlayerPrefs.GetInt("SELECT_BATCH_MODE_PLAYER_PREFS_KEY", 0);
	}

	public void SetCurCombiantionID(int iCombinationID)
	{
		this.m_iCurCombinationID = iCombinationID;
	}

	public int GetCurCombinationID()
	{
		return this.m_iCurCombinationID;
	}

	public void SetClientCombinationID(int iCombinationID)
	{
		this.m_iClientCombinationID = iCombinationID;
	}

	/// <summary>
	/// Writes one PlayerPrefs string per grid cell for the selected slot. Each cell is first set to
	/// "0" and then overwritten with the soldier ID when the list has a soldier at that index, so
	/// cells past the list's end are stored as "0".
	/// </summary>
	public static void SoldierBatchClientSave(eSOLDIER_BATCH_MODE eBatchMode, List<NkSoldierInfo> SolList)
	{
		int maxGrid = SoldierBatch_SlotBatch.GetMaxGrid(eBatchMode);
		for (int i = 0; i < maxGrid; i++)
		{
			PlayerPrefs.SetString(SoldierBatch_SlotBatch.GetPlayerPrefsString(eBatchMode, SoldierGridSave_CurrentInfo.GetCurrentSlotID(), i), "0");
			if (i < SolList.Count && SolList[i] != null)
			{
				PlayerPrefs.SetString(SoldierBatch_SlotBatch.GetPlayerPrefsString(eBatchMode, SoldierGridSave_CurrentInfo.GetCurrentSlotID(), i), SolList[i].GetSolID().ToString());
			}
		}
	}

	/// <summary>
	/// Updates the shared static slot and saves it as the mode's start slot.
	/// </summary>
	public static int SetCurrentSlotID(int iSlotID)
	{
		SoldierGridSave_CurrentInfo.m_iCurSelectSlotID = iSlotID;
		SoldierBatch_SlotBatch.SaveCurrentStartSlot(SoldierBatch.SOLDIER_BATCH_MODE, iSlotID);
		return SoldierGridSave_CurrentInfo.m_iCurSelectSlotID;
	}

	public static int LoadCurrentSlotID()
	{
		SoldierGridSave_CurrentInfo.m_iCurSelectSlotID = SoldierBatch_SlotBatch.GetLastStartSlot(SoldierBatch.SOLDIER_BATCH_MODE);
		return SoldierGridSave_CurrentInfo.m_iCurSelectSlotID;
	}

	/// <summary>
	/// Loads from the saved start slot only while the value is -1. If the load also gives -1, it
	/// loads again on each call.
	/// </summary>
	public static int GetCurrentSlotID()
	{
		if (SoldierGridSave_CurrentInfo.m_iCurSelectSlotID == -1)
		{
			SoldierGridSave_CurrentInfo.LoadCurrentSlotID();
		}
		return SoldierGridSave_CurrentInfo.m_iCurSelectSlotID;
	}

	public static string GetBatchModePlayerPrefsKey()
	{
		return "SELECT_BATCH_MODE_PLAYER_PREFS_KEY";
	}

	/// <summary>
	/// Rebuilds the cache for every slot of the mode, keeping only non-null soldiers. Slots with no
	/// soldiers get no key, and GetMilitaryCashingList maps that to an empty list.
	/// </summary>
	public void StartMilitaryCaching(eSOLDIER_BATCH_MODE eBatchMode)
	{
		this.ClearMilitaryCaching();
		List<NkSoldierInfo> list = null;
		for (int i = 0; i < SoldierBatch.GetSlotMax(eBatchMode); i++)
		{
			list = SoldierBatch.SMART_MILITARY_BATCH.GetCurSoldierInfoListBySlot(eBatchMode, i, false, true);
			for (int j = 0; j < list.Count; j++)
			{
				if (list[j] != null)
				{
					NkSoldierInfo item = list[j];
					if (this.m_MilitaryCachingList.ContainsKey(i))
					{
						this.m_MilitaryCachingList[i].Add(item);
					}
					else
					{
						List<NkSoldierInfo> list2 = new List<NkSoldierInfo>();
						list2.Add(item);
						this.m_MilitaryCachingList.Add(i, list2);
					}
				}
			}
		}
	}

	private void ClearMilitaryCaching()
	{
		this.m_MilitaryCachingList.Clear();
	}

	/// <summary>
	/// Returns a new empty list for uncached slots, so callers can iterate without a null check.
	/// Adding to that list does not change the cache.
	/// </summary>
	private List<NkSoldierInfo> GetMilitaryCashingList(int iSlotID)
	{
		if (this.m_MilitaryCachingList.ContainsKey(iSlotID))
		{
			return this.m_MilitaryCachingList[iSlotID];
		}
		return new List<NkSoldierInfo>();
	}

	/// <summary>
	/// Sorts the edited list in place by strength through UIHelper. Since the index is the grid
	/// position, this changes which soldier sits in which cell.
	/// </summary>
	public void ReArrangeSoldierList()
	{
		UIHelper.SetSolSortByStrength(this.m_CurSoldierGridSaveList);
	}

	private bool IsReplaceMythSkillSoldier(NkSoldierInfo _SolInfo)
	{
		return false;
	}

	public void DEBUG_LOG(string strLog)
	{
	}
}
