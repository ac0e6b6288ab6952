/*
 * Holds arena formations in three layers. ArenaBatchData keeps four saved formations, each
 * Arena_GridBatch_Data holds ten soldier entries, and each Arena_Batch_SolData stores one soldier
 * with its skill flag, grid position (0–19) and attack order (0–9). ArenaBatchData checks the save
 * index and forwards to a formation, which checks position or order again and scans its ten
 * entries. An entry counts as empty when its soldier is null. InitData must run first, because
 * both arrays start filled with nulls.
 */
using UnityEngine;
using PROTOCOL;

public class Arena_Batch_SolData 
{
	NkSoldierInfo kSolData = new NkSoldierInfo();
	byte i8UseSkill = 0;
	byte i8Position = 0;
	byte i8AttackOrder = 0;
	long i64SolID = 0;
	
	/// <summary>
	/// A null soldier is what marks this entry as empty to every scan in Arena_GridBatch_Data.
	/// </summary>
	public void InitSolData()
	{
		kSolData = null;
		i64SolID = 0;
		i8UseSkill = 0;
		i8Position = 0;
		i8AttackOrder = 0;
	}

	/// <summary>
	/// Caches the soldier's ID at assignment time, so SolData must not be null.
	/// </summary>
	public void SetSolData(NkSoldierInfo SolData, byte UseSkill, byte Position, byte AttackOrder)
	{
		kSolData = SolData;
		i64SolID = kSolData.GetSolID();
		i8UseSkill = UseSkill;
		i8Position = Position;
		i8AttackOrder = AttackOrder;
	}

	public void SetUseSkill(byte UseSkill)
	{
		i8UseSkill = UseSkill;
	}

	public void SetPosition(byte Position)
	{
		i8Position = Position;
	}

	public void SetAttackOrder(byte AttackOrder)
	{
		i8AttackOrder = AttackOrder;
	}

	public NkSoldierInfo GetSolData()
	{
		return kSolData;
	}

	public byte GetUseSkill()
	{
		return i8UseSkill;
	}

	public byte GetPosition()
	{
		return i8Position;
	}

	/// <summary>
	/// Empty entries give 0, so they add nothing to GetSetting_FightPower.
	/// </summary>
	public long GetFightPower()
	{
		if (kSolData == null)
		{
			return 0;
		}

		return kSolData.GetSolSubData(GAME.eSOL_SUBDATA.SOL_COMBAT);
	}

	public byte GetAttackOrder()
	{
		return i8AttackOrder;
	}

	public long GetSolID()
	{
		return i64SolID;
	}
};

/**
 * @brief 그리드 하나
 */

public class Arena_GridBatch_Data
{
	/// <summary>
	/// Ten entries per formation. SetGrideData and GetOrderData address them directly by array
	/// index, while the other lookups scan them by soldier, ID or position.
	/// </summary>
	Arena_Batch_SolData[] kArenaBatchSolData = new Arena_Batch_SolData[10];	// Batch 당 소울 숫자만큼
	int m_CombinationUniqueKey = 0;

