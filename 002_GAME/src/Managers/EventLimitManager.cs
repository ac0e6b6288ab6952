using System.Collections.Generic;
using GAME;

/// <summary>
/// Time-limited event bonuses from the event-limit table: a percentage (150 = one and a half) in
/// force between two server times. 0 means no event; callers then use the normal value.
/// </summary>
public class EventLimitManager
{
	private class EventLimit
	{
		public float fProportion;
		public long i64StartTime;
		public long i64EndTime;
	}

	private Dictionary<eEVENTLIMIT, EventLimit> m_dicEvent = new Dictionary<eEVENTLIMIT, EventLimit>();

	private EventLimitManager()
	{
	}

	/// <summary>A row of the event-limit table: fProportion percent between two server times.</summary>
	public void SetEventLimit(eEVENTLIMIT eEvent, float fProportion, long i64StartTime, long i64EndTime)
	{
		EventLimit kEvent = new EventLimit();
		kEvent.fProportion = fProportion;
		kEvent.i64StartTime = i64StartTime;
		kEvent.i64EndTime = i64EndTime;
		m_dicEvent[eEvent] = kEvent;
	}

	public float GetEventPlayeTimeProportion(eEVENTLIMIT eEvent)
	{
		EventLimit kEvent;
		if (!m_dicEvent.TryGetValue(eEvent, out kEvent))
		{
			return 0f;
		}
		long i64Now = PROTOCOL.PublicMethod.GetCurTime();
		if (i64Now < kEvent.i64StartTime || kEvent.i64EndTime < i64Now)
		{
			return 0f;
		}
		return kEvent.fProportion;
	}
}
