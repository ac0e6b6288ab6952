using GAME;

/// <summary>
/// The six battle slots of a person. Every slot always holds an NkSoldierInfo; an empty slot has
/// SolID 0.
/// </summary>
public class NrSoldierList
{
	public const int MAX_SOLDIER = 6;

	public NkSoldierInfo[] m_kSolInfo = new NkSoldierInfo[MAX_SOLDIER];

	public NrSoldierList()
	{
		for (int i = 0; i < MAX_SOLDIER; i++)
			m_kSolInfo[i] = new NkSoldierInfo();
	}

	public void Init()
	{
		for (int i = 0; i < MAX_SOLDIER; i++)
			m_kSolInfo[i].Init();
	}

	public NkSoldierInfo GetSoldierInfo(int nIndex)
	{
		if (nIndex < 0 || nIndex >= MAX_SOLDIER)
			return null;
		return m_kSolInfo[nIndex];
	}

	/// <summary>Recomputes the stats and fight power of the soldiers in the slots.</summary>
	public void SetBattleSol_CombatPower()
	{
		for (int i = 0; i < MAX_SOLDIER; i++)
		{
			if (m_kSolInfo[i].IsValid())
				m_kSolInfo[i].UpdateSoldierStatInfo();
		}
	}

	public NkSoldierInfo GetSoldierInfoBySolID(long i64SolID)
	{
		if (i64SolID == 0L)
			return null;
		for (int i = 0; i < MAX_SOLDIER; i++)
		{
			if (m_kSolInfo[i].GetSolID() == i64SolID)
				return m_kSolInfo[i];
		}
		return null;
	}

	/// <summary>
	/// Takes the server record into the slot and recomputes its stats.
	/// </summary>
	public void SetSoldierInfo(int nIndex, GAME.SOLDIER_INFO kInfo)
	{
		if (nIndex < 0 || nIndex >= MAX_SOLDIER)
			return;
		m_kSolInfo[nIndex].Init();
		m_kSolInfo[nIndex].Set(kInfo);
		m_kSolInfo[nIndex].UpdateSoldierStatInfo();
	}

	public void SetSolSubData(SOLDIER_SUBDATA kSubData)
	{
		NkSoldierInfo kSolInfo = GetSoldierInfoBySolID(kSubData.nSolID);
		if (kSolInfo != null)
			kSolInfo.SetSolSubData(kSubData.nSubDataType, kSubData.nSubDataValue);
	}

	/// <summary>
	/// Empties the slot that holds the soldier; false when no slot holds it.
	/// </summary>
	public bool Remove(long i64SolID)
	{
		NkSoldierInfo kSolInfo = GetSoldierInfoBySolID(i64SolID);
		if (kSolInfo == null)
			return false;
		kSolInfo.Init();
		return true;
	}

	/// <summary>
	/// Heals every soldier in the slots by i32Percent of its max HP plus the per-slot amount.
	/// </summary>
	public void AddHP(int i32Percent, int[] arAddHP)
	{
		for (int i = 0; i < MAX_SOLDIER; i++)
		{
			NkSoldierInfo kSolInfo = m_kSolInfo[i];
			if (!kSolInfo.IsValid())
				continue;
			long i64Add = kSolInfo.GetMaxHP() * i32Percent / 100;
			if (arAddHP != null && i < arAddHP.Length)
				i64Add += arAddHP[i];
			kSolInfo.SetHP(kSolInfo.GetHP(), i64Add);
		}
	}
}
