/*
 * Event layouts: event type records and notices, an event count, info and list requests and acks,
 * and a reward request keyed by event type. The record and the notice share most int fields. The
 * notice carries the banner as a byte, names the unique without the m_ prefix, and adds m_nMode.
 */
namespace PROTOCOL.GAME
{
	public struct GS_ADD_EVENT_TYPE
	{
		public int m_nEventType;
		public int m_nEventExplainText;
		public int m_nEventTitleText;
		public short m_i16NewEventUnique;
		public int m_nDay;
		public int m_nEndDurationTime;
		public int m_nEventBanner;
		public int m_nEventInfoWeek;
		public int m_nLeftEventTime;
		public int m_nMaxLimitCount;
		public int m_nMoveNPC;
		public int m_nPushNotice;
		public int m_nRewardCount;
		public int m_nStartTime;
		public int m_nWeek;
	}

	public struct GS_ADD_EVENT_TYPE_COUNT_NFY
	{
		/// <summary>
		/// Only a count; the events are not fields of this struct.
		/// </summary>
		public int i32EventCount;
	}

	public struct GS_ADD_EVENT_TYPE_NFY
	{
		public int m_nEventType;
		public int m_nEventExplainText;
		public int m_nEventTitleText;
		public int m_nEventInfoWeek;
		public short i16NewEventUnique;
		public byte i8EventBanner;
		public int m_nDay;
		public int m_nEndDurationTime;
		public int m_nLeftEventTime;
		public int m_nMaxLimitCount;
		public int m_nMode;
		public int m_nMoveNPC;
		public int m_nPushNotice;
		public int m_nRewardCount;
		public int m_nStartTime;
		public int m_nWeek;
	}

	public struct GS_GET_EVENT_INFO_ACK
	{
		public int m_nResult;
		public int m_nCount;
		public int m_nEventMode;
		public int m_nDay;
		public int m_nWeek;
	}

	public struct GS_GET_EVENT_INFO_REQ
	{
		public int m_nEventMode;
	}

	public struct GS_GET_EVENT_LIST_ACK
	{
		/// <summary>
		/// The event type is a plain int here, despite the m_e prefix.
		/// </summary>
		public int m_eEventType;
		public int m_nEndTime;
		public int m_nExplain;
		public int m_nLimitCount;
		public int m_nRewardCount;
		public int m_nStartTime;
		public int m_nTitleText;
	}

	public struct GS_GET_EVENT_REWARD_ACK
	{
		public int m_nResult;
	}

	public struct GS_GET_EVENT_REWARD_REQ
	{
		public int m_nEventType;
	}
}
