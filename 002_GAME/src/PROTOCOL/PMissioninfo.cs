/*
 * Mission info notifies: one carries the open count, week number, mission number, weekday and
 * weekday complete count; the other carries one mission's value, unique, type, weekday and reward
 * flag.
 */
namespace PROTOCOL
{
	public struct GS_MISSIONINFO_ALLSET_NFY
	{
		public byte i8MissionOpenCount;
		public byte i8MissionWeekNum;
		public byte i8Mission_Num;
		public byte i8WeekDay;
		public byte i8WeekDayCompleteCount;
	}

	public struct GS_MISSIONINFO_SET_NFY
	{
		public short i16MissionValue;
		public int i32MissionUnique;
		public byte i8MissionType;
		public byte i8WeekDay;
		public byte ui8GetReward;
	}
}
