/*
 * Statistics messages for battle character kinds and ranks, new guilds, raid rankings, fight power
 * and cash purchases. The requests carry only filters, such as a room type, a raid type or a guild
 * flag. The acks carry totals and counts.
 */
namespace PROTOCOL.GAME
{
	public struct GS_BATTLE_CHARKIND_STATISTICS_REQ
	{
		public int i32BattleRoomType;
		/// <summary>
		/// bIsHardCore is a byte rather than a bool, but both take one byte, so this request body
		/// is 5 bytes.
		/// </summary>
		public byte bIsHardCore;
	}

	public struct GS_BATTLE_CHARKIND_STATISTICS_ACK
	{
		public int i32BattleRoomType;
		public long i64TotalUseCount;
		public int i32Count;
	}

	public struct GS_BATTLE_RANK_STATISTICS_REQ
	{
		public int i32BattleRoomType;
	}

	public struct GS_NEWGUILD_STATISTICS_LIST_REQ
	{
		public bool bIsWarGuild;
	}

	public struct GS_MYTHRAID_ALL_RANKINFO_REQ
	{
		public byte i8RaidType;
		public bool bIsParty;
	}

	public struct GS_MYTHRAID_ALL_RANKINFO_ACK
	{
		public int i32Count;
	}

	public struct GS_STATISTICS_FIGHTPOWER_INFO_REQ
	{
	}

	public struct GS_STATISTICS_FIGHTPOWER_INFO_ACK
	{
		public int i32Count;
	}

	public struct GS_STATISTICS_PURCHASEINCASH_INFO_REQ
	{
	}

	public struct GS_STATISTICS_PURCHASEINCASH_INFO_ACK
	{
		public int i32Count;
	}
}
