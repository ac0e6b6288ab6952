using System.Collections;
using System.Collections.Generic;
using GAME;
using UnityForms;

/// <summary>
/// Lookups over the item tables: an item unique's entry (ITEMINFO) and its type (ITEMTYPE_INFO),
/// names, textures, ranks and the battle point of an item.
/// </summary>
public class ItemManager
{
	// Box items by their supply function (ITEMINFO.m_nFunctions).
	public const int BOX_FUNCTION_INSTANT_EXCHANGE = 1;
	public const int BOX_FUNCTION_ITEMGACHA = 2;

	// Grade letters by grade number: artifact grades D = 1 .. EX = 7 (eARTIFACTS_GRADE), jewel grades from 1; 0 has none.
	private static readonly string[] s_strRank = { "", "D", "C", "B", "A", "S", "SS", "EX" };

	private Dictionary<int, ITEMINFO> m_kItemInfo = new Dictionary<int, ITEMINFO>();
	private int m_nScannedCount = -1;

	private ItemManager()
	{
	}

	private static ICollection[] GetItemTables()
	{
		NrBaseTableManager kTable = NrTSingleton<NrBaseTableManager>.Instance;
		return new ICollection[]
		{
			kTable.GetResource_Col<ITEMINFO>(),
			kTable.GetResource_Col<ITEM_ACCESSORY>(),
			kTable.GetResource_Col<ITEM_ARMOR>(),
			kTable.GetResource_Col<ITEM_SECOND_EQUIP>(),
			kTable.GetResource_Col<ITEM_WEAPON>(),
			kTable.GetResource_Col<ITEM_BOX>(),
			kTable.GetResource_Col<ITEM_MATERIAL>(),
			kTable.GetResource_Col<ITEM_QUEST>(),
			kTable.GetResource_Col<ITEM_SUPPLIES>(),
			kTable.GetResource_Col<ITEM_TICKET>()
		};
	}

	/// <summary>
	/// Indexes the rows of every item table by unique (again when more rows have been read).
	/// </summary>
	private void ScanItemTables()
	{
		ICollection[] kTables = GetItemTables();
		int nCount = 0;
		foreach (ICollection kRows in kTables)
			nCount += (kRows == null) ? 0 : kRows.Count;
		if (nCount == m_nScannedCount)
			return;
		m_nScannedCount = nCount;
		m_kItemInfo.Clear();
		foreach (ICollection kRows in kTables)
		{
			if (kRows == null)
				continue;
			foreach (object kRow in kRows)
			{
				ITEMINFO kInfo = kRow as ITEMINFO;
				if (kInfo != null)
					m_kItemInfo[kInfo.m_nItemUnique] = kInfo;
			}
		}
	}

	public ITEMINFO GetItemInfo(int nItemUnique)
	{
		ScanItemTables();
		ITEMINFO kInfo = null;
		m_kItemInfo.TryGetValue(nItemUnique, out kInfo);
		return kInfo;
	}

	public ITEMTYPE_INFO GetItemTypeInfo(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		if (kInfo == null)
			return null;
		return NrTSingleton<NrBaseTableManager>.Instance.GetResource<ITEMTYPE_INFO>(kInfo.m_nItemType.ToString());
	}

	public string GetItemNameByItemUnique(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		if (kInfo == null)
			return string.Empty;
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromItem(kInfo.m_strTextKey);
	}

	public string GetItemNameByItemUnique(ITEM kItem)
	{
		return (kItem == null) ? string.Empty : GetItemNameByItemUnique(kItem.m_nItemUnique);
	}

	/// <summary>
	/// The item's name, with its rank in front ("+3 ...") once it is raised.
	/// </summary>
	public string GetName(ITEM kItem)
	{
		if (kItem == null)
			return string.Empty;
		string strName = GetItemNameByItemUnique(kItem.m_nItemUnique);
		return (kItem.m_nRank > 0) ? string.Format("+{0} {1}", kItem.m_nRank, strName) : strName;
	}

	public UIBaseInfoLoader GetItemTexture(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		if (kInfo == null)
			return null;
		return NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(kInfo.m_strIconCode);
	}

	public int GetItemQuailtyLevel(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		return (kInfo == null) ? 0 : kInfo.m_nQualityLevel;
	}

	public int GetUseMinLevel(ITEM kItem)
	{
		ITEMINFO kInfo = (kItem == null) ? null : GetItemInfo(kItem.m_nItemUnique);
		return (kInfo == null) ? 0 : kInfo.m_nUseMinLevel;
	}

	public int GetItemMinLevelFromItem(ITEM kItem)
	{
		return GetUseMinLevel(kItem);
	}

