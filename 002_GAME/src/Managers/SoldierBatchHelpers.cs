using System.Collections.Generic;
using GAME;

/// <summary>
/// Lists and checks for placing soldiers in a line-up: the friends' helper soldiers that can
/// still be used, and whether one of the player's soldiers may go into a mode's line-up.
/// </summary>
public static class SoldierBatch_SolList
{
	/// <summary>Friends with a helper soldier not used yet (a helper serves once).</summary>
	public static List<USER_FRIEND_INFO> GetAllTypeFriendSolList()
	{
		List<USER_FRIEND_INFO> lstFriendSol = new List<USER_FRIEND_INFO>();
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		if (kMyCharInfo == null)
		{
			return lstFriendSol;
		}
		foreach (USER_FRIEND_INFO kInfo in kMyCharInfo.m_kFriendInfo.GetFriendInfoValues())
		{
			if (kInfo.FriendHelpSolInfo.i64HelpSolID <= 0 || kInfo.ui8UseFriendSolCount >= 1)
			{
				continue;
			}
			lstFriendSol.Add(kInfo);
		}
		return lstFriendSol;
	}

	/// <summary>
	/// NONE when the soldier may be placed. A missing soldier, one already holding a mine or castle
	/// (for those modes), or one below the level the mine grade wants is refused.
	/// </summary>
	public static eCanNotBatchResult IsNotExcludeSol(NkSoldierInfo kSolInfo, eSOLDIER_BATCH_MODE eBatchMode)
	{
		if (kSolInfo == null || !kSolInfo.IsValid())
		{
			return eCanNotBatchResult.NOT_EXIST_SOLDIER;
		}
		if (eBatchMode == eSOLDIER_BATCH_MODE.MODE_MINE_MAKEUP || eBatchMode == eSOLDIER_BATCH_MODE.MODE_KINGSWAR_MAKEUP)
		{
			if (kSolInfo.IsMilitarySolPosType())
			{
				return eCanNotBatchResult.ALREADY_USING_SOLDIER;
			}
			if (0 < SoldierBatch.MINE_INFO.m_nMineGrade && !NrTSingleton<ContentsLimitManager>.Instance.IsMineApply(kSolInfo.GetLevel()))
			{
				return eCanNotBatchResult.CAN_NOT_BATCH_RESULT_LIMIT_LEVEL;
			}
		}
		return eCanNotBatchResult.NONE;
	}
}

/// <summary>
/// Automatic placement of a line-up: how many soldiers a mode takes, and the grid cells the
/// automatic placement already used.
/// </summary>
public static class SoldierBatch_AutoBatchTool
{
	private static HashSet<int> s_UsedGridPos = new HashSet<int>();

	/// <summary>Soldiers a player alone may place in the mode.</summary>
	public static int GetMaxBatchCount(eSOLDIER_BATCH_MODE eBatchMode)
	{
		switch (eBatchMode)
		{
		case eSOLDIER_BATCH_MODE.MODE_BABEL_TOWER:
		case eSOLDIER_BATCH_MODE.MODE_BOUNTYHUNTING:
		case eSOLDIER_BATCH_MODE.MODE_GUILDBOSS_MAKEUP:
			return 9;
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID:
		case eSOLDIER_BATCH_MODE.MODE_MYTHRAID_DEMIGOD:
			return 12;
		case eSOLDIER_BATCH_MODE.MODE_PLUNDER:
		case eSOLDIER_BATCH_MODE.MODE_DAILYDUNGEON:
		case eSOLDIER_BATCH_MODE.MODE_TIMEDUNGEON:
			return 6;
		default:
			return 5;
		}
	}

	public static void ResetGridPosition()
	{
		s_UsedGridPos.Clear();
	}
}

/// <summary>The combination (soldier set bonus) last used per battle room and line-up slot.</summary>
public class SolCombination_RecentBattleStartInfoManager
{
	private Dictionary<long, int> m_dicCombination = new Dictionary<long, int>();

	private SolCombination_RecentBattleStartInfoManager()
	{
	}

	private static long Key(eBATTLE_ROOMTYPE eRoomType, int iSlot)
	{
		return ((long)eRoomType << 32) | (uint)iSlot;
	}

	public void SetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE eRoomType, int iCombinationUnique, int iSlot)
	{
		m_dicCombination[Key(eRoomType, iSlot)] = iCombinationUnique;
	}

	/// <summary>0 when nothing was used in that slot yet.</summary>
	public int GetRecentBattleSolCombinationInfo(eBATTLE_ROOMTYPE eRoomType, int iSlot)
	{
		int iCombinationUnique = 0;
		m_dicCombination.TryGetValue(Key(eRoomType, iSlot), out iCombinationUnique);
		return iCombinationUnique;
	}
}

/// <summary>The combination the player picked per line-up slot in the line-up screen.</summary>
public class SolCombination_BatchSelectInfoManager
{
	private Dictionary<int, int> m_dicSelected = new Dictionary<int, int>();

	private SolCombination_BatchSelectInfoManager()
	{
	}

	public int GetUserSelectedUniqeKey(int iSlot)
	{
		int iCombinationUnique = 0;
		m_dicSelected.TryGetValue(iSlot, out iCombinationUnique);
		return iCombinationUnique;
	}
}
