/*
 * Saves and restores numbered formation slots for the soldier placement screen in PlayerPrefs.
 * Each slot and grid cell has one string entry holding a soldier ID, under a key built from the
 * mode (or a shared military name), the slot index and the grid index. Static helpers read these
 * entries back as ID arrays, battle positions or char kinds, skipping zero and unowned IDs. The
 * instance keeps per-slot unusable flags and the selected slot, which also drives the slot dialog.
 * Changing slot or starting a battle runs CheckSaveSlot, which may offer to save the on-screen
 * placement into the slot being left before a callback continues.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PROTOCOL;
using System.Collections;
using UnityEngine;
using UnityForms;
using Teldetec.Framework.Stage;

//////////////////////////////////////////////////////////////////////////
// SlotBatch
//////////////////////////////////////////////////////////////////////////	
public class SoldierBatch_SlotBatch
{
	/// <summary>
	/// Key prefix shared by every mode SoldierBatch.IsMilitary accepts, so all those modes read and
	/// write the same slot entries.
	/// </summary>
	private const string	MILITARY_STRING = "BATCHMODE_MILITARY";

	/// <summary>
	/// One flag per slot, sized from SoldierBatch.GetSlotMax() when the object is built. True marks
	/// a slot whose stored soldiers are all unusable for the current mode. RecordSlotExist fills it
	/// with bIsEmptyInclude false, so an empty slot stays false and counts as usable.
	/// </summary>
	private bool[]			IsSlotSolNotExist = new bool[ SoldierBatch.GetSlotMax() ];
	/// <summary>
	/// Soldier IDs the slot held before SaveSlotBatch overwrote it; SolPlunderListUpdate reads them
	/// to refresh the list dialog and then sets the field back to null.
	/// </summary>
	private long[]			lastSlotSolID;

	private int				currentIndex;

	/// <summary>
	/// Callback that SaveSlotBatch runs after a completed save. CheckSaveSlot sets it just before
	/// showing the confirm box, and SaveCurrentBatch clears it so that a direct save runs nothing
	/// afterwards.
	/// </summary>
	private AlwaysInvokeDelegate dAfterSaveAlwaysInvoke;

	public int CurrentIndex
	{
		get { return currentIndex; }
		set
		{
			// The setter first tells the slot dialog, if it is loaded, which button to highlight,
			// and then stores the index; the value is not range-checked.
			SlotBatchDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SLOT_BATCH_DLG) as SlotBatchDlg;
			if (dlg != null)
				dlg.SetActiveButton(value);

			currentIndex = value;
		}
	}

	public SoldierBatch_SlotBatch()
    {
        
    }
	/// <summary>
	/// Runs the one-time key move for four modes. The flag is read with TryParse, so a missing or
	/// unparsable value counts as false and the move runs; the flag is then set to True so that
	/// later calls return at once.
	/// </summary>
	public static void ChangeSolpos()
	{
		string str = PlayerPrefs.GetString("IsSolPosChange", "False");
		bool bool_;
		bool.TryParse(str,out bool_);

		if(bool_)
			return;

		_ChangeSolPos(eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER);
		_ChangeSolPos(eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP);
		_ChangeSolPos(eSOLDIER_BATCH_MODE.MODE_MYTHRAID);
		_ChangeSolPos(eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION);

		PlayerPrefs.SetString("IsSolPosChange", "True");
	}

	/// <summary>
	/// Returns the char kind of each soldier stored in the slot, in grid order. Empty cells and IDs
	/// the player no longer owns are skipped, so the list can be shorter than the grid and can hold
	/// the same kind more than once.
	/// </summary>
	public static List<int> GetBatchedSolKindList(eSOLDIER_BATCH_MODE batchMode, int slot)
	{
		List<int> listUseSolKind = new List<int>();
		NrPersonInfoUser charPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
		int maxGrid = GetMaxGrid(batchMode);
		for (int i = 0; i < maxGrid; i++)
		{		
			string prefsSolIDStr = PlayerPrefs.GetString(GetPlayerPrefsString(batchMode, slot, i), "0");

			long iSolID = 0;
			long.TryParse(prefsSolIDStr, out iSolID);
			if (iSolID == 0)
				continue;

			NkSoldierInfo soldierInfo = charPersonInfoUser.GetSoldierInfoFromSolID(iSolID);
			if (soldierInfo == null)
				continue;

			listUseSolKind.Add(soldierInfo.GetCharKind());
		}

		return listUseSolKind;
	}

	/// <summary>
	/// Loads the soldier IDs of the first usable slot found by GetExistSlotIndex; the result is
	/// null when every slot is empty or unusable.
	/// </summary>
	public static long[] LoadExistSlotSolIDList(eSOLDIER_BATCH_MODE batchMode)
	{
		int index = GetExistSlotIndex(batchMode);
		return LoadSolIDList(batchMode, index);
	}

	/// <summary>
	/// Returns one entry per grid cell, with 0 for an empty cell or an ID the player no longer
	/// owns, so index i always matches grid i. An index of -1, or one at or past the mode's slot
	/// count, gives null.
	/// </summary>
	private static long[] LoadSolIDList(eSOLDIER_BATCH_MODE batchMode, int index)
	{
		//nSlot == -1이면 슬롯없음
		if (index == -1 || index >= SoldierBatch.GetSlotMax(batchMode))
		{
			return null;
		}

		int maxGrid = GetMaxGrid(batchMode);
		long[] solIDList = new long[maxGrid];

		NrPersonInfoUser kSolPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

		for (int i = 0; i < maxGrid; i++)
		{
			solIDList[i] = 0;

			string sPrefsSolID = PlayerPrefs.GetString(GetPlayerPrefsString(batchMode, index, i), "0");

			long i64SolID = 0;
			long.TryParse(sPrefsSolID, out i64SolID);

			if (i64SolID == 0)
				continue;

			NkSoldierInfo kSolInfo = kSolPersonInfo.GetSoldierInfoFromSolID(i64SolID);
			if (kSolInfo == null)
			{
				continue;
			}

			solIDList[i] = kSolInfo.GetSolID();
		}

		return solIDList;
	}

	/// <summary>
	/// Same slot search as LoadExistSlotSolIDList, but the result is battle-position records
	/// instead of raw IDs.
	/// </summary>
	public static clTempBattlePos[] LoadExistSlot(eSOLDIER_BATCH_MODE batchMode)
	{
		int index = GetExistSlotIndex(batchMode);
		return LoadSlotTempPos(batchMode, index);
	}

	/// <summary>
	/// Builds a packed array of battle-position records for a slot. Valid soldiers fill it from
	/// index 0 in grid order, and unused tail entries stay null. Its length is the mode's max batch
	/// count, which can be smaller than the grid count; once the array is full, later soldiers are
	/// dropped. Example: on a 9-cell grid, soldiers in cells 2 and 7 become entries 0 and 1 with
	/// battle positions 3 and 8.
	/// </summary>
	public static clTempBattlePos[] LoadSlotTempPos(eSOLDIER_BATCH_MODE batchMode, int nSlot)
	{
		//nSlot == -1이면 슬롯없음
		if (nSlot == -1 || nSlot >= SoldierBatch.GetSlotMax(batchMode))
		{
			return null;
		}

		int nIndex = 0;
		clTempBattlePos[] tempBattlePosArray = new clTempBattlePos[SoldierBatch_AutoBatchTool.GetMaxBatchCount(batchMode)];

		int maxGrid = GetMaxGrid(batchMode);

		NrPersonInfoUser kSolPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

		if (tempBattlePosArray != null && tempBattlePosArray.Length > 0)
		{
			for (int i = 0; i < maxGrid; i++)
			{
				string sPrefsSolID = PlayerPrefs.GetString(GetPlayerPrefsString(batchMode, nSlot, i), "0");

				long i64SolID = 0;
				long.TryParse(sPrefsSolID, out i64SolID);
				if (i64SolID == 0)
					continue;

				NkSoldierInfo kSolInfo = kSolPersonInfo.GetSoldierInfoFromSolID(i64SolID);
				if (kSolInfo == null)
				{
					continue;
				}

				clTempBattlePos tempBattlePos = new clTempBattlePos();
				tempBattlePos.m_nSolID = kSolInfo.GetSolID();
				// Battle positions are 1-based, so grid index 0 becomes position 1; DeleteBatchSol
				// subtracts 1 to rebuild the cell key.
				tempBattlePos.m_nBattlePos = (byte)(i + 1);
				tempBattlePos.m_nCharKind = kSolInfo.GetCharKind();
				// 전투 배치 번호
				if (tempBattlePosArray.Length <= nIndex)
					continue;

				tempBattlePosArray[nIndex++] = tempBattlePos;
			}
		}

		return tempBattlePosArray;
	}

	/// <summary>
	/// Searches forward from the last saved start slot, wrapping around, and returns the first slot
	/// that holds at least one soldier usable in this mode. Empty slots are skipped because
	/// bIsEmptyInclude is true. Example: with 3 slots and a last slot of 2, the slots are checked
	/// in the order 2, 0, 1. Returns -1 when no slot qualifies.
	/// </summary>
	public static int GetExistSlotIndex(eSOLDIER_BATCH_MODE batchMode)
	{
		//마지막으로 사용한 슬롯부터 찾는다.
		//이부분이 이상하면 초기값이 0일때 무조건 첫번째 슬롯을 보고 있는 이슈 발생함.
		int nSlot = GetLastStartSlot(batchMode);

		int nLoadSlot = -1;
		for (int i = nSlot; i < nSlot + SoldierBatch.GetSlotMax(batchMode); i++)
		{
			int nIdx = i;
			if (i >= SoldierBatch.GetSlotMax(batchMode))
			{
				nIdx = i % SoldierBatch.GetSlotMax(batchMode);
			}

			if (CheckSlotSolNotExist(batchMode, nIdx, true) == false)
			{
				nLoadSlot = nIdx;
				break;
			}
		}
		return nLoadSlot;
	}

	/// <summary>
	/// Builds the PlayerPrefs key holding the last start slot: the mode name followed by LastSlot.
	/// The demigod case depends on the global mode, not the argument. While the current mode is
	/// myth raid, a demigod raid is active and the scene is the myth raid battle, the argument is
	/// replaced, so that raid keeps its own last slot.
	/// </summary>
	private static string GetLastSlotString(eSOLDIER_BATCH_MODE _BatchMode)
	{
		//디멘션던전 예외처리
		if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID &&
			NrTSingleton<MythRaidManager>.Instance.IsDemiGodRaid() &&
			Scene.CurScene == Scene.Type.MYTHRAID_BATTLE)
		{
			_BatchMode = eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD;
		}

		return string.Format("{0}LastSlot", _BatchMode.ToString());
	}

	/// <summary>
	/// Stores the slot index as text under the mode's last-slot key; GetExistSlotIndex and
	/// LoadExistSlotBatch start their search from this value.
	/// </summary>
	public static void SaveCurrentStartSlot(eSOLDIER_BATCH_MODE batchmode, int nCurrentIndex)
	{
		string strLastSlot = GetLastSlotString(batchmode);
		PlayerPrefs.SetString(strLastSlot, nCurrentIndex.ToString());
	}

	/// <summary>
	/// Returns the saved start slot, or 0 when the key is missing or not a number. The value is not
	/// range-checked here; the callers map values past the end back to the front with a modulo.
	/// </summary>
	public static int GetLastStartSlot(eSOLDIER_BATCH_MODE batchmode)
	{
		string strLastSlot = GetLastSlotString(batchmode);
		string sLastSlot = PlayerPrefs.GetString(strLastSlot, "0");
		int value = 0;
		int.TryParse(sLastSlot, out value);
		return value;
	}

	/// <summary>
	/// Builds the key for one cell by joining the element name, the slot index and the grid index
	/// with no separator. Example: mode MODE_BABEL_TOWER, slot 1 and grid 12 give
	/// MODE_BABEL_TOWER112.
	/// </summary>
	public static string GetPlayerPrefsString(eSOLDIER_BATCH_MODE _BatchMode, int i32SlotIndex, int _i32GridIndex)
	{
		string sElementName = "";

		if (SoldierBatch.IsMilitary(_BatchMode))
		{
			sElementName = MILITARY_STRING;
		}
		else
		{
			sElementName = _BatchMode.ToString();
		}

		//최근 몇 개의 시즌에서 디멘션과 일반던전에서 공용으로 사용했다. 분기처리
		if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID	&&
			NrTSingleton<MythRaidManager>.Instance.IsDemiGodRaid()					&&
			Scene.CurScene == Scene.Type.MYTHRAID_BATTLE)
		{
			// This override comes after the military choice, so it also replaces the shared
			// military name, and it is decided by the global mode whatever _BatchMode is.
			sElementName = eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD.ToString();
		}

		return string.Format("{0}{1}{2}", sElementName, i32SlotIndex.ToString(), _i32GridIndex.ToString());
	}

	/// <summary>
	/// Number of grid cells stored per slot for a mode: 20 by default and for the listed tower,
	/// hunting and myth raid modes, 16 for guild boss, and 9 for the last group. Every loop over
	/// slot keys uses this count, so changing it changes which stored cells are read or cleared.
	/// </summary>
	public static int GetMaxGrid(eSOLDIER_BATCH_MODE batchType)
	{
		int iCnt = 20;

		switch (batchType)
		{
			case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
			case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			{
				iCnt = 20;
			}
			break;

			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			{
				iCnt = 20;
			}break;

			case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			{
				iCnt = 16;
			}break;

			case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
			case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
			case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
			case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
			case eSOLDIER_BATCH_MODE.MODE_PLUNDER:
			case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
			{
				iCnt = 9;
			}break;

			default:
			{
			}break;
		}

		return iCnt;
	}

	/// <summary>
	/// Maps a mode to the key prefix of its older position storage; any other mode gets an empty
	/// string.
	/// </summary>
	static string GetStringOldSolpos(eSOLDIER_BATCH_MODE eSolBatchMode)
	{
		string sPlayerPrefs = string.Empty;
		switch (eSolBatchMode)
		{
			case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			sPlayerPrefs = "NewExploration Battle Pos";
			break;
			case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			sPlayerPrefs = "Babel Solpos";
			break;
			case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			sPlayerPrefs = "GuildBoss Solpos";
			break;
			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			sPlayerPrefs = "MythRaid Solpos";
			break;
		}
		return sPlayerPrefs;
	}

	/// <summary>
	/// Copies one mode's older stored positions into slot 0 of the current key scheme.
	/// </summary>
	static void _ChangeSolPos(eSOLDIER_BATCH_MODE eSolBatchMode)
	{
		int maxGrid = GetMaxGrid(eSolBatchMode);
		string sString = GetStringOldSolpos(eSolBatchMode);

		switch (eSolBatchMode)
		{
			case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			// The exploration format is one comma-separated string read in groups of three. The
			// first value of a group is the soldier ID, the second is the 1-based battle position,
			// and the third is skipped. Example: the group 123,4,0 writes 123 under the key for
			// slot 0, grid 3.
			string str = PlayerPrefs.GetString(sString);
			str = str.TrimEnd(',');
			str = str.TrimStart(',');
			string[] s = str.Split(',');

			int iLengthCount = 0;
			int iCounting = 0;
			long key;
			int value;
			while (iCounting + 3 <= s.Length && iLengthCount < 5)
			{
				key = Convert.ToInt64(s[iCounting++]);
				value = Convert.ToByte(s[iCounting++]);
				iCounting++;
				string _tmp = GetPlayerPrefsString(eSolBatchMode, 0, value - 1);
				PlayerPrefs.SetString(_tmp, key.ToString());
			}

			// The old entry is overwritten with -1 rather than deleted.
			PlayerPrefs.SetString(sString, "-1");

			break;
			default:
			// The other modes stored one key per position, made of the prefix followed by the
			// 1-based position. Each value other than -1 is copied to grid i-1 of slot 0, and the
			// old key is then set to 0.
			for (int i = 1; i <= maxGrid; i++)
			{
				string sString2 = PlayerPrefs.GetString(sString + i.ToString(), "-1");
				if (sString2 != "-1")
				{
					string sPlayerPrefs = GetPlayerPrefsString(eSolBatchMode, 0, i - 1);
					PlayerPrefs.SetString(sPlayerPrefs, sString2);
					PlayerPrefs.SetString(sString + i.ToString(), "0");
				}
			}
			break;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	//일단 슬롯 체크 
	//////////////////////////////////////////////////////////////////////////	
	public static bool CheckSlotSolNotExist(eSOLDIER_BATCH_MODE batchMode, int slot, bool bIsEmptyInclude = false)
	{
		// Counts the cells that hold an owned soldier and how many of those IsNotExcludeSol
		// rejects for the mode. Returns true when the slot has soldiers and all of them are
		// rejected, or, with bIsEmptyInclude, when it has none; any usable soldier gives false.
		// Example: 3 stored and 3 rejected gives true, while 3 stored and 2 rejected gives false.
		int maxGrid = GetMaxGrid(batchMode);

		NrPersonInfoUser kSolPersonInfo = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);

		int iExistCount = 0;
		int iNotExistCount = 0;

		for (int i = 0; i < maxGrid; i++)
		{
			string sPrefsSolID = PlayerPrefs.GetString(GetPlayerPrefsString(batchMode, slot, i), "0");

			long i64SolID = 0;
			long.TryParse(sPrefsSolID, out i64SolID);

			NkSoldierInfo kSolInfo = kSolPersonInfo.GetSoldierInfoFromSolID(i64SolID);

			if (i64SolID == 0 || kSolInfo == null)
				continue;

			iExistCount++;
			if (SoldierBatch_SolList.IsNotExcludeSol(kSolInfo, batchMode) != GAME.eCanNotBatchResult.NONE)
				iNotExistCount++;
		}

		// Side effect: in the global babel abyss mode, any rejected soldier in the checked slot
		// sets the batch error flag, even when other soldiers in it are usable.
		if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_BABELABYSS && iNotExistCount > 0)
			SoldierBatch.BABELABYSSINFO.SetBatchError(true);

		if (bIsEmptyInclude && iExistCount == 0)
			return true;

		if (iExistCount != 0)
		{
			if (iExistCount == iNotExistCount)
				return true;
		}

		return false;
	}

	/// <summary>
	/// True only when every slot flag is set; the flags are as of the last RecordSlotExist call.
	/// </summary>
	public bool IsAllSlotSolNotExist()
	{
		for (int i = 0; i < IsSlotSolNotExist.Length; i++)
		{
			if (IsSlotSolNotExist[i] == false)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Refreshes the per-slot flags for the global mode, then greys out unusable slot buttons and,
	/// if no slot is usable, the save button. For modes without slot support it does nothing and
	/// leaves earlier flags as they were. The flags are still updated when the dialog is not
	/// loaded.
	/// </summary>
	public void RecordSlotExist()
	{
		if (CheckSlotBatchUse(SoldierBatch.SOLDIER_BATCH_MODE) == false)
			return;

		for (int i = 0; i < IsSlotSolNotExist.Length; i++)
		{
			IsSlotSolNotExist[i] = CheckSlotSolNotExist(SoldierBatch.SOLDIER_BATCH_MODE, i);
		}

		SlotBatchDlg dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SLOT_BATCH_DLG) as SlotBatchDlg;
		if (dlg == null)
			return;

		for (int i = 0; i < IsSlotSolNotExist.Length; i++)
		{
			if (IsSlotSolNotExist[i])
				dlg.SetDeActiveSlotButton(i);
		}

		if (IsAllSlotSolNotExist())
			dlg.SetDeActiveSaveButton();
	}

	/// <summary>
	/// Picks the starting slot when the screen opens. The first pass, wrapping from the last start
	/// slot, selects the first slot with a usable soldier and places its soldiers. For military and
	/// new exploration modes, a second pass selects the first empty slot in the same order without
	/// placing anything. If neither pass selects a slot, slot 0 is selected.
	/// </summary>
	public void LoadExistSlotBatch()
	{
		int nSlot = GetLastStartSlot(SoldierBatch.SOLDIER_BATCH_MODE);

		for (int i = nSlot; i < nSlot + IsSlotSolNotExist.Length; i++)
		{
			int nIdx = i;

			if (i >= IsSlotSolNotExist.Length)
			{
				nIdx = i % IsSlotSolNotExist.Length;
			}

			if (CheckSlotSolNotExist(SoldierBatch.SOLDIER_BATCH_MODE, nIdx, true) == false)
			{
				CurrentIndex = nIdx;
				LoadSlotBatch(nIdx);
				return;
			}
		}

		if( SoldierBatch.IsMilitary(SoldierBatch.SOLDIER_BATCH_MODE) || SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION )
		{
			for (int i = nSlot; i < nSlot + IsSlotSolNotExist.Length; i++)
			{
				int nIdx = i;

				if (i >= IsSlotSolNotExist.Length)
				{
					nIdx = i % IsSlotSolNotExist.Length;
				}

				if (CheckSlotSolNotExist(SoldierBatch.SOLDIER_BATCH_MODE, nIdx, false)	== false)
				{
					CurrentIndex = nIdx;
					return;
				}
			}
		}

		CurrentIndex = 0;
	}

	/// <summary>
	/// Handles a slot button press. The old index is captured before CurrentIndex changes, so
	/// CheckSaveSlot compares the on-screen placement with the slot being left and offers to save
	/// it there; SecondStepSoltBatch then loads the newly chosen slot. Presses on an unusable slot,
	/// or when no slot is usable, are ignored.
	/// </summary>
	public void ClickSlotBatch(int index)
	{
		int clickIndex = this.CurrentIndex;
		if (CheckClick(index))
		{
			CurrentIndex = index;
			NmMainFrameWork.GetMainFrameWork().StartCoroutine(CheckSaveSlot(new AlwaysInvokeDelegate(SecondStepSoltBatch), clickIndex, false));
		}
	}

	/// <summary>
	/// Before a battle, records the current slot as the next start slot, then lets CheckSaveSlot
	/// offer to save any change into that slot before _del runs.
	/// </summary>
	public void CheckSlotStartBattle(AlwaysInvokeDelegate _del)
	{
		SaveCurrentStartSlot(SoldierBatch.SOLDIER_BATCH_MODE, CurrentIndex);
		NmMainFrameWork.GetMainFrameWork().StartCoroutine(CheckSaveSlot(_del, CurrentIndex, true));
	}

	/// <summary>
	/// Saves the on-screen placement straight into the current slot. The callback is cleared first
	/// so that a value left by an earlier prompt does not run.
	/// </summary>
	public void SaveCurrentBatch()
	{
		dAfterSaveAlwaysInvoke = null;
		SaveSlotBatch(CurrentIndex);
	}

	/// <summary>
	/// For military modes only, maps each soldier ID found in any slot to the index of the first
	/// slot holding it; a repeat in a later slot is logged and keeps the earlier index. Other modes
	/// get null.
	/// </summary>
	public Dictionary<long, int> GetSolLIst(eSOLDIER_BATCH_MODE batchMode)
	{
		if (SoldierBatch.IsMilitary(batchMode) == false)
			return null;

		Dictionary<long, int> solIDDic = new Dictionary<long, int>();

		for (int i = 0; i < SoldierBatch.GetSlotMax(); i++)
		{
			clTempBattlePos[] tempBattlePos = LoadSlotTempPos(batchMode, i);
			if (tempBattlePos == null)
				continue;

			for (int j = 0; j < tempBattlePos.Length; j++)
			{
				if (tempBattlePos[j] == null)
					continue;

				if (solIDDic.ContainsKey(tempBattlePos[j].m_nSolID))
				{
					UnityEngine.Debug.LogError(tempBattlePos[j].m_nSolID + " : SolID 중복");
				}
				else
				{
					solIDDic.Add(tempBattlePos[j].m_nSolID, i);
				}
			}
		}

		return solIDDic;
	}

	/// <summary>
	/// Returns true when the mode needs no leader, or when the leader's soldier ID is in any grid
	/// of the on-screen placement. Otherwise it shows a notice naming the leader and returns false,
	/// which stops SaveSlotBatch.
	/// </summary>
	private bool CheckLeaderBatch( eSOLDIER_BATCH_MODE batchMode )
	{
		if (IsNeedLeader(batchMode) == false)
			return true;
		
		int maxGrid = GetMaxGrid(batchMode);
		long[] eachSolID = new long[maxGrid];
		NrPersonInfoUser charPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
		NkSoldierInfo leaderInfo = charPersonInfoUser.GetLeaderSoldierInfo();

		for (byte j = 0; j < maxGrid; j++)
		{
			eachSolID[j] = SoldierBatch.SOLDIERBATCH.GetSolIDbyIndex( batchMode, j);
			NkSoldierInfo solInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(eachSolID[j]);
			if (solInfo == null)
			{
				// IDs the player no longer owns are zeroed so they cannot match the leader.
				eachSolID[j] = 0;
			}

			if (eachSolID[j] == leaderInfo.GetSolID())
				return true;
		}

		string textStr = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref textStr, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify( "124"), "charname", leaderInfo.GetName());
		Main_UI_SystemMessage.ADDMessage(textStr);
		return false;
	}

	/// <summary>
	/// Writes the on-screen placement into slot param. It is also the Yes handler of the confirm
	/// box, which passes the slot index as an object, so the cast to int is needed. The slot's
	/// previous IDs are captured first for SolPlunderListUpdate. The leader check can then stop the
	/// save and leave the slot untouched. Otherwise every cell is reset to 0 before owned soldiers
	/// are written, so cells that are now empty keep no old IDs.
	/// </summary>
	private void SaveSlotBatch(object obj)
	{
		int param = (int)obj;

		eSOLDIER_BATCH_MODE eBatch_Mode = SoldierBatch.SOLDIER_BATCH_MODE;

		SetLastSolID(eBatch_Mode, param);

		if (CheckLeaderBatch(eBatch_Mode) == false)
		{
			//리턴돌아갔을때도 방어처리
			CurrentIndex = param;
			// Returning here skips the after-save callback, so a pending slot switch or battle
			// start does not continue; CurrentIndex has been set back to the slot being saved.
			return;
		}
		
		int maxGrid	= GetMaxGrid( eBatch_Mode );
		long[] eachSolID = new long[maxGrid];

		for (byte j = 0; j < maxGrid; j++)
		{
			string sOutString = "0";
			PlayerPrefs.SetString(GetPlayerPrefsString(eBatch_Mode, param, j), sOutString);

			eachSolID[j] = SoldierBatch.SOLDIERBATCH.GetSolIDbyIndex( eBatch_Mode, j );
			NkSoldierInfo solInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(eachSolID[j]);
			if (solInfo == null)
			{
				eachSolID[j] = 0;
			}
		}
		//존재하지 않는 데이터는 처리 무시

		for (int i = 0; i < maxGrid; i++)
		{
			if (eachSolID[i] > 0)
				PlayerPrefs.SetString( GetPlayerPrefsString( eBatch_Mode, param, i), eachSolID[i].ToString());
		}

		string sStringForMessage = string.Empty;
		
		// The notice text differs for military and other modes, and its count parameter is the
		// 1-based slot number.
		if (SoldierBatch.IsMilitary( eBatch_Mode ))
		{
			sStringForMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1024");
		}
		else
		{
			sStringForMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1025");
		}

		string strMsg = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref strMsg, sStringForMessage, "count", param + 1);
		Main_UI_SystemMessage.ADDMessage(strMsg);

		// In military modes this removes the saved soldiers from the other slots and refreshes the
		// list dialog.
		Military_Work(eBatch_Mode, param);

		// Runs only after the data and the message, so a pending slot switch or battle start
		// continues after a finished save.
		if (dAfterSaveAlwaysInvoke != null)
		{
			dAfterSaveAlwaysInvoke(null);
		}
	}

	/// <summary>
	/// Uses the same rules as LoadSolIDList, so the field becomes null for an out-of-range slot.
	/// </summary>
	private void SetLastSolID(eSOLDIER_BATCH_MODE batchMode, int index)
	{
		lastSlotSolID = LoadSolIDList(batchMode, index);
	}

	private long[] GetLastSolID()
	{
		return this.lastSlotSolID;
	}

	private void InitLastSolID()
	{
		this.lastSlotSolID = null;
	}		

	/// <summary>
	/// Only for military modes: removes this slot's soldiers from every other slot, then refreshes
	/// the list dialog and clears lastSlotSolID.
	/// </summary>
	private void Military_Work(eSOLDIER_BATCH_MODE eBatch_Mode, int nSaveSlot)
	{
		if (SoldierBatch.IsMilitary(eBatch_Mode) == false )
			return;

		Military_FilterSlot(eBatch_Mode, nSaveSlot);

		SolPlunderListUpdate( eBatch_Mode );
	}

	/// <summary>
	/// Keeps each soldier in at most one military slot: the slot just saved wins, and any copy in
	/// another slot is cleared.
	/// </summary>
	private void Military_FilterSlot(eSOLDIER_BATCH_MODE eBatch_Mode, int nSaveSlot)
	{
		clTempBattlePos[] srcList = LoadSlotTempPos(eBatch_Mode, nSaveSlot);

		for (int i = 0; i < SoldierBatch.GetSlotMax(); i++)
		{
			if (i == nSaveSlot)
				continue;

			CheckDuplication(eBatch_Mode, srcList, i);
		}
	}

	/// <summary>
	/// Compares each soldier of the saved slot with each soldier in slot destIndex and clears the
	/// matching cell in destIndex, with one notice per match.
	/// </summary>
	private void CheckDuplication(eSOLDIER_BATCH_MODE eBatchMode, clTempBattlePos[] srcList, int destIndex)
	{
		clTempBattlePos[] destList = LoadSlotTempPos(eBatchMode, destIndex);	

		for (int i = 0; i < srcList.Length; i++)
		{
			if (srcList[i] == null || srcList[i].m_nSolID == 0)
				continue;

			for (int j = 0; j < destList.Length; j++)
			{
				if (destList[j] == null || destList[j].m_nSolID == 0)
					continue;

				if (srcList[i].m_nSolID == destList[j].m_nSolID)
					DeleteBatchSol(eBatchMode, destIndex, destList[j]);
			}
		}
	}

	/// <summary>
	/// Clears the stored cell by turning the 1-based battle position back into a grid index, then
	/// shows a notice with the soldier's name and the 1-based slot number.
	/// </summary>
	private void DeleteBatchSol(eSOLDIER_BATCH_MODE eBatch_Mode, int nSlot, clTempBattlePos battleInfo)
	{
		PlayerPrefs.SetString(GetPlayerPrefsString(eBatch_Mode, nSlot, battleInfo.m_nBattlePos - 1), "0");

		NkSoldierInfo pkInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.GetSoldierInfoBySolID(battleInfo.m_nSolID);

		string msg = string.Empty;

		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref msg, NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1017"), "targetname", pkInfo.GetName(), "count", nSlot + 1);

		Main_UI_SystemMessage.ADDMessage(msg);
	}

	/// <summary>
	/// Decides whether to ask before continuing. When no slot is usable, the callback runs at once.
	/// Otherwise it waits until no message box is showing, then compares the on-screen placement
	/// with slot checkIndex. If they differ, a Yes/No box appears: Yes saves into checkIndex and
	/// then runs the callback through dAfterSaveAlwaysInvoke, and No runs the callback directly.
	/// When nothing differs, the callback runs right away.
	/// </summary>
	private IEnumerator CheckSaveSlot(AlwaysInvokeDelegate _del, int checkIndex, bool isStartBattle)
	{
		if (IsAllSlotSolNotExist())
		{
			if (_del != null)
				_del(null);

			yield break;
		}

		#region 메시지 박스 체크
		// The wait checks once per frame for at most 10 seconds of real time; realtimeSinceStartup
		// is used so that Time.timeScale does not affect it.
		float flTime = UnityEngine.Time.realtimeSinceStartup;
		while (true)
		{
			yield return 0;
			if (flTime + 10f < UnityEngine.Time.realtimeSinceStartup)
				break;

			MsgBoxUI msgbox = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			if (msgbox == null || msgbox.ShowHide == false)
				break;
		}
		#endregion

		if (IsChangeBatch(checkIndex))
		{
			MsgBoxUI kMsgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
			// If the box cannot be loaded, the coroutine ends and the callback never runs.
			if (kMsgBox == null)
				yield break;

			int nMsgKey = 0;
			if (isStartBattle)
				nMsgKey = 383;	//전투를 시작하시겠습니까?
			else
				nMsgKey = 393;

			string sMsg = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(nMsgKey.ToString());
			NrTSingleton<CTextParser>.Instance.ReplaceParam(ref sMsg, 
				NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox(nMsgKey.ToString()), "count", checkIndex + 1);

			NoDelegate _noDelgate = new NoDelegate(_del);
			kMsgBox.SetMsg(new YesDelegate(SaveSlotBatch), checkIndex, _noDelgate, null,
				NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("382"), sMsg, eMsgType.YES_NO);

			// Set after SetMsg and before Show; SaveSlotBatch reads it once the player picks Yes.
			dAfterSaveAlwaysInvoke = _del;

			kMsgBox.Show();
		}
		else
		{
			if (_del != null)
				_del(null);
		}

		yield break;
	}

	/// <summary>
	/// Waits one frame at a time, for at most 10 seconds of real time, until SOLDIERBATCH reports
	/// the player's characters are no longer placed. It then loads the slot, and on timeout it
	/// loads anyway.
	/// </summary>
	private IEnumerator CheckResetLoadSlotBatch(int index)
	{
		float flTime = UnityEngine.Time.realtimeSinceStartup;
		while (true)
		{
			yield return 0;
			if (flTime + 10f < UnityEngine.Time.realtimeSinceStartup)
				break;

			if (SoldierBatch.SOLDIERBATCH.IsMyCharBatched() == false)
				break;
		}

		LoadSlotBatch(index);
		yield break;
	}

	/// <summary>
	/// Reports whether the on-screen placement differs, cell by cell, from what slot index stores.
	/// With more than one party in the babel tower or myth raid info it always reports no change,
	/// so no save prompt appears.
	/// </summary>
	private bool IsChangeBatch(int index)
	{
		int maxGrid = GetMaxGrid(SoldierBatch.SOLDIER_BATCH_MODE);
		long[] oldSolID = new long[maxGrid];

		if (SoldierBatch.BABELTOWER_INFO.GetPartyCount() > 1 || SoldierBatch.MYTHRAID_INFO.GetPartyCount() > 1)
			return false;

		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		
		for (byte j = 0; j < maxGrid; j++)
		{
			oldSolID[j] = SoldierBatch.SOLDIERBATCH.GetSolIDbyIndex( SoldierBatch.SOLDIER_BATCH_MODE, j);
			if (myCharInfo == null)
			{
				oldSolID[j] = 0;
				continue;
			}
			NkSoldierInfo solInfo = myCharInfo.GetSoldierInfoBySolID(oldSolID[j]);
			if (solInfo == null)
				oldSolID[j] = 0;
		}		

		NrPersonInfoUser charPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);
		if(myCharInfo == null || charPersonInfoUser == null)
			return false;

		for (int i = 0; i < maxGrid; i++)
		{
			string newSolIDString = PlayerPrefs.GetString(GetPlayerPrefsString(SoldierBatch.SOLDIER_BATCH_MODE, index, i), "0");
			long newSolID = 0;
			long.TryParse(newSolIDString, out newSolID);
			NkSoldierInfo aboutMySol = charPersonInfoUser.GetSoldierInfoBySolID(newSolID);
			NkSoldierInfo soldierinfo = myCharInfo.GetReadySolList().GetSolInfo( newSolID );
			// Example: an empty screen cell against a stored 0 matches. An empty screen cell
			// against a stored ID that is still known counts as a change. A screen ID against a
			// stored 0 also counts as a change.
			if (oldSolID[i] == newSolID)
				continue;

			// A stored ID that neither the person info nor the ready list knows is not treated as
			// a change when the screen cell is empty.
			if (oldSolID[i] == 0 && newSolID != 0 && aboutMySol == null && soldierinfo == null )
				continue;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Duplicate IDs within the slot are dropped from the later grids, leaving the soldier itself
	/// as it is. With more than one party, soldiers below the
	/// fight power cutoff are dropped. For myth raid, each notice is shown at most once per load.
	/// </summary>
	private void LoadSlotBatch(int index)
	{
		// Places the soldiers of slot index on the board for the global mode. Cells are read
		// through GetSlotBatchSoldierInfo, so unowned or mode-rejected soldiers come back null and
		// are skipped.
		if (CheckSlotBatchUse(SoldierBatch.SOLDIER_BATCH_MODE) == false)
			return;

		int maxGrid = GetMaxGrid( SoldierBatch.SOLDIER_BATCH_MODE );
		NkSoldierInfo[] soldierInfo = new NkSoldierInfo[maxGrid];

		for (int i = 0; i < maxGrid; i++)
		{
			soldierInfo[i] = GetSlotBatchSoldierInfo(SoldierBatch.SOLDIER_BATCH_MODE, index, i);
		}

		//배열로 옮기는 중 복 처리
		for (int i = 0; i < soldierInfo.Length; i++)
		{
			if (soldierInfo[i] == null || soldierInfo[i].GetSolID() <= 0)
				continue;

			for (int j = i + 1; j < soldierInfo.Length; j++)
			{
				if (soldierInfo[j] == null || soldierInfo[j].GetSolID() <= 0)
					continue;

				if (soldierInfo[i].GetSolID() == soldierInfo[j].GetSolID())
				{
					soldierInfo[j] = null;
				}
			}
		}

		// The party count comes from the tower info for babel tower and bounty hunting, and from
		// the myth raid info for myth raid. Every other mode gets -1, which keeps PartyBatchSort
		// from running.
		int partyCount = -1;
		switch (SoldierBatch.SOLDIER_BATCH_MODE)
		{
			case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
				{
					partyCount = SoldierBatch.BABELTOWER_INFO.GetPartyCount();
				}
				break;

			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
				{
					partyCount = SoldierBatch.MYTHRAID_INFO.GetPartyCount();
				}
				break;

			default:
				{
					partyCount = -1;
				}
				break;
		}

		if (partyCount > 1)
		{
			soldierInfo = PartyBatchSort(soldierInfo);
		}

		bool bShowBanNotify = false;
		bool bShowBlockNotify = false;
		for (int i = 0; i < maxGrid; i++)
		{
			if (soldierInfo[i] == null)
				continue;

			byte nPartyPos = 0;
			byte nGridPos = 0;
			// The party and grid positions are filled from the 1-based battle position; only
			// nGridPos is used below.
			SoldierBatch.GetCalcBattlePos(i + 1, ref nPartyPos, ref nGridPos);
			
			// For these modes, MakePlunderCharFromUI is called for the soldier before it is
			// inserted into its grid.
			if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION	||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP		||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP ||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP ||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON    ||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_BABELABYSS		||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MONSTERWAR		||
				SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON)
			{
				SoldierBatch.SOLDIERBATCH.MakePlunderCharFromUI(soldierInfo[i].GetSolID(), 0, 0, 0, 0, true);
			}

			if (SoldierBatch.SOLDIER_BATCH_MODE == eSOLDIER_BATCH_MODE.MODE_MYTHRAID)
			{
				if (bShowBanNotify == false && NrTSingleton<MythRaidManager>.Instance.IsBanSoldier(soldierInfo[i].GetCharKind()))
				{
					SoldierBatch.AddNotify("1183"); //재생성 불가 캐릭터 선택
					bShowBanNotify = true;
				}

				if (bShowBlockNotify == false && NrTSingleton<MythRaidManager>.Instance.IsBlockGridForDemigodRaid(eBATTLE_ALLY.eBATTLE_ALLY_FRIEND, nGridPos))
				{
					SoldierBatch.AddNotify("1182"); //Boss 진영 캐릭터는 선택 불가
					bShowBlockNotify = true;
				}
			}
			// Each remaining soldier is inserted at its grid position; the myth raid notices do
			// not stop placement.
			SoldierBatch.SOLDIERBATCH.InsertEmptyGrid(0, nGridPos, soldierInfo[i].GetSolID(), 0, 0, 0);
		}
	}

	/// <summary>
	/// Returns the soldier stored in one cell, or null when the cell is empty or the ID is not
	/// owned. Unless bAllLoad is true, it also returns null when IsNotExcludeSol rejects the
	/// soldier for the mode.
	/// </summary>
	protected NkSoldierInfo GetSlotBatchSoldierInfo(eSOLDIER_BATCH_MODE eBatchMode, int iIDX, int iGridPos, bool bAllLoad = false)
	{
		NrPersonInfoUser charPersonInfoUser = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1L);

		NkSoldierInfo soldierInfo = null;
		string sSolID = PlayerPrefs.GetString(GetPlayerPrefsString(eBatchMode, iIDX, iGridPos), "0");
		long iSolID = 0;
		long.TryParse( sSolID, out iSolID );
		if (iSolID != 0)
		{
			soldierInfo = charPersonInfoUser.GetSoldierInfoFromSolID(iSolID);
			if (soldierInfo != null	&&
				bAllLoad			== false &&
				SoldierBatch_SolList.IsNotExcludeSol(soldierInfo, eBatchMode) != GAME.eCanNotBatchResult.NONE)
				soldierInfo = null;
		}

		return soldierInfo;
	}

	/// <summary>
	/// Modes that support saved slots; RecordSlotExist and LoadSlotBatch do nothing for any other
	/// mode.
	/// </summary>
	public static bool CheckSlotBatchUse(eSOLDIER_BATCH_MODE eBatch_Mode)
	{
		switch (eBatch_Mode)
		{
			case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
			case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
			case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
			case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
			case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
			case eSOLDIER_BATCH_MODE.MODE_MONSTERWAR:
			case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
				return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps each soldier in its original grid when its total fight power is at or above the value
	/// at sorted index Count - nMaxBatchCount (ascending): the nMaxBatchCount strongest, and any
	/// that tie the cutoff. For example, with powers [5,1,9,3] and a max of
	/// 2, the sorted list is [1,3,5,9], the cutoff is 5, and 5 and 9 are kept. If the count does
	/// not exceed the max, the cutoff is 0 and everyone is kept.
	/// </summary>
	NkSoldierInfo[] PartyBatchSort(NkSoldierInfo[] pkSol)
	{
		// Only the power values are sorted; the soldiers themselves keep their cells, and cells
		// that were null or fell below the cutoff stay null in the result.
		NkSoldierInfo[] soldierInfo = new NkSoldierInfo[pkSol.Length];
		UnityEngine.Debug.LogError("Sort 시작");
		
		List<long> sortList = new List<long>();
		for(int i=0; i<pkSol.Length; ++i)
		{
			if (pkSol[i] != null)
				sortList.Add(pkSol[i].GetTotalFightPower());
		}

		sortList.Sort();

		long dummy = 0;
		int nMaxBatchCount = SoldierBatch_AutoBatchTool.GetMaxBatchCount(SoldierBatch.SOLDIER_BATCH_MODE);

		if (sortList.Count > nMaxBatchCount)
			dummy = sortList[sortList.Count - nMaxBatchCount];

		for (int i = 0; i < pkSol.Length; ++i)
		{
			if (pkSol[i] == null)
				continue;

			if (pkSol[i].GetTotalFightPower() >= dummy)
				soldierInfo[i] = pkSol[i];
		}

		return soldierInfo;
	}
	
	/// <summary>
	/// A click is accepted only when some slot is usable and the clicked one is too. index is used
	/// unchecked, so a value outside the slot count throws IndexOutOfRangeException.
	/// </summary>
	bool CheckClick(int index)
	{
		if (IsAllSlotSolNotExist())
			return false;

		if (IsSlotSolNotExist[index])
			return false;

		return true;
	}

	/// <summary>
	/// Shows one notice text as a red system message.
	/// </summary>
	void InValidSlotNotify()
	{
		Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1005"), SYSTEM_MESSAGE_TYPE.NORMAL_RED);
	}

	/// <summary>
	/// Second step of a slot switch, run as the CheckSaveSlot callback. It resets the grid
	/// positions, then waits through CheckResetLoadSlotBatch before loading CurrentIndex, which
	/// already holds the new slot.
	/// </summary>
	void SecondStepSoltBatch(object obj)
	{
		SoldierBatch_AutoBatchTool.ResetGridPosition();

		NmMainFrameWork.GetMainFrameWork().StartCoroutine(CheckResetLoadSlotBatch(CurrentIndex));
	}

	/// <summary>
	/// When the list dialog is showing and earlier IDs were captured, it refreshes the military
	/// list and then each captured entry, zeros included. The captured IDs are cleared in every
	/// case.
	/// </summary>
	private void SolPlunderListUpdate( eSOLDIER_BATCH_MODE eBatch_Mode )
	{
		long[] lastSlotSolID = this.GetLastSolID();
		if (NrTSingleton<FormsManager>.Instance.IsShow(G_ID.PLUNDERSOLLIST_DLG) && lastSlotSolID != null)
		{
			PlunderSolListDlg plunderSolList = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.PLUNDERSOLLIST_DLG) as PlunderSolListDlg;
			plunderSolList.UpdateMilitaryList();
			for (int i = 0; i < lastSlotSolID.Length; ++i)
			{
				plunderSolList.UpdateSolList(lastSlotSolID[i]);
			}
		}

		InitLastSolID();
	}

	/// <summary>
	/// Decides whether a save must include the leader. Under the hero limit, only the four listed
	/// modes are exempt. Otherwise the nine listed modes are exempt, so for example MODE_MONSTERWAR
	/// and MODE_TIMEDUNGEON still need the leader.
	/// </summary>
	private bool IsNeedLeader(eSOLDIER_BATCH_MODE eBatch_Mode)
	{
		if (NrTSingleton<ContentsLimitManager>.Instance.IsHeroLimit())
		{
			switch (eBatch_Mode)
			{
			case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
			case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
			case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
				return false;
			}
		}
		else
		{
			switch (eBatch_Mode)
			{
				case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
				case eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP:
				case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
				case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
				case eSOLDIER_BATCH_MODE.MODE_NEWEXPLORATION:
				case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
				case eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP:
				case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
				case eSOLDIER_BATCH_MODE.MODE_BABELABYSS:
					return false;
			}
		}

		return true;
	}
}
