/*
 * Raises QuestClose with the shared Value as arguments. Callers set the quest unique through Set
 * before OnTrigger, and it starts as an empty string.
 */
using System;

public class EventHandler_QuestClose
{
	public event EventHandler QuestClose;
	public EventArgs_QuestClose Value = new EventArgs_QuestClose();

	public void OnTrigger()
	{
		if(QuestClose != null)
		{
			QuestClose(this, Value);
		}
	}
}

public class EventArgs_QuestClose : EventArgs
{
	public string m_QuestUnique = string.Empty;

	public EventArgs_QuestClose()
	{
	}

	public void Set(string QuestUnique)
	{
		m_QuestUnique = QuestUnique;
	}
}
