/*
 * Row types and their tables for hero, skill, myth skill, demigod and related data. Each
 * NrTableBase subclass passes a path to its base constructor. Most of them override
 * ParseDataFromNDT with ParseDataFromNDT_ForHelper<T>, which names the row type T. The two demigod
 * tables instead build every row themselves and hand it to DemigodManager. The training-include
 * and myth-training tables supply only a path and override nothing. Where a row overrides
 * GetKeyValue, the key is the char code, a skill unique, a grade, a level or a constant's code
 * text.
 */
using TsLibs;

/// <summary>Legend data of a hero kind: legend type, name text and frame.</summary>
public class CHARKIND_LEGENDINFO : NrTableData
{
	public string CHARCODE = string.Empty;

	public override string GetKeyValue()
	{
		return this.CHARCODE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Column 0 is the char code, which GetKeyValue then returns as the row's key.
		row.GetColumn(i++, out this.CHARCODE);
	}
}

public class NrTableCharKindLegendInfo : NrTableBase
{
	public NrTableCharKindLegendInfo() : base(CDefinePath.CHARKIND_LEGENDINFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CHARKIND_LEGENDINFO>(dr);
	}
}

/// <summary>The battle skill a hero kind opens with.</summary>
public class BATTLESKILL_HERO : NrTableData
{
	public string CHARCODE = string.Empty;

	public override string GetKeyValue()
	{
		return this.CHARCODE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Only column 0 is read, and it doubles as the key through GetKeyValue.
		row.GetColumn(i++, out this.CHARCODE);
	}
}

public class NrTableData_BattleSkill_Hero : NrTableBase
{
	public NrTableData_BattleSkill_Hero() : base(CDefinePath.BATTLESKILL_HERO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_HERO>(dr);
	}
}

/// <summary>Per-level increase of a battle skill's parameters, from a level on.</summary>
public class BATTLESKILL_DETAILINCLUDE : NrTableData
{
	/// <summary>
	/// Three slots, matching the bound of the loop in SetData.
	/// </summary>
	public int[] m_nSkillDetalParamAdd = new int[3];

	public override void SetData(TsDataReader.Row row)
	{
		// Reading starts at column 2, so columns 0 and 1 are skipped. The loop reads columns 2, 3
		// and 4 into slots 0, 1 and 2.
		int i = 2;
		for (int j = 0; j < 3; j++)
		{
			row.GetColumn(i++, out this.m_nSkillDetalParamAdd[j]);
		}
	}
}

public class NrTable_BattleSkill_DetailInclude : NrTableBase
{
	public NrTable_BattleSkill_DetailInclude() : base(CDefinePath.BATTLESKILL_DETAILINCLUDE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<BATTLESKILL_DETAILINCLUDE>(dr);
	}
}

/// <summary>Per-level increase of a battle skill's training cost; no row of it is kept.</summary>
public class NrTable_BattleSkill_TrainingInclude : NrTableBase
{
	public NrTable_BattleSkill_TrainingInclude() : base(CDefinePath.BATTLESKILL_TRAININGINCLUDE_URL)
	{
	}
}

/// <summary>Cost of a myth skill level; no row of it is kept.</summary>
public class NrTable_MythSkill_Training : NrTableBase
{
	public NrTable_MythSkill_Training() : base(CDefinePath.MYTHSKILL_TRANING_URL)
	{
	}
}

/// <summary>The skill a myth skill is replaced by.</summary>
public class MYTHSKILL_REPLACE : NrTableData
{
	public int m_nSkillUnique;

	public override string GetKeyValue()
	{
		// The key is the unique as decimal text; for example, unique 1201 gives the key "1201".
		return this.m_nSkillUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nSkillUnique);
	}
}

public class NrTable_MythSkill_Replace : NrTableBase
{
	public NrTable_MythSkill_Replace() : base(CDefinePath.MYTH_SKILL_REPLACE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<MYTHSKILL_REPLACE>(dr);
	}
}

/// <summary>The myth skills a leader can choose (LEADER_BATTLESKILL_DATA rows, read by NkLeader_BattleSKILLManager).</summary>
public class NrTable_Leader_BattleSkill : NrTableBase
{
	public NrTable_Leader_BattleSkill() : base(CDefinePath.LEADER_BATTLESKILL_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<LEADER_BATTLESKILL_DATA>(dr);
	}
}

public class NrTableSolCombinationSkill : NrTableBase
{
	/// <summary>
	/// Unlike the other tables here, the file path comes from the caller instead of a fixed
	/// CDefinePath constant, so one class can load different files.
	/// </summary>
	public NrTableSolCombinationSkill(string strFilePath) : base(strFilePath)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<SolCombinationInfo_Data>(dr);
	}
}

