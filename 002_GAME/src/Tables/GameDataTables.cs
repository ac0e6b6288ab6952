using System.Collections.Generic;
using TsLibs;

/// <summary>An arena constant: code text (mapped by ARENA_CONSTANT_Manager) and value.</summary>
public class ARENA_CONSTANT : NrTableData
{
	public string strConstant = string.Empty;

	public GAME.eARENA_CONSTANT m_eConstant;

	public int m_nConstant;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strConstant);
		row.GetColumn(1, out this.m_nConstant);
	}
}

/// <summary>A shared constant: code text (mapped by COMMON_CONSTANT_Manager) and value.</summary>
public class COMMON_CONSTANT : NrTableData
{
	public string strConstant = string.Empty;

	public GAME.eCOMMON_CONSTANT m_eConstant;

	public int m_nConstant;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strConstant);
		row.GetColumn(1, out this.m_nConstant);
	}
}

/// <summary>An artifact at a level: its hero, skill and stat bonuses (in 1/100 %).</summary>
public class ARTIFACT_BASE : NrTableData
{
	public int i32ArtifactUnique;

	public byte i8ArtifactLevel;

	public int i32ArtifactCharKind;

	public int i32ArtifactSkillUnique;

	public byte i8ArtifactSkillLevel;

	public string strSkillToolTip = string.Empty;

	public int i32ArtifactATKBonus;

	public int i32ArtifactDEFBonus;

	public int i32ArtifactHPBonus;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32ArtifactUnique);
		row.GetColumn(i++, ref this.i8ArtifactLevel);
		row.GetColumn(i++, out this.i32ArtifactCharKind);
		row.GetColumn(i++, out this.i32ArtifactSkillUnique);
		row.GetColumn(i++, ref this.i8ArtifactSkillLevel);
		row.GetColumn(i++, out this.strSkillToolTip);
		row.GetColumn(i++, out this.i32ArtifactATKBonus);
		row.GetColumn(i++, out this.i32ArtifactDEFBonus);
		row.GetColumn(i++, out this.i32ArtifactHPBonus);
	}
}

/// <summary>Reward for supporting a friend n times, kept in NrBaseTableManager.</summary>
public class SUPPORTER_REWARD : NrTableData
{
	public int i32SupportCount;

	public int i32RewardItemUnique;

	public int i32RewardItemNum;

	public override string GetKeyValue()
	{
		return this.i32SupportCount.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32SupportCount);
		row.GetColumn(1, out this.i32RewardItemUnique);
		row.GetColumn(2, out this.i32RewardItemNum);
	}
}

/// <summary>A recruit ticket: its item and the grade range it draws.</summary>
public class Ticket_Info : NrTableData
{
	public int i32ItemUnique;

	public override string GetKeyValue()
	{
		return this.i32ItemUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32ItemUnique);
	}
}

/// <summary>A weapon type: code and name text.</summary>
public class WEAPONTYPE_INFO : NrTableData
{
	public string WEAPONCODE = string.Empty;

	public override string GetKeyValue()
	{
		return this.WEAPONCODE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.WEAPONCODE);
	}
}

/// <summary>A world map area and its name text.</summary>
public class WORLDMAP_INFO : NrTableData
{
	public int WORLDMAP_IDX;

	public override string GetKeyValue()
	{
		return this.WORLDMAP_IDX.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.WORLDMAP_IDX);
	}
}

/// <summary>A unit of a map: the map, the unit's char code and position.</summary>
public class MAP_UNIT : NrTableData
{
	public int MAP_UNIQUE;

	public override string GetKeyValue()
	{
		return this.MAP_UNIQUE.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.MAP_UNIQUE);
	}
}

/// <summary>Experience a hero needs to evolve from a grade.</summary>
public class Evolution_EXP : NrTableData
{
	public int i32Grade;

	public long i64NeedExp;

	public override string GetKeyValue()
	{
		return this.i32Grade.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Grade);
		row.GetColumn(1, ref this.i64NeedExp);
	}
}

/// <summary>A wings level: experience, materials it gives and needs, and the wings' bundle.</summary>
public class CharFlyInfo_Data : NrTableData
{
	public int m_iLevel;

	public int m_iMaxExp;

	public int m_iExpMaterial;

