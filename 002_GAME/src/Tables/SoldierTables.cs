using TsLibs;

/// <summary>Experience a composed soldier gives, by grade.</summary>
public class ComposeExpData : NrTableData
{
	public byte i8Grade;

	public long i64Exp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.i8Grade);
		row.GetColumn(1, ref this.i64Exp);
	}
}

/// <summary>Experience given per material kind when a soldier grows past its grade (the file counts grades from 1).</summary>
public class NrTableData_ExPlusEvolutionExp : NrTableData
{
	public byte ui8Grade;

	public uint ui32NormalExp;

	public uint ui32SameKindExp;

	public uint ui32SpecialExp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.ui8Grade);
		row.GetColumn(1, out this.ui32NormalExp);
		row.GetColumn(2, out this.ui32SameKindExp);
		row.GetColumn(3, out this.ui32SpecialExp);
	}
}

/// <summary>What a grade past evolution asks: level, experience and gold per experience point.</summary>
public class NrTableData_ExPlusEvolutionGrade : NrTableData
{
	public byte ui8Grade;

	public ushort ui16ConditionLv;

	public uint ui32NeedExp;

	public uint ui32NeedGold;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.ui8Grade);
		row.GetColumn(1, out this.ui16ConditionLv);
		row.GetColumn(2, out this.ui32NeedExp);
		row.GetColumn(3, out this.ui32NeedGold);
	}
}

/// <summary>Hero tickets of a group: the ticket item and the char kind it draws.</summary>
public class GROUP_SOL_TICKET : NrTableData
{
	public override void SetData(TsDataReader.Row row)
	{
	}
}
