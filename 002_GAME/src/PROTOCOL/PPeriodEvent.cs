/*
 * Period event records: an event's type, text keys, start and end times and schedule, and per-user
 * data and reward entries keyed by event type.
 */
namespace PROTOCOL
{
	public struct PERIOD_EVENT_INFO
	{
		public byte i8Type;
		public int i32ContextTextKey;
		public int i32EventNameKey;
		public int i32ExplainTextKey;
		public long i64EndTime;
		public long i64StartTime;
		public byte i8Schedule;
	}

	public class PERIOD_EVENT_USER_DATA
	{
		public int i32ParamValue;
		public int i32EventType;
		public int i32ParamType;
	}

	public class PERIOD_EVENT_USER_REWARD_DATA
	{
		public int i32EventType;
		public int i32RewardType;
	}
}
