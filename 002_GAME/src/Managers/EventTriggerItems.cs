using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state condition of an event trigger: asked when the trigger is evaluated.
/// </summary>
public abstract class EventTriggerItem_StateCondition : MonoBehaviour
{
	public abstract bool IsVaildValue();

	public abstract bool Verify();

	public abstract string GetComment();
}

/// <summary>
/// Joins two state conditions (AND, OR) or marks a bracket; a missing operand is left out.
/// </summary>
public abstract class EventTriggerItem_StateConditionOperation : EventTriggerItem_StateCondition
{
	public EventTriggerItem_StateCondition lItem = null;
	public EventTriggerItem_StateCondition rItem = null;

	public EventTriggerItem_StateConditionOperation()
	{
	}

	public override bool IsVaildValue()
	{
		if (lItem != null && !lItem.IsVaildValue())
		{
			return false;
		}
		if (rItem != null && !rItem.IsVaildValue())
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// An event condition of an event trigger: registers on an EventConditionHandler event and sets
/// Verify once the event it waits for came.
/// </summary>
public abstract class EventTriggerItem_EventCondition : MonoBehaviour
{
	public bool Verify = false;

	public abstract void RegisterEvent();

	public abstract void CleanEvent();

	public abstract bool IsVaildValue();

	public abstract void IsVerify(object sender, EventArgs e);

	public abstract string GetComment();
}

/// <summary>
/// What an event trigger does once its conditions hold.
/// </summary>
public abstract class EventTriggerItem_Behavior : MonoBehaviour
{
	/// <summary>Set when Excute has run.</summary>
	public bool m_Excute = false;

	public abstract void Init();

	public abstract bool IsVaildValue();

	public abstract bool Excute();

	public abstract bool IsPopNext();

	public abstract string GetComment();

	public abstract void Draw();

	public abstract Behavior._BEHAVIORTYPE GetBehaviorType();

	public abstract float ExcuteTiemSecond();
}

/// <summary>
/// Put on an effect that a challenge-quest step waits for: when the effect object goes away the
/// step is told through the close-UI event.
/// </summary>
public class EventTrigger_EndEffect : MonoBehaviour
{
	private void OnDestroy()
	{
		NrTSingleton<EventConditionHandler>.Instance.CloseUI.OnTrigger();
	}
}

public static class EventTriggerGameHelper
{
	public static bool IsChallengeComplete(int iChallengeUnique, int iChallengeType)
	{
		return NrTSingleton<ChallengeManager>.Instance.IsChallengeQuestComplete((ChallengeManager.eCHALLENGECODE)iChallengeUnique, (ChallengeManager.TYPE)iChallengeType);
	}
}

/// <summary>
/// The event-trigger table of the game (loaded by EventTriggerGameTriggerInfoLoader) and the
/// last trigger that was completed.
/// </summary>
public class EventTriggerGameTriggerInfo
{
	private static EventTriggerGameTriggerInfo s_Instance = null;

	public static EventTriggerGameTriggerInfo Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new EventTriggerGameTriggerInfo();
			}
			return s_Instance;
		}
	}

	public string LastCompleteTrigger = string.Empty;

	public void Clear()
	{
		LastCompleteTrigger = string.Empty;
	}

	/// <summary>Called once the table file was read.</summary>
	public void Load()
	{
	}
}

/// <summary>
/// The challenge-quest triggers of the current map: ShowChallengeTrigger turns a trigger object
/// on, the Hide calls turn the shown ones (or one by name) off again.
/// </summary>
public class EventTriggerMapManager
{
	private static EventTriggerMapManager s_Instance = null;

	public static EventTriggerMapManager Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new EventTriggerMapManager();
			}
			return s_Instance;
		}
	}

	/// <summary>Name of the challenge trigger shown last.</summary>
	public string ShowChallenge = string.Empty;

	private List<string> m_lstShownTrigger = new List<string>();

	public void ShowChallengeTrigger(string strTriggerName)
	{
		if (string.IsNullOrEmpty(strTriggerName))
		{
			return;
		}
		ShowChallenge = strTriggerName;
		if (!m_lstShownTrigger.Contains(strTriggerName))
		{
			m_lstShownTrigger.Add(strTriggerName);
		}
		GameObject goTrigger = GameObject.Find(strTriggerName);
		if (goTrigger != null)
		{
			goTrigger.SetActive(true);
		}
	}

	public void HideChallengeTriger()
	{
		foreach (string strTriggerName in m_lstShownTrigger)
		{
			SetTriggerOff(strTriggerName);
		}
		m_lstShownTrigger.Clear();
	}

	public void HideChallengeTriger(string strTriggerName)
	{
		m_lstShownTrigger.Remove(strTriggerName);
		SetTriggerOff(strTriggerName);
	}

	private void SetTriggerOff(string strTriggerName)
	{
		GameObject goTrigger = GameObject.Find(strTriggerName);
		if (goTrigger != null)
		{
			goTrigger.SetActive(false);
		}
	}
}
