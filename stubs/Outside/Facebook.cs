// Stands in for the Facebook SDK and the game's wrapper around it (NmFacebookManager,
// AppEventsConstants). There is no Facebook here: no one is signed in, invites go nowhere and app
// events are dropped; the flags the game sets are kept.
using System.Collections.Generic;
using UnityEngine;

public static class AppEventsConstants
{
	public const string EVENT_NAME_ACHIEVED_LEVEL = "fb_mobile_level_achieved";
	public const string EVENT_NAME_ADDED_PAYMENT_INFO = "fb_mobile_add_payment_info";
	public const string EVENT_NAME_COMPLETED_TUTORIAL = "fb_mobile_tutorial_completion";
	public const string EVENT_NAME_PURCHASED = "fb_mobile_purchase";
	public const string EVENT_PARAM_CONTENT_ID = "fb_content_id";
	public const string EVENT_PARAM_CONTENT_TYPE = "fb_content_type";
	public const string EVENT_PARAM_CURRENCY = "fb_currency";
	public const string EVENT_PARAM_LEVEL = "fb_level";
	public const string EVENT_PARAM_NUM_ITEMS = "fb_num_items";
	public const string EVENT_PARAM_PAYMENT_INFO_AVAILABLE = "fb_payment_info_available";
	public const string EVENT_PARAM_SUCCESS = "fb_success";
	public const string EVENT_PARAM_VALUE_YES = "1";
}

public class NmFacebookManager : MonoBehaviour
{
	private static NmFacebookManager s_kInstance;

	private bool m_bFacebookActive;
	private bool m_bWorldConnect;

	/// <summary>Created on first use and kept across scene loads.</summary>
	public static NmFacebookManager instance
	{
		get
		{
			if (s_kInstance == null)
			{
				GameObject kGo = new GameObject("NmFacebookManager");
				Object.DontDestroyOnLoad(kGo);
				s_kInstance = kGo.AddComponent<NmFacebookManager>();
			}
			return s_kInstance;
		}
	}

	/// <summary>Whether the account may use Facebook (set from the server's link state).</summary>
	public bool FacebookActive
	{
		get { return m_bFacebookActive; }
		set { m_bFacebookActive = value; }
	}

	/// <summary>Set once the player has entered the world.</summary>
	public bool WorldConnect
	{
		get { return m_bWorldConnect; }
		set { m_bWorldConnect = value; }
	}

	public void Logout()
	{
	}

	public void InviteUser()
	{
	}

	/// <summary>Links the guest account to Facebook; without a Facebook sign-in nothing is linked.</summary>
	public void SyncGestID()
	{
	}

	public void LogEvent(string logEvent, Dictionary<string, object> parameters)
	{
	}

	public void LogEvent(string logEvent, float valueToSum, Dictionary<string, object> parameters)
	{
	}
}
