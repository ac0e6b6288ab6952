using TsLibs;

/// <summary>
/// Parts of a char kind's data, one table each, keyed by the char code; NrCharKindInfoManager joins
/// them by that code.
/// </summary>
public abstract class CHARKIND_PART : NrTableData
{
	public string CHARCODE = string.Empty;

	public override string GetKeyValue()
	{
		return this.CHARCODE;
	}
}

/// <summary>Animation set of a char kind.</summary>
public class CHARKIND_ANIINFO : CHARKIND_PART
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
	}
}

public class CHARKIND_ATTACKINFO : CHARKIND_PART
{
	public int ATTACKTYPE;

	public byte nJobType;

	public int nWeaponType;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
		row.GetColumn(1, out this.ATTACKTYPE);
		row.GetColumn(2, ref this.nJobType);
		row.GetColumn(3, out this.nWeaponType);
	}
}

/// <summary>A class code and its bit; the code is registered with NrCharKindInfoManager as it is read.</summary>
public class CHARKIND_CLASSINFO : CHARKIND_PART
{
	public long CLASSTYPE;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
		row.GetColumn(1, ref this.CLASSTYPE);
		NrTSingleton<NrCharKindInfoManager>.Instance.SetClassTypeCodeInfo(this.CHARCODE, this.CLASSTYPE);
	}
}

public class CHARKIND_STATINFO : CHARKIND_PART
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
	}
}

public class CHARKIND_MONSTERINFO : CHARKIND_PART
{
	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
	}
}

public class CHARKIND_MONSTATINFO : CHARKIND_PART
{
	public long HP;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
		row.GetColumn(2, ref this.HP);
	}
}

/// <summary>Grade data of a soldier kind: grade and its highest level.</summary>
public class BASE_SOLGRADEINFO : CHARKIND_PART
{
	public byte GRADE;

	public short MAXLEVEL;

	public override string GetKeyValue()
	{
		return this.CHARCODE + "_" + this.GRADE;
	}

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CHARCODE);
		row.GetColumn(1, ref this.GRADE);
		row.GetColumn(2, out this.MAXLEVEL);
	}
}
