using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server addresses from Resources/Settings/Network.txt (key=value lines). These win over any
/// address the tables or the service-area info name.
/// </summary>
public static class NetworkSettings
{
	private static Dictionary<string, string> s_kValues = null;

	public static string LoginServerIP
	{
		get { return GetValue("LoginServerIP"); }
	}

	public static int LoginServerPort
	{
		get { return int.Parse(GetValue("LoginServerPort")); }
	}

	public static string GameServerIP
	{
		get { return GetValue("GameServerIP"); }
	}

	public static int GameServerPort
	{
		get { return int.Parse(GetValue("GameServerPort")); }
	}

	private static string GetValue(string key)
	{
		if (s_kValues == null)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Settings/Network") as TextAsset;
			if (asset == null)
			{
				throw new InvalidOperationException("Resources/Settings/Network.txt is missing");
			}
			foreach (string line in asset.text.Split('\n'))
			{
				int sep = line.IndexOf('=');
				if (sep > 0)
				{
					values[line.Substring(0, sep).Trim()] = line.Substring(sep + 1).Trim();
				}
			}
			s_kValues = values;
		}
		return s_kValues[key];
	}
}
