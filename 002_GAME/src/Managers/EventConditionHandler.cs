using System;

/// <summary>
/// The events that event-trigger conditions listen to. Screens raise them (a button was clicked,
/// a dialog closed, an NPC name opened...), conditions register on them.
/// </summary>
public class EventConditionHandler
{
	public EventHandler_ButtonClick ButtonClick = new EventHandler_ButtonClick();
	public EventHandler_CloseUI CloseUI = new EventHandler_CloseUI();
	public EventHandler_NPCNameOpen NpcNameOpen = new EventHandler_NPCNameOpen();
	public EventHandler_OpenUIByChallenge OpenUIByChallenge = new EventHandler_OpenUIByChallenge();
	public EventHandler_OpenUIByMission OpenUIByMission = new EventHandler_OpenUIByMission();

	private EventConditionHandler()
	{
	}
}

public class EventHandler_ButtonClick
{
	public event EventHandler ButtonClick;
	/// <summary>
	/// One args object is reused, so call Value.Set with the form and control names before OnTrigger.
	/// </summary>
	public EventArgs_ButtonClick Value = new EventArgs_ButtonClick();

	public void OnTrigger()
	{
		if (ButtonClick != null)
		{
			ButtonClick(this, Value);
		}
	}
}

public class EventArgs_ButtonClick : EventArgs
{
	public EventArgs_ButtonClick()
	{
	}

	public void Set(string formName, string controlName)
	{
	}
}

public class EventHandler_CloseUI
{
	public event EventHandler CloseUI;

	public void OnTrigger()
	{
		if (CloseUI != null)
		{
			CloseUI(this, null);
		}
	}
}
