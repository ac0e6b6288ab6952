/*
 * Declares three mission requests, each keyed by an int mission unique; the reward request adds a
 * one-byte mission type.
 */
namespace PROTOCOL.GAME
{
	public struct GS_MISSION_COMPLETE_REQ
	{
		public int i32MissionUnique;
	}

	public struct GS_MISSION_REWARD_GET_REQ
	{
		public int i32MissionUnique;
		public byte i8MissionType;
	}

	public struct GS_MISSION_SET_REQ
	{
		public int i32MissionUnique;
	}
}