	public int m_iEvolutionMaterial;

	public int m_iNeedExpMaterial;

	public int m_iNeedEvolutionMaterial;

	public string m_strBundleName = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_iLevel);
		row.GetColumn(i++, out this.m_iMaxExp);
		row.GetColumn(i++, out this.m_iExpMaterial);
		row.GetColumn(i++, out this.m_iEvolutionMaterial);
		row.GetColumn(i++, out this.m_iNeedExpMaterial);
		row.GetColumn(i++, out this.m_iNeedEvolutionMaterial);
		row.GetColumn(i++, out this.m_strBundleName);
	}

	/// <summary>The wings' bundle for a hero: "Char/Fly/{charcode}_{bundle}"; empty when the level has none.</summary>
	public string GetFlyBundlePath(string strCharCode)
	{
		if (string.IsNullOrEmpty(this.m_strBundleName))
		{
			return string.Empty;
		}
		return string.Format("Char/Fly/{0}_{1}", strCharCode, this.m_strBundleName);
	}
}

/// <summary>Experience a character level needs.</summary>
public class LEVEL_EXP : NrTableData
{
	public short i16Level;

	public long i64NeedExp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i16Level);
		row.GetColumn(1, ref this.i64NeedExp);
	}
}

/// <summary>Experience a guild level needs.</summary>
public class GUILD_EXP : NrTableData
{
	public short i16Level;

	public long i64NeedExp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i16Level);
		row.GetColumn(1, ref this.i64NeedExp);
	}
}

/// <summary>An attendance reward: which users and attendance kind, the day, the reward type, and the reward group and index it gives.</summary>
public class ATTENDANCE : NrTableData
{
	public int i32UserType;

	public int i32AttendanceType;

	public int i32Day;

	public int i32RewardType;

	public int i32Group;

	public short i16Index;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32UserType);
		row.GetColumn(i++, out this.i32AttendanceType);
		row.GetColumn(i++, out this.i32Day);
		row.GetColumn(i++, out this.i32RewardType);
		row.GetColumn(i++, out this.i32Group);
		row.GetColumn(i++, out this.i16Index);
	}
}

/// <summary>Reward of a guild war rank.</summary>
public class GUILDWAR_REWARD_DATA : NrTableData
{
	public override void SetData(TsDataReader.Row row)
	{
	}
}

/// <summary>Guide shown at a character level, kept in NrBaseTableManager.</summary>
public class LEVELUPGUIDE_INFO : NrTableData
{
	public short i16Level;

	public override string GetKeyValue()
	{
		return this.i16Level.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i16Level);
	}
}

/// <summary>Making a demigod: its code and portrait, costs, five element heroes and its skills.</summary>
public class DEMIGOD_ALCHEMYINFO_DATA : NrTableData
{
	public const int MAX_ELEMENT = 5;

	public const int MAX_SKILL = 2;

	public string strDemigod_CharCode = string.Empty;

	public int i32Demigod_CharKind;

	public string strDemigod_Portrait = string.Empty;

	public long i64NeedMoney;

	public int i32NeedItemUnique;

	public int i32NeedItemNum;

	public string[] strElement_CharCode = new string[MAX_ELEMENT];

	public int[] i32Element_CharKind = new int[MAX_ELEMENT];

	public byte[] i8Element_Grade = new byte[MAX_ELEMENT];

	public short[] i16Element_Level = new short[MAX_ELEMENT];

	public int[] i32Demigod_SkillUnique = new int[MAX_SKILL];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.strDemigod_CharCode);
		row.GetColumn(i++, out this.strDemigod_Portrait);
		row.GetColumn(i++, ref this.i64NeedMoney);
		row.GetColumn(i++, out this.i32NeedItemUnique);
		row.GetColumn(i++, out this.i32NeedItemNum);
		for (int j = 0; j < MAX_ELEMENT; j++)
		{
			row.GetColumn(i++, out this.strElement_CharCode[j]);
			row.GetColumn(i++, ref this.i8Element_Grade[j]);
			row.GetColumn(i++, out this.i16Element_Level[j]);
		}
		for (int j = 0; j < MAX_SKILL; j++)
		{
			row.GetColumn(i++, out this.i32Demigod_SkillUnique[j]);
		}
	}
}
