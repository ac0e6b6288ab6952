// Engine stand-in (UnityEngine.WWW, Caching, Social): web, cache and social services.
using System;
using System.Text;

namespace UnityEngine
{
	/// <summary>A finished request, answered by the web stand-in: text is its file, error is null, or "404 Not Found" when it has none.</summary>
	public class WWW : IDisposable
	{
		private readonly byte[] m_Bytes;

		public WWW(string url)
		{
			m_Bytes = WebStandIn.Get(url);
		}

		public string error { get { return m_Bytes == null ? "404 Not Found" : null; } }
		public string text { get { return m_Bytes == null ? string.Empty : new UTF8Encoding(false).GetString(m_Bytes); } }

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
}
