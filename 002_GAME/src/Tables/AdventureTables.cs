using TsLibs;

/// <summary>One adventure stage: quest, difficulty, order, costs and rewards (items picked by index).</summary>
public class ADVENTURE_INFO : NrTableData
{
	public const int MAX_REWARD_ITEM = 10;

	public int i32QuestUnique;

	public byte ui8Difficulty;

	public int i32Index;

	public int i32Sequence;

	public int i32NeedMoreale;

	public int i32WriteMonsterLv;

	public int i32RewardExp;

	public int i32AchExp;

	public int i32RewardGold;

	public int[] arrRewardItemUnique = new int[MAX_REWARD_ITEM];

	public int[] arrRewardItemNum = new int[MAX_REWARD_ITEM];

	/// <summary>Set by the table from the neighbouring rows.</summary>
	public int i32PrevQuestUnique;

	public int i32NextQuestUnique;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32QuestUnique);
		row.GetColumn(i++, ref this.ui8Difficulty);
		row.GetColumn(i++, out this.i32Index);
		row.GetColumn(i++, out this.i32Sequence);
		row.GetColumn(i++, out this.i32NeedMoreale);
		row.GetColumn(i++, out this.i32WriteMonsterLv);
		row.GetColumn(i++, out this.i32RewardExp);
		row.GetColumn(i++, out this.i32AchExp);
		row.GetColumn(i++, out this.i32RewardGold);
		for (int j = 0; j < MAX_REWARD_ITEM; j++)
		{
			row.GetColumn(i++, out this.arrRewardItemUnique[j]);
			row.GetColumn(i++, out this.arrRewardItemNum[j]);
		}
	}
}

/// <summary>Cost of the n-th hard-mode reset.</summary>
public class ADVENTURE_HARD_RESET_INFO : NrTableData
{
	public int i32ResetCount;

	public int i32NeedItemUnique;

	public int i32NeedItemCount;

	public int i32ChargeItemUnique;

	public int i32ChargeItemCount;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32ResetCount);
		row.GetColumn(1, out this.i32NeedItemUnique);
		row.GetColumn(2, out this.i32NeedItemCount);
		row.GetColumn(3, out this.i32ChargeItemUnique);
		row.GetColumn(4, out this.i32ChargeItemCount);
	}
}

/// <summary>Adventure points by achievement level.</summary>
public class ADVENTURE_MORALE : NrTableData
{
	public int i32AchivementLv;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32AchivementLv);
	}
}

/// <summary>Texture shown for a reward: item unique as text (or "GOLD") and the texture path.</summary>
public class ADVENTURE_REWARD_TEXTURE : NrTableData
{
	public string strUnique = string.Empty;

	public string strPath = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strUnique);
		row.GetColumn(1, out this.strPath);
	}
}

/// <summary>Reward for reaching a star count in a chapter and episode, up to three items.</summary>
public class ADVENTURE_STAR_REWARD : NrTableData
{
	public const int MAX_REWARD_ITEM = 3;

	public int i32IDX;

	public byte ui8Difficulty;

	public int i32Chapter;

	public int i32Episode;

	public int i32StarCount;

	public int[] arrRewardItemUnique = new int[MAX_REWARD_ITEM];

	public int[] arrRewardItemNum = new int[MAX_REWARD_ITEM];

	public int[] arrRewardItemHelpText = new int[MAX_REWARD_ITEM];

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32IDX);
		row.GetColumn(i++, ref this.ui8Difficulty);
		row.GetColumn(i++, out this.i32Chapter);
		row.GetColumn(i++, out this.i32Episode);
		row.GetColumn(i++, out this.i32StarCount);
		for (int j = 0; j < MAX_REWARD_ITEM; j++)
		{
			row.GetColumn(i++, out this.arrRewardItemUnique[j]);
			row.GetColumn(i++, out this.arrRewardItemNum[j]);
			row.GetColumn(i++, out this.arrRewardItemHelpText[j]);
		}
	}
}

/// <summary>
/// A quest group of an adventure (episode), by the adventure's index (its page), with the map, place and
/// monster it is fought at; kept in NrBaseTableManager.
/// </summary>
public class TableData_AdventureInfo : NrTableData
{
	public int i32Index;

	public int i32QuestGroupUnique;

	public int i32MapIndex;

	public int i32DestX;

	public int i32DestY;

	public string strMonsterCode = string.Empty;

	/// <summary>A quest group stands on one page only.</summary>
	public override string GetKeyValue()
	{
		return this.i32QuestGroupUnique.ToString();
	}

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.i32Index);
		row.GetColumn(i++, out this.i32QuestGroupUnique);
		row.GetColumn(i++, out this.i32MapIndex);
		row.GetColumn(i++, out this.i32DestX);
		row.GetColumn(i++, out this.i32DestY);
		row.GetColumn(i++, out this.strMonsterCode);
	}
}