	/// <summary>
	/// Replaces every entry with a fresh, empty one; every other method here dereferences the
	/// entries, so this must run first.
	/// </summary>
	public void InitGrideData()
	{
		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			kArenaBatchSolData[i] = new Arena_Batch_SolData();
			kArenaBatchSolData[i].InitSolData();
		}
	}

	/// <summary>
	/// Empties every occupied entry at that position. Attack orders of the other entries are left
	/// as they are; RemoveAttackOrder is what shifts them.
	/// </summary>
	public void InitGrideDataClear(byte i8Position)
	{
		if (i8Position < 0 || i8Position >= 20)
		{
			return;
		}

		for (int i = 0; i < 10; i++)		// 통째로 해당하는 그리드(포지션)를 삭제.
		{
            if (kArenaBatchSolData[i].GetSolData() != null)
            {
                if (kArenaBatchSolData[i].GetPosition() == i8Position)
                {
                    kArenaBatchSolData[i].InitSolData();
                }
            }
		}
	}

	/// <summary>
	/// Writes straight into entry i32Index. An index of -1, which GetBatchIndex returns when it
	/// finds nothing, is ignored.
	/// </summary>
	public void SetGrideData(NkSoldierInfo kSolData, int i32Index, byte i8AttackOrder, byte i8UseSkill, byte i8Position)
	{
		if (i8Position < 0 || i8Position >= 20)
		{
			return;
		}
        if (i8AttackOrder < 0 || i8AttackOrder >= 10)
        {
            return;
        }

		if (i32Index == -1)
		{
			return;
		}

		kArenaBatchSolData[i32Index].SetSolData(kSolData, i8UseSkill, i8Position, i8AttackOrder);
    }

	public void SetCombinationUniqueKey(int UniqueKey)
	{
		m_CombinationUniqueKey = UniqueKey;
	}

	/// <summary>
	/// Reads by array index, so the result may be an empty entry rather than null; null comes only
	/// from an out-of-range order.
	/// </summary>
	public Arena_Batch_SolData GetOrderData(byte i8Order)
	{
		if (i8Order < 0 || i8Order >= 10)
		{
			return null;
		}

		return kArenaBatchSolData[i8Order];
	}

	/// <summary>
	/// Returns the first entry whose soldier has this ID, or null.
	/// </summary>
	public Arena_Batch_SolData GetSolData(long i64SolID)
	{
		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			if (kArenaBatchSolData[i].GetSolData() == null)
			{
				continue;
			}

			if (kArenaBatchSolData[i].GetSolData().GetSolID() == i64SolID)
			{
				return kArenaBatchSolData[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first occupied entry at that grid position, or null.
	/// </summary>
	public Arena_Batch_SolData GetGrideData(byte i8Gride)
	{
		if (i8Gride < 0 || i8Gride >= 20)
		{
			return null;
		}

		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			if (kArenaBatchSolData[i].GetSolData() == null)
			{
				continue;
			}

			if (kArenaBatchSolData[i].GetPosition() == i8Gride)
			{
				return kArenaBatchSolData[i];
			}
		}

		return null;
	}

	public byte GetSetting_SolCount()
	{
		byte i8Result = 0;
		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			if (kArenaBatchSolData[i].GetSolData() != null)
			{
				++i8Result;
			}
		}

		return i8Result;
	}

	/// <summary>
	/// Appends the soldier to the first empty entry and gives it the next attack order, which is
	/// the current count. For example, with entries 0, 1 and 3 filled, it writes entry 2 with order
	/// 3. Nothing is written when all ten entries are full.
	/// </summary>
	public void SetGrideNextData(NkSoldierInfo kSolData, byte i8UseSkill, byte i8Position)
	{
		if (i8Position < 0 || i8Position >= 20)
		{
			return;
		}

		// 빈 공간 찾기
		int i32GridBatchIdx = -1;
		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			if (kArenaBatchSolData[i].GetSolData() == null)
			{
				i32GridBatchIdx = i;
				break;
			}
		}

		// 몇명인가?
		byte i8Count = 0;
		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			if (kArenaBatchSolData[i].GetSolData() != null)
			{
				++i8Count;
			}
		}

		if (0 <= i32GridBatchIdx && i8Count != kArenaBatchSolData.Length)
		{
			kArenaBatchSolData[i32GridBatchIdx].SetSolData(kSolData, i8UseSkill, i8Position, i8Count);
		}
	}

	public long GetSetting_FightPower()
	{
		long i64Result = 0;

		for (int i = 0; i < kArenaBatchSolData.Length; ++i)
		{
			i64Result += kArenaBatchSolData[i].GetFightPower();
		}

		return i64Result;
	}

	/// <summary>
	/// An ID of 0 is treated as no soldier and returns -1.
	/// </summary>
	public int GetBatchIndex(long SolID)
	{
		if (SolID == 0)
		{
			return -1;
		}

		for (int i = 0; i < kArenaBatchSolData.Length; i++)
		{
			if (kArenaBatchSolData[i].GetSolData() == null)
			{
				continue;
			}

			if (SolID == kArenaBatchSolData[i].GetSolData().GetSolID())
			{
				return i;          // 해당인덱스리턴
			}
		}

		return -1;
	}

	public int GetCombinationUniqueKey()
	{
		return m_CombinationUniqueKey;
	}

	/// <summary>
	/// True if any occupied entry has the same character kind.
	/// </summary>
	public bool GetBatchSameKind(int i32CharKind)
	{
		bool bSameKind = false;
		for (int i = 0; i < kArenaBatchSolData.Length; i++)
		{
			if (kArenaBatchSolData[i].GetSolData() != null)
			{
				if (kArenaBatchSolData[i].GetSolData().GetCharKind() == i32CharKind)
				{
					bSameKind = true;
					break;
				}
			}
		}
		return bSameKind;
	}

	/// <summary>
	/// Compares soldier objects by reference, not by SolID.
	/// </summary>
	public bool GetBatchSameSolinfo(NkSoldierInfo kSolData)
	{
		bool bSameSol = false;
		for (int i = 0; i < kArenaBatchSolData.Length; i++)
		{
			if (kArenaBatchSolData[i].GetSolData() != null)
			{
				if (kArenaBatchSolData[i].GetSolData() == kSolData)
				{
					bSameSol = true;
					break;
				}
			}
		}
		return bSameSol;
	}

	/// <summary>
	/// Closes the gap left by a removed order by decrementing every higher order. For example,
	/// orders 0,1,2,3 with 1 removed become 0,1,1,2, because an entry still holding order 1 is not
	/// changed.
	/// </summary>
	public void RemoveAttackOrder(byte RemoveOrder)
	{
		if (0 > RemoveOrder || 10 <= RemoveOrder)
		{
			return;
		}
			
		for (int i = 0; i < kArenaBatchSolData.Length; i++)
		{
			if (kArenaBatchSolData[i].GetSolData() == null)
				continue;

			byte AttackOrder = kArenaBatchSolData[i].GetAttackOrder();
			if (RemoveOrder < AttackOrder)
			{
				kArenaBatchSolData[i].SetAttackOrder((byte)(AttackOrder - 1)); ;
			}
		}
	}
};

