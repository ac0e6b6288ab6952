using System;

/// <summary>
/// One instance per type, made on first use through the type's own (usually private) constructor.
/// </summary>
public class NrTSingleton<T> where T : class
{
	private static T s_kInstance;

	private static readonly object s_kLock = new object();

	public static T Instance
	{
		get
		{
			if (s_kInstance == null)
			{
				lock (s_kLock)
				{
					if (s_kInstance == null)
					{
						s_kInstance = (T)Activator.CreateInstance(typeof(T), true);
					}
				}
			}
			return s_kInstance;
		}
	}
}