	public bool IsItemATB(int nItemUnique, long i64ATB)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		return kInfo != null && kInfo.IsItemATB(i64ATB);
	}

	public eITEM_TYPE GetItemTypeByItemUnique(int nItemUnique)
	{
		ITEMTYPE_INFO kType = GetItemTypeInfo(nItemUnique);
		return (eITEM_TYPE)((kType == null) ? 0 : kType.ITEMKIND);
	}

	public eITEM_PART GetItemPartByItemUnique(int nItemUnique)
	{
		ITEMTYPE_INFO kType = GetItemTypeInfo(nItemUnique);
		return (eITEM_PART)((kType == null) ? 0 : kType.ITEMPART);
	}

	public eITEM_POSTYPE GetPosTypeByItemType(int nItemUnique)
	{
		ITEMTYPE_INFO kType = GetItemTypeInfo(nItemUnique);
		return (eITEM_POSTYPE)((kType == null) ? 0 : kType.POSTYPE);
	}

	public int GetEquipItemPos(int nItemUnique)
	{
		ITEMTYPE_INFO kType = GetItemTypeInfo(nItemUnique);
		return (kType == null) ? -1 : kType.EQUIPPOS;
	}

	public bool isEquipItem(int nItemUnique)
	{
		return GetEquipItemPos(nItemUnique) >= 0;
	}

	/// <summary>
	/// Moving within one inventory is asked for with that inventory's position type.
	/// </summary>
	public int GetItemMoveType_InvenToInven(int nPosType)
	{
		return nPosType;
	}

	/// <summary>
	/// The name of a weapon type: the text of the item type that has it.
	/// </summary>
	public string GetWeaponTypeName(eWEAPON_TYPE eWeaponType)
	{
		ICollection kTypes = NrTSingleton<NrBaseTableManager>.Instance.GetResource_Col<ITEMTYPE_INFO>();
		if (kTypes == null)
			return string.Empty;
		foreach (ITEMTYPE_INFO kType in kTypes)
		{
			if (kType.WEAPONTYPE == (int)eWeaponType)
				return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(kType.TEXTKEY);
		}
		return string.Empty;
	}

	public string GetItemMaterialCode(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		return (kInfo == null) ? string.Empty : kInfo.m_strEnglishName;
	}

	/// <summary>
	/// The item's battle point: its damage and defenses, raised by 10% per rank.
	/// </summary>
	public int getBattlePoint(ITEM kItem)
	{
		ITEMINFO kInfo = (kItem == null) ? null : GetItemInfo(kItem.m_nItemUnique);
		if (kInfo == null)
			return 0;
		int nBase = (kInfo.m_nMinDamage + kInfo.m_nMaxDamage) / 2 + kInfo.m_nDefense + kInfo.m_nMagicDefense;
		return nBase * (100 + kItem.m_nRank * 10) / 100;
	}

	/// <summary>
	/// Whether the user holds what opening the box takes; with bShowMsg a missing item is told.
	/// </summary>
	public bool CheckBoxNeedItem(int nItemUnique, bool bShowMsg, bool bCheckCount)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		if (kInfo == null || kInfo.m_nNeedOpenItemUnique <= 0)
			return true;
		int nNeed = bCheckCount ? kInfo.m_nNeedOpenItemNum : 1;
		if (NkUserInventory.GetInstance().GetItemCnt(kInfo.m_nNeedOpenItemUnique) >= nNeed)
			return true;
		if (bShowMsg)
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("94"));
		return false;
	}

	public bool IsItemGacha(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		return kInfo != null && kInfo.m_nFunctions == BOX_FUNCTION_ITEMGACHA;
	}

	public bool isItemInstantExchange(int nItemUnique)
	{
		ITEMINFO kInfo = GetItemInfo(nItemUnique);
		return kInfo != null && kInfo.m_nFunctions == BOX_FUNCTION_INSTANT_EXCHANGE;
	}

	public static string ChangeRankToString(int nRank)
	{
		if (nRank < 0)
			nRank = 0;
		if (nRank >= s_strRank.Length)
			nRank = s_strRank.Length - 1;
		return s_strRank[nRank];
	}

	public static string RankText(int nRank)
	{
		return ChangeRankToString(nRank);
	}

	/// <summary>
	/// The color code of a quality level (text colors 1101 + level).
	/// </summary>
	public static string RankTextColor(int nRank)
	{
		return NrTSingleton<CTextParser>.Instance.GetTextColor((1101 + nRank).ToString());
	}

	public string GetRankColorName(ITEM kItem)
	{
		if (kItem == null)
			return string.Empty;
		return RankTextColor(GetItemQuailtyLevel(kItem.m_nItemUnique)) + GetName(kItem);
	}
}
