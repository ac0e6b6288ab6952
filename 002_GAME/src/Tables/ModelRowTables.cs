/*
 * Loads further data files in two ways. Most tables pass their reader to
 * ParseDataFromNDT_ForHelper with the row type to build. The others walk the rows themselves, have
 * each new record read its row with SetData, and either hand it to a singleton manager or keep it
 * in a dictionary of their own. The two dictionary tables clear their dictionary at the start of
 * each parse, so reading a file again replaces the old rows, and within those dictionaries a later
 * row with the same key overwrites an earlier one.
 */
using System.Collections.Generic;
using TsLibs;

// Tables whose rows are data-model records (NrTableData rows that read their own columns). Rows filed
// through ParseDataFromNDT_ForHelper are found in NrBaseTableManager by their type and key.

public class NrTableCharKindInfo : NrTableBase
{
	public NrTableCharKindInfo() : base(CDefinePath.CHARKIND_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_INFO>(dr);
	}
}

public class NrTableCharKindNPCInfo : NrTableBase
{
	public NrTableCharKindNPCInfo() : base(CDefinePath.CHARKIND_NPCINFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_NPCINFO>(dr);
	}
}

/// <summary>Hero (soldier) part of the char kinds; NrBaseTableManager hands them out as eResourceType.SOLDIER(_INFO).</summary>
public class NrTableCharKindGuideInfo : NrTableBase
{
	public NrTableCharKindGuideInfo() : base(CDefinePath.CHARKIND_GUIDEINFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Builds CHARKIND_SOLDIERINFO records from the guide info file rather than a record named
		// after guide info.
		return ParseDataFromNDT_ForHelper<CHARKIND_SOLDIERINFO>(dr);
	}
}

public class NkTableGateInfo : NrTableBase
{
	public NkTableGateInfo() : base(CDefinePath.GATE_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GATE_INFO>(dr);
	}
}

public class NkTableItemTypeInfo : NrTableBase
{
	public NkTableItemTypeInfo() : base(CDefinePath.ITEM_TYPE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEMTYPE_INFO>(dr);
	}
}

public class NrTable_BattleSkill_Base : NrTableBase
{
	public NrTable_BattleSkill_Base() : base(CDefinePath.BATTLESKILL_BASE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_BASE>(dr);
	}
}

public class NrTable_BattleSkill_Detail : NrTableBase
{
	public NrTable_BattleSkill_Detail() : base(CDefinePath.BATTLESKILL_DETAIL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_DETAIL>(dr);
	}
}

public class NrTable_BattleSkill_Training : NrTableBase
{
	public NrTable_BattleSkill_Training() : base(CDefinePath.BATTLESKILL_TRAINING_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_TRAINING>(dr);
	}
}

public class NrTable_BattleSkill_Icon : NrTableBase
{
	public NrTable_BattleSkill_Icon() : base(CDefinePath.BATTLESKILL_ICON_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_ICON>(dr);
	}
}

/// <summary>Special reward of a battle: the products a reward unique can give.</summary>
public class BATTLE_SREWARD_DATA : NrTableData
{
	public const int MAX_PRODUCT = 3;

	public int m_nRewardUnique;

	public int[] m_nRewardType = new int[MAX_PRODUCT];

	public int[] m_nRewardValue1 = new int[MAX_PRODUCT];

	public int[] m_nRewardValue2 = new int[MAX_PRODUCT];

	public override string GetKeyValue()
	{
		return this.m_nRewardUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nRewardUnique);
		// Column 0 is the reward unique; product j then takes columns 1 + 3j to 3 + 3j as type,
		// value 1 and value 2. For example, the third product reads columns 7, 8 and 9.
		for (int j = 0; j < MAX_PRODUCT; j++)
		{
			row.GetColumn(i++, out this.m_nRewardType[j]);
			row.GetColumn(i++, out this.m_nRewardValue1[j]);
			row.GetColumn(i++, out this.m_nRewardValue2[j]);
		}
	}
}

