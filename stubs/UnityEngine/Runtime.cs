// Engine stand-in (UnityEngine.Time, Debug, Application, Screen, SystemInfo, Input, KeyCode): the runtime services.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		private static float s_Time;
		private static float s_DeltaTime;
		private static int s_FrameCount;
		private static float s_TimeScale = 1f;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float realtimeSinceStartup { get { return s_Time; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		/// <summary>The host's frame step: time advances by the frame's seconds.</summary>
		internal static void Advance(float seconds)
		{
			s_DeltaTime = seconds;
			s_Time += seconds;
			s_FrameCount++;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("[Exception] " + exception);
		}
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		private static string s_PersistentDataPath;

		/// <summary>Stand-in: a folder under the working directory (tests may point it elsewhere).</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					s_PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				}
				Directory.CreateDirectory(s_PersistentDataPath);
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory; }
		}

		/// <summary>The device this client ships for: an Android phone.</summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}

		/// <summary>Set when the game asks to quit; the host ends its loop.</summary>
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "StandIn"; } }
		public static string operatingSystem { get { return "Android OS 7.1.2 / API-25"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 4096; } }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		B = 98,
		LeftShift = 304
	}

	/// <summary>Stand-in input: nothing is pressed; the mouse rests at the origin.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
