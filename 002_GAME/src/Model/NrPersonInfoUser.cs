using GAME;

/// <summary>
/// A user's person. For the own person (char ID 1) a soldier is also looked up in the ready list
/// and the warehouse of the own character info, and a soldier can be moved between the battle
/// slots and those lists.
/// </summary>
public class NrPersonInfoUser : NrPersonInfoBase
{
	private bool IsMyPerson()
	{
		return NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1) == this;
	}

	public override NkSoldierInfo GetSoldierInfoFromSolID(long i64SolID)
	{
		if (i64SolID == 0L)
			return null;
		NkSoldierInfo kSolInfo = base.GetSoldierInfoFromSolID(i64SolID);
		if (kSolInfo != null || !IsMyPerson())
			return kSolInfo;
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		kSolInfo = kMyCharInfo.GetReadySolList().GetSolInfo(i64SolID);
		if (kSolInfo == null)
			kSolInfo = kMyCharInfo.GetWarehouseSolList().GetSolInfo(i64SolID);
		return kSolInfo;
	}

	public NkSoldierInfo GetSoldierInfoBySolID(long i64SolID)
	{
		return GetSoldierInfoFromSolID(i64SolID);
	}

	/// <summary>
	/// Moves the soldier to a new position. Type 1 puts it into the battle slot posIndex (the
	/// soldier there goes to the ready list), type 5 into the warehouse, any other type into the
	/// ready list. Returns the soldier at its new place, or null when it is not known.
	/// </summary>
	public NkSoldierInfo ChangeSolPosType(long i64SolID, int nSolPosType, int nSolPosIndex, int nMilitaryUnique, int nBattlePos)
	{
		NkSoldierInfo kSolInfo = GetSoldierInfoFromSolID(i64SolID);
		if (kSolInfo == null)
			return null;
		NrMyCharInfo kMyCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		NkReadySolList kReadyList = kMyCharInfo.GetReadySolList();
		NrSolWarehouse kWarehouse = kMyCharInfo.GetWarehouseSolList();

		NkSoldierInfo kMoved = kSolInfo;
		bool bInSlot = m_kSoldierList.GetSoldierInfoBySolID(i64SolID) != null;
		if (nSolPosType == NkSoldierInfo.SOLPOS_BATTLE)
		{
			if (nSolPosIndex < 0 || nSolPosIndex >= NrSoldierList.MAX_SOLDIER)
				return null;
			NkSoldierInfo kSlot = m_kSoldierList.GetSoldierInfo(nSolPosIndex);
			if (kSlot != kSolInfo)
			{
				NkSoldierInfo kCopy = new NkSoldierInfo();
				kCopy.Set(kSolInfo);
				if (bInSlot)
				{
					kSolInfo.Init();
				}
				else
				{
					kReadyList.DelSol(i64SolID);
					kWarehouse.RemoveSolWarehouse(i64SolID);
				}
				if (kSlot.IsValid())
				{
					NkSoldierInfo kOut = new NkSoldierInfo();
					kOut.Set(kSlot);
					kOut.SetSolPosType(0);
					kOut.SetSolPosIndex(0);
					kReadyList.AddSolInfo(kOut);
				}
				kSlot.Set(kCopy);
				kMoved = kSlot;
			}
			SetCharKind(nSolPosIndex, kMoved.GetCharKind());
		}
		else if (bInSlot || (nSolPosType == NkSoldierInfo.SOLPOS_WAREHOUSE) != (kWarehouse.GetSolInfo(i64SolID) != null))
		{
			// A soldier that stays in its list keeps its entry, so callers may walk that list meanwhile.
			if (bInSlot)
			{
				kMoved = new NkSoldierInfo();
				kMoved.Set(kSolInfo);
				SetCharKind(kSolInfo.GetSolPosIndex(), 0);
				kSolInfo.Init();
			}
			else
			{
				kReadyList.DelSol(i64SolID);
				kWarehouse.RemoveSolWarehouse(i64SolID);
			}
			if (nSolPosType == NkSoldierInfo.SOLPOS_WAREHOUSE)
				kWarehouse.AddSolInfo(kMoved);
			else
				kReadyList.AddSolInfo(kMoved);
		}
		kMoved.SetSolPosType((byte)nSolPosType);
		kMoved.SetSolPosIndex((byte)nSolPosIndex);
		kMoved.SetMilitaryUnique((byte)nMilitaryUnique);
		kMoved.SetBattlePos((short)nBattlePos);
		return kMoved;
	}

	/// <summary>
	/// Battle skills of the battle-slot soldiers that are below the soldier's level and so can
	/// still be raised.
	/// </summary>
	public long GetUpgradeBattleSkillNum()
	{
		long i64Count = 0L;
		for (int i = 0; i < NrSoldierList.MAX_SOLDIER; i++)
		{
			NkSoldierInfo kSolInfo = m_kSoldierList.GetSoldierInfo(i);
			if (!kSolInfo.IsValid())
				continue;
			for (int j = 0; j < NkSoldierInfo.MAX_BATTLESKILL; j++)
			{
				int nUnique = kSolInfo.GetBattleSkillUnique(j);
				if (nUnique > 0 && kSolInfo.GetBattleSkillLevelByIndex(j) < kSolInfo.GetLevel())
					i64Count++;
			}
		}
		return i64Count;
	}
}
