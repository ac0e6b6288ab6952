using System.Collections.Generic;

/// <summary>
/// Alarms waiting to be shown to the player: events that started (title and explanation text
/// keys) and soldiers that levelled up. They are shown on a level-up of the player and when the
/// lobby is entered.
/// </summary>
public class AlarmManager
{
	private class EventAlarm
	{
		public int iEventType;
		public int iTitleText;
		public int iExplainText;
	}

	private static AlarmManager s_Instance = null;

	private List<EventAlarm> m_lstEventAlarm = new List<EventAlarm>();
	private List<long> m_lstSolAlarm = new List<long>();

	public static AlarmManager GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new AlarmManager();
		}
		return s_Instance;
	}

	/// <summary>An event started; one alarm per event type.</summary>
	public void AddEventType(int iEventType, int iTitleText, int iExplainText)
	{
		if (m_lstEventAlarm.Exists(x => x.iEventType == iEventType))
		{
			return;
		}
		EventAlarm kAlarm = new EventAlarm();
		kAlarm.iEventType = iEventType;
		kAlarm.iTitleText = iTitleText;
		kAlarm.iExplainText = iExplainText;
		m_lstEventAlarm.Add(kAlarm);
	}

	public void AddSolAlarm(long i64SolID)
	{
		if (!m_lstSolAlarm.Contains(i64SolID))
		{
			m_lstSolAlarm.Add(i64SolID);
		}
	}

	/// <summary>Shows the event alarms (title, then explanation) and drops them.</summary>
	public void ShowLevelUpAlarm1()
	{
		NrTextMgr kText = NrTSingleton<NrTextMgr>.Instance;
		foreach (EventAlarm kAlarm in m_lstEventAlarm)
		{
			Main_UI_SystemMessage.ADDMessage(kText.GetTextFromInterface(kAlarm.iTitleText.ToString()) + " " + kText.GetTextFromInterface(kAlarm.iExplainText.ToString()));
		}
		m_lstEventAlarm.Clear();
	}

	/// <summary>Shows the soldiers that levelled up (name and new level) and drops them.</summary>
	public void ShowLevelUpAlarm3()
	{
		NrPersonInfoUser kPerson = NrTSingleton<NkCharManager>.Instance.GetCharPersonInfo(1);
		foreach (long i64SolID in m_lstSolAlarm)
		{
			NkSoldierInfo kSolInfo = (kPerson == null) ? null : kPerson.GetSoldierInfoFromSolID(i64SolID);
			if (kSolInfo == null)
			{
				continue;
			}
			Main_UI_SystemMessage.ADDMessage(string.Format("{0} Lv.{1}", kSolInfo.GetName(), kSolInfo.GetLevel()));
		}
		m_lstSolAlarm.Clear();
	}

	/// <summary>Entering the lobby: everything still waiting is shown.</summary>
	public void LevelUpAlarmUpdate()
	{
		ShowLevelUpAlarm1();
		ShowLevelUpAlarm3();
	}
}
