/*
 * Item record types and the tables that load them from data files. The ITEM_* classes derived from
 * ITEMINFO first let SetItemData read the columns shared by all items, then read their own extra
 * columns starting at the index it returns; the other records read from column 0. Records that
 * override GetKeyValue key on their first column as text, and each NrTable_* class hands its
 * reader to ParseDataFromNDT_ForHelper with the record type to build. Column reads are positional,
 * so a record's GetColumn order must follow the file's layout, and columns it does not keep are
 * stepped over by adding to i.
 */
using TsLibs;

/// <summary>An accessory item.</summary>
public class ITEM_ACCESSORY : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		// SetItemData returns the index of the first column after the common ones, so defense
		// comes right after them; the armor and second-equip records read that same one column.
		int i = this.SetItemData(row);
		row.GetColumn(i++, out this.m_nDefense);
	}
}

public class NrTable_Item_Accessory : NrTableBase
{
	public NrTable_Item_Accessory() : base(CDefinePath.ITEM_ACCESSORY_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_ACCESSORY>(dr);
	}
}

/// <summary>An armor item.</summary>
public class ITEM_ARMOR : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		row.GetColumn(i++, out this.m_nDefense);
	}
}

public class NrTable_Item_Armor : NrTableBase
{
	public NrTable_Item_Armor() : base(CDefinePath.ITEM_ARMOR_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_ARMOR>(dr);
	}
}

/// <summary>A second equipment item.</summary>
public class ITEM_SECOND_EQUIP : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		row.GetColumn(i++, out this.m_nDefense);
	}
}

public class NrTable_Item_Second_Equip : NrTableBase
{
	public NrTable_Item_Second_Equip() : base(CDefinePath.ITEM_SECOND_EUQIP_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_SECOND_EQUIP>(dr);
	}
}

/// <summary>A weapon item.</summary>
public class ITEM_WEAPON : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		// Weapons read two columns after the common ones instead of defense: minimum damage, then
		// maximum.
		row.GetColumn(i++, out this.m_nMinDamage);
		row.GetColumn(i++, out this.m_nMaxDamage);
	}
}

/// <summary>A box item: what opening it needs.</summary>
public class ITEM_BOX : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		// The item unique needed to open the box comes first, then how many of it, in that column
		// order.
		row.GetColumn(i++, out this.m_nNeedOpenItemUnique);
		row.GetColumn(i++, out this.m_nNeedOpenItemNum);
	}
}

/// <summary>A material item.</summary>
public class ITEM_MATERIAL : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		// Materials have no columns of their own, so the common columns are all that is read.
		int i = this.SetItemData(row);
	}
}

/// <summary>A quest item.</summary>
public class ITEM_QUEST : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		// As with materials, only the common columns are read.
		int i = this.SetItemData(row);
	}
}

/// <summary>A supply (consumable) item and its effect parameters.</summary>
public class ITEM_SUPPLIES : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		// Reads two parameters into m_nParam[0] and [1] from the two columns after the common
		// ones; for example, if SetItemData returned 10, they come from columns 10 and 11.
		for (int j = 0; j < 2; j++)
		{
			row.GetColumn(i++, out this.m_nParam[j]);
		}
	}
}

/// <summary>A hero ticket item: card type, recruit type and parameters.</summary>
public class ITEM_TICKET : ITEMINFO
{
	public override void SetData(TsDataReader.Row row)
	{
		int i = this.SetItemData(row);
		// Card type and recruit type come first, so the two parameters sit two columns later than
		// in ITEM_SUPPLIES: with SetItemData returning 10, card type is column 10, recruit type
		// 11, and the parameters 12 and 13.
		row.GetColumn(i++, out this.m_nCardType);
		row.GetColumn(i++, out this.m_nRecruitType);
		for (int j = 0; j < 2; j++)
		{
			row.GetColumn(i++, out this.m_nParam[j]);
		}
	}
}

/// <summary>An item a box group can give.</summary>
public class ITEM_BOX_GROUP_DATA : NrTableData
{
	public int m_nGroupUnique;

	public int m_nItemUnique;

	public int m_nItemNum;

	public override void SetData(TsDataReader.Row row)
	{
		// This record has no GetKeyValue override, unlike most in this file; columns 0 to 2 are
		// group unique, item unique and item count.
		int i = 0;
		row.GetColumn(i++, out this.m_nGroupUnique);
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, out this.m_nItemNum);
	}
}

/// <summary>What reducing an item gives back.</summary>
public class ITEM_REDUCE : NrTableData
{
	public int m_nItemUnique;

