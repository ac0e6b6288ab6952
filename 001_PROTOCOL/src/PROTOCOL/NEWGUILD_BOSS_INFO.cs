/*
 * Plain record of public fields with no behavior; every field starts at zero.
 */
namespace PROTOCOL
{
	public class NEWGUILD_BOSS_INFO
	{
		public long i64GuildID;
		public short i16Floor;
		public byte byRoomState;
		public int i32GuildBossHP;
		public long i64ClearPersonID;
	}
}
