/*
 * Adventure quest message layouts, each keyed by a quest unique and a difficulty byte: a
 * hard-clear notice with play and reset counts, a reset-play-count request and answer, and a sweep
 * battle result.
 */
namespace PROTOCOL.GAME
{
	public class GS_ADVENTURE_HARD_CLEAR_SET_NFY
	{
		public int i32QuestUnique;
		public byte ui8Difficulty;
		public byte ui8PlayCount;
		public byte ui8ResetCount;
	}

	public class GS_ADVENTURE_RESET_PLAY_COUNT_ACK
	{
		public int i32Result;
		public int i32QuestUnique;
		public byte ui8Difficulty;
		public byte ui8ResetCount;

		/// <summary>
		/// Only SUCCESS, equal to 0, is named, and i32Result is an int, so a comparison needs a
		/// cast.
		/// </summary>
		public enum eRESULT
		{
			SUCCESS
		}
	}

	public struct GS_ADVENTURE_RESET_PLAY_COUNT_REQ
	{
		public bool bIsUseChargeItem;
		public int i32QuestUnique;
		public byte ui8Difficulty;
	}

	public struct GS_ADVENTURE_SWEEPBATTLE_RESULT_NFY
	{
		public byte i8Result;
		public int i32QuestUnique;
		public byte i8RewardCount;
		public byte i8SolCount;
		public byte ui8Difficulty;
		public byte ui8PlayCount;
		public byte i8SweepCount;
	}
}
