// Engine stand-in: the host's frame step (what the Unity player loop does each frame).
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>One frame: time advances, then every live script gets Start (once), Update, its coroutine steps and LateUpdate; objects destroyed during the frame go at its end. An exception is logged and the next frame comes, as in Unity.</summary>
		public static void Frame(float deltaSeconds)
		{
			Time.Advance(deltaSeconds);
			try
			{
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
