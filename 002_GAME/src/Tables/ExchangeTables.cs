/*
 * Defines exchange and shop rows and the tables that parse them. Every table here takes its file
 * path from the caller and passes the reader to the base helper typed with its row class. Each row
 * class reads columns by position in SetData, and its GetKeyValue returns a number as text. Rows
 * that need several items keep them in fixed-size arrays filled by loops: all the uniques first,
 * then all the counts.
 */
using TsLibs;

/// <summary>An item bought with points: its price in points.</summary>
public class PointTable : NrTableData
{
	public int m_nIDX;

	public int m_nItemUnique;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Index, then item unique, from columns 0 and 1.
		row.GetColumn(i++, out this.m_nIDX);
		row.GetColumn(i++, out this.m_nItemUnique);
	}
}

public class NrTable_PointTable : NrTableBase
{
	public NrTable_PointTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<PointTable>(dr);
	}
}

/// <summary>A jewel exchange: what it gives for how many of the needed item.</summary>
public class JewelryTable : NrTableData
{
	public int m_nIDX;

	public int m_nType;

	public int m_nItemUnique;

	public int m_nExchangeNum;

	public int m_nNeedItemUnique;

	public int m_nNeedNum;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Six ints from columns 0 to 5: index, type, item, amount given, needed item and needed
		// amount. TicketTable reads the same layout.
		int i = 0;
		row.GetColumn(i++, out this.m_nIDX);
		row.GetColumn(i++, out this.m_nType);
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, out this.m_nExchangeNum);
		row.GetColumn(i++, out this.m_nNeedItemUnique);
		row.GetColumn(i++, out this.m_nNeedNum);
	}
}

public class NrTable_JewelryTable : NrTableBase
{
	public NrTable_JewelryTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<JewelryTable>(dr);
	}
}

/// <summary>A ticket exchange: what it gives for how many of the needed ticket.</summary>
public class TicketTable : NrTableData
{
	public int m_nIDX;

	public int m_nType;

	public int m_nItemUnique;

	public int m_nExchangeNum;

	public int m_nNeedItemUnique;

	public int m_nNeedNum;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIDX);
		row.GetColumn(i++, out this.m_nType);
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, out this.m_nExchangeNum);
		row.GetColumn(i++, out this.m_nNeedItemUnique);
		row.GetColumn(i++, out this.m_nNeedNum);
	}
}

public class NrTable_TicketTable : NrTableBase
{
	public NrTable_TicketTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<TicketTable>(dr);
	}
}

/// <summary>How many points an exchange can take in a day.</summary>
public class PointLimitTable : NrTableData
{
	public int m_nType;

	public override string GetKeyValue()
	{
		return this.m_nType.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only the type in column 0 is read, and it is the key, so rows sharing a type share a
		// key.
		row.GetColumn(i++, out this.m_nType);
	}
}

public class NrTable_PointLimitTable : NrTableBase
{
	public NrTable_PointLimitTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<PointLimitTable>(dr);
	}
}

/// <summary>A myth hero exchange: the hero it gives for the needed item.</summary>
public class MythicSolTable : NrTableData
{
	public int m_nIDX;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIDX);
	}
}

public class NrTable_MythicSolTable : NrTableBase
{
	public NrTable_MythicSolTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MythicSolTable>(dr);
	}
}

/// <summary>A guild war exchange: what it gives for the needed item.</summary>
public class GuildWarExchangeTable : NrTableData
{
	public int m_nIDX;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nIDX);
	}
}

public class NrTable_GuildWarable : NrTableBase
{
	public NrTable_GuildWarable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<GuildWarExchangeTable>(dr);
	}
}

/// <summary>An event exchange: the item, its needed items, limits and look.</summary>
public class EventExchangeTable : NrTableData
{
	public int m_nIDX;

	public int m_nItemUnique;

	public string m_ItemName = string.Empty;

	public int m_nGetItemCount;

	/// <summary>
	/// Allocated with two slots here because SetData writes into the elements through out. The
	/// loops below run to 2, so the array size and the loop bound must change together.
	/// </summary>
	public int[] m_nNeedItemUnique = new int[2];

	public int[] m_nNeedItemCount = new int[2];

	public int m_nExchangeLimit;

	public int m_nVipLimitLevel;

	public int m_nNpcInfo;

	public string m_nIconPath = string.Empty;

	public override string GetKeyValue()
	{
		return this.m_nIDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// The row has 12 columns: 0 index, 1 item, 2 name, 3 amount given, 4–5 needed uniques, 6–7
		// needed counts, 8 exchange limit, 9 VIP level, 10 NPC info and 11 icon path. Needed item
		// j pairs columns 4+j and 6+j, which are not adjacent.
		int i = 0;
		row.GetColumn(i++, out this.m_nIDX);
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, out this.m_ItemName);
		row.GetColumn(i++, out this.m_nGetItemCount);
		// Both unique columns come before both count columns, so reading them interleaved would
		// mix item ids with counts.
		for (int j = 0; j < 2; j++)
		{
			row.GetColumn(i++, out this.m_nNeedItemUnique[j]);
		}
		for (int j = 0; j < 2; j++)
		{
			row.GetColumn(i++, out this.m_nNeedItemCount[j]);
		}
		row.GetColumn(i++, out this.m_nExchangeLimit);
		row.GetColumn(i++, out this.m_nVipLimitLevel);
		row.GetColumn(i++, out this.m_nNpcInfo);
		row.GetColumn(i++, out this.m_nIconPath);
	}
}

public class NrTable_EventExchangeTable : NrTableBase
{
	public NrTable_EventExchangeTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EventExchangeTable>(dr);
	}
}

/// <summary>A wedding exchange: the item and its needed items.</summary>
public class WeddingExchangeTable : NrTableData
{
	public int m_i32IDX;

	public int m_i32ItemUnique;

	public int m_i32ItemCount;

	/// <summary>
	/// Three slots, matching the loop bounds in SetData. A larger array would leave the extra slots
	/// at 0, and a smaller one would throw IndexOutOfRangeException.
	/// </summary>
	public int[] m_i32NeedItemUnique = new int[3];

	public int[] m_i32NeedCount = new int[3];

	public override string GetKeyValue()
	{
		return this.m_i32IDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Reads 9 columns: index 0, item 1, count 2, needed uniques 3–5 and needed counts 6–8. For
		// need j the unique is column 3+j and the count is column 6+j, so the third need (j = 2)
		// pairs columns 5 and 8.
		int i = 0;
		row.GetColumn(i++, out this.m_i32IDX);
		row.GetColumn(i++, out this.m_i32ItemUnique);
		row.GetColumn(i++, out this.m_i32ItemCount);
		for (int j = 0; j < 3; j++)
		{
			row.GetColumn(i++, out this.m_i32NeedItemUnique[j]);
		}
		for (int j = 0; j < 3; j++)
		{
			row.GetColumn(i++, out this.m_i32NeedCount[j]);
		}
	}
}

public class NrTable_WeddingExchangeTable : NrTableBase
{
	public NrTable_WeddingExchangeTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<WeddingExchangeTable>(dr);
	}
}
