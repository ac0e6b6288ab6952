/*
 * Current money, quest and event messages; the quest info packet is a class whose 33-char quest
 * unique is allocated at construction.
 */
using System.Runtime.InteropServices;

namespace PROTOCOL.GAME
{
	public struct GS_CURRENT_MONEY_NFY
	{
		public int i32Result;
		public byte i8CreateType;
		public long i64CurrnetMoney;
	}

	public class GS_CURRENT_QUEST_NFY
	{
		public byte i8QuestCount;
	}

	public struct GS_GET_CURRENT_EVENT_LIST_ACK
	{
		public short m_i16NewEventUnique;
		public int m_nEndEventTime;
		public int m_nEventBanner;
		public int m_nEventInfoWeek;
		public int m_nEventType;
		public int m_nExplain;
		public int m_nLeftEventTime;
		public int m_nMaxLimitCount;
		public int m_nMoveNPC;
		public int m_nRewardCount;
		public int m_nStartTime;
		public int m_nTitleText;
	}

	public class USER_CURRENT_QUEST_INFO_PACKET
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
		public char[] strQuestUnique = new char[33];
	}
}
