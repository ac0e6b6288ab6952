/*
 * Caches colosseum table data in five byte-keyed dictionaries and answers lookups for grades,
 * constants, rank rewards, exchange items and restricted soldier kinds. The Add methods fill the
 * dictionaries and the Clear methods empty them. The class also reads the local character's grade,
 * point and packed daily counters from the character manager, and sends the rank-list request
 * packet. Several grade lookups fall back to the BRONZE_4 entry, so that entry must be loaded
 * first or the indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GAME;

public class NewColosseumManager : NrTSingleton<NewColosseumManager>
{
	#region Resource_data
	/// <summary>
	/// Only stored and returned by SetLastBatchIndex and GetLastBatchIndex.
	/// </summary>
	private byte m_i8LastBatchIndex;
	private Dictionary<byte, NEWCOLOSSEUM_GRADE_DATA> m_DicRankData = new Dictionary<byte, NEWCOLOSSEUM_GRADE_DATA>();
	private Dictionary<byte, NEWCOLOSSEUM_CONST_DATA> m_DicConstData = new Dictionary<byte, NEWCOLOSSEUM_CONST_DATA>();
	private Dictionary<byte, NEWCOLOSSEUM_EXCHANGE_DATA> m_DicExchangeData = new Dictionary<byte, NEWCOLOSSEUM_EXCHANGE_DATA>();
	private Dictionary<byte, NEWCOLOSSEUM_RANK_REWARD_DATA> m_DicRewardData = new Dictionary<byte, NEWCOLOSSEUM_RANK_REWARD_DATA>();
	private Dictionary<byte, NEWCOLOSSEUM_LIMIT_SOLDIER_DATA> m_DicLimitSoldier = new Dictionary<byte, NEWCOLOSSEUM_LIMIT_SOLDIER_DATA>();
	#endregion
	
	#region Initalize
	private NewColosseumManager() {}	
    public void Clear()
    {
		m_DicRankData.Clear();
		m_DicConstData.Clear();
		m_DicRewardData.Clear();
		m_DicExchangeData.Clear();
		m_DicLimitSoldier.Clear();
	}

	public void ClearToRankData()
	{
		m_DicRankData.Clear();
	}
	public void ClearToConstData()
	{
		m_DicConstData.Clear();
	}
	public void ClearToRewardData()
	{
		m_DicRewardData.Clear();
	}
	public void ClearToExchangeData()
	{
		m_DicExchangeData.Clear();
	}
	public void ClearToLimitSoldier()
	{
		m_DicLimitSoldier.Clear();
	}

	/// <summary>
	/// The first entry for a key wins: a duplicate key is silently ignored, so reloading a table
	/// needs the matching Clear call first. The other Add methods follow the same rule.
	/// </summary>
	public void AddRankData(byte ui8Grade, NEWCOLOSSEUM_GRADE_DATA Data)
	{
		if (m_DicRankData.ContainsKey(ui8Grade))
		{
			return;
		}

		m_DicRankData.Add(ui8Grade, Data);
	}
	public void AddConstData(NEWCOLOSSEUM_CONST_DATA Data)
	{
		// Const entries are keyed by their own constant enum cast to byte, which is how
		// GetConstDataValue finds them.
		if (m_DicConstData.ContainsKey((byte)Data.m_eConstant))
		{
			return;
		}

		m_DicConstData.Add((byte)Data.m_eConstant, Data);
	}
	public void AddRewardData(byte ui8Index, NEWCOLOSSEUM_RANK_REWARD_DATA Data)
	{
		if (m_DicRewardData.ContainsKey(ui8Index))
		{
			return;
		}

		m_DicRewardData.Add(ui8Index, Data);
	}
	public void AddExchangeData(byte ui8Index, NEWCOLOSSEUM_EXCHANGE_DATA Data)
	{
		if (m_DicExchangeData.ContainsKey(ui8Index))
		{
			return;
		}

		m_DicExchangeData.Add(ui8Index, Data);
	}
	public void AddLimitSoldierData(byte ui8Index, NEWCOLOSSEUM_LIMIT_SOLDIER_DATA Data)
	{
		if (m_DicLimitSoldier.ContainsKey(ui8Index))
		{
			return;
		}

		m_DicLimitSoldier.Add(ui8Index, Data);
	}

	#endregion

	#region check
	public bool IsLimitSoldier(int i32CharKind)
	{
		// A linear scan over the values, so the dictionary key plays no part in the match.
		foreach (var LimitSoldierData in m_DicLimitSoldier.Values)
		{
			if (i32CharKind == LimitSoldierData.GetCharKind())
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region Grade
	public void SetLastBatchIndex(byte ui8Index)
	{
		m_i8LastBatchIndex = ui8Index;
	}
	public byte GetLastBatchIndex()
	{
		return m_i8LastBatchIndex;
	}


	/// <summary>
	/// Get 함수
	/// </summary>
	public int GetConstDataValue(eNEWCOLOSSEUM_CONSTANT eConstant)
	{
		// Returns -1 when the constant is missing.
		if (!m_DicConstData.ContainsKey((byte)eConstant))
		{
			return -1;
		}

		return m_DicConstData[(byte)eConstant].GetValue();
	}

	/// <summary>
	/// Helper
	/// </summary>
	public NEWCOLOSSEUM_GRADE_DATA GetLowestGradeData()
	{
		return m_DicRankData[(byte)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4];
	}

	public eNEWCOLOSSEUM_GRADE GetLowGrade(eNEWCOLOSSEUM_GRADE Grade, int diff)
	{
		int i32Grade = (int)Grade;
		// Larger enum numbers are lower grades, so moving down adds to the number, capped at
		// BRONZE_4. For a grade two steps above BRONZE_4 with diff 5, diff is cut to 2 and the
		// result is BRONZE_4.
		diff = System.Math.Min(diff, (int)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4 - i32Grade);
		return (eNEWCOLOSSEUM_GRADE)(i32Grade + diff);
	}

	public eNEWCOLOSSEUM_GRADE GetHighGrade(eNEWCOLOSSEUM_GRADE Grade, int diff)
	{
		int i32Grade = (int)Grade;
		// Moving up subtracts, clamped so the result is never above grade 1. For grade 3 with diff
		// 5, diff becomes 2 and the result is 1.
		diff = System.Math.Min(diff, i32Grade - 1);
		return (eNEWCOLOSSEUM_GRADE)(i32Grade - diff);
	}

	public NEWCOLOSSEUM_GRADE_DATA GetGradeDataByGrade(eNEWCOLOSSEUM_GRADE Grade)
	{
		// Grade 0 and unknown grades both return the BRONZE_4 entry.
		if (Grade == 0)
		{
			return GetLowestGradeData();
		}
		else if (!m_DicRankData.ContainsKey((byte)Grade))
		{
			return GetLowestGradeData();
		}
		return m_DicRankData[(byte)Grade];
	}
	public NEWCOLOSSEUM_GRADE_DATA GetGradeDataByPoint(int i32Point)
	{
		const byte BRONZE_4 = (byte)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4;
		// Scans from CHALLENGER toward BRONZE_4 and returns the first grade whose minimum point is
		// at or below the point. This relies on minimum points falling as the index rises.
		// BRONZE_4 itself is reached only through the fallback.
		for (byte i = (byte)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_CHALLENGER; i < BRONZE_4; ++i)
		{
			if (m_DicRankData.ContainsKey(i) == false)
			{
				continue;
			}

			if (m_DicRankData[i].GetGradeMinPoint() <= i32Point)
			{
				return m_DicRankData[i];
			}
		}
		return GetLowestGradeData();
	}
	#endregion
	
	#region Reward
	public NEWCOLOSSEUM_RANK_REWARD_DATA GetRankRewardData(byte ui8Grade, int i32Rank)
	{
		foreach(var RewardData in m_DicRewardData.Values)
		{
			if (RewardData.GetGrade() != ui8Grade)
			{
				continue;
			}
			
			// Only CHALLENGER rewards are split by rank, with inclusive bounds. Any other grade
			// returns the first entry with that grade, whatever the rank. If several entries share
			// a grade, which one is returned depends on dictionary enumeration order. Returns null
			// when nothing matches.
			if (ui8Grade == (byte)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_CHALLENGER)
			{
				if (RewardData.GetMinRank() <= i32Rank && RewardData.GetMaxRank() >= i32Rank)
				{
					return RewardData;
				}
			}
			else
			{
				return RewardData;
			}
		}

		return null;
	}

	#endregion

	#region EXCHANGE
	public List<NEWCOLOSSEUM_EXCHANGE_DATA> GetAllExchangeData(short i16Seasson)
	{
		List<NEWCOLOSSEUM_EXCHANGE_DATA> DataList = new List<NEWCOLOSSEUM_EXCHANGE_DATA>();
		foreach (var Exchangedata in m_DicExchangeData.Values)
		{
			if (Exchangedata.GetSeason() == i16Seasson)
			{
				DataList.Add(Exchangedata);
			}
		}

		return DataList;
	}

	#endregion

	#region List

	public List<NEWCOLOSSEUM_RANK_REWARD_DATA> GetAllRewardData()
	{
		// Returns a new list, so callers can change it without touching the cache.
		return new List<NEWCOLOSSEUM_RANK_REWARD_DATA>(m_DicRewardData.Values);
	}
	#endregion

	#region Text
	public string GetGradeString(eNEWCOLOSSEUM_GRADE grade)
	{
		byte index = (byte)grade;
		// Returns an empty string for an unloaded grade instead of throwing.
		if (!m_DicRankData.ContainsKey(index))
		{
			return string.Empty;
		}

		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(m_DicRankData[index].GetGradeTextKey());
	}
	#endregion

	#region CharDetail

	[StructLayout(LayoutKind.Explicit)]
	public struct CHAR_DETAIL_NEWCOLOSSEUM
	{
		/// <summary>
		/// All three fields share offset 0 onward: the 64-bit detail value overlays the two sbyte
		/// counters. On a little-endian platform, a detail of 0x0302 gives an item count of 2 and a
		/// play count of 3.
		/// </summary>
		[FieldOffset(0)]
		public long i64DetailData;
		[FieldOffset(0)]
		public sbyte i8ItemGetCount;
		[FieldOffset(1)]
		public sbyte i8PlayCount;//하루에 몇번 게임을 플레이했나?
	}

	public CHAR_DETAIL_NEWCOLOSSEUM GetDetatilData()
	{
		CHAR_DETAIL_NEWCOLOSSEUM Data = new CHAR_DETAIL_NEWCOLOSSEUM();

		NrMyCharInfo myinfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		if (myinfo == null)
		{
			// Without character info, both counters read as 0.
			return Data;
		}

		Data.i64DetailData = myinfo.GetCharDetail((int)eCHAR_DETAIL.eDETAIL_NEWCOLOSSEUM);

		return Data;
	}

	public sbyte GetItemRewardCount()
	{
		return GetDetatilData().i8ItemGetCount;
	}
	#endregion

	#region member
	public eNEWCOLOSSEUM_GRADE GetNewColosseumGrade()
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		// A grade of 0, at or above MAX, or below 1 is treated as invalid and reported as
		// BRONZE_4.
		if (charInfo == null || charInfo.NewColosseumGrade == 0) //초기화가 안됨.
		{
			return eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4;
		}
		else if (charInfo.NewColosseumGrade >= (int)eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_MAX)
		{
			return eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4;
		}
		else if(charInfo.NewColosseumGrade < 1)
		{
			return eNEWCOLOSSEUM_GRADE.eNEWCOLOSSEUM_GRADE_BRONZE_4;
		}
		return (eNEWCOLOSSEUM_GRADE)charInfo.NewColosseumGrade;
	}

	public int GetNewColosseumPoint()
	{
		NrMyCharInfo charInfo = NrTSingleton<NkCharManager>.Instance.GetMyCharInfo();
		// Grade 0 marks an uninitialized character, so the stored point is ignored and 0 is
		// returned.
		if (charInfo == null || charInfo.NewColosseumGrade == 0) //초기화가 안됨.
		{
			return 0;
		}

		return charInfo.NewColosseumPoint;
	}

	public sbyte GetPlayCount()
	{
		return GetDetatilData().i8PlayCount;
	}

	public bool IsEnoughPlayCount()
	{
		// With a limit of 5, a count of 4 still allows play and 5 does not. If the constant is
		// missing, the -1 sentinel makes any non-negative count report not enough.
		if (GetPlayCount() >= GetConstDataValue(eNEWCOLOSSEUM_CONSTANT.eNEWCOLOSSEUM_CONSTANT_PLAY_COUNT))
		{
			return false;
		}

		return true;
	}
	#endregion

	#region Packet
	public void Send_GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ(int i32BestRank, bool bIsLastWeek, bool isMyRank, bool IsSendByStatistics = false)
	{
		// Copies the four arguments into the request and sends it through the shared SendPacket
		// instance under the matching packet id.
		PROTOCOL.GAME.GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ SendPacket = new PROTOCOL.GAME.GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ();
		SendPacket.i32BestRank = i32BestRank;
		SendPacket.bIsLastWeek = bIsLastWeek;
		SendPacket.bIsMyRank = isMyRank;
		SendPacket.bIsSendByStatistics = IsSendByStatistics;
		PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_NEWCOLOSSEUM_RANK_LIST_GET_REQ, SendPacket);
	}
	#endregion
}
