/*
 * Message layouts for the renewed challenge feature. They cover byte counts per category,
 * automatic and manual reward results, a clear notice, and a reward request naming a challenge by
 * short unique and value.
 */
namespace PROTOCOL.GAME
{
	public struct GS_CHALLENGE_RENEW_ALLNFY
	{
		/// <summary>
		/// Each of the ten counts is one byte, so a category can report at most 255.
		/// </summary>
		public byte i8Continue_Count;
		public byte i8Daily_Count;
		public byte i8Event_Count;
		public byte i8Google_Count;
		public byte i8Guide_Count;
		public byte i8Monthly_Count;
		public byte i8PopupDaily_Count;
		public byte i8PopupPeriod_Count;
		public byte i8Recommend_Count;
		public byte i8Weeky_Count;
	}

	public struct GS_CHALLENGE_RENEW_AUTOREWARD_NFY
	{
		public int i32Result;
		public int i32ItemNum;
		public int i32ItemUnique;
		public int i32SubItemNum;
		public int i32SubItemUnique;
		public short i16ChallengeUnique;
		public short i16Challenge_value;
		public int i32MailType;
		public int i32SubMailType;
		public byte i8Challange_Type;
		public byte i8Challenge_Reward;
	}

	public struct GS_CHALLENGE_RENEW_CLEAR_NFY
	{
		public byte i8Challange_Type;
	}

	public struct GS_CHALLENGE_RENEW_NFY
	{
		public int i32Result;
		public byte i8Challenge_Type;
		public short i16ChallengeUnique;
		public short i16ChallengeValue;
		public byte ui8GetReward;
	}

	public struct GS_CHALLENGE_RENEW_RECOMMAND_ACK
	{
		public int i32Result;
	}

	public struct GS_CHALLENGE_RENEW_REWARD_ACK
	{
		public int i32Result;
		public byte i8Challenge_Type;
		public short i16ChallengeUnique;
		public int i32ItemNum;
		public int i32ItemUnique;
		public byte i8Challenge_Reward;
		/// <summary>
		/// Unlike the other fields here, this point total is a 64-bit long.
		/// </summary>
		public long i64RewardACPoint;
	}

	public struct GS_CHALLENGE_RENEW_REWARD_REQ
	{
		/// <summary>
		/// The request pairs the challenge's short unique with its value; the reward ack returns
		/// the unique but not the value.
		/// </summary>
		public short i16ChallengeUnique;
		public short i16ChallengeVaule;
	}
}
