// Engine stand-in (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable): the Java side of the Android
// phone this client ships for. The activity (UnityPlayer.currentActivity) runs a runnable on its UI thread before the
// next frame; the permission plug-in (com.teldetec.permissioncheck.MainActivity) finds a permission missing until the
// game requests it, then the user grants it and the plug-in answers PermissionCheckManager.onRequestPermissionsResult
// with "AGREE" through UnitySendMessage. Other classes and methods answer the type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		private const string ACTIVITY = "com.teldetec.permissioncheck.MainActivity";

		private static readonly Queue<Action> s_UiThread = new Queue<Action>();

		private readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (m_ClassName == ACTIVITY && methodName == "checkSelfPermission")
			{
				return (T)(object)AndroidDevice.s_Granted.Contains((string)args[0]);
			}
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread")
			{
				s_UiThread.Enqueue(new Action((AndroidJavaRunnable)args[0]));
			}
			else if (m_ClassName == ACTIVITY && methodName == "requestPermissions")
			{
				AndroidDevice.s_Granted.Add((string)args[0]);
				s_UiThread.Enqueue(() => UnitySendMessage("PermissionCheckManager", "onRequestPermissionsResult", "AGREE"));
			}
		}

		public T GetStatic<T>(string fieldName)
		{
			if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject(ACTIVITY);
			}
			return default(T);
		}

		public void Dispose()
		{
		}

		/// <summary>What the Java side asked to run since the last frame (the host's frame step calls this first).</summary>
		internal static void RunUiThread()
		{
			while (s_UiThread.Count > 0)
			{
				s_UiThread.Dequeue()();
			}
		}

		/// <summary>As the player's UnitySendMessage: the message goes to the scripts of the named object.</summary>
		private static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null)
			{
				go.SendMessage(methodName, message);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	/// <summary>The phone's settings: the permissions the user has granted the game.</summary>
	public static class AndroidDevice
	{
		internal static readonly HashSet<string> s_Granted = new HashSet<string>();

		/// <summary>The user takes a permission back in the phone's settings (only a test's own call does).</summary>
		public static void Revoke(string permission)
		{
			s_Granted.Remove(permission);
		}
	}
}
