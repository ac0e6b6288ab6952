/*
 * Quest completion notices with a byte quest count and refresh value, a load request with a long
 * status, and a group update.
 */
namespace PROTOCOL.GAME
{
	public class GS_COMPLETED_QUEST_NFY
	{
		public byte i8QuestCount;
		public int nRefresh;
	}

	public class GS_COMPLETED_QUEST_SINGLE_NFY
	{
		public byte i8QuestCount;
		public int nRefresh;
	}

	public struct GS_LOAD_COMPLETED_REQ
	{
		public long Status;
	}

	public class GS_UPDATE_COMPLETED_QUEST_NFY
	{
		public byte byCompleteQuest;
		public int i32QuesGroupUnique;
	}
}
