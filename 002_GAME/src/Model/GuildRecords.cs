using System.Runtime.InteropServices;
using TsLibs;

/// <summary>
/// A guild constant (table guild_constant): its type and value.
/// </summary>
public class NEWGUILD_CONSTANT : NrTableData
{
	public long i64Value;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 1;
		row.GetColumn(i++, ref i64Value);
	}
}

/// <summary>
/// What a guild agit can collect (table row): the collect type, the char code collected and the agit level needed.
/// </summary>
public class AGIT_COLLECTION_DATA : NrTableData
{
	public int m_nCollectType;
	public string m_strCollectCharCode = string.Empty;
	public int m_nAgitLevel;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nCollectType);
		row.GetColumn(i++, out m_strCollectCharCode);
		row.GetColumn(i++, out m_nAgitLevel);
	}
}

/// <summary>
/// The cost of resetting agit collection, per reset count (table row).
/// </summary>
public class AGIT_COLLECTION_RESET_DATA : NrTableData
{
	public byte bCountIndex;
	public int i32ItemUnique;
	public int i32ItemNum;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref bCountIndex);
		row.GetColumn(i++, out i32ItemUnique);
		row.GetColumn(i++, out i32ItemNum);
	}
}

/// <summary>
/// A production recipe of an agit NPC (table row).
/// </summary>
public class AGITPRODUCTION_INFO : NrTableData
{
	public int m_nProductionIndex;
	public int m_nCharLevel;
	public long m_nNeedGold;
	public int[] m_nNeedItemUnique = new int[3];
	public int[] m_nNeedItemCount = new int[3];
	public int m_nReward_ItemUnique;
	public int m_nReward_ItemCount;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out m_nProductionIndex);
		row.GetColumn(i++, out m_nCharLevel);
		row.GetColumn(i++, ref m_nNeedGold);
		for (int j = 0; j < 3; j++)
			row.GetColumn(i++, out m_nNeedItemUnique[j]);
		for (int j = 0; j < 3; j++)
			row.GetColumn(i++, out m_nNeedItemCount[j]);
		row.GetColumn(i++, out m_nReward_ItemUnique);
		row.GetColumn(i++, out m_nReward_ItemCount);
	}
}

/// <summary>
/// A guild name as the server sends it.
/// </summary>
public class GUILD_NAME
{
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
	public char[] strGuildName = new char[21];
}
