using GAME;

/// <summary>
/// The items a soldier wears, one slot per equip position (ITEM.POS_TYPE). Every slot always holds
/// an ITEM; an empty slot is an item with no unique.
/// </summary>
public class NkEquipItemInfo
{
	public const int MAX_EQUIP = (int)ITEM.POS_TYPE.ITEMPOS_MAX;

	public ITEM[] m_kItem = new ITEM[MAX_EQUIP];

	public NkEquipItemInfo()
	{
		for (int i = 0; i < MAX_EQUIP; i++)
			m_kItem[i] = new ITEM();
	}

	public void Init()
	{
		for (int i = 0; i < MAX_EQUIP; i++)
			m_kItem[i].Init();
	}

	public void Set(NkEquipItemInfo kInfo)
	{
		for (int i = 0; i < MAX_EQUIP; i++)
			m_kItem[i].Set(kInfo.m_kItem[i]);
	}

	/// <summary>
	/// Puts the item into the slot of its m_nItemPos; false when the position is not an equip slot.
	/// </summary>
	public bool SetItem(ITEM kItem)
	{
		if (kItem == null || kItem.m_nItemPos < 0 || kItem.m_nItemPos >= MAX_EQUIP)
			return false;
		m_kItem[kItem.m_nItemPos].Set(kItem);
		return true;
	}

	public ITEM GetItem(int nItemPos)
	{
		if (nItemPos < 0 || nItemPos >= MAX_EQUIP)
			return null;
		return m_kItem[nItemPos];
	}

	public ITEM GetItemFromItemID(long i64ItemID)
	{
		for (int i = 0; i < MAX_EQUIP; i++)
		{
			if (m_kItem[i].IsValid() && m_kItem[i].m_nItemID == i64ItemID)
				return m_kItem[i];
		}
		return null;
	}

	public int GetItemCount()
	{
		int nCount = 0;
		for (int i = 0; i < MAX_EQUIP; i++)
		{
			if (m_kItem[i].IsValid())
				nCount++;
		}
		return nCount;
	}

	/// <summary>
	/// Adds the worn items' table damage and defense, raised by 10% per rank.
	/// </summary>
	public void AddItemStat(ref int nMinDamage, ref int nMaxDamage, ref int nPhysicalDefense, ref int nMagicDefense)
	{
		for (int i = 0; i < MAX_EQUIP; i++)
		{
			if (!m_kItem[i].IsValid())
				continue;
			ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(m_kItem[i].m_nItemUnique);
			if (kInfo == null)
				continue;
			int nRate = 100 + m_kItem[i].m_nRank * 10;
			nMinDamage += kInfo.m_nMinDamage * nRate / 100;
			nMaxDamage += kInfo.m_nMaxDamage * nRate / 100;
			nPhysicalDefense += kInfo.m_nDefense * nRate / 100;
			nMagicDefense += kInfo.m_nMagicDefense * nRate / 100;
		}
	}
}
