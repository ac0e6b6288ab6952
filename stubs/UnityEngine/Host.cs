// Engine stand-in: the host's frame step (what the Unity player loop does each frame).
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		// The phone is on the web from the start.
		static EngineHost()
		{
			WebStandIn.Start();
		}

		/// <summary>One frame: time advances, what the device's UI thread was asked to run runs, then every live script gets Start (once), Update, its coroutine steps and LateUpdate; objects destroyed during the frame go at its end. An exception is logged and the next frame comes, as in Unity.</summary>
		public static void Frame(float deltaSeconds)
		{
			Time.Advance(deltaSeconds);
			try
			{
				AndroidJavaObject.RunUiThread();
				MonoBehaviour.RunFrame();
				Object.FlushDestroyed();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
