/*
 * Defines new-exploration rows (floor, reward, treasure and reset), an evolution exchange row and
 * client-placed NPC rows, along with the path-taking tables that parse them. Most tables pass the
 * reader to the base helper typed with their row class. The quest drop table adds nothing beyond
 * its path constructor. Keys are the floor, reset count, item unique or char code, each read from
 * column 0.
 */
using TsLibs;

/// <summary>A floor of the new exploration: its boss and clear reward.</summary>
public class NEWEXPLORATION_INFO : NrTableData
{
	public short m_nFloor;

	public string m_strBossCharCode = string.Empty;

	public int m_nItemUnique;

	public int m_nItemNum;

	public override string GetKeyValue()
	{
		// The floor number as text is the key, so floor 12 gives "12"; the reward and treasure
		// rows below use the same floor key form.
		return this.m_nFloor.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Floor, boss char code, reward item and reward amount come from columns 0 to 3 in that
		// order.
		int i = 0;
		row.GetColumn(i++, out this.m_nFloor);
		row.GetColumn(i++, out this.m_strBossCharCode);
		row.GetColumn(i++, out this.m_nItemUnique);
		row.GetColumn(i++, out this.m_nItemNum);
	}
}

public class NrTable_NewExplorationInfoTable : NrTableBase
{
	public NrTable_NewExplorationInfoTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<NEWEXPLORATION_INFO>(dr);
	}
}

/// <summary>Special reward of a new exploration floor.</summary>
public class NEWEXPLORATION_SREWARD : NrTableData
{
	public short m_nFloor;

	public override string GetKeyValue()
	{
		return this.m_nFloor.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only the floor is read, so a floor's key here matches NEWEXPLORATION_INFO's key for the
		// same floor.
		row.GetColumn(i++, out this.m_nFloor);
	}
}

public class NrTable_NewExplorationSRewardTable : NrTableBase
{
	public NrTable_NewExplorationSRewardTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<NEWEXPLORATION_SREWARD>(dr);
	}
}

/// <summary>Treasure box of a new exploration floor.</summary>
public class NEWEXPLORATION_TREASURE : NrTableData
{
	public short m_nFloor;

	public override string GetKeyValue()
	{
		return this.m_nFloor.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nFloor);
	}
}

public class NrTable_NewExplorationTreasure : NrTableBase
{
	public NrTable_NewExplorationTreasure(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<NEWEXPLORATION_TREASURE>(dr);
	}
}

/// <summary>Cost of the n-th new exploration reset.</summary>
public class NEWEXPLORATION_RESETINFO : NrTableData
{
	public int m_nResetCount;

	public override string GetKeyValue()
	{
		return this.m_nResetCount.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nResetCount);
	}
}

public class NrTable_NewExplorationResetInfo : NrTableBase
{
	public NrTable_NewExplorationResetInfo(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<NEWEXPLORATION_RESETINFO>(dr);
	}
}

public class NrTable_NewExplorationRankReward : NrTableBase
{
	public NrTable_NewExplorationRankReward(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Typed with NEWEXPLORATION_RANK_REWARD, so each row is parsed by that class's SetData.
		return ParseDataFromNDT_ForHelper<NEWEXPLORATION_RANK_REWARD>(dr);
	}
}

/// <summary>Exchanging an evolved item back: what it gives.</summary>
public class EXCHANGE_EVOLUTION : NrTableData
{
	public int m_nItemUnique;

	public override string GetKeyValue()
	{
		return this.m_nItemUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// The item unique from column 0 is both the only field read and the key.
		row.GetColumn(i++, out this.m_nItemUnique);
	}
}

public class NrTable_ExchangeEvolutionTable : NrTableBase
{
	public NrTable_ExchangeEvolutionTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EXCHANGE_EVOLUTION>(dr);
	}
}

/// <summary>The items a quest's monsters drop; no row of it is kept.</summary>
public class NrTableQuestDropItem : NrTableBase
{
	/// <summary>
	/// Only passes the path on and overrides no parse method, so reading follows NrTableBase as it
	/// stands.
	/// </summary>
	public NrTableQuestDropItem(string strFilePath) : base(strFilePath)
	{
	}
}

/// <summary>An NPC the client places on a map for quests.</summary>
public class CLIENT_NPC_INFO : NrTableData
{
	public string m_strCharCode = string.Empty;

	public int m_nMapIndex;

	public float m_fPosX;

	public float m_fPosZ;

	public override string GetKeyValue()
	{
		// The char code string is the key, so two rows with the same code produce the same key
		// even when they are on different maps.
		return this.m_strCharCode;
	}

	public override void SetData(TsDataReader.Row row)
	{
		// Reads the char code, map index and the X and Z positions from columns 0 to 3; no height
		// column is read.
		int i = 0;
		row.GetColumn(i++, out this.m_strCharCode);
		row.GetColumn(i++, out this.m_nMapIndex);
		row.GetColumn(i++, out this.m_fPosX);
		row.GetColumn(i++, out this.m_fPosZ);
	}
}

public class NrTableClientNpcInfo : NrTableBase
{
	public NrTableClientNpcInfo(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CLIENT_NPC_INFO>(dr);
	}
}
