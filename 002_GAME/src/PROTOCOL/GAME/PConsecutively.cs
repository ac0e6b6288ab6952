/*
 * Consecutive attendance state as byte current and total counts, plus a reward ack with a result
 * and item values.
 */
namespace PROTOCOL.GAME
{
	public struct GS_CONSECUTIVELY_ATTENDACNE_ACK
	{
		public bool bGetReward;
		public byte i8CurrentNum;
		public byte i8RewardType;
		public byte i8TotalNum;
	}

	public struct GS_CONSECUTIVELY_ATTENDACNE_REWARD_ACK
	{
		public int i32Result;
		public bool bReward;
		public int i32RewardNum;
		public int i32RewardUnique;
	}
}
