using GAME;

/// <summary>
/// One inventory of a fixed number of slots: the item in each slot (null when empty) and the
/// lookups by position, unique, id and attribute that the inventories ask of it.
/// </summary>
public class InventoryBase
{
	public ITEM[] m_kInvenItem;

	public InventoryBase(int maxSlotCount)
	{
		this.m_kInvenItem = new ITEM[maxSlotCount];
	}

	public int MaxSlotCount
	{
		get
		{
			return this.m_kInvenItem.Length;
		}
	}

	/// <summary>
	/// Pages of INVENTORY_ITEMSLOT_MAX slots, at least one.
	/// </summary>
	public int MaxPage
	{
		get
		{
			int page = (this.m_kInvenItem.Length + ItemDefine.INVENTORY_ITEMSLOT_MAX - 1) / ItemDefine.INVENTORY_ITEMSLOT_MAX;
			return (page < 1) ? 1 : page;
		}
	}

	public void Init()
	{
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			this.m_kInvenItem[i] = null;
		}
	}

	/// <summary>
	/// Puts the item into the slot its position names; a position outside the inventory is ignored.
	/// </summary>
	public void SetItem(ITEM item)
	{
		if (item == null || item.m_nItemPos < 0 || item.m_nItemPos >= this.m_kInvenItem.Length)
		{
			return;
		}
		ITEM stored = new ITEM();
		stored.Set(item);
		this.m_kInvenItem[item.m_nItemPos] = stored;
	}

	public void SetItemNum(int pos, int num)
	{
		ITEM item = this.GetItem(pos);
		if (item != null)
		{
			item.m_nItemNum = num;
		}
	}

	public void RemoveItemByPos(int pos)
	{
		if (pos >= 0 && pos < this.m_kInvenItem.Length)
		{
			this.m_kInvenItem[pos] = null;
		}
	}

	public ITEM GetItem(int pos)
	{
		if (pos < 0 || pos >= this.m_kInvenItem.Length)
		{
			return null;
		}
		return this.m_kInvenItem[pos];
	}

	/// <summary>
	/// Number of slots holding an item.
	/// </summary>
	public int GetItemCount()
	{
		int count = 0;
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Total count of the items of a unique (summed over their slots).
	/// </summary>
	public int GetItemCount(int itemUnique)
	{
		int count = 0;
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null && this.m_kInvenItem[i].m_nItemUnique == itemUnique)
			{
				count += this.m_kInvenItem[i].m_nItemNum;
			}
		}
		return count;
	}

	/// <summary>
	/// Slots holding an item, on one page of INVENTORY_ITEMSLOT_MAX slots.
	/// </summary>
	public int GetItemCountByPage(int page)
	{
		int count = 0;
		int start = page * ItemDefine.INVENTORY_ITEMSLOT_MAX;
		for (int i = start; i < start + ItemDefine.INVENTORY_ITEMSLOT_MAX && i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null)
			{
				count++;
			}
		}
		return count;
	}

	public ITEM GetItemByUnique(int itemUnique)
	{
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null && this.m_kInvenItem[i].m_nItemUnique == itemUnique)
			{
				return this.m_kInvenItem[i];
			}
		}
		return null;
	}

	public ITEM GetItemFromItemunique(int itemUnique)
	{
		return this.GetItemByUnique(itemUnique);
	}

	public int GetItemPosFromItemunique(int itemUnique)
	{
		ITEM item = this.GetItemByUnique(itemUnique);
		return (item == null) ? -1 : item.m_nItemPos;
	}

	/// <summary>
	/// The count of the first slot holding the unique; 0 if none.
	/// </summary>
	public int Get_First_ItemCnt(int itemUnique)
	{
		ITEM item = this.GetItemByUnique(itemUnique);
		return (item == null) ? 0 : item.m_nItemNum;
	}

	public ITEM GetItemFromItemID(long itemID)
	{
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null && this.m_kInvenItem[i].m_nItemID == itemID)
			{
				return this.m_kInvenItem[i];
			}
		}
		return null;
	}

	public ITEM GetItemByATB(long itemATB)
	{
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null && NrTSingleton<ItemManager>.Instance.IsItemATB(this.m_kInvenItem[i].m_nItemUnique, itemATB))
			{
				return this.m_kInvenItem[i];
			}
		}
		return null;
	}

	public int GetItemCountFromATB(long itemATB)
	{
		int count = 0;
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			if (this.m_kInvenItem[i] != null && NrTSingleton<ItemManager>.Instance.IsItemATB(this.m_kInvenItem[i].m_nItemUnique, itemATB))
			{
				count += this.m_kInvenItem[i].m_nItemNum;
			}
		}
		return count;
	}

	/// <summary>
	/// Of the items of a unique, the one of the lowest rank.
	/// </summary>
	public ITEM GetFristItemByUniqueLowRank(int itemUnique)
	{
		ITEM best = null;
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			ITEM item = this.m_kInvenItem[i];
			if (item != null && item.m_nItemUnique == itemUnique && (best == null || item.m_nRank < best.m_nRank))
			{
				best = item;
			}
		}
		return best;
	}

	/// <summary>
	/// Another item of the same unique whose rank is above the given level (the best such one).
	/// </summary>
	public ITEM GetBatterItemByUnique(ITEM baseItem, short level)
	{
		ITEM best = null;
		for (int i = 0; i < this.m_kInvenItem.Length; i++)
		{
			ITEM item = this.m_kInvenItem[i];
			if (item != null && item != baseItem && item.m_nItemUnique == baseItem.m_nItemUnique && item.m_nRank > level && (best == null || item.m_nRank > best.m_nRank))
			{
				best = item;
			}
		}
		return best;
	}

	public int Get_Item_Durability(int itemUnique)
	{
		ITEM item = this.GetItemByUnique(itemUnique);
		return (item == null) ? -1 : item.m_nDurability;
	}

	public int Get_Item_Rank(int itemUnique)
	{
		ITEM item = this.GetItemByUnique(itemUnique);
		return (item == null) ? 0 : item.m_nRank;
	}
}
