/*
 * Keeps the client-side copy of guild storage as one InventoryBase bucket of 20 slots.
 * GetInventoryIndex maps only POS_NEWGUILD to bucket 0, and every public method checks that index
 * before it touches the bucket. Updates arrive through SetInfo, SetItemNum and ItemRemove and end
 * in Inventory_Refresh, which redraws the Agit main dialog, bumps m_UpdateCount and fires the
 * subscribed callbacks. Most lookups turn an item unique into a position type through
 * Protocol_Item. Scans read the bucket's slot array directly and resolve item data through
 * ItemManager. MoveItemPage leaves local state alone and only sends move requests to the server.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityForms;

public class NewGuildInventory
{
	#region METHOD

	/// <summary>
	/// The order matters: InitInventSlotSize must run first, because both the bucket's capacity and
	/// the length of the m_InvenSlot scratch array come from m_InvenSlotSize. With its single entry
	/// of 20, the bucket gets 20 slots and m_InvenSlot gets 20 entries.
	/// </summary>
	public NewGuildInventory()
	{
		InitInventSlotSize();
		m_Inventory = new InventoryBase[1];
		for (int index = 0; index < 1; index++)
			m_Inventory[index] = new InventoryBase(m_InvenSlotSize[index]);

		m_InvenSlot = new int[GetMaxInventSlotSize()];
	}

	void InitInventSlotSize()
	{
		m_InvenSlotSize = new int[1];
		m_InvenSlotSize[0] = 20;
	}

	/// <summary>
	/// Returns the largest configured bucket size, starting from 0, so any negative size would
	/// yield 0. With the single entry of 20 the result is 20, which becomes the length of
	/// m_InvenSlot.
	/// </summary>
	int GetMaxInventSlotSize()
	{
		var maxSlotSize = 0;
		for (int index = 0; index < 1; index++)
		{
			if (m_InvenSlotSize[index] >= maxSlotSize)
				maxSlotSize = m_InvenSlotSize[index];
		}
		return maxSlotSize;
	}

	/// <summary>
	/// Only POS_NEWGUILD maps to bucket 0, and any other position type gives -1. Every caller's
	/// "Index &gt; -1 &amp;&amp; Index &lt; 1" check turns -1 into a no-op or into that method's
	/// default return value.
	/// </summary>
	public int GetInventoryIndex(int ItemPosType)
	{
		int Index = -1;
		switch ((GAME.eITEM_POSTYPE)ItemPosType)
		{
			case GAME.eITEM_POSTYPE.POS_NEWGUILD:
				Index = 0;
				break;
		}
		return Index;
	}

	/// <summary>
	/// This is the shared notification step after a change: the open dialog redraws the given
	/// position, then the counter rises, then the callbacks run. The counter and the callbacks
	/// still fire when the dialog is not open.
	/// </summary>
	public void Inventory_Refresh(int a_byPosType, int a_shPosItem)
	{
		Agit_MainDlg Agit_MaiDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
		if (null != Agit_MaiDlg)
			Agit_MaiDlg.Refresh_PosType(a_byPosType, a_shPosItem);

		m_UpdateCount++;
		// The delegate stays null until something subscribes, so invoking it without this check
		// would throw.
		if (null != m_deUpdate)
			m_deUpdate();

	}

	/// <summary>
	/// Multicast combine: adding the same callback twice makes it fire twice per refresh, and each
	/// Remove_Update_Delegate call takes away one instance.
	/// </summary>
	public void Add_Update_Delegate(Action a_deUpate)
	{
		m_deUpdate += a_deUpate;
	}

	public void Remove_Update_Delegate(Action a_deUpate)
	{
		m_deUpdate -= a_deUpate;
	}

	public bool GetInitComplete()
	{
		return m_InitComplete;
	}

	/// <summary>
	/// This class only ever sets the flag to true; Clear does not reset it.
	/// </summary>
	public void SetInitComplete()
	{
		m_InitComplete = true;
	}

	/// <summary>
	/// Returns true only for the listed market, time-item and auto set types; any other set type
	/// gives false and no tab blink.
	/// </summary>
	public bool CanBlinkTab(int SetType)
	{
		bool canBlink = false;
		switch ((GAME.eITEM_SETTYPE)SetType)
		{
			case GAME.eITEM_SETTYPE.SELL_MARKET:
			case GAME.eITEM_SETTYPE.BUY_MARKET:
			case GAME.eITEM_SETTYPE.CHARGE_TIMEITEM:
			case GAME.eITEM_SETTYPE.CHARGE_COUNT_TIMERENS_ITEM:
			case GAME.eITEM_SETTYPE.REMOVE_TIMEITEM:
			case GAME.eITEM_SETTYPE.END_TIMEITEM:
			case GAME.eITEM_SETTYPE.AUTO_REG:
			case GAME.eITEM_SETTYPE.AUTO_ADD:
				canBlink = true;
				break;
		}
		return canBlink;
	}

	/// <summary>
	/// Stores the item only when its position type is the guild one and its slot is non-negative.
	/// Example: a POS_NEWGUILD item at slot 3 with SELL_MARKET is stored, blinks the tab and
	/// refreshes slot 3. An item from another position type is not stored, yet the refresh at the
	/// end still runs for it.
	/// </summary>
	public void SetInfo(GAME.ITEM a_cItem, int SetType)
	{
		int Index = GetInventoryIndex(a_cItem.m_nPosType);
		if (Index > -1 && Index < 1)
		{
			// A negative slot returns here, before the refresh, so nothing is stored and no
			// callback fires.
			if (0 > a_cItem.m_nItemPos)
				return;
			m_Inventory[Index].SetItem(a_cItem);
			if (CanBlinkTab(SetType))
			{
				Agit_MainDlg Agit_MaiDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
				if (Agit_MaiDlg != null)
					Agit_MaiDlg.SetBlinkValueStart(a_cItem.m_nPosType);
			}
		}
		Inventory_Refresh(a_cItem.m_nPosType, a_cItem.m_nItemPos);
	}

	/// <summary>
	/// Resets every bucket without calling Inventory_Refresh, so neither the dialog nor the
	/// subscribers hear about the clear.
	/// </summary>
	public void Clear()
	{
		for (int Index = 0; Index < 1; Index++)
			m_Inventory[Index].Init();
	}

	/// <summary>
	/// Returns the bucket's total item count, or 0 for any position type other than the guild one.
	/// </summary>
	public int Get_Tab_List_Count(int ItemPosType)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItemCount();
		return 0;
	}

	/// <summary>
	/// Empties the bucket for the guild position type and does nothing for others; no refresh
	/// follows.
	/// </summary>
	public void Get_Tab_List_Clear(int ItemPosType)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
			m_Inventory[Index].Init();
	}

	public int GetItemPos(int ItemPosType, int itemunique)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItemPosFromItemunique(itemunique);

		return -1;
	}

	/// <summary>
	/// Returns false and skips the refresh when the position type does not map to the bucket.
	/// </summary>
	public bool ItemRemove(int ItemPosType, int ItemPos)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
		{
			m_Inventory[Index].RemoveItemByPos(ItemPos);
			Inventory_Refresh(ItemPosType, ItemPos);
			return true;
		}

		return false;
	}

	/// <summary>
	/// A count of zero or less removes the slot, while a positive count overwrites the stack size.
	/// Example: iNum 0 removes and iNum 5 sets the stack to 5. It returns true even when the
	/// position type did not map.
	/// </summary>
	public bool ItemRemove(int _Type, int _Pos, int iNum)//PosType.ItemPos,ItemCnt
	{
		if (0 >= iNum)
			ItemRemove(_Type, _Pos);
		else
			SetItemNum(_Type, _Pos, iNum);

		return true;
	}

	public GAME.ITEM GetItem(int ItemPosType, int ItemPos)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItem(ItemPos);

		return null;
	}

	/// <summary>
	/// The position type comes from the unique through Protocol_Item, and the match check means the
	/// result is null unless the unique matches exactly.
	/// </summary>
	public GAME.ITEM GetItem(int ItemUnique)
	{
		int Index = GetInventoryIndex(Protocol_Item.GetItemPosType(ItemUnique));
		if (Index > -1 && Index < 1)
		{
			GAME.ITEM Item = m_Inventory[Index].GetItemByUnique(ItemUnique);
			if (null != Item && Item.m_nItemUnique == ItemUnique)
				return Item;
		}

		return null;
	}

	/// <summary>
	/// The slot's item must also carry the given unique, so a slot holding another item yields
	/// null.
	/// </summary>
	public GAME.ITEM GetItem(int ItemPosType, int ItemUnique, int ItemPos)
	{
		int Index = GetInventoryIndex(ItemPosType);
		if (Index > -1 && Index < 1)
		{
			GAME.ITEM Item = m_Inventory[Index].GetItem(ItemPos);
			if (null != Item && Item.m_nItemUnique == ItemUnique)
				return Item;
		}
		return null;
	}

	public GAME.ITEM GetItemByATB(long itematb)
	{
		// The loop covers POS_NEWGUILD and the next value, but the first mapped type returns at
		// once with whatever the bucket gives, null included.
		for (int itemInvenType = (int)GAME.eITEM_POSTYPE.POS_NEWGUILD; itemInvenType <= (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1; itemInvenType++)
		{
			int index = GetInventoryIndex(itemInvenType);

			if (index > -1 && index < 1)
				return m_Inventory[index].GetItemByATB(itematb);
		}

		return null;
	}

	public GAME.ITEM GetItemFromItemID(long ItemID)
	{
		// The range has a single value, so only the guild bucket is searched.
		for (int itemInvenType = (int)GAME.eITEM_POSTYPE.POS_NEWGUILD; itemInvenType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1; itemInvenType++)
		{
			int index = GetInventoryIndex(itemInvenType);
			if (index > -1 && index < 1)
			{
				GAME.ITEM Item = m_Inventory[index].GetItemFromItemID(ItemID);
				if (null != Item)
					return Item;
			}
		}
		return null;
	}

	/// <summary>
	/// Writes straight into the cached item's option array without a refresh or callbacks.
	/// OptionIndex must be within m_nOption, or the indexing throws.
	/// </summary>
	public bool SetItemOption(long ItemID, byte OptionIndex, short OptionValue)
	{
		for (int itemInvenType = (int)GAME.eITEM_POSTYPE.POS_NEWGUILD; itemInvenType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1; itemInvenType++)
		{
			int index = GetInventoryIndex(itemInvenType);
			if (index > -1 && index < 1)
			{
				GAME.ITEM Item = m_Inventory[index].GetItemFromItemID(ItemID);
				if (null != Item)
				{
					Item.m_nOption[OptionIndex] = OptionValue;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Works like SetItemOption but on m_nSocketValue. SocketIndex must be within that array, and
	/// no refresh follows.
	/// </summary>
	public bool SetItemSocket(long ItemID, byte SocketIndex, int SocketValue)
	{
		for (int itemInvenType = (int)GAME.eITEM_POSTYPE.POS_NEWGUILD; itemInvenType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1; itemInvenType++)
		{
			int index = GetInventoryIndex(itemInvenType);
			if (index > -1 && index < 1)
			{
				GAME.ITEM Item = m_Inventory[index].GetItemFromItemID(ItemID);
				if (null != Item)
				{
					Item.m_nSocketValue[SocketIndex] = SocketValue;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Presence, slot range and the quantity compared against nItemNum are all read from guild
	/// storage.
	/// </summary>
	public bool IsHaveItem(int nItemUnique, int nItemNum)
	{
		int nItemPos = -1;
		int nPosType = -1;
		int nInvenItemCount = 0;

		nItemPos = GetItemPosFromItemUnique(nItemUnique);

		if (nItemPos < 0)
			return false;

		nPosType = Protocol_Item.GetItemPosType(nItemUnique);

		int InvenSize = Protocol_Item.Get_Enable_Slot_Count(nPosType);
		// The slot must lie below the enabled slot count for its position type. Example: with 20
		// enabled slots, an item at slot 20 counts as not held.
		if (InvenSize <= nItemPos)
			return false;

		// The total count for the unique across the bucket must reach nItemNum. Example: needing 3
		// while holding 2 gives false.
		nInvenItemCount = GetItemCnt(nItemUnique);
		if (nInvenItemCount < nItemNum)
			return false;

		return true;
	}

	/// <summary>
	/// Resolves the bucket from the unique's position type and returns 0 when it does not map.
	/// </summary>
	public int GetItemCnt(int a_lUnique)
	{
		int nItemCnt = 0;
		int Type = Protocol_Item.GetItemPosType(a_lUnique);
		int Index = GetInventoryIndex(Type);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItemCount(a_lUnique);

		return nItemCnt;
	}

	public int GetItemCountFromATB(long itematb)
	{
		int itemCount = 0;

		// The range holds only POS_NEWGUILD, so this sum is the guild bucket's attribute count.
		for (int itemInvenType = (int)GAME.eITEM_POSTYPE.POS_NEWGUILD; itemInvenType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1; ++itemInvenType)
		{
			int index = GetInventoryIndex(itemInvenType);

			if (index > -1 && index < 1)
				itemCount += m_Inventory[index].GetItemCountFromATB(itematb);

		}
		return itemCount;
	}

	/// <summary>
	/// The argument is treated as a position type, and the result is the bucket's total item count
	/// with no filter by type.
	/// </summary>
	public int GetItemCountFromType(int itemType)
	{
		int count = 0;
		int index = GetInventoryIndex(itemType);
		if (index > -1 && index < 1)
		{
			count = m_Inventory[index].GetItemCount();
		}
		return count;
	}

	/// <summary>
	/// Returns the slot the bucket reports for the unique, or -1 when the unique's position type is
	/// not the guild one.
	/// </summary>
	public int GetItemPosFromItemUnique(int itemunique)
	{
		int Type = Protocol_Item.GetItemPosType(itemunique);
		int Index = GetInventoryIndex(Type);

		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItemPosFromItemunique(itemunique);

		return -1;
	}

	/// <summary>
	/// Adds the stack sizes of every item whose item-info function equals eType. Empty slots and
	/// items without item info are skipped. Example: stacks of 5 and 3 with that function give 8.
	/// </summary>
	public int GetFunctionItemNum(GAME.eITEM_SUPPLY_FUNCTION eType)
	{
		int num = 0;
		for (int i = 0; i < 1; ++i)
		{
			if (m_Inventory[i] == null)
				continue;

			for (int j = 0; j < m_Inventory[i].MaxSlotCount; ++j)
			{
				var invenItem = m_Inventory[i].m_kInvenItem[j];
				if (invenItem == null)
					continue;
				var item = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);
				if (item == null)
					continue;

				if (item.m_nFunctions == (byte)eType)
				{
					num += invenItem.m_nItemNum;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the first matching item in ascending slot order, or null if no item matches.
	/// </summary>
	public GAME.ITEM GetFirstFunctionItem(GAME.eITEM_SUPPLY_FUNCTION eType)
	{
		for (int i = 0; i < 1; ++i)
		{
			if (m_Inventory[i] == null)
				continue;

			for (int j = 0; j < m_Inventory[i].MaxSlotCount; ++j)
			{
				var invenItem = m_Inventory[i].m_kInvenItem[j];
				if (invenItem == null)
					continue;
				var item = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);
				if (item == null)
					continue;

				if (item.m_nFunctions == (byte)eType)
				{
					return invenItem;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// InvenType is a bucket index here, not a position type, so only 0 passes. The scan walks a
	/// fixed 30 entries of m_kInvenItem and keeps items whose item type equals eType.
	/// </summary>
	public List<GAME.ITEM> GetTypeItemsByInvenType(int InvenType, GAME.eITEM_TYPE eType)
	{
		List<GAME.ITEM> ListItem = new List<GAME.ITEM>();

		if (InvenType < 0 || InvenType >= 1)
			return ListItem;

		if (m_Inventory[InvenType] == null)
			return ListItem;

		int maxItemCount = 30;
		for (int j = 0; j < maxItemCount; ++j)
		{
			var invenItem = m_Inventory[InvenType].m_kInvenItem[j];
			if (invenItem == null)
				continue;
			var item = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);
			if (item == null)
				continue;

			if (item.m_nItemType == (int)eType)
			{
				ListItem.Add(invenItem);
			}
		}

		return ListItem;
	}

	/// <summary>
	/// Same bucket-index rule and fixed 30-entry scan as GetTypeItemsByInvenType, but it filters on
	/// the supply function instead.
	/// </summary>
	public List<GAME.ITEM> GetFunctionItemsByInvenType(int InvenType, GAME.eITEM_SUPPLY_FUNCTION eType)
	{
		List<GAME.ITEM> ListItem = new List<GAME.ITEM>();

		if (InvenType < 0 || InvenType >= 1)
			return ListItem;

		if (m_Inventory[InvenType] == null)
			return ListItem;

		int maxItemCount = 30;
		for (int j = 0; j < maxItemCount; ++j)
		{
			var invenItem = m_Inventory[InvenType].m_kInvenItem[j];
			if (invenItem == null)
				continue;
			var item = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);
			if (item == null)
				continue;

			if (item.m_nFunctions == (byte)eType)
			{
				ListItem.Add(invenItem);
			}
		}

		return ListItem;
	}

	/// <summary>
	/// Same filter as GetFunctionItemsByInvenType, but it walks every bucket bounded by
	/// MaxSlotCount and returns an empty list when nothing matches.
	/// </summary>
	public List<GAME.ITEM> GetFunctionItems(GAME.eITEM_SUPPLY_FUNCTION eType)
	{
		List<GAME.ITEM> ListItem = new List<GAME.ITEM>();

		for (int i = 0; i < 1; ++i)
		{
			if (m_Inventory[i] == null)
				continue;

			for (int j = 0; j < m_Inventory[i].MaxSlotCount; ++j)
			{
				var invenItem = m_Inventory[i].m_kInvenItem[j];
				if (invenItem == null)
					continue;
				var item = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);
				if (item == null)
					continue;

				if (item.m_nFunctions == (byte)eType)
				{
					ListItem.Add(invenItem);
				}
			}
		}

		return ListItem;
	}

	/// <summary>
	/// Returns the bucket's count for the first stack of the unique, or 0 when the position type
	/// does not map.
	/// </summary>
	public int Get_First_ItemCnt(int a_lUnique)
	{
		int PosType = Protocol_Item.GetItemPosType(a_lUnique);
		int Index = GetInventoryIndex(PosType);

		if (Index > -1 && Index < 1)
			return m_Inventory[Index].Get_First_ItemCnt(a_lUnique);

		return 0;
	}

	public GAME.ITEM GetFirstItemByUnique(int a_lUnique)
	{
		int PosType = Protocol_Item.GetItemPosType(a_lUnique);
		int Index = GetInventoryIndex(PosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetItemFromItemunique(a_lUnique);
		return null;
	}

	public GAME.ITEM GetFirstItemByUniqueLowRank(int itemUnique)
	{
		int PosType = Protocol_Item.GetItemPosType(itemUnique);
		int Index = GetInventoryIndex(PosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetFristItemByUniqueLowRank(itemUnique);
		return null;
	}

	/// <summary>
	/// The bucket is chosen from the given item's unique, and the comparison against level is left
	/// to InventoryBase.
	/// </summary>
	public GAME.ITEM GetBatterItemByUnique(GAME.ITEM item, short level)
	{
		int PosType = Protocol_Item.GetItemPosType(item.m_nItemUnique);
		int Index = GetInventoryIndex(PosType);

		if (Index > -1 && Index < 1)
			return m_Inventory[Index].GetBatterItemByUnique(item, level);

		return null;
	}

	/// <summary>
	/// The list holds zero or one entry: the first item in the bucket with the same unique.
	/// </summary>
	public List<GAME.ITEM> GetQuestConItem(GAME.ITEM item)
	{
		List<GAME.ITEM> Iteminfo = new List<GAME.ITEM>();
		GAME.ITEM _item = null;

		int PosType = Protocol_Item.GetItemPosType(item.m_nItemUnique);
		int Index = GetInventoryIndex(PosType);
		if (Index > -1 && Index < 1)
		{
			_item = m_Inventory[Index].GetItemFromItemunique(item.m_nItemUnique);

			if (null != _item)
				Iteminfo.Add(_item);
		}

		return Iteminfo;
	}

	/// <summary>
	/// A positive count overwrites the stack, and zero or less removes the slot. Either way the
	/// refresh runs and the requested count is returned, so a count of -1 removes the slot and
	/// returns -1. A position type that does not map returns 0 with no refresh.
	/// </summary>
	public int SetItemNum(int a_byPosType, int a_shPosItem, int a_shItemNum)
	{
		int Index = GetInventoryIndex(a_byPosType);
		if (Index > -1 && Index < 1)
		{
			if (a_shItemNum > 0)
				m_Inventory[Index].SetItemNum(a_shPosItem, a_shItemNum);
			else
				m_Inventory[Index].RemoveItemByPos(a_shPosItem);
			Inventory_Refresh(a_byPosType, a_shPosItem);
			return a_shItemNum;
		}
		return 0;
	}

	/// <summary>
	/// Forwards to the three-argument overload, which picks the bucket from a_byPosType.
	/// </summary>
	public int SetItemNum(int a_lUnique, int a_byPosType, int a_shPosItem, int a_shItemNum)
	{
		return SetItemNum(a_byPosType, a_shPosItem, a_shItemNum);
	}

	/// <summary>
	/// The bucket lookup goes by the item unique, and -1 comes back when its position type is not
	/// the guild one.
	/// </summary>
	public int Get_Item_Durability(int a_nItemUnique, int a_shPosItem)
	{
		int PosType = Protocol_Item.GetItemPosType(a_nItemUnique);
		int Index = GetInventoryIndex(PosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].Get_Item_Durability(a_nItemUnique);

		return -1;
	}

	/// <summary>
	/// Same lookup as Get_Item_Durability, but the default when the type does not map is 0.
	/// </summary>
	public int Get_Item_Rank(int a_nItemUnique, int a_shPosItem)
	{
		int PosType = Protocol_Item.GetItemPosType(a_nItemUnique);
		int Index = GetInventoryIndex(PosType);
		if (Index > -1 && Index < 1)
			return m_Inventory[Index].Get_Item_Rank(a_nItemUnique);

		return 0;
	}

	public void Set_Enalbe_Slot(byte a_byPosType, short a_shPosItem, byte a_bySlotCount)
	{
	}

	/// <summary>
	/// Only redraws the inventory of the open Agit main dialog and changes no local data.
	/// </summary>
	public void Init_Enalbe_Slot()
	{
		Agit_MainDlg Agit_MaiDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.AGIT_MAIN_DLG) as Agit_MainDlg;
		if (null != Agit_MaiDlg)
			Agit_MaiDlg.RefreshInven();
	}

	public void Set_Enalbe_Slot_Sub(byte a_byPosType, byte a_bySlotCount)
	{
	}

	public void Set_Enalbe_Slot(byte a_byPosType, byte a_bySlotCount)
	{
	}

	/// <summary>
	/// Returns 30 for every position type.
	/// </summary>
	public byte Get_Enalbe_Slot(int a_nPosType)
	{
		return 30;
	}

	/// <summary>
	/// Searches the bucket for the best item for Slot that solInfo can wear. A candidate must meet
	/// the minimum level, match the weapon and equip class, and have an equip position equal to
	/// Slot. Weapons, meaning items with nonzero minimum damage, are ranked by damage adjusted
	/// through the rank ability in m_nOption[2]; other items are ranked by defense. A strictly
	/// higher value replaces the pick, so ties keep the earlier slot. srcItem is written only when
	/// a candidate wins, and false means it was left untouched.
	/// </summary>
	public bool IsHaveEquipItem(GAME.eEQUIP_ITEM Slot, ref GAME.ITEM srcItem, NkSoldierInfo solInfo)
	{
		if (solInfo == null)
			return false;

		int PosType = 0;
		// The bucket is looked up with position type 0, so the search runs only if that value maps
		// to bucket 0.
		int Index = GetInventoryIndex(PosType);
		bool equip = false;
		GAME.ITEM tempItem = null;
		ITEMINFO tempItemInfo = null;
		if (Index > -1 && Index < 1)
		{
			for (int i = 0; i < m_Inventory[Index].MaxSlotCount; ++i)
			{
				var invenItem = m_Inventory[Index].GetItem(i);
				if (invenItem == null)
					continue;

				if (NrTSingleton<ItemManager>.Instance.GetItemMinLevelFromItem(invenItem) > solInfo.GetLevel())
					continue;



				ITEMTYPE_INFO iteminfo = NrTSingleton<ItemManager>.Instance.GetItemTypeInfo(invenItem.m_nItemUnique);
				if (iteminfo == null)
					continue;

				if (!(solInfo.IsEquipClassType(iteminfo.WEAPONTYPE, iteminfo.EQUIPCLASSTYPE)))
					continue;

				ITEMINFO info = NrTSingleton<ItemManager>.Instance.GetItemInfo(invenItem.m_nItemUnique);

				int ItemPos = (int)NrTSingleton<ItemManager>.Instance.GetEquipItemPos(invenItem.m_nItemUnique);
				if ((int)Slot == ItemPos)
				{
					if (info.m_nMinDamage != 0)
					{
						//기존에 장착한 무기와 새로검색 된 무기의 데미지를 비교해 큰 데미지의 무기를 가져온다.
						int MaxItemDamage = 0;
						// MaxItemDamage stays 0 until a first candidate is held, so the first item
						// with a positive adjusted damage always wins. Example: adjusted damages
						// of 40 and then 55 leave the 55 item picked.
						if (tempItem != null)
						{
							MaxItemDamage = Tooltip_Dlg.GetOptionValue(
								(int)NrTSingleton<Item_Makerank_Manager>.Instance.GetItemAblility((byte)tempItem.m_nOption[2]),
																				tempItemInfo.m_nMinDamage);
						}

						int ItemDamage = Tooltip_Dlg.GetOptionValue(
										 (int)NrTSingleton<Item_Makerank_Manager>.Instance.GetItemAblility((byte)invenItem.m_nOption[2]),
										 info.m_nMinDamage);

						if (MaxItemDamage < ItemDamage)
						{
							tempItem = invenItem;
							tempItemInfo = info;
							srcItem = invenItem;
							equip = true;
						}
					}
					else if (info.m_nDefense != 0)
					{
						int MaxItemDefence = 0;
						if (tempItem != null)
						{
							MaxItemDefence = Tooltip_Dlg.GetOptionValue(
																(int)NrTSingleton<Item_Makerank_Manager>.Instance.GetItemAblility((byte)tempItem.m_nOption[2]),
																				tempItemInfo.m_nDefense);
						}

						int ItemDefence = Tooltip_Dlg.GetOptionValue(
										  (int)NrTSingleton<Item_Makerank_Manager>.Instance.GetItemAblility((byte)invenItem.m_nOption[2]),
										  info.m_nDefense);

						if (MaxItemDefence < ItemDefence)
						{
							tempItem = invenItem;
							tempItemInfo = info;
							srcItem = invenItem;
							equip = true;
						}
					}
				}
				
			}
		}

		return equip;
	}

	/// <summary>
	/// Marks occupied slots in m_InvenSlot and returns the lowest unmarked index below the enabled
	/// count. Example: slots 0, 1 and 3 occupied gives 2. It returns -1 for a non-guild position
	/// type or when every enabled slot is taken.
	/// </summary>
	public int GetEmptySlot(int PosType)
	{
		if (PosType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD || PosType >= (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1)
			return -1;

		int count = Protocol_Item.Get_Enable_Slot_Count(PosType);

		// m_InvenSlot is shared scratch for both overloads, so the marks from the previous call
		// must be cleared first.
		for (byte i = 0; i < count; i++)
			m_InvenSlot[i] = 0;

		int index = GetInventoryIndex(PosType);
		if (index > -1 && index < 1)
		{
			GAME.ITEM Item = null;
			for (int i = 0; i < m_Inventory[index].MaxSlotCount; i++)
			{
				Item = m_Inventory[index].GetItem(i);
				// Marks by the item's own m_nItemPos rather than the loop index, so each item must
				// report a position below m_InvenSlot's length.
				if (Item != null)
					m_InvenSlot[Item.m_nItemPos] = 1;
			}
		}

		for (byte i = 0; i < count; i++)
		{
			if (m_InvenSlot[i] == 0)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Uses the same marking as the single-result overload but appends every free index in
	/// ascending order. The list is not cleared first, so entries the caller already put in it are
	/// kept.
	/// </summary>
	public void GetEmptySlot(int PosType, ref List<int> _EmptySlot)
	{
		if (PosType < (int)GAME.eITEM_POSTYPE.POS_NEWGUILD || PosType >= (int)GAME.eITEM_POSTYPE.POS_NEWGUILD + 1)
			return;

		int count = Protocol_Item.Get_Enable_Slot_Count(PosType);

		for (byte i = 0; i < count; i++)
			m_InvenSlot[i] = 0;

		int index = GetInventoryIndex(PosType);
		if (index > -1 && index < 1)
		{
			GAME.ITEM Item = null;
			for (int i = 0; i < m_Inventory[index].MaxSlotCount; i++)
			{
				Item = m_Inventory[index].GetItem(i);
				if (Item != null)
					m_InvenSlot[Item.m_nItemPos] = 1;
			}
		}

		for (byte i = 0; i < count; i++)
		{
			if (m_InvenSlot[i] == 0)
				_EmptySlot.Add(i);
		}
	}

	/// <summary>
	/// Collects items across all buckets that pass IsValid and carry the given attribute; empty
	/// slots are skipped.
	/// </summary>
	public List<GAME.ITEM> GetItemFromATB(long itematb)
	{
		List<GAME.ITEM> item_list = new List<GAME.ITEM>();
		GAME.ITEM item = null;

		for (int i = 0; i < 1; i++)
		{
			for (int j = 0; j < m_Inventory[i].MaxSlotCount; j++)
			{
				item = m_Inventory[i].GetItem(j);
				if (item != null)
				{
					if (!item.IsValid())
						continue;

					if (!NrTSingleton<ItemManager>.Instance.IsItemATB(item.m_nItemUnique, itematb))
						continue;

					item_list.Add(item);
				}
			}
		}
		return item_list;
	}

	/// <summary>
	/// Returns 0 for any position type other than the guild one.
	/// </summary>
	public int GetInventorySlotCount(int itemPosType)
	{
		int idx = GetInventoryIndex(itemPosType);
		if (idx < 0 || idx >= 1)
			return 0;

		return m_Inventory[idx].MaxSlotCount;
	}

	/// <summary>
	/// Returns 0 for any position type other than the guild one.
	/// </summary>
	public int GetInventoryMaxPage(int itemPosType)
	{
		int idx = GetInventoryIndex(itemPosType);
		if (idx < 0 || idx >= 1)
			return 0;

		return m_Inventory[idx].MaxPage;
	}

	/// <summary>
	/// Sends move requests for queued items into free slots of a 1-based target page, and the local
	/// copy changes only when the server answers. Items leave the queue as they are paired with
	/// free slots in ascending order, and any items left over stay in the caller's queue.
	/// </summary>
	public void MoveItemPage(Queue<GAME.ITEM> moveItemQueue, GAME.eITEM_POSTYPE posType, int toPage, long solID)
	{
		if (moveItemQueue == null || moveItemQueue.Count == 0)
			return;

		// Page bounds are inclusive: with INVENTORY_ITEMSLOT_MAX 10, page 2 covers slots 10
		// through 19.
		int fromSlot = GAME.ItemDefine.INVENTORY_ITEMSLOT_MAX * (toPage - 1);
		int toSlot = fromSlot + GAME.ItemDefine.INVENTORY_ITEMSLOT_MAX - 1;

		List<int> listEmptySlots = new List<int>();
		GetEmptySlot((int)posType, ref listEmptySlots);
		if (listEmptySlots == null)
			return;

		// 타겟 페이지에 맞는 슬롯만 가져오기
		List<int> listRemoingSlots = new List<int>();
		foreach (var slot in listEmptySlots)
		{
			if ((fromSlot <= slot && slot <= toSlot) == false)
				listRemoingSlots.Add(slot);
		}
		// The removal runs as a second pass because the list cannot change while the first foreach
		// is enumerating it.
		foreach (var slot in listRemoingSlots)
		{
			if (listEmptySlots.Contains(slot) == false)
				continue;
			listEmptySlots.Remove(slot);
		}

		// When no free slot lies inside the page, a notice is shown and no request is sent.
		if (listEmptySlots.Count == 0)
		{
			// 이동할 수 있는 공간이 없을 때
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("932"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
			return;
		}

		// 이동하기
		foreach (var emptySlot in listEmptySlots)
		{
			if (moveItemQueue.Count == 0)
				break;

			var moveItem = moveItemQueue.Dequeue();
			// A null entry is dropped, and its paired slot goes unused for this call.
			if (moveItem == null)
				continue;

			PROTOCOL.GS_ITEM_MOVE_REQ ItemMoveReq = new PROTOCOL.GS_ITEM_MOVE_REQ();
			ItemMoveReq.m_nMoveType = NrTSingleton<ItemManager>.Instance.GetItemMoveType_InvenToInven((int)posType);
			ItemMoveReq.m_nSrcItemID = moveItem.m_nItemID;
			ItemMoveReq.m_nSrcItemPos = moveItem.m_nItemPos;
			ItemMoveReq.m_nDestItemID = 0;
			ItemMoveReq.m_nDestItemPos = emptySlot;
			ItemMoveReq.m_nSrcSolID = solID;
			ItemMoveReq.m_nDestSolID = solID;
			PROTOCOL.SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_ITEM_MOVE_REQ, ItemMoveReq);
		}
		// Items still queued because free slots ran out trigger the same notice.
		if (moveItemQueue.Count != 0)
		{
			// 다 옮기지 못했을 때
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("932"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
		}
	}

	/// <summary>
	/// Reports whether page i32Page+1 holds any item. Example: with MaxPage 3, asking from page 3
	/// returns false without counting.
	/// </summary>
	public bool IsNextPageItemExist(int itemPosType, int i32Page)
	{
		int Index = GetInventoryIndex(itemPosType);
		if (Index < 0 || Index >= 1)
			return false;

		if (m_Inventory[Index].MaxPage <= i32Page)
			return false;

		int ItemCount = m_Inventory[Index].GetItemCountByPage(i32Page + 1);

		return (0 < ItemCount) ? true : false;
	}

	/// <summary>
	/// Returns -1 for a non-guild position type or a page above MaxPage; a page equal to MaxPage is
	/// still counted.
	/// </summary>
	public int GetItemCountByPage(int itemPosType, int i32Page)
	{
		int Index = GetInventoryIndex(itemPosType);
		if (Index < 0 || Index >= 1)
			return -1;
		if (m_Inventory[Index].MaxPage < i32Page)
			return -1;

		return m_Inventory[Index].GetItemCountByPage(i32Page);
	}

	/// <summary>
	/// Maps a server result code to a notify text shown in the progress-bar message area. The lock
	/// and reserved-slot codes share one text, the success code has its own, and any unlisted code
	/// shows "Fail: " followed by the number.
	/// </summary>
	public static void ShowErrorMessage(int i32Result)
	{
		switch ((eRESULT)i32Result)
		{
			case eRESULT.R_FAIL_NEWGUILD_INVEN_LOCK:		// 길드 창고 사용 불가 상태
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_NEWGUILD_INVEN_FULL:		// 길드 창고가 꽉참
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1135"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_NEWGUILD_INVEN_INVALID_ITEM_INFO:		// 유효하지 않은 아이템
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1134"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_NEWGUILD_INVEN_NEWBIE_GUILD:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1133"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_NEWGUILD_INVEN_NOT_ENOUGH_ITEM:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1132"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_NEWGUILD_INVEN_RESERVED_SLOT:		// 특정 슬롯(위치)는 사용 불가능.
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("270"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_FAIL_DONT_HAVE_AUTH:					// 길드 권한
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("682"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			case eRESULT.R_OK_NEWGUILD_INVEN_SUCCESS_GIVE:
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1131"), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;

			default:
				Main_UI_SystemMessage.ADDMessage(string.Format("Fail: {0}", i32Result), SYSTEM_MESSAGE_TYPE.PROGRESS_BAR_TYPE);
				break;
		}
	}

	#endregion METHOD

	#region MEMBER

	/// <summary>
	/// Multicast callback list run after each refresh; it is null while nothing is subscribed.
	/// </summary>
	Action m_deUpdate;

	bool m_InitComplete = false;

	/// <summary>
	/// Grows by one on every Inventory_Refresh, so readers can spot a change by comparing it with a
	/// saved value.
	/// </summary>
	public int m_UpdateCount = 0;

	/// <summary>
	/// Capacity of each bucket, indexed by bucket number; the constructor fills it before anything
	/// else uses it.
	/// </summary>
	int[] m_InvenSlotSize;

	/// <summary>
	/// Scratch occupancy flags, 0 for free and 1 for used, indexed by slot position. Both
	/// GetEmptySlot overloads rebuild it on each call.
	/// </summary>
	int[] m_InvenSlot;

	/// <summary>
	/// The buckets, indexed by the value GetInventoryIndex returns.
	/// </summary>
	InventoryBase[] m_Inventory;

	#endregion MEMBER
}
