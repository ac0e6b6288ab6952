using System.Collections;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;

/// <summary>
/// New exploration (ruin exploration): the auto-battle choice of the next start, the weekly rank
/// rewards (from the rank reward table), the reward notices of the lobby, and the player's
/// exploration state.
/// </summary>
public class NewExplorationManager
{
	private bool m_bAutoBattle = false;

	/// <summary>The rank-reward check was answered (the lobby asks only once).</summary>
	private bool m_bRewardNotiBox = false;
	/// <summary>Last week's rank reward can be taken.</summary>
	public bool CanGetRankReward = false;

	/// <summary>The line-up of the last start.</summary>
	private clTempBattlePos[] m_arBattlePos = new clTempBattlePos[0];

	private NewExplorationManager()
	{
	}

	public void SetBattlePos(clTempBattlePos[] arBattlePos)
	{
		m_arBattlePos = arBattlePos;
	}

	public void SetAutoBattle(bool bAutoBattle, bool bRepeat, bool bQuick)
	{
		m_bAutoBattle = bAutoBattle;
	}

	/// <summary>Starts an exploration with the line-up (the non-null slots) and the chosen combination.</summary>
	public void Send_GS_NEWEXPLORATION_START_REQ(clTempBattlePos[] arBattlePos, int i32CombinationUnique)
	{
		GS_NEWEXPLORATION_START_REQ kReq = new GS_NEWEXPLORATION_START_REQ();
		int iCount = 0;
		for (int i = 0; i < arBattlePos.Length && iCount < kReq.i64SolID.Length; i++)
		{
			if (arBattlePos[i] == null)
			{
				continue;
			}
			kReq.i64SolID[iCount] = arBattlePos[i].m_nSolID;
			kReq.i8BattlePos[iCount] = arBattlePos[i].m_nBattlePos;
			iCount++;
		}
		kReq.i32CombinationUnique = i32CombinationUnique;
		kReq.bAutoBattle = m_bAutoBattle;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_START_REQ, kReq);
	}

	/// <summary>Challenges a floor; the answer opens its line-up.</summary>
	public void Send_GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ(byte i8Floor)
	{
		GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ kReq = new GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ();
		kReq.i8Floor = i8Floor;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_STAGE_CHALLENGE_REQ, kReq);
	}

	/// <summary>Starts the exploration over from the first floor (a reset of the day).</summary>
	public void Send_GS_NEWEXPLORATION_RESET_REQ()
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RESET_REQ, new GS_NEWEXPLORATION_RESET_REQ());
	}

	/// <summary>Takes last week's rank reward.</summary>
	public void Send_GS_NEWEXPLORATION_RANK_REWARD_GET_REQ()
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANK_REWARD_GET_REQ, new GS_NEWEXPLORATION_RANK_REWARD_GET_REQ());
	}

	public void Send_GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ()
	{
		GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ kReq = new GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ();
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWEXPLORATION_RANKREWARD_CHECK_REQ, kReq);
	}

	/// <summary>The answer of the rank-reward check (or false once the reward was taken).</summary>
	public void SetRewardNotiBox(bool bCanGetReward)
	{
		m_bRewardNotiBox = true;
		CanGetRankReward = bCanGetReward;
	}

	public bool IsRewardNotiBox()
	{
		return m_bRewardNotiBox;
	}

	/// <summary>The rank reward table in table order.</summary>
	public List<NEWEXPLORATION_RANK_REWARD> GetRankRewardList()
	{
		List<NEWEXPLORATION_RANK_REWARD> lstReward = new List<NEWEXPLORATION_RANK_REWARD>();
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<NEWEXPLORATION_RANK_REWARD>();
		if (kRows != null)
		{
			foreach (NEWEXPLORATION_RANK_REWARD kReward in kRows)
			{
				lstReward.Add(kReward);
			}
		}
		return lstReward;
	}

	/// <summary>
	/// The reward for a rank: rows of rank type 1 give a rank range, the others a range of
	/// percent of all players (rank 1 of 100 is 1%).
	/// </summary>
	public NEWEXPLORATION_RANK_REWARD GetRankReward(int i32Rank, int i32TotalUserCount)
	{
		if (i32Rank <= 0)
		{
			return null;
		}
		int i32Rate = (0 < i32TotalUserCount) ? (i32Rank * 100 + i32TotalUserCount - 1) / i32TotalUserCount : 100;
		foreach (NEWEXPLORATION_RANK_REWARD kReward in GetRankRewardList())
		{
			int iValue = (kReward.bRankType == 1) ? i32Rank : i32Rate;
			if (kReward.i16Min_Rank_Rate <= iValue && iValue <= kReward.i16MAX_Rank_Rate)
			{
				return kReward;
			}
		}
		return null;
	}

	private static NrMyCharInfo MyCharInfo
	{
		get { return NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo; }
	}

	/// <summary>Resets used today (the day's character detail the reset answer stores).</summary>
	public sbyte GetResetCount()
	{
		return (MyCharInfo == null) ? (sbyte)0 : (sbyte)MyCharInfo.GetCharDetail((int)GAME.eCHAR_DETAIL.NEWEXPLORATION_RESET_COUNT);
	}

	/// <summary>Resets a day: the last one the reset table prices.</summary>
	public sbyte GetMaxResetCount()
	{
		return (sbyte)MaxOfTable<NEWEXPLORATION_RESETINFO>((NEWEXPLORATION_RESETINFO kInfo) => kInfo.m_nResetCount);
	}

	/// <summary>The largest value of a table's column, 0 for an empty table.</summary>
	private static int MaxOfTable<T>(System.Func<T, int> kColumn) where T : NrTableData
	{
		int iMax = 0;
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<T>();
		if (kRows != null)
		{
			foreach (T kRow in kRows)
			{
				iMax = System.Math.Max(iMax, kColumn(kRow));
			}
		}
		return iMax;
	}

	/// <summary>The floor the current run has cleared (the sub data the reset and end answers store); 0 before the first.</summary>
	public int GetPlayFloor()
	{
		return (MyCharInfo == null) ? 0 : (int)MyCharInfo.GetCharSubData(GAME.eCHAR_SUBDATA.NEWEXPLORATION_PLAY_FLOOR);
	}

	/// <summary>No floor cleared in the current run yet.</summary>
	public bool DoNotPlay()
	{
		return GetPlayFloor() <= 0;
	}

	/// <summary>The run cleared the top floor of the floor table: its end reward waits.</summary>
	public bool CanGetEndReward()
	{
		int iLast = MaxOfTable<NEWEXPLORATION_INFO>((NEWEXPLORATION_INFO kInfo) => kInfo.m_nFloor);
		return 0 < iLast && iLast <= GetPlayFloor();
	}

	/// <summary>
	/// The first treasure box waiting: a floor with a box that the run has cleared, above the floor
	/// this week's boxes were opened up to (the week data the treasure answer stores); null when none.
	/// </summary>
	public NEWEXPLORATION_TREASURE CanGetTreasureData()
	{
		long i64Opened = (MyCharInfo == null) ? 0L : MyCharInfo.GetCharWeekData((int)GAME.eCHAR_WEEKDATA.NEWEXPLORATION_TREASURE_FLOOR);
		int iPlayFloor = GetPlayFloor();
		NEWEXPLORATION_TREASURE kFirst = null;
		ICollection kRows = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<NEWEXPLORATION_TREASURE>();
		if (kRows != null)
		{
			foreach (NEWEXPLORATION_TREASURE kBox in kRows)
			{
				if (i64Opened < kBox.m_nFloor && kBox.m_nFloor <= iPlayFloor && (kFirst == null || kBox.m_nFloor < kFirst.m_nFloor))
				{
					kFirst = kBox;
				}
			}
		}
		return kFirst;
	}
}
