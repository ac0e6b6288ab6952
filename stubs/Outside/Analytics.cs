// Stands in for the analytics and ads SDKs the game reports to: TapjoyUnity (Tapjoy, ApiBindingAndroid),
// TalkingData (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency), omniata (OmniataComponent), MAT
// (MATEventManager), Adjust. There is no analytics service here: every event is dropped.
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void SetUserID(string userId)
		{
		}

		public static void SetUserLevel(int userLevel)
		{
		}

		public static void SetUserFriendCount(int friendCount)
		{
		}
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		/// <summary>Reports the install to the ad network.</summary>
		public static void Install()
		{
		}
	}
}

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
	}
}

public static class TDGAAccount
{
	public static void SetAccount(string accountId)
	{
	}

	public static void SetLevel(int level)
	{
	}

	public static void SetGameServer(string gameServer)
	{
	}
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeSuccess(string orderId)
	{
	}
}

namespace omniata
{
	public class OmniataComponent : MonoBehaviour
	{
		public void Track(string eventType, Dictionary<string, string> parameters)
		{
		}

		public void TrackLoad(Dictionary<string, string> parameters)
		{
		}
	}
}

/// <summary>Mobile app tracking: install, login, tutorial and purchase events.</summary>
public class MATEventManager
{
	private MATEventManager()
	{
	}

	public void Set_UserID(string userId)
	{
	}

	public void MeasureEvent(string eventName)
	{
	}

	public void Measure_Purchase(int mallIndex)
	{
	}

	public void TutorialComplete()
	{
	}
}

public static class Adjust
{
	public static void trackRevenue(double amountInCents)
	{
	}
}
