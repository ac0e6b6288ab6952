using TsLibs;

/// <summary>Evolving an item: the item, what it becomes and the skill level it loses.</summary>
public class ITEMEVOLUTION : NrTableData
{
	public int nItemUnique;

	public int nItemSkillPenalty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.nItemUnique);
		row.GetColumn(2, out this.nItemSkillPenalty);
	}
}

/// <summary>Raising an item skill to a level: two materials, gold, protection item and failure rate (%).</summary>
public class ITEMSKILLREINFORCE : NrTableData
{
	public const int MAX_NEED_ITEM = 2;

	public int nSkillLevel;

	public int[] nNeedItem_Unique = new int[MAX_NEED_ITEM];

	public int[] nNeedItem_num = new int[MAX_NEED_ITEM];

	public int nNeedGold;

	public int nProtectitem_Unique;

	public int nProtectitem_num;

	public int nFailrate;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.nSkillLevel);
		for (int j = 0; j < MAX_NEED_ITEM; j++)
		{
			row.GetColumn(i++, out this.nNeedItem_Unique[j]);
			row.GetColumn(i++, out this.nNeedItem_num[j]);
		}
		row.GetColumn(i++, out this.nNeedGold);
		row.GetColumn(i++, out this.nProtectitem_Unique);
		row.GetColumn(i++, out this.nProtectitem_num);
		row.GetColumn(i++, out this.nFailrate);
	}
}

/// <summary>
/// An active item skill at a level of its group: the skill value. Higher levels are built from the
/// level below (Set) plus the row's increase (Add).
/// </summary>
public class ACTIVESKILLREINFORCE : NrTableData
{
	public int nGroupUnique;

	public int nItemSkillLevel;

	public int nSkillValue;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.nGroupUnique);
		row.GetColumn(1, out this.nItemSkillLevel);
		row.GetColumn(2, out this.nSkillValue);
	}

	public void Set(ACTIVESKILLREINFORCE kData)
	{
		this.nGroupUnique = kData.nGroupUnique;
		this.nItemSkillLevel = kData.nItemSkillLevel;
		this.nSkillValue = kData.nSkillValue;
	}

	public void Add(int i32SkillLevel, ACTIVESKILLREINFORCE kData)
	{
		this.nItemSkillLevel = i32SkillLevel;
		this.nSkillValue += kData.nSkillValue;
	}
}
