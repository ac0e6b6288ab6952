/*
 * TIMEDUNGEON records: one dungeon's open state with the time left, and its play count and last
 * level played.
 */
namespace PROTOCOL
{
	public class TIMEDUNGEON_OPENINFO
	{
		public byte i8TimeDungeonUnique;
		public byte i8TimeDungeonState;
		public long i64TimeDungeonLeftTime;
	}

	public class TIMEDUNGEON_PLAYINFO
	{
		public byte i8TimeDungeonUnique;
		public byte i8TimeDungeonPlayCount;
		public byte i8LastTimeDungeonLevel;
	}
}