/// <summary>The babel tower's special rewards, a separate kind of the same row.</summary>
public class BATTLE_BABEL_SREWARD_DATA : BATTLE_SREWARD_DATA
{
}

public class NrTable_BATTLE_SREWARD : NrTableBase
{
	public NrTable_BATTLE_SREWARD() : base(CDefinePath.BATTLE_SREWARD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLE_SREWARD_DATA>(dr);
	}
}

public class NrTable_BATTLE_BABEL_SREWARD : NrTableBase
{
	public NrTable_BATTLE_BABEL_SREWARD() : base(CDefinePath.BATTLE_BABEL_SREWARD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Builds the derived type so the babel rows are told apart by type from the plain special
		// rewards, although both read the same columns.
		return ParseDataFromNDT_ForHelper<BATTLE_BABEL_SREWARD_DATA>(dr);
	}
}

public class NrTable_BABELTOWER_HIDDEN_DATA : NrTableBase
{
	public NrTable_BABELTOWER_HIDDEN_DATA() : base(CDefinePath.BABELHIDDENBOSS_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BABEL_HIDDENBOSS>(dr);
	}
}

public class NrTable_Item_Break : NrTableBase
{
	public NrTable_Item_Break() : base(CDefinePath.ITEM_BREAK_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_BREAK>(dr);
	}
}

public class NrTable_ItemMall_PoPupShop : NrTableBase
{
	public NrTable_ItemMall_PoPupShop() : base(CDefinePath.ITEMMALL_POPUPSHOP_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEMMALL_POPUPSHOP>(dr);
	}
}

public class NrTable_VipSubInfo : NrTableBase
{
	public NrTable_VipSubInfo() : base(CDefinePath.VIP_SUB_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<VipSubInfo>(dr);
	}
}

public class NrTable_ChinaVipSubInfo : NrTableBase
{
	public NrTable_ChinaVipSubInfo() : base(CDefinePath.CHINA_VIP_SUB_URL)
	{
	}

	/// <summary>Files the rows in NrChinaVipSubInfoManager, apart from the vip_sub rows of the same levels.</summary>
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Each row gets its own new VipSubInfo, which reads the row and is then given to
		// NrChinaVipSubInfoManager; true comes back for any file, empty or not.
		foreach (TsDataReader.Row tsRow in dr)
		{
			VipSubInfo kInfo = new VipSubInfo();
			kInfo.SetData(tsRow);
			NrTSingleton<NrChinaVipSubInfoManager>.Instance.AddVipSubInfo(kInfo);
		}
		return true;
	}
}

/// <summary>Guild hideout collections, given to AgitCollectionManager.</summary>
public class NrTable_AGIT_COLLECTION_DATA : NrTableBase
{
	public NrTable_AGIT_COLLECTION_DATA() : base(CDefinePath.AGIT_COLLECTION_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Follows the same pattern as the China vip table, with
		// AgitCollectionManager.AddAgitCollectionInfoData receiving each record.
		foreach (TsDataReader.Row row in dr)
		{
			AGIT_COLLECTION_DATA kData = new AGIT_COLLECTION_DATA();
			kData.SetData(row);
			NrTSingleton<AgitCollectionManager>.Instance.AddAgitCollectionInfoData(kData);
		}
		return true;
	}
}

public class NrTable_AGIT_COLLECTION_RESET_INFO : NrTableBase
{
	public NrTable_AGIT_COLLECTION_RESET_INFO() : base(CDefinePath.AGIT_COLLECTION_RESET_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			AGIT_COLLECTION_RESET_DATA kData = new AGIT_COLLECTION_RESET_DATA();
			kData.SetData(row);
			// Reset rows go to the same manager, through AddResetInfoData rather than the
			// collection add method.
			NrTSingleton<AgitCollectionManager>.Instance.AddResetInfoData(kData);
		}
		return true;
	}
}

/// <summary>Gacha rank pages, given to PeriodEventManager.</summary>
public class NrTableRankEvent : NrTableBase
{
	public NrTableRankEvent() : base(CDefinePath.RANK_CONTROL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		foreach (TsDataReader.Row row in dr)
		{
			RANK_CONTROL_DATA kData = new RANK_CONTROL_DATA();
			kData.SetData(row);
			NrTSingleton<PeriodEventManager>.Instance.Add_RankControlData(kData);
		}
		return true;
	}
}

