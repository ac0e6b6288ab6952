/*
 * Reads game tables into singletons that each create themselves on the first GetInstance call,
 * passing their table path to the base class. When given a table reader, the guild constant table
 * becomes a lookup from enum constant to value, matched by the row's name. The battle tables keep
 * each row as it was read. Callers of NewGuildConstant_Manager.GetData must allow for null when a
 * constant was not in the table.
 */
using System;
using System.Collections.Generic;
using TsLibs;

/// <summary>
/// The guild constants (guild_constant table: constant name, value), read by name into the
/// constant they name.
/// </summary>
public class NewGuildConstant_Manager : NrTableBase
{
	private static NewGuildConstant_Manager s_Instance = null;

	private Dictionary<GAME.eNEWGUILD_CONSTANT, NEWGUILD_CONSTANT> m_dicConstant = new Dictionary<GAME.eNEWGUILD_CONSTANT, NEWGUILD_CONSTANT>();

	private NewGuildConstant_Manager(string strFilePath) : base(strFilePath)
	{
	}

	public static NewGuildConstant_Manager GetInstance()
	{
		// Created on the first call; every later call returns this same object, so the table path
		// is fixed at creation.
		if (s_Instance == null)
		{
			s_Instance = new NewGuildConstant_Manager(CDefinePath.NEWGUILD_CONSTANT_URL);
		}
		return s_Instance;
	}

	/// <summary>Rows whose name is not a known constant are skipped.</summary>
	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Column 0 holds the constant's name and column 1 its value, read as a long; a missing
		// value stays 0.
		foreach (TsDataReader.Row row in dr)
		{
			string strName;
			long i64Value = 0;
			row.GetColumn(0, out strName);
			row.GetColumn(1, ref i64Value);

			GAME.eNEWGUILD_CONSTANT eConstant;
			// The name is matched while ignoring case. A row whose name fits no enum member is
			// dropped without an error, so a misspelt name in the table shows up only as null from
			// GetData.
			if (!Enum.TryParse<GAME.eNEWGUILD_CONSTANT>(strName, true, out eConstant))
			{
				continue;
			}
			NEWGUILD_CONSTANT kData = new NEWGUILD_CONSTANT();
			kData.i64Value = i64Value;
			// The indexer is used instead of Add, so a name repeated in the table does not throw;
			// the last row with that name wins.
			m_dicConstant[eConstant] = kData;
		}
		return true;
	}

	/// <summary>The constant, or null when the table did not give it.</summary>
	public NEWGUILD_CONSTANT GetData(GAME.eNEWGUILD_CONSTANT eConstant)
	{
		NEWGUILD_CONSTANT kData = null;
		m_dicConstant.TryGetValue(eConstant, out kData);
		return kData;
	}
}

/// <summary>
/// A battle table read once and kept as its rows (battle maps, battle positions, battle grid
/// data, battle emoticons).
/// </summary>
public class BattleRowTable : NrTableBase
{
	private List<TsDataReader.Row> m_lstRow = new List<TsDataReader.Row>();

	protected BattleRowTable(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// The list is cleared first so that a second parse replaces the rows instead of appending
		// a duplicate copy of the table.
		m_lstRow.Clear();
		foreach (TsDataReader.Row row in dr)
		{
			m_lstRow.Add(row);
		}
		return true;
	}
}

public class BASE_BATTLE_MAP_Manager : BattleRowTable
{
	private static BASE_BATTLE_MAP_Manager s_Instance = null;

	private BASE_BATTLE_MAP_Manager() : base(CDefinePath.BATTLE_MAP_URL)
	{
	}

	public static BASE_BATTLE_MAP_Manager GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new BASE_BATTLE_MAP_Manager();
		}
		return s_Instance;
	}
}

public class BASE_BATTLE_POS_Manager : BattleRowTable
{
	private static BASE_BATTLE_POS_Manager s_Instance = null;

	private BASE_BATTLE_POS_Manager() : base(CDefinePath.BATTLE_POS_URL)
	{
	}

	public static BASE_BATTLE_POS_Manager GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new BASE_BATTLE_POS_Manager();
		}
		return s_Instance;
	}
}

public class BASE_BATTLE_GridData_Manager : BattleRowTable
{
	private static BASE_BATTLE_GridData_Manager s_Instance = null;

	private BASE_BATTLE_GridData_Manager() : base(CDefinePath.BATTLE_GRID_DATA_URL)
	{
	}

	public static BASE_BATTLE_GridData_Manager GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new BASE_BATTLE_GridData_Manager();
		}
		return s_Instance;
	}
}

public class BATTLE_EMOTICON_Manager : BattleRowTable
{
	private static BATTLE_EMOTICON_Manager s_Instance = null;

	private BATTLE_EMOTICON_Manager() : base(CDefinePath.BATTLE_EMOTICON_URL)
	{
	}

	public static BATTLE_EMOTICON_Manager GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new BATTLE_EMOTICON_Manager();
		}
		return s_Instance;
	}
}
