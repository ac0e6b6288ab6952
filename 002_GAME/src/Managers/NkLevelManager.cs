using System.Collections.Generic;

/// <summary>Experience each soldier level needs (level_exp table) and each grade needs to evolve.</summary>
public class NkLevelManager
{
	private SortedDictionary<short, LEVEL_EXP> m_dicLevel = new SortedDictionary<short, LEVEL_EXP>();

	private NkLevelManager()
	{
	}

	public void Init()
	{
		m_dicLevel.Clear();
	}

	public void Add(LEVEL_EXP kData)
	{
		m_dicLevel[kData.i16Level] = kData;
	}

	/// <summary>Total experience a soldier needs for the level, 0 for an unknown level.</summary>
	public long GetSolNeedExp(int iLevel)
	{
		LEVEL_EXP kData;
		return m_dicLevel.TryGetValue((short)iLevel, out kData) ? kData.i64NeedExp : 0;
	}

	/// <summary>Experience needed to evolve from the grade (Evolution_EXP table), 0 when the table has no such grade.</summary>
	public long GetEvolutionNeedExp(byte ui8Grade)
	{
		Evolution_EXP kData = NrTSingleton<NrBaseTableManager>.Instance.GetResource<Evolution_EXP>(ui8Grade.ToString());
		return (kData == null) ? 0 : kData.i64NeedExp;
	}
}
