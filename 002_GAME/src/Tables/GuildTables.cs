/*
 * Maps rows of the guild hideout and babel tower data files onto record classes. Each NrTable_*
 * class is built on a CDefinePath entry, and its ParseDataFromNDT passes the reader to the base
 * helper along with the record type to create. Each record shown here reads its own columns in
 * SetData with a running index i, so the order of its GetColumn calls must match the file's column
 * order. GetKeyValue turns the record's first field into the string it is keyed by.
 */
using TsLibs;

/// <summary>A guild hideout level: gold it needs and NPC count.</summary>
public class AGIT_INFO : NrTableData
{
	public short m_nLevel;

	public long m_nNeedGold;

	public byte m_nNPCCount;

	/// <summary>
	/// Keys by level; for example, level 3 gives "3".
	/// </summary>
	public override string GetKeyValue()
	{
		return this.m_nLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Columns 0, 1 and 2 hold level, needed gold and NPC count, and i++ steps to the next
		// column after each read.
		int i = 0;
		row.GetColumn(i++, out this.m_nLevel);
		row.GetColumn(i++, ref this.m_nNeedGold);
		row.GetColumn(i++, ref this.m_nNPCCount);
	}
}

public class NrTable_AgitInfo : NrTableBase
{
	public NrTable_AgitInfo() : base(CDefinePath.AGIT_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<AGIT_INFO>(dr);
	}
}

/// <summary>An NPC that can work in the hideout.</summary>
public class AGIT_NPC : NrTableData
{
	public byte m_nNPCType;

	public override string GetKeyValue()
	{
		return this.m_nNPCType.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref this.m_nNPCType);
	}
}

public class NrTable_AgitNPC : NrTableBase
{
	public NrTable_AgitNPC() : base(CDefinePath.AGIT_NPC_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<AGIT_NPC>(dr);
	}
}

/// <summary>Gold an NPC of a level needs.</summary>
public class AGIT_NPC_NEEDGOLD : NrTableData
{
	public short m_nLevel;

	public long m_nNeedGold;

	public override string GetKeyValue()
	{
		return this.m_nLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Same layout as AGIT_INFO without the NPC count: level in column 0, gold in column 1.
		int i = 0;
		row.GetColumn(i++, out this.m_nLevel);
		row.GetColumn(i++, ref this.m_nNeedGold);
	}
}

public class NrTable_AgitNpcNeedGold : NrTableBase
{
	public NrTable_AgitNpcNeedGold() : base(CDefinePath.AGIT_NPC_NEEDGOLD_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<AGIT_NPC_NEEDGOLD>(dr);
	}
}

public class NrTable_BABELTOWER_DATA : NrTableBase
{
	public NrTable_BABELTOWER_DATA() : base(CDefinePath.BABELTOWER_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BABELTOWER_DATA>(dr);
	}
}

public class NrTable_BABELGUILDBOSS_DATA : NrTableBase
{
	public NrTable_BABELGUILDBOSS_DATA() : base(CDefinePath.BABELGUILDBOSS_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BABEL_GUILDBOSS>(dr);
	}
}
