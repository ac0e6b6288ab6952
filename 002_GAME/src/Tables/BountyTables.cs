using TsLibs;

/// <summary>Monsters of a bounty eco: up to MAX_CHAR char codes; the table fills the kinds.</summary>
public class BountyEcoData : NrTableData
{
	public const int MAX_CHAR = 11;

	public short i16EcoUnique;

	public string[] strCharCode = new string[MAX_CHAR];

	public int[] i32CharKind = new int[MAX_CHAR];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i16EcoUnique);
		for (int j = 0; j < MAX_CHAR; j++)
		{
			row.GetColumn(i++, out this.strCharCode[j]);
		}
	}
}

/// <summary>A bounty hunt: its episode, title and the NPC that gives it.</summary>
public class BountyInfoData : NrTableData
{
	public short i16Unique;

	public short i16Episode;

	public int i32WeekTitleKey;

	public string strNPCCharCode = string.Empty;

	public int i32NPCCharKind;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i16Unique);
		row.GetColumn(1, out this.i16Episode);
		row.GetColumn(2, out this.i32WeekTitleKey);
		row.GetColumn(3, out this.strNPCCharCode);
	}
}

/// <summary>A page of the new bounty hunt: kind, page, monster, backgrounds and two reward items.</summary>
public class TABLE_NEWBOUNTY_INFO_DATA : NrTableData
{
	public const int MAX_REWARD = 2;

	public int i32Kind;

	public short i16Page;

	public int i32Title;

	public string strCharCode = string.Empty;

	public string strMonsterFaceBG = string.Empty;

	public string strWeekBG = string.Empty;

	public int[] i32RewardItemUnique = new int[MAX_REWARD];

	public int[] i32RewardItemNum = new int[MAX_REWARD];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32Kind);
		row.GetColumn(i++, out this.i16Page);
		row.GetColumn(i++, out this.i32Title);
		row.GetColumn(i++, out this.strCharCode);
		row.GetColumn(i++, out this.strMonsterFaceBG);
		row.GetColumn(i++, out this.strWeekBG);
		for (int j = 0; j < MAX_REWARD; j++)
		{
			row.GetColumn(i++, out this.i32RewardItemUnique[j]);
			row.GetColumn(i++, out this.i32RewardItemNum[j]);
		}
	}
}

/// <summary>Item cost of the n-th bounty reset.</summary>
public class TABLE_NEWBOUNTY_RESET_INFO_DATA : NrTableData
{
	public int i32Reset_Idx;

	public int i32NeedItemUnique;

	public int i32NeedItemNumCnt;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32Reset_Idx);
		row.GetColumn(1, out this.i32NeedItemUnique);
		row.GetColumn(2, out this.i32NeedItemNumCnt);
	}
}
