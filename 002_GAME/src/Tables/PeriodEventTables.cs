using TsLibs;

/// <summary>A period event by its type.</summary>
public class PERIOD_EVENT_DATA : NrTableData
{
	public byte m_i8Type;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, ref this.m_i8Type);
	}
}

/// <summary>A reward step of a period event: condition parameters, list text and up to three items.</summary>
public class PERIOD_EVENT_REWARD_DATA : NrTableData
{
	public const int MAX_REWARD_ITEM = 3;

	public byte m_i8Type;

	public byte m_i8index;

	public int m_i32Param1;

	public int m_i32Param2;

	public string m_strListTextKey = string.Empty;

	public int[] m_i32ItemUnique = new int[MAX_REWARD_ITEM];

	public int[] m_i32ItemNum = new int[MAX_REWARD_ITEM];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, ref this.m_i8Type);
		row.GetColumn(i++, ref this.m_i8index);
		row.GetColumn(i++, out this.m_i32Param1);
		row.GetColumn(i++, out this.m_i32Param2);
		row.GetColumn(i++, out this.m_strListTextKey);
		for (int j = 0; j < MAX_REWARD_ITEM; j++)
		{
			row.GetColumn(i++, out this.m_i32ItemUnique[j]);
			row.GetColumn(i++, out this.m_i32ItemNum[j]);
		}
	}
}
