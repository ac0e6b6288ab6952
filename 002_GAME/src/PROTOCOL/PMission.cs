/*
 * Mission records: open and all-open notifies, the complete and reward replies, an empty
 * week-reward reply, and the per-user mission state.
 */
namespace PROTOCOL
{
	public struct GS_MISSION_ALLOPEN_NFY
	{
		public byte i8MissionOpenCount;
	}

	public struct GS_MISSION_COMPLETE_ACK
	{
		public int i32Result;
		public int i32AfterItemCount;
		public int i32ItemUnique;
	}

	public struct GS_MISSION_OPEN_NFY
	{
		public long i64MissionEndTime;
		public byte i8MissionOpen;
		public byte i8MissionType;
	}

	public struct GS_MISSION_REWARD_GET_ACK
	{
		public int i32Result;
		public int i32MissionUnique;
		/// <summary>
		/// The reward reply names the finished mission and the new one, together with the weekday
		/// complete count.
		/// </summary>
		public int i32NewMissionUnique;
		public byte i8WeekDayCompleteCount;
		public byte ui8GetReward;
	}

	public struct GS_MISSION_WEEK_REWARD_ACK
	{
	}

	/// <summary>
	/// Mission_Open has the same fields as GS_MISSION_OPEN_NFY, but is a class.
	/// </summary>
	public class Mission_Open
	{
		public long i64MissionEndTime;
		public byte i8MissionOpen;
		public byte i8MissionType;
	}

	public struct Mission_UserInfo
	{
		public short i16MissionValue;
		public int i32MissionUnique;
		public byte i8GetReward;
		public byte i8MissionType;
	}
}
