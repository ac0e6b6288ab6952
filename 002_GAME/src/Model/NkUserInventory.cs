using System.Collections.Generic;
using GAME;

/// <summary>
/// The own inventory: for each item position type a row of slots (m_nItemPos), pages (from 1) of
/// ItemDefine.INVENTORY_ITEMSLOT_MAX slots. The server's item records are kept as copies.
/// </summary>
public class NkUserInventory
{
	public const int MAX_POSTYPE = 16;
	public const int SLOT_COUNT = 100;

	public static NkUserInventory instance = new NkUserInventory();

	private ITEM[,] m_kItem = new ITEM[MAX_POSTYPE, SLOT_COUNT];
	private int m_nUpdateCount;

	public static NkUserInventory GetInstance()
	{
		return instance;
	}

	private static bool IsValidPos(int nPosType, int nItemPos)
	{
		return nPosType >= 0 && nPosType < MAX_POSTYPE && nItemPos >= 0 && nItemPos < SLOT_COUNT;
	}

	public void Clear()
	{
		m_kItem = new ITEM[MAX_POSTYPE, SLOT_COUNT];
		m_nUpdateCount++;
	}

	/// <summary>
	/// Stores the item at its position type and position; an item with no count or unique empties
	/// that slot. Items outside the inventory's positions are not kept.
	/// </summary>
	public void SetInfo(ITEM kItem, int nSetType)
	{
		if (kItem == null || !IsValidPos(kItem.m_nPosType, kItem.m_nItemPos))
			return;
		if (!kItem.IsValid())
		{
			m_kItem[kItem.m_nPosType, kItem.m_nItemPos] = null;
		}
		else
		{
			ITEM kCopy = new ITEM();
			kCopy.Set(kItem);
			m_kItem[kItem.m_nPosType, kItem.m_nItemPos] = kCopy;
		}
		Inventory_Refresh(kItem.m_nPosType, kItem.m_nItemPos);
	}

	/// <summary>
	/// Sets the count of the item in the slot; zero or less removes it.
	/// </summary>
	public void SetItemNum(int nPosType, int nItemPos, int nItemNum)
	{
		ITEM kItem = GetItem(nPosType, nItemPos);
		if (kItem == null)
			return;
		if (nItemNum <= 0)
			m_kItem[nPosType, nItemPos] = null;
		else
			kItem.m_nItemNum = nItemNum;
		Inventory_Refresh(nPosType, nItemPos);
	}

	/// <summary>
	/// A slot changed: the open inventory window shows it again.
	/// </summary>
	public void Inventory_Refresh(int nPosType, int nItemPos)
	{
		m_nUpdateCount++;
		Inventory_Dlg kDlg = NrTSingleton<UnityForms.FormsManager>.Instance.GetForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;
		if (kDlg != null)
			kDlg.Refresh_PosType(nPosType, nItemPos);
	}

	public ITEM GetItem(int nPosType, int nItemPos)
	{
		if (!IsValidPos(nPosType, nItemPos))
			return null;
		return m_kItem[nPosType, nItemPos];
	}

	public ITEM GetItem(int nItemUnique)
	{
		return GetFirstItemByUnique(nItemUnique);
	}

	public ITEM GetFirstItemByUnique(int nItemUnique)
	{
		for (int i = 0; i < MAX_POSTYPE; i++)
		{
			for (int j = 0; j < SLOT_COUNT; j++)
			{
				ITEM kItem = m_kItem[i, j];
				if (kItem != null && kItem.m_nItemUnique == nItemUnique)
					return kItem;
			}
		}
		return null;
	}

	public List<ITEM> GetItems(int nItemUnique)
	{
		List<ITEM> kList = new List<ITEM>();
		for (int i = 0; i < MAX_POSTYPE; i++)
		{
			for (int j = 0; j < SLOT_COUNT; j++)
			{
				ITEM kItem = m_kItem[i, j];
				if (kItem != null && kItem.m_nItemUnique == nItemUnique)
					kList.Add(kItem);
			}
		}
		return kList;
	}

