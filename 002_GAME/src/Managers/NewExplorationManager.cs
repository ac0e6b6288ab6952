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

	private sbyte m_i8ResetCount = 0;
	private sbyte m_i8MaxResetCount = 0;
	private sbyte m_i8PlayFloor = 0;
	private bool m_bEndReward = false;
	private GS_NEWEXPLORATION_TREASURE_ACK m_kTreasureData = null;

	private NewExplorationManager()
	{
	}

	public void SetBattlePos(clTempBattlePos[] arBattlePos)
	{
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

	public sbyte GetResetCount()
	{
		return m_i8ResetCount;
	}

	public sbyte GetMaxResetCount()
	{
		return m_i8MaxResetCount;
	}

	/// <summary>Not played this week yet.</summary>
	public bool DoNotPlay()
	{
		return m_i8PlayFloor <= 0;
	}

	public bool CanGetEndReward()
	{
		return m_bEndReward;
	}

	/// <summary>A treasure box waiting to be opened, or null.</summary>
	public GS_NEWEXPLORATION_TREASURE_ACK CanGetTreasureData()
	{
		return m_kTreasureData;
	}
}
