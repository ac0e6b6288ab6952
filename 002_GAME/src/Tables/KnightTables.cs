/*
 * Record types for knight data, each reading one row in SetData in fixed column order. Arrays are
 * sized by the class's MAX_* constants and filled by loops with the same bound, so these constants
 * fix how many columns a row must hold.
 */
using TsLibs;

/// <summary>A knights chain: season, grade, main hero and the heroes that join it.</summary>
public class KNIGHT_BASE_DATA : NrTableData
{
	public const int MAX_SUB_CHAR = 4;

	public byte m_i8Season;

	public byte m_i8Grade;

	public string m_strMainCharCode = string.Empty;

	public string[] m_arrstrSubCharCode = new string[MAX_SUB_CHAR];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		// Column 0 is season, 1 grade, 2 the main hero code, and the four sub hero codes follow in
		// columns 3 to 6.
		row.GetColumn(i++, ref this.m_i8Season);
		row.GetColumn(i++, ref this.m_i8Grade);
		row.GetColumn(i++, out this.m_strMainCharCode);
		for (int j = 0; j < MAX_SUB_CHAR; j++)
		{
			row.GetColumn(i++, out this.m_arrstrSubCharCode[j]);
		}
	}
}

/// <summary>Knight bonus rate by hero level, one column per grade 5 to 13.</summary>
public class KNIGHT_PER_DATA : NrTableData
{
	public const int MAX_GRADE_VALUE = 9;

	public short m_i16SolLevel;

	public int[] m_i32SolGradeValue = new int[MAX_GRADE_VALUE];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_i16SolLevel);
		// Slot j holds grade j + 5, so grade 5 is in slot 0, read from column 1, and grade 13 is
		// in slot 8, read from column 9.
		for (int j = 0; j < MAX_GRADE_VALUE; j++)
		{
			row.GetColumn(i++, out this.m_i32SolGradeValue[j]);
		}
	}
}

public class KNIGHT_SLOT_DATA : NrTableData
{
	public byte m_i8SlotIndex;

	public byte m_i8SlotGrade;

	public byte m_i8SlotEffectType;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.m_i8SlotIndex);
		row.GetColumn(1, ref this.m_i8SlotGrade);
		row.GetColumn(2, ref this.m_i8SlotEffectType);
	}
}

/// <summary>A unity of knights around a main hero: the knights, the effect each gives and by how much.</summary>
public class KNIGHT_UNITY_DATA : NrTableData
{
	public const int MAX_KNIGHT = 4;

	public int m_i32UnityIndex;

	public string TemStrMainCharCode = string.Empty;

	public int m_i32MainCharKind;

	public string m_strTextKey = string.Empty;

	public string[] m_strKnightCharCode = new string[MAX_KNIGHT];

	public byte[] m_i8SlotEffectType = new byte[MAX_KNIGHT];

	public int[] m_i32IncreasePercent = new int[MAX_KNIGHT];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.m_i32UnityIndex);
		row.GetColumn(i++, out this.TemStrMainCharCode);
		row.GetColumn(i++, out this.m_strTextKey);
		// After index, main char code and text key in columns 0 to 2, each knight takes three
		// columns: code, slot effect type and increase percent. Knight j starts at column 3 + 3j;
		// for example, the fourth knight starts at column 12.
		for (int j = 0; j < MAX_KNIGHT; j++)
		{
			row.GetColumn(i++, out this.m_strKnightCharCode[j]);
			row.GetColumn(i++, ref this.m_i8SlotEffectType[j]);
			row.GetColumn(i++, out this.m_i32IncreasePercent[j]);
		}
	}
}
