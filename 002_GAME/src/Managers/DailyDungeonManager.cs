using System.Collections.Generic;
using PROTOCOL;

/// <summary>
/// The player's daily (day-of-week) dungeons as the server last sent them, one entry per day,
/// and the day the lobby shows. Each day's dungeon is open on that weekday (server time).
/// </summary>
public class DailyDungeonManager
{
	private Dictionary<int, DAILYDUNGEON_INFO> m_dicDailyDungeon = new Dictionary<int, DAILYDUNGEON_INFO>();

	/// <summary>-1 until the lobby asked the server for the dungeon data.</summary>
	private sbyte m_i8DayOfWeek = -1;

	private DailyDungeonManager()
	{
	}

	public void ClearDailyDungeon()
	{
		m_dicDailyDungeon.Clear();
	}

	/// <summary>Stores the entry of its day, replacing what was stored for that day.</summary>
	public void AddDailyDungeonInfo(DAILYDUNGEON_INFO kInfo)
	{
		m_dicDailyDungeon[kInfo.m_i32DayOfWeek] = kInfo;
	}

	public DAILYDUNGEON_INFO GetDailyDungeonInfo(int iDayOfWeek)
	{
		DAILYDUNGEON_INFO kInfo = null;
		m_dicDailyDungeon.TryGetValue(iDayOfWeek, out kInfo);
		return kInfo;
	}

	public Dictionary<int, DAILYDUNGEON_INFO> GetTotalDailyDungeonInfo()
	{
		return m_dicDailyDungeon;
	}

	public sbyte GetDayOfWeek()
	{
		return m_i8DayOfWeek;
	}

	public void SetDayOfWeek(sbyte i8DayOfWeek)
	{
		m_i8DayOfWeek = i8DayOfWeek;
	}

	/// <summary>Today's weekday by server time, Sunday 0 to Saturday 6.</summary>
	public int GetCurrWeekofDay()
	{
		return (int)PublicMethod.GetDueDate(PublicMethod.GetCurTime()).DayOfWeek;
	}

	public bool IsOpenDailyDungeon(sbyte i8Day)
	{
		return i8Day == GetCurrWeekofDay();
	}

	/// <summary>Resets used on the shown day's dungeon.</summary>
	public long GetResetCount()
	{
		DAILYDUNGEON_INFO kInfo = GetDailyDungeonInfo(m_i8DayOfWeek);
		return (kInfo == null) ? 0 : kInfo.m_i32ResetCount;
	}
}