	public override string GetKeyValue()
	{
		return this.m_nItemUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nItemUnique);
	}
}

public class NrTable_ItemReduce : NrTableBase
{
	public NrTable_ItemReduce() : base(CDefinePath.ITEM_REDUCE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_REDUCE>(dr);
	}
}

/// <summary>Composing an item: result, material and gold.</summary>
public class ITEM_COMPOSE : NrTableData
{
	public int m_nComposeUnique;

	public long m_nNeedGold;

	public override string GetKeyValue()
	{
		return this.m_nComposeUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nComposeUnique);
		// Skips columns 1 to 3, so needed gold comes from column 4; the skipped columns are not
		// stored in this record.
		i += 3;
		row.GetColumn(i++, ref this.m_nNeedGold);
	}
}

public class NrTable_ITEM_COMPOSE : NrTableBase
{
	public NrTable_ITEM_COMPOSE() : base(CDefinePath.ITEM_COMPOSE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_COMPOSE>(dr);
	}
}

/// <summary>Reforging an item of a quality level: cost.</summary>
public class ITEM_REFORGE : NrTableData
{
	public int m_nQualityLevel;

	public long m_nNeedGold;

	public override string GetKeyValue()
	{
		return this.m_nQualityLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nQualityLevel);
		// Skips columns 1 and 2, so needed gold comes from column 3.
		i += 2;
		row.GetColumn(i++, ref this.m_nNeedGold);
	}
}

public class NrTable_ITEM_REFORGE : NrTableBase
{
	public NrTable_ITEM_REFORGE() : base(CDefinePath.ITEM_REFORGE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_REFORGE>(dr);
	}
}

/// <summary>Sale price of an item.</summary>
public class ITEM_SELL : NrTableData
{
	public int m_nItemUnique;

	public long m_nSellPrice;

	public override string GetKeyValue()
	{
		return this.m_nItemUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, ref this.m_nSellPrice);
	}
}

public class NrTable_ITEM_SELL : NrTableBase
{
	public NrTable_ITEM_SELL() : base(CDefinePath.ITEM_SELL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_SELL>(dr);
	}
}

/// <summary>Chance of each rank when an item is made.</summary>
public class ITEM_MAKERANK : NrTableData
{
	public int m_nRank;

	public int m_nRate;

	public override string GetKeyValue()
	{
		return this.m_nRank.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// The rank in column 0 doubles as the key, and the rate comes from column 1.
		row.GetColumn(i++, out this.m_nRank);
		row.GetColumn(i++, out this.m_nRate);
	}
}

public class NrTable_ITEM_MAKERANK : NrTableBase
{
	public NrTable_ITEM_MAKERANK() : base(CDefinePath.ITEM_MAKERANK_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEM_MAKERANK>(dr);
	}
}

/// <summary>A set of items and the bonus the whole set gives.</summary>
public class SETITEM_INFO : NrTableData
{
	public int m_nSetUnique;

	public int[] m_nItemUnique = new int[3];

	public override string GetKeyValue()
	{
		return this.m_nSetUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSetUnique);
		// Reads columns 1 to 3 into the three slots of m_nItemUnique, so the array length and this
		// loop count must stay equal.
		for (int j = 0; j < 3; j++)
		{
			row.GetColumn(i++, out this.m_nItemUnique[j]);
		}
	}
}

public class NrTable_SetItem : NrTableBase
{
	public NrTable_SetItem() : base(CDefinePath.SETITEM_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<SETITEM_INFO>(dr);
	}
}

/// <summary>A rank of items that auto sell can pick.</summary>
public class AUTOSELL_INFO : NrTableData
{
	public int m_nIndex;

	public override string GetKeyValue()
	{
		return this.m_nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only the index column is kept, and it is also the key.
		row.GetColumn(i++, out this.m_nIndex);
	}
}

public class NrTable_AutoSell : NrTableBase
{
	public NrTable_AutoSell() : base(CDefinePath.AUTOSELL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<AUTOSELL_INFO>(dr);
	}
}

/// <summary>An item skill and its text.</summary>
public class ITEMSKILL_INFO : NrTableData
{
	public int m_nSkillUnique;

	public override string GetKeyValue()
	{
		return this.m_nSkillUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSkillUnique);
	}
}

public class NrTableItemSkillInfo : NrTableBase
{
	public NrTableItemSkillInfo() : base(CDefinePath.ITEMSKILL_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<ITEMSKILL_INFO>(dr);
	}
}
