using System.Collections;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

/// <summary>
/// Item helpers over ItemManager's tables: where an item is kept, its stats, its use request and
/// its tooltip.
/// </summary>
public static class Protocol_Item
{
	// The guild storage's slots (NewGuildInventory.InitInventSlotSize).
	private const int NEWGUILD_SLOT_COUNT = 20;

	public static int GetItemPosType(int nItemUnique)
	{
		return (int)NrTSingleton<ItemManager>.Instance.GetPosTypeByItemType(nItemUnique);
	}

	/// <summary>
	/// The usable slots of an inventory: the guild storage's, or the player's inventory of that type.
	/// </summary>
	public static int Get_Enable_Slot_Count(int nPosType)
	{
		if (nPosType == (int)eITEM_POSTYPE.POS_NEWGUILD)
		{
			return NEWGUILD_SLOT_COUNT;
		}
		return NkUserInventory.GetInstance().GetInventorySlotCount(nPosType);
	}

	public static bool Is_EquipItem(int nItemUnique)
	{
		return NrTSingleton<ItemManager>.Instance.isEquipItem(nItemUnique);
	}

	public static eITEM_SUPPLY_FUNCTION Get_Item_Supplies_Function_Index(int nItemUnique)
	{
		ITEMINFO kInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(nItemUnique);
		return (eITEM_SUPPLY_FUNCTION)((kInfo == null) ? 0 : kInfo.m_nFunctions);
	}

	// An item's own values: the table's, raised by 10% per rank as in ItemManager.getBattlePoint.
	public static int Get_Min_Damage(ITEM kItem)
	{
		ITEMINFO kInfo = GetInfo(kItem);
		return (kInfo == null) ? 0 : RankValue(kInfo.m_nMinDamage, kItem);
	}

	public static int Get_Max_Damage(ITEM kItem)
	{
		ITEMINFO kInfo = GetInfo(kItem);
		return (kInfo == null) ? 0 : RankValue(kInfo.m_nMaxDamage, kItem);
	}

	public static int Get_Defense(ITEM kItem)
	{
		ITEMINFO kInfo = GetInfo(kItem);
		return (kInfo == null) ? 0 : RankValue(kInfo.m_nDefense, kItem);
	}

	/// <summary>
	/// The name of an item part: the text of the item type that has it.
	/// </summary>
	public static string GetItemPartText(eITEM_PART ePart)
	{
		ICollection kTypes = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ITEMTYPE_INFO>();
		if (kTypes != null)
		{
			foreach (ITEMTYPE_INFO kType in kTypes)
			{
				if (kType.ITEMPART == (int)ePart)
				{
					return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kType.TEXTKEY);
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// An amount with thousands separators, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string Money_Format(long i64Money)
	{
		return i64Money.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Asks the server to use the item: a box is opened, anything else used as a supply. The
	/// request carries the item's record.
	/// </summary>
	public static void Item_Use(ITEM kItem)
	{
		if (kItem == null)
		{
			return;
		}
		if (NrTSingleton<ItemManager>.Instance.GetItemInfo(kItem.m_nItemUnique) is ITEM_BOX)
		{
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_BOX_USE_REQ, kItem);
		}
		else
		{
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEM_SUPPLY_USE_REQ, kItem);
		}
	}

	public static void Item_ShowItemInfo(G_ID eWindowID, ITEM kItem)
	{
		Item_ShowItemInfo(eWindowID, kItem, Vector3.zero);
	}

	/// <summary>
	/// Opens the item tooltip for the window; a zero position leaves it where the dialog puts it.
	/// </summary>
	public static void Item_ShowItemInfo(G_ID eWindowID, ITEM kItem, Vector3 kPos)
	{
		if (kItem == null)
		{
			return;
		}
		ItemTooltipDlg kDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (kDlg == null)
		{
			return;
		}
		kDlg.Set_Tooltip(eWindowID, kItem);
		if (kPos != Vector3.zero)
		{
			kDlg.SetLocation(kPos.x, kPos.y);
		}
	}

	/// <summary>
	/// A preview of an item (kItem) made from the player's kCurrentItem: the preview's tooltip is
	/// shown, or the current item's when the preview is not valid. The callers' mode is always 0.
	/// </summary>
	public static void Item_ShowItemInfo(G_ID eWindowID, ITEM kItem, Vector3 kPos, ITEM kCurrentItem, int nMode)
	{
		Item_ShowItemInfo(eWindowID, (kItem != null && kItem.IsValid()) ? kItem : kCurrentItem, kPos);
	}

	private static ITEMINFO GetInfo(ITEM kItem)
	{
		return (kItem == null) ? null : NrTSingleton<ItemManager>.Instance.GetItemInfo(kItem.m_nItemUnique);
	}

	private static int RankValue(int nValue, ITEM kItem)
	{
		return nValue * (100 + kItem.m_nRank * 10) / 100;
	}
}
