using TsLibs;

/// <summary>A quest: who gives it, where, how it ends and what is told on completion.</summary>
public class QUEST_COMMON : NrTableData
{
	public string strQuestUnique = string.Empty;

	public string strTextKey = string.Empty;

	public string GiveQuestCharCode = string.Empty;

	public int i32QuestCharKind;

	public int iCastleUnique;

	public int i32EndType;

	public long i64EndTypeVal;

	public string szTellCompleteKey = string.Empty;

	public bool bTellCompleteType;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out this.strQuestUnique);
		row.GetColumn(i++, out this.strTextKey);
		row.GetColumn(i++, out this.GiveQuestCharCode);
		row.GetColumn(i++, out this.i32QuestCharKind);
		row.GetColumn(i++, out this.iCastleUnique);
		row.GetColumn(i++, out this.i32EndType);
		row.GetColumn(i++, ref this.i64EndTypeVal);
		row.GetColumn(i++, out this.szTellCompleteKey);
		row.GetColumn(i++, out this.bTellCompleteType);
	}
}

/// <summary>A quest group: chapter, page and title.</summary>
public class QUEST_GROUP_INFO : NrTableData
{
	public int m_i32QuestGroupUniuque;

	public int m_i32ChapterUnique;

	public short m_i16Page;

	public string m_strGroupTitleKey = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.m_i32QuestGroupUniuque);
		row.GetColumn(1, out this.m_i32ChapterUnique);
		row.GetColumn(2, out this.m_i16Page);
		row.GetColumn(3, out this.m_strGroupTitleKey);
	}
}

/// <summary>Reward for clearing a quest group.</summary>
public class QUEST_GROUP_REWARD_TEMP : NrTableData
{
	public int i32GroupUnique;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.i32GroupUnique);
	}
}

/// <summary>A quest an NPC gives; the table fills the NPC's kind from its code.</summary>
public class NPC_QUEST_MATCH : NrTableData
{
	public string CharCode = string.Empty;

	public int NNPCID;

	public string strQuestUnique = string.Empty;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.CharCode);
		row.GetColumn(1, out this.strQuestUnique);
	}
}

/// <summary>Reward of a quest: money, experience and an item.</summary>
public class QEUST_REWARD_ITEM : NrTableData
{
	public string strQuestUnique = string.Empty;

	public long i64RewardMoney;

	public long i64RewardExp;

	public override void SetData(TsDataReader.Row row)
	{
		row.GetColumn(0, out this.strQuestUnique);
		row.GetColumn(1, ref this.i64RewardMoney);
		row.GetColumn(2, ref this.i64RewardExp);
	}
}
