/*
 * Defines a server character-info request with a time-only flag and a character unique, and a
 * reply with the same flag plus two times and user, monster and NPC counts.
 */
namespace PROTOCOL.GAME
{
	public struct GS_SERVER_CHARINFO_ACK
	{
		public long i64RealTime;
		public long i64TotalTime;
		public bool bTimeOnly;
		public short i16CurUserCount;
		public short i16MaxUserCount;
		public short i16MonsterCount;
		public short i16NPCCount;
		public short i16UserCount;
	}

	public struct GS_SERVER_CHARINFO_REQ
	{
		public bool bTimeOnly;
		public int siCharUnique;
	}
}
