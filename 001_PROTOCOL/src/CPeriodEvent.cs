/*
 * Holds one period event's settings, copied from a PERIOD_EVENT_INFO record, and exposes them
 * through getters. The three virtual reward hooks return neutral results: NONE, no action and
 * false. So a plain instance offers no claimable reward and filters out no content, and a derived
 * class overrides them for event-specific checks. Text keys are kept as decimal strings so they
 * can be passed straight to text lookups that take string keys.
 */
using GAME;
using PROTOCOL;
using System;

public class CPeriodEvent
{
	// 이벤트 정보
	private byte	m_i8Type = 0;					// 이벤트 타입
	private long	m_i64StartTime = 0;				// 이벤트 시작 시간
	private long	m_i64EndTime = 0;				// 이벤트 종료 시간

	private byte	m_i8InitType = 0;				// 초기화 타입
	private string	m_strContextTextKey = string.Empty;		// 내용 텍스트
	private string	m_strExplainTextKey = string.Empty;		// 설명 텍스트
	private string	m_strEventNameKey = string.Empty;		// 이벤트 명 텍스트

	public CPeriodEvent()
	{
		Init();
	}

	private void Init()
	{
		m_i8Type = 0;
		m_i64StartTime = 0;
		m_i64EndTime = 0;

		m_i8InitType = 0;
		m_strContextTextKey = string.Empty;
		m_strExplainTextKey = string.Empty;
		m_strEventNameKey = string.Empty;
	}

	// 이벤트 정보 세팅 ///////////////
	public void SetEventInfo(PERIOD_EVENT_INFO _PEventInfo)
	{
		m_i8Type = _PEventInfo.i8Type;
		m_i64StartTime = _PEventInfo.i64StartTime;
		m_i64EndTime = _PEventInfo.i64EndTime;

		// The record's schedule field is stored as the init type, which GetInitType later casts to
		// ePERIOD_EVENT_INIT_TYPE.
		m_i8InitType = _PEventInfo.i8Schedule;
		// Numeric keys become their decimal text, e.g. 1234 becomes "1234".
		m_strContextTextKey = Convert.ToString(_PEventInfo.i32ContextTextKey);
		m_strExplainTextKey = Convert.ToString(_PEventInfo.i32ExplainTextKey);
		m_strEventNameKey = Convert.ToString(_PEventInfo.i32EventNameKey);
	}
	///////////////////////////////////

	// 이벤트 정보 반환 ///////////////
	public byte GetEventType()
	{
		return m_i8Type;
	}

	public long GetStartTime()
	{
		return m_i64StartTime;
	}

	public long GetEndTime()
	{
		return m_i64EndTime;
	}

	public ePERIOD_EVENT_INIT_TYPE GetInitType()
	{
		// Plain cast of the stored byte with no range check, so a byte with no named member still
		// comes back as an enum value.
		return (ePERIOD_EVENT_INIT_TYPE)m_i8InitType;
	}

	public string GetContextKey()
	{
		return m_strContextTextKey;
	}

	public string GetExplainKey()
	{
		return m_strExplainTextKey;
	}

	public string GetEventNameKey()
	{
		return m_strEventNameKey;
	}
	///////////////////////////////////

	public virtual ePERIOD_EVENT_REWARD_CHECK_TYPE CheckRewardGet(int i32RewardIdx, CPeriodEventUserData UserData)
	{
		return ePERIOD_EVENT_REWARD_CHECK_TYPE.NONE;
	}

	public virtual void CheckRewardContentMove(System.Object _Obj)
	{
	}

	public virtual bool CheckContentLimit(PERIOD_EVENT_TYPE eEventType, ePERIOD_EVENT_CHALLENGE_TYPE eEventParam1)
	{
		return false;
	}
}
