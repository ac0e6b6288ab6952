/*
 * Declares guild war messages for applying or cancelling, checking war time, paged match and rank
 * lists, and reward collection. The paged replies carry the current page, the maximum page and a
 * record count. The reward reply returns gold, the resulting money and an ITEM.
 */
using GAME;

namespace PROTOCOL.GAME
{
	public struct GS_GUILDWAR_APPLY_ACK
	{
		public int i32Result;
		public bool bIsApply;
		public bool bIsCancelReservation;
		public bool bShowMessage;
	}

	public struct GS_GUILDWAR_APPLY_REQ
	{
		public bool bIsApply;
	}

	public struct GS_GUILDWAR_GUILDINFO_INIT_ACK
	{
	}

	public struct GS_GUILDWAR_INFO_ACK
	{
	}

	public struct GS_GUILDWAR_IS_WAR_TIME_ACK
	{
		public bool bIsWarTime;
	}

	public struct GS_GUILDWAR_MATCH_LIST_ACK
	{
		public short i16CurPage;
		public short i16MaxPage;
		public byte i8TimeState;
		public byte ui8Count;
	}

	public struct GS_GUILDWAR_RANKINFO_ACK
	{
		public bool bCanGetReward;
		public short i16CurPage;
		public short i16GuildDataCount;
		public short i16MaxPage;
	}

	public struct GS_GUILDWAR_REWARD_ACK
	{
		public int i32Result;
		public long CanGetRewardTime;
		public int i32RewardGold;
		public long i64CurMoney;
		public ITEM kRewarditem;
	}

	public struct GUILDWAR_MATCH_INFO
	{
	}

	public struct GUILDWAR_RANK_DATA
	{
	}

	public struct GS_GUILDWAR_REWARD_REQ
	{
	}
}
