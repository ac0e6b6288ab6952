using System.Collections.Generic;

/// <summary>
/// Which char kinds count as a man (groom) or a woman (bride) at a wedding, filled from the
/// wedding_gender table.
/// </summary>
public class WeddingGenderData
{
	public enum eGenderType
	{
		eGenderType_Man,
		eGenderType_Female
	}

	private Dictionary<eGenderType, HashSet<int>> m_dicCharKind = new Dictionary<eGenderType, HashSet<int>>();

	public WeddingGenderData()
	{
	}

	public void AddCharKind(eGenderType eType, int iCharKind)
	{
		HashSet<int> kSet;
		if (!m_dicCharKind.TryGetValue(eType, out kSet))
		{
			kSet = new HashSet<int>();
			m_dicCharKind.Add(eType, kSet);
		}
		kSet.Add(iCharKind);
	}

	public bool IsGenderCheck(eGenderType eType, int iCharKind)
	{
		HashSet<int> kSet;
		return m_dicCharKind.TryGetValue(eType, out kSet) && kSet.Contains(iCharKind);
	}
}
