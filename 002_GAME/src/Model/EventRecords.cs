using GAME;
using TsLibs;

/// <summary>
/// An event as the event screen lists it (filled from the burning event table and the server's refresh data).
/// </summary>
public class EVENT_INFO
{
	public int m_nEventType;
	public short m_i16NewEventUnique;
	public int m_nStartTime;
	public int m_nLeftEventTime;
	public int m_nEndDurationTime;
	public int m_nEventInfoWeek;
	public int m_nMaxLimitCount;
	public int m_nRewardCount;
	public int m_nTitleText;
	public int m_nExplain;
}

/// <summary>
/// The server's current state of a burning event.
/// </summary>
public class BUNNING_EVENT_REFLASH_INFO
{
	public eBUNNING_EVENT m_eEventType;
	public int m_nStartTime;
	public int m_nEndTime;
	public int m_nLimitCount;
	public int m_nRewardCount;
	public int m_nTitleText;
	public int m_nExplain;
}

/// <summary>
/// One daily dungeon of the week and the own progress in it.
/// </summary>
public class DAILYDUNGEON_INFO
{
	public int m_i32DayOfWeek;
	public byte m_i8Diff;
	public byte m_i8Sequence;
	public int m_i32IsClear;
	public int m_i32ResetCount;
	public byte m_i8IsReward;
}

/// <summary>
/// The rewards of an event daily dungeon (a table row).
/// </summary>
public class EVENT_DAILY_DUNGEON_INFO : NrTableData
{
	public int i32RewardItemUnique;
	public int i32RewardItemNum;
	public int i32RewardItemUnique2;
	public int i32RewardItemNum2;

	public override void SetData(TsDataReader.Row row)
	{
		int i = 0;
		row.GetColumn(i++, out i32RewardItemUnique);
		row.GetColumn(i++, out i32RewardItemNum);
		row.GetColumn(i++, out i32RewardItemUnique2);
		row.GetColumn(i++, out i32RewardItemNum2);
	}
}
