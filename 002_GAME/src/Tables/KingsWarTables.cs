/*
 * Record types for King's War data, each filling its fields from one row in SetData. None of them
 * overrides GetKeyValue; each reads fixed columns, either by literal index or with a running
 * counter i. Enums read from a row arrive as an int and are cast to the GAME enum type. Fixed-size
 * arrays are filled by loops bounded by the class's MAX_* constants, so those constants fix how
 * many columns a row must supply.
 */
using GAME;
using TsLibs;

/// <summary>King's War constant: code as number, value.</summary>
public class KINGSWAR_CONSTANT : NrTableData
{
	public eKINGSWAR_CONSTANT m_ConstantType;

	public int m_ConstantValue;

	public override void SetData(TsDataReader.Row row)
	{
		// The enum is read through an int: GetColumn fills iType and the cast keeps the number as
		// it is, so column 0 must hold the enum's numeric value rather than its name.
		int iType;
		row.GetColumn(0, out iType);
		this.m_ConstantType = (eKINGSWAR_CONSTANT)iType;
		row.GetColumn(1, out this.m_ConstantValue);
	}
}

public class KINGSWAR_GRADE_DATA : NrTableData
{
	public eKINGSWAR_GRADE m_GradeType;

	public override void SetData(TsDataReader.Row row)
	{
		int iGrade;
		row.GetColumn(0, out iGrade);
		this.m_GradeType = (eKINGSWAR_GRADE)iGrade;
	}
}

/// <summary>A road between two castles.</summary>
public class KingsWar_Link_Data : NrTableData
{
	public short m_CastleID;

	/// <summary>
	/// One row per link: column 0 is the castle and column 1 the castle it connects to.
	/// </summary>
	public short m_Connection_Castle;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_CastleID);
		row.GetColumn(1, out this.m_Connection_Castle);
	}
}

/// <summary>One castle: id, grade, name text, buff values and the ecos (monster groups) guarding it.</summary>
public class KINGSWAR_DETAIL_DATA : NrTableData
{
	public const int MAX_BUFF = 2;

	public const int MAX_ECO = 3;

	public short m_CastleID;

	public eKINGSWAR_GRADE m_CastleGrade;

	public string m_CastleNameUnique = string.Empty;

	public int[] m_BuffValue = new int[MAX_BUFF];

	public int[] m_CastleEco = new int[MAX_ECO];

	public override void SetData(TsDataReader.Row row)
	{
		// Layout: id in column 0, grade in 1, name text key in 2, buff values in 3 and 4, and ecos
		// in 5 to 7.
		int i = 0;
		int iGrade;
		row.GetColumn(i++, out this.m_CastleID);
		row.GetColumn(i++, out iGrade);
		this.m_CastleGrade = (eKINGSWAR_GRADE)iGrade;
		row.GetColumn(i++, out this.m_CastleNameUnique);
		for (int j = 0; j < MAX_BUFF; j++)
		{
			row.GetColumn(i++, out this.m_BuffValue[j]);
		}
		for (int j = 0; j < MAX_ECO; j++)
		{
			row.GetColumn(i++, out this.m_CastleEco[j]);
		}
	}
}

/// <summary>An appointed rank: index, order, user limit, text and up to three buff skills.</summary>
public class KingsWar_Appoint_Rank_Data : NrTableData
{
	public const int MAX_BUFF = 3;

	public int m_i32Idx;

	public int m_i32Rank;

	public int m_i32UserCountMax;

	public string m_strTextKey = string.Empty;

	public int[] i32BuffSkillUnique = new int[MAX_BUFF];

	public int[] i32BuffSkillValue = new int[MAX_BUFF];

	public override void SetData(TsDataReader.Row row)
	{
		// Columns 0 to 3 are index, rank, user limit and text key. Buff skills follow as
		// unique/value pairs, so buff j takes columns 4+2j and 5+2j; for example, the third buff
		// reads columns 8 and 9.
		int i = 0;
		row.GetColumn(i++, out this.m_i32Idx);
		row.GetColumn(i++, out this.m_i32Rank);
		row.GetColumn(i++, out this.m_i32UserCountMax);
		row.GetColumn(i++, out this.m_strTextKey);
		for (int j = 0; j < MAX_BUFF; j++)
		{
			row.GetColumn(i++, out this.i32BuffSkillUnique[j]);
			row.GetColumn(i++, out this.i32BuffSkillValue[j]);
		}
	}
}

public class KINGSWAR_POTION_DATA : NrTableData
{
	public int m_i32ItemUnique;

	public eKINGSWAR_POTION_TYPE ePotionType;

	public string m_strTextureKey = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Item unique, potion type and texture key come from columns 0, 1 and 2; the type goes
		// through an int like the other enums here.
		int iType;
		row.GetColumn(0, out this.m_i32ItemUnique);
		row.GetColumn(1, out iType);
		this.ePotionType = (eKINGSWAR_POTION_TYPE)iType;
		row.GetColumn(2, out this.m_strTextureKey);
	}
}

/// <summary>A buff the king grants: type, duration in minutes, texts and image.</summary>
public class KingsWar_KingBuff_Data : NrTableData
{
	public int m_i32Idx;

	public eKINGSWAR_REWARD_RESPECT_TYPE m_eType;

	public int m_i32BuffTime;

	public string m_strTitleKey = string.Empty;

	public string m_strExplainKey = string.Empty;

	public string m_strBundlePath = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Six columns in order: index, type, duration, title key, explain key and bundle path.
		int i = 0;
		int iType;
		row.GetColumn(i++, out this.m_i32Idx);
		row.GetColumn(i++, out iType);
		this.m_eType = (eKINGSWAR_REWARD_RESPECT_TYPE)iType;
		row.GetColumn(i++, out this.m_i32BuffTime);
		row.GetColumn(i++, out this.m_strTitleKey);
		row.GetColumn(i++, out this.m_strExplainKey);
		row.GetColumn(i++, out this.m_strBundlePath);
	}
}

public class KINGSWAR_AWARD_DATA : NrTableData
{
	public int i32Index;

	public int i32UserCountLimit;

	public string TextKey = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Index, user count limit and text key come from columns 0 to 2.
		row.GetColumn(0, out this.i32Index);
		row.GetColumn(1, out this.i32UserCountLimit);
		row.GetColumn(2, out this.TextKey);
	}
}

/// <summary>A position buff: its skill, buff type code (see NrTable_KingWar_Buff_Data), icon and text.</summary>
public class KINGSWAR_BUFF_DATA : NrTableData
{
	public int i32SkillUnique;

	public string strBuffType = string.Empty;

	public eKINGSWAR_POSITION_BUFF_TYPE eBuffType;

	public int i32IconKey;

	public string strInformationKey = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		// Columns 0 to 3 are skill unique, the buff type code as a string, icon key and
		// information text key.
		row.GetColumn(0, out this.i32SkillUnique);
		row.GetColumn(1, out this.strBuffType);
		row.GetColumn(2, out this.i32IconKey);
		row.GetColumn(3, out this.strInformationKey);
	}
}
