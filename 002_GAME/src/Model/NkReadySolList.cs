using System.Collections.Generic;
using GAME;

/// <summary>
/// The own soldiers waiting outside the battle slots (and those in military groups), by SolID.
/// </summary>
public class NkReadySolList
{
	private Dictionary<long, NkSoldierInfo> m_kSolList = new Dictionary<long, NkSoldierInfo>();

	public Dictionary<long, NkSoldierInfo> GetList()
	{
		return m_kSolList;
	}

	public int GetCount()
	{
		return m_kSolList.Count;
	}

	public void Clear()
	{
		m_kSolList.Clear();
	}

	public NkSoldierInfo GetSolInfo(long i64SolID)
	{
		NkSoldierInfo kSolInfo = null;
		m_kSolList.TryGetValue(i64SolID, out kSolInfo);
		return kSolInfo;
	}

	/// <summary>
	/// Adds the soldier or replaces the one with the same SolID.
	/// </summary>
	public NkSoldierInfo AddSolInfo(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null || kSolInfo.GetSolID() == 0L)
			return null;
		m_kSolList[kSolInfo.GetSolID()] = kSolInfo;
		return kSolInfo;
	}

	/// <summary>
	/// Takes a server record. A soldier already listed keeps its other data (equipment, sub data)
	/// and only its record and, when given, its skills change. With bUpdateStat the stats are
	/// recomputed at once.
	/// </summary>
	public NkSoldierInfo AddSolInfo(GAME.SOLDIER_INFO kInfo, SOLDIER_BATTLESKILL_INFO kBattleSkill, bool bUpdateStat = false)
	{
		if (kInfo == null || kInfo.SolID == 0L)
			return null;
		NkSoldierInfo kSolInfo = GetSolInfo(kInfo.SolID);
		if (kSolInfo == null)
		{
			kSolInfo = new NkSoldierInfo();
			m_kSolList[kInfo.SolID] = kSolInfo;
		}
		kSolInfo.Set(kInfo);
		if (kBattleSkill != null)
			kSolInfo.SetBattleSkillInfo(kBattleSkill);
		if (bUpdateStat)
			kSolInfo.UpdateSoldierStatInfo();
		return kSolInfo;
	}

	/// <summary>Recomputes the stats and fight power of the waiting soldiers.</summary>
	public void SetBattleSol_CombatPower()
	{
		foreach (NkSoldierInfo kSolInfo in m_kSolList.Values)
			kSolInfo.UpdateSoldierStatInfo();
	}

	public bool DelSol(long i64SolID)
	{
		return m_kSolList.Remove(i64SolID);
	}
}
