// Engine stand-in (UnityEngine.WWW, Caching, Social, AndroidJavaClass/Object/Runnable): web, cache, social and device bridges; no network or device here.
using System;

namespace UnityEngine
{
	/// <summary>A finished request that fetched nothing: error says so, text is empty.</summary>
	public class WWW : IDisposable
	{
		private readonly string m_Url;

		public WWW(string url)
		{
			m_Url = url;
		}

		public string error { get { return "no network in the stand-in: " + m_Url; } }
		public string text { get { return string.Empty; } }

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		public void Dispose()
		{
		}
	}

	public static class Caching
	{
		public static long maximumAvailableDiskSpace { get; set; }
	}

	public interface ILocalUser
	{
		string id { get; }

		// No sign-in service answers here: signing in fails.
		void Authenticate(Action<bool> callback)
		{
			callback(false);
		}
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	/// <summary>No sign-in service here: the local user stays signed out.</summary>
	public static class Social
	{
		private sealed class LocalUser : ILocalUser
		{
			public string id { get { return string.Empty; } }
		}

		private sealed class Platform : ISocialPlatform
		{
			private readonly LocalUser m_User = new LocalUser();
			public ILocalUser localUser { get { return m_User; } }
		}

		public static ISocialPlatform Active { get; set; } = new Platform();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}
	}

	public delegate void AndroidJavaRunnable();

	/// <summary>No Java VM here: calls answer the type's default.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
