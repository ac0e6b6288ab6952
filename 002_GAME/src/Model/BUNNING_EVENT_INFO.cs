/*
 * Holds one row of a burning event table. SetData fills it from the row's columns in a fixed
 * order: the event's id and type, a start date and an end date, a week value, a start time and
 * duration, a level limit, text ids, an image, a reward type and an NPC value.
 */
using GAME;
using TsLibs;

/// <summary>
/// A burning (limited-time) event (table row): when it runs, for whom, its texts, and what the
/// event screen's buttons lead to.
/// </summary>
public class BUNNING_EVENT_INFO : NrTableData
{
	public short m_i16NewEventUnique;
	public eBUNNING_EVENT m_eEventType;
	public int m_nYear;
	public int m_nMonth;
	public int m_nDay;
	public int m_nEndYear;
	public int m_nEndMonth;
	public int m_nEndDay;
	public int m_nWeek;
	public int m_nStartTime;
	public int m_nDurationTime;
	public int m_nLimitLevel;
	public int m_nTitleText;
	public int m_nExplain;
	public string m_strSolTalkImg = string.Empty;
	public string m_strRewardType = string.Empty;
	public int m_MoveNPC;

	public override void SetData(TsDataReader.Row row)
	{
		// i goes up after each read, so each field takes the next column; adding or moving a read
		// shifts every field after it.
		int i = 0;
		int nEventType = 0;
		row.GetColumn(i++, out m_i16NewEventUnique);
		// The type column is read as an int and cast to eBUNNING_EVENT with no range check, so a
		// number the enum doesn't list is kept as it is.
		row.GetColumn(i++, out nEventType);
		m_eEventType = (eBUNNING_EVENT)nEventType;
		row.GetColumn(i++, out m_nYear);
		row.GetColumn(i++, out m_nMonth);
		row.GetColumn(i++, out m_nDay);
		row.GetColumn(i++, out m_nEndYear);
		row.GetColumn(i++, out m_nEndMonth);
		row.GetColumn(i++, out m_nEndDay);
		row.GetColumn(i++, out m_nWeek);
		row.GetColumn(i++, out m_nStartTime);
		row.GetColumn(i++, out m_nDurationTime);
		row.GetColumn(i++, out m_nLimitLevel);
		row.GetColumn(i++, out m_nTitleText);
		row.GetColumn(i++, out m_nExplain);
		row.GetColumn(i++, out m_strSolTalkImg);
		row.GetColumn(i++, out m_strRewardType);
		row.GetColumn(i++, out m_MoveNPC);
	}
}
