using TsLibs;

/// <summary>A constant of immortal heroes: code text (mapped by the table) and value.</summary>
public class IMMORTAL_CONSTANT_DATA : NrTableData
{
	public string m_strConstantCode = string.Empty;

	public GAME.eIMMORTAL_CONSTANT m_eConstant;

	public long m_i64Value;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_strConstantCode);
		row.GetColumn(1, ref this.m_i64Value);
	}
}

/// <summary>A myth raid: its unique, boss and map.</summary>
public class MYTHRAIDINFO_DATA : NrTableData
{
	public int nRaidUnique;

	public string strBossCharCode = string.Empty;

	public override string GetKeyValue()
	{
		return this.nRaidUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.nRaidUnique);
		row.GetColumn(1, out this.strBossCharCode);
	}
}

/// <summary>An item reward of a raid for a rank or clear index.</summary>
public abstract class RAID_REWARD_INFO : NrTableData
{
	public int nIndex;

	public override string GetKeyValue()
	{
		return this.nIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.nIndex);
	}
}

public class MYTHRAID_CLEAR_REWARD_INFO : RAID_REWARD_INFO
{
}

public class MYTHRAID_RANK_REWARD_INFO : RAID_REWARD_INFO
{
}

public class MYTHDEMIGOD_RAID_RANK_REWARD_INFO : RAID_REWARD_INFO
{
}

/// <summary>A guardian angel of the myth raid, by unique, and its image.</summary>
public class MYTHRAID_GUARDIANANGEL_INFO : NrTableData
{
	public short UNIQUE;

	public string IMAGE = string.Empty;

	public override string GetKeyValue()
	{
		return this.UNIQUE.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.UNIQUE);
		row.GetColumn(1, out this.IMAGE);
	}
}

/// <summary>Where a demigod raid places its monsters: position and char code.</summary>
public class MYTHDEMIGOD_RAID_PLACEMENT_DATA : NrTableData
{
	public override void SetData(TsDataReader.Row row)
	{
	}
}

/// <summary>Heroes banned from the demigod raid in a week (char kinds, 0 for an empty slot).</summary>
public class MYTHDEMIGOD_RAID_BANLIST_DATA : NrTableData
{
	public const int MAX_BAN = 5;

	public int nWeekIndex;

	public int[] nBanCharKind = new int[MAX_BAN];

	public override string GetKeyValue()
	{
		return this.nWeekIndex.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.nWeekIndex);
		for (int j = 0; j < MAX_BAN; j++)
		{
			row.GetColumn(i++, out this.nBanCharKind[j]);
		}
	}
}