/**
 * @brief 배틀 하나
 */

public class ArenaBatchData
{
	/// <summary>
	/// Four saved formations, indexed by SaveIndex 0–3.
	/// </summary>
	Arena_GridBatch_Data[] kBATCH_DATA = new Arena_GridBatch_Data[4];

	public void InitData()
	{
		for (int i = 0; i < kBATCH_DATA.Length; i++)
		{
			kBATCH_DATA[i] = new Arena_GridBatch_Data();
			kBATCH_DATA[i].InitGrideData();
		}
	}

	/// <summary>
	/// Also rejects a null soldier, which SetSolData would dereference.
	/// </summary>
	public void SetData(byte SaveIndex, NkSoldierInfo kSolData, int i32Index, byte i8AttackOrder, byte i8UseSkill, byte iPos)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return;
		}

		if (iPos < 0 || iPos >= 20)
		{
			return;
		}

		if (kSolData == null)
		{
			return;
		}

		kBATCH_DATA[SaveIndex].SetGrideData(kSolData, i32Index, i8AttackOrder, i8UseSkill, iPos);
    }

	public void SetBatchCombinationUniqueKey(byte SaveIndex, int UniqueKey)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return;
		}
		kBATCH_DATA[SaveIndex].SetCombinationUniqueKey(UniqueKey);
	}

	/// <summary>
	/// Position 20 passes this check, but GetGrideData then returns null for it.
	/// </summary>
	public Arena_Batch_SolData GetBatchGridSolData(byte SaveIndex, byte iPos)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return null;
		}

		if (iPos < 0 || iPos > 20)
		{
			return null;
		}

		return kBATCH_DATA[SaveIndex].GetGrideData(iPos);
	}

	/// <summary>
	/// Index 10 passes this check, but GetOrderData then returns null for it.
	/// </summary>
	public Arena_Batch_SolData GetBatchOrderSolData(byte SaveIndex, byte i8SolIndex)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return null;
		}
		if (i8SolIndex < 0 || i8SolIndex > 10)
		{
			return null;
		}

		return kBATCH_DATA[SaveIndex].GetOrderData(i8SolIndex);
	}

	public Arena_Batch_SolData GetBatchSolData(byte SaveIndex, long i64SolID)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return null;
		}

		return kBATCH_DATA[SaveIndex].GetSolData(i64SolID);
	}

	public short GetBatchSolCount(byte SaveIndex)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return 0;
		}

		return kBATCH_DATA[SaveIndex].GetSetting_SolCount();
	}

	public long GetBatchSolFightPower(byte SaveIndex)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return 0;
		}

		return kBATCH_DATA[SaveIndex].GetSetting_FightPower();
	}

	public int GetBatchSolIndex(byte SaveIndex, long SolID)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return -1;
		}
		if (SolID == 0)
		{
			return -1;
		}

		return kBATCH_DATA[SaveIndex].GetBatchIndex(SolID);
	}

	public int GetBatchCombinationUniqueKey(byte SaveIndex)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return -1;
		}

		return kBATCH_DATA[SaveIndex].GetCombinationUniqueKey();
	}

	/// <summary>
	/// An invalid save index or a null soldier returns true, the same answer as a duplicate.
	/// </summary>
	public bool GetBatchSol_SameSolInfo(byte SaveIndex, NkSoldierInfo kSolData)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return true;
		}
		if (kSolData == null)
		{
			return true;
		}
		return kBATCH_DATA[SaveIndex].GetBatchSameSolinfo(kSolData);
	}

	public bool GetBatchSol_SameCharKind(byte SaveIndex, NkSoldierInfo kSolData)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return true;
		}
		if (kSolData == null)
		{
			return true;
		}
		return kBATCH_DATA[SaveIndex].GetBatchSameKind(kSolData.GetCharKind());
	}

	/// <summary>
	/// Places the soldier in the first free entry with skill flag 1 and the next attack order.
	/// </summary>
	public void SetBatchData(byte SaveIndex, byte iGride, NkSoldierInfo kSolData)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return;
		}

		if (iGride < 0 || iGride >= 20)
		{
			return;
		}

		kBATCH_DATA[SaveIndex].SetGrideNextData(kSolData, 1, iGride);
	}

	public void SetBatchDataClear(byte SaveIndex, byte iGride)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return;
		}

		if (iGride < 0 || iGride >= 20)
		{
			return;
		}

		kBATCH_DATA[SaveIndex].InitGrideDataClear(iGride);
	}

	public void RemoveAttackOrder(byte SaveIndex, byte RemoveOrder)
	{
		if (SaveIndex < 0 || SaveIndex >= 4)
		{
			return;
		}

		kBATCH_DATA[SaveIndex].RemoveAttackOrder(RemoveOrder);
	}
};