	public ITEM GetItemFromItemID(long i64ItemID)
	{
		for (int i = 0; i < MAX_POSTYPE; i++)
		{
			for (int j = 0; j < SLOT_COUNT; j++)
			{
				ITEM kItem = m_kItem[i, j];
				if (kItem != null && kItem.m_nItemID == i64ItemID)
					return kItem;
			}
		}
		return null;
	}

	/// <summary>
	/// How many of the item the user holds, over every stack.
	/// </summary>
	public int GetItemCnt(int nItemUnique)
	{
		int nCount = 0;
		foreach (ITEM kItem in GetItems(nItemUnique))
			nCount += kItem.m_nItemNum;
		return nCount;
	}

	/// <summary>
	/// The count of the first stack of the item.
	/// </summary>
	public int Get_First_ItemCnt(int nItemUnique)
	{
		ITEM kItem = GetFirstItemByUnique(nItemUnique);
		return (kItem == null) ? 0 : kItem.m_nItemNum;
	}

	public int GetEmptySlot(int nPosType)
	{
		if (nPosType < 0 || nPosType >= MAX_POSTYPE)
			return -1;
		for (int j = 0; j < SLOT_COUNT; j++)
		{
			if (m_kItem[nPosType, j] == null)
				return j;
		}
		return -1;
	}

	public int GetInventorySlotCount(int nPosType)
	{
		return (nPosType < 0 || nPosType >= MAX_POSTYPE) ? 0 : SLOT_COUNT;
	}

	public int GetInventoryMaxPage(int nPosType)
	{
		return (GetInventorySlotCount(nPosType) + ItemDefine.INVENTORY_ITEMSLOT_MAX - 1) / ItemDefine.INVENTORY_ITEMSLOT_MAX;
	}

	/// <summary>Slots holding an item on a page (pages from 1).</summary>
	public int GetItemCountByPage(int nPosType, int nPage)
	{
		int nCount = 0;
		for (int j = (nPage - 1) * ItemDefine.INVENTORY_ITEMSLOT_MAX; j < nPage * ItemDefine.INVENTORY_ITEMSLOT_MAX; j++)
		{
			if (GetItem(nPosType, j) != null)
				nCount++;
		}
		return nCount;
	}

	public List<ITEM> GetFunctionItemsByInvenType(int nPosType, eITEM_SUPPLY_FUNCTION eFunction)
	{
		List<ITEM> kList = new List<ITEM>();
		for (int j = 0; j < SLOT_COUNT; j++)
		{
			ITEM kItem = GetItem(nPosType, j);
			if (kItem == null)
				continue;
			ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(kItem.m_nItemUnique);
			if (kInfo != null && kInfo.m_nFunctions == (int)eFunction)
				kList.Add(kItem);
		}
		return kList;
	}

	public bool SetItemSocket(long i64ItemID, int nSocketIndex, int nSocketValue)
	{
		ITEM kItem = GetItemFromItemID(i64ItemID);
		if (kItem == null || nSocketIndex < 0 || nSocketIndex >= kItem.m_nSocketValue.Length)
			return false;
		kItem.m_nSocketValue[nSocketIndex] = nSocketValue;
		Inventory_Refresh(kItem.m_nPosType, kItem.m_nItemPos);
		return true;
	}

	public bool SetItemOption(long i64ItemID, int nOptionIndex, short i16Value)
	{
		ITEM kItem = GetItemFromItemID(i64ItemID);
		if (kItem == null || nOptionIndex < 0 || nOptionIndex >= kItem.m_nOption.Length)
			return false;
		kItem.m_nOption[nOptionIndex] = i16Value;
		Inventory_Refresh(kItem.m_nPosType, kItem.m_nItemPos);
		return true;
	}
}