/// <summary>Chance of each grade when a hero is extracted.</summary>
public class SOLEXTRACT_RATE : NrTableData
{
	public int m_nGrade;

	public override string GetKeyValue()
	{
		// The grade as text is the row's key, so grade 3 is stored under "3".
		return this.m_nGrade.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nGrade);
	}
}

public class NrTableSolExtractRate : NrTableBase
{
	public NrTableSolExtractRate() : base(CDefinePath.SOLEXTRACT_RATE_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<SOLEXTRACT_RATE>(dr);
	}
}

/// <summary>Experience share an evolution material of a grade gives (in 1/100 %).</summary>
public class EVOLUTION_EXP_PENALTY : NrTableData
{
	public int m_nGrade;

	public override string GetKeyValue()
	{
		// Keyed by grade, as with the extract-rate rows above.
		return this.m_nGrade.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nGrade);
	}
}

public class NrTableEvolution_EXP_Penalty : NrTableBase
{
	public NrTableEvolution_EXP_Penalty() : base(CDefinePath.EVOLUTION_EXP_PENALTY_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<EVOLUTION_EXP_PENALTY>(dr);
	}
}

/// <summary>Reincarnating a hero of a grade: cost and level it starts at.</summary>
public class REINCARNATION_INFO : NrTableData
{
	public int m_nGrade;

	public long m_nNeedGold;

	public override string GetKeyValue()
	{
		return this.m_nGrade.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nGrade);
		// The gold is a long, so it is read through the ref overload.
		row.GetColumn(i++, ref this.m_nNeedGold);
	}
}

public class NrTable_ReincarnationInfo : NrTableBase
{
	public NrTable_ReincarnationInfo() : base(CDefinePath.REINCARNATION_INFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<REINCARNATION_INFO>(dr);
	}
}

/// <summary>Gold a character action costs at a level.</summary>
public class CHAR_SPEND : NrTableData
{
	public short m_nLevel;

	public long m_nSpendGold;

	public override string GetKeyValue()
	{
		// The level as text is the key, so there is one entry per level.
		return this.m_nLevel.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_nLevel);
		row.GetColumn(i++, ref this.m_nSpendGold);
	}
}

public class NrTable_CharSpend : NrTableBase
{
	public NrTable_CharSpend() : base(CDefinePath.CHAR_SPEND_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<CHAR_SPEND>(dr);
	}
}

public class NrTableDemigodAdventIcon : NrTableBase
{
	public NrTableDemigodAdventIcon() : base(CDefinePath.DEMIGOD_ADVENT_ICON_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// No helper is used here: each row is read into a fresh object and passed to
		// DemigodManager right away.
		foreach (TsDataReader.Row row in dr)
		{
			DEMIGOD_ADVENT_ICON_DATA kData = new DEMIGOD_ADVENT_ICON_DATA();
			kData.SetData(row);
			NrTSingleton<DemigodManager>.Instance.Add_AdventIconData(kData);
		}
		// Returns true no matter what the rows held; an empty reader also counts as success.
		return true;
	}
}

public class NrTableDemigodGradeInfo : NrTableBase
{
	public NrTableDemigodGradeInfo() : base(CDefinePath.DEMIGOD_GRADEINFO_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		// Same per-row hand-off as the advent icon table, but it goes to the grade-info list of
		// DemigodManager.
		foreach (TsDataReader.Row row in dr)
		{
			DEMIGOD_GRADEINFO_DATA kData = new DEMIGOD_GRADEINFO_DATA();
			kData.SetData(row);
			NrTSingleton<DemigodManager>.Instance.Add_DemigodGradeInfo(kData);
		}
		return true;
	}
}

/// <summary>A demigod constant: its code text and value.</summary>
public class DEMIGOD_CONSTANT : NrTableData
{
	public string m_strConstant = string.Empty;

	public override string GetKeyValue()
	{
		// The key is the constant's code text itself, so rows are found by that text.
		return this.m_strConstant;
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_strConstant);
	}
}

public class NrTableDemigodConstant : NrTableBase
{
	public NrTableDemigodConstant() : base(CDefinePath.DEMIGOD_CONSTANT_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<DEMIGOD_CONSTANT>(dr);
	}
}

public class NrTable_SelectSolTicket : NrTableBase
{
	public NrTable_SelectSolTicket() : base(CDefinePath.SELECT_SOLTICKET_URL)
	{
	}

	public override bool ParseDataFromNDT(TsDataReader dr)
	{
		return ParseDataFromNDT_ForHelper<SELECTSOL_TICKET>(dr);
	}
}