/// <summary>Event daily dungeons by difficulty and day of week (the file's last two columns).</summary>
public class EVENT_DAILY_DUNGEON_DATA : NrTableBase
{
	/// <summary>
	/// Points at the most recently constructed table, since the constructor overwrites it.
	/// </summary>
	private static EVENT_DAILY_DUNGEON_DATA s_kInstance;

	private Dictionary<int, EVENT_DAILY_DUNGEON_INFO> m_kInfo = new Dictionary<int, EVENT_DAILY_DUNGEON_INFO>();

	public EVENT_DAILY_DUNGEON_DATA() : base(CDefinePath.EVENT_DAILYDUNGEON_URL)
	{
		// A later construction replaces the instance GetInstance returns, even before that table
		// has read anything.
		s_kInstance = this;
	}

	/// <summary>The table read last (an empty one before any read).</summary>
	public static EVENT_DAILY_DUNGEON_DATA GetInstance()
	{
		if (s_kInstance == null)
		{
			// Made only when no table has been constructed yet; it has read no rows, so lookups on
			// it find nothing.
			s_kInstance = new EVENT_DAILY_DUNGEON_DATA();
		}
		return s_kInstance;
	}

	private static int Key(int i32Diff, int i32DayOfWeek)
	{
		// Packs both values into one int: difficulty 2 and day 3 give 2 * 100 + 3 = 203. Keys stay
		// distinct while the day is from 0 to 99.
		return i32Diff * 100 + i32DayOfWeek;
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		this.m_kInfo.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			int i32Diff;
			int i32DayOfWeek;
			// Difficulty and day are read from the last two columns, by position counted from the
			// end, before SetData reads the row for the record.
			row.GetColumn(row.ColumnCount - 2, out i32Diff);
			row.GetColumn(row.ColumnCount - 1, out i32DayOfWeek);
			EVENT_DAILY_DUNGEON_INFO kInfo = new EVENT_DAILY_DUNGEON_INFO();
			kInfo.SetData(row);
			// A second row with the same difficulty and day replaces the first.
			this.m_kInfo[Key(i32Diff, i32DayOfWeek)] = kInfo;
		}
		return true;
	}

	public EVENT_DAILY_DUNGEON_INFO GetDailyDungeonInfo(sbyte i8Diff, sbyte i8DayOfWeek)
	{
		EVENT_DAILY_DUNGEON_INFO kInfo;
		// With no matching key, TryGetValue leaves kInfo at its default, which is what gets
		// returned; the sbyte arguments widen to int for Key.
		this.m_kInfo.TryGetValue(Key(i8Diff, i8DayOfWeek), out kInfo);
		return kInfo;
	}
}

/// <summary>Mines that can be created, by data id (the file's first column).</summary>
public class BASE_MINE_CREATE_DATA : NrTableBase
{
	/// <summary>
	/// Static, so every instance and the static lookup share one dictionary; it is empty until a
	/// parse fills it.
	/// </summary>
	private static Dictionary<short, MINE_CREATE_DATA> s_kData = new Dictionary<short, MINE_CREATE_DATA>();

	public BASE_MINE_CREATE_DATA() : base(CDefinePath.MINE_CREATE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		s_kData.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			short i16DataID;
			// Column 0 is read here as the key; SetData then reads the row for the record itself.
			row.GetColumn(0, out i16DataID);
			MINE_CREATE_DATA kData = new MINE_CREATE_DATA();
			kData.SetData(row);
			s_kData[i16DataID] = kData;
		}
		return true;
	}

	public static MINE_CREATE_DATA GetMineCreateDataFromID(short i16DataID)
	{
		MINE_CREATE_DATA kData;
		s_kData.TryGetValue(i16DataID, out kData);
		// Returns the default for MINE_CREATE_DATA when the id is missing, including before any
		// parse.
		return kData;
	}
}
