/*
 * Holds the warehouse soldiers in a plain list, looked up by SolID. Soldiers come in either as
 * ready objects, which are moved in and marked with the warehouse position type, or as server
 * records, which update an existing entry or fill a new one.
 */
using System.Collections.Generic;
using GAME;

/// <summary>
/// The own soldiers kept in the warehouse (position type 5).
/// </summary>
public class NrSolWarehouse
{
	private List<NkSoldierInfo> m_kSolList = new List<NkSoldierInfo>();

	public List<NkSoldierInfo> GetList()
	{
		return m_kSolList;
	}

	public void Clear()
	{
		m_kSolList.Clear();
	}

	public NkSoldierInfo GetSolInfo(long i64SolID)
	{
		return m_kSolList.Find(x => x.GetSolID() == i64SolID);
	}

	public NkSoldierInfo AddSolInfo(NkSoldierInfo kSolInfo)
	{
		if (kSolInfo == null || kSolInfo.GetSolID() == 0L)
			return null;
		// Dropping any entry with the same SolID first means adding an object again replaces it
		// rather than duplicating it.
		RemoveSolWarehouse(kSolInfo.GetSolID());
		kSolInfo.SetSolPosType(NkSoldierInfo.SOLPOS_WAREHOUSE);
		m_kSolList.Add(kSolInfo);
		return kSolInfo;
	}

	/// <summary>
	/// Takes a server record; a soldier already kept is updated in place.
	/// </summary>
	public NkSoldierInfo AddSolInfo(GAME.SOLDIER_INFO kInfo, SOLDIER_BATTLESKILL_INFO kBattleSkill, bool bUpdateStat)
	{
		if (kInfo == null || kInfo.SolID == 0L)
			return null;
		// A soldier already kept is refreshed in place, so references to it held elsewhere see the
		// new values.
		NkSoldierInfo kSolInfo = GetSolInfo(kInfo.SolID);
		if (kSolInfo == null)
		{
			kSolInfo = new NkSoldierInfo();
			m_kSolList.Add(kSolInfo);
		}
		kSolInfo.Set(kInfo);
		if (kBattleSkill != null)
			kSolInfo.SetBattleSkillInfo(kBattleSkill);
		if (bUpdateStat)
			kSolInfo.UpdateSoldierStatInfo();
		return kSolInfo;
	}

	public bool RemoveSolWarehouse(long i64SolID)
	{
		// Removes every entry with that SolID; true when at least one went.
		return m_kSolList.RemoveAll(x => x.GetSolID() == i64SolID) > 0;
	}
}
