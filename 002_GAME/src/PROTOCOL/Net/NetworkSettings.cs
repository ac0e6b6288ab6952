using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server addresses from Resources/Settings/Network.txt, web and data hosts and the customer pages' paths from
/// Resources/Settings/Service.txt (key=value lines). These win over any address the tables or the service-area info name.
/// </summary>
public static class NetworkSettings
{
	private static readonly Dictionary<string, Dictionary<string, string>> s_kFiles = new Dictionary<string, Dictionary<string, string>>();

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

	public static string WebPageDomain
	{
		get { return GetValue("WebPageDomain", "Service"); }
	}

	public static string DataCDNPath
	{
		get { return GetValue("DataCDNPath", "Service"); }
	}

	/// <summary>The customer center's question page (path under the web host).</summary>
	public static string GameQuestionPage
	{
		get { return GetValue("GameQuestionPage", "Service"); }
	}

	/// <summary>The purchase rules page (path under the web host).</summary>
	public static string PolicyPage
	{
		get { return GetValue("PolicyPage", "Service"); }
	}

	/// <summary>
	/// Values that stand in for a settings file's (null: the file's again), as for a server stand-in on ports
	/// of its own.
	/// </summary>
	internal static void Use(string file, Dictionary<string, string> values)
	{
		if (values == null)
		{
			s_kFiles.Remove(file);
		}
		else
		{
			s_kFiles[file] = values;
		}
	}

	private static string GetValue(string key, string file = "Network")
	{
		Dictionary<string, string> kValues;
		if (!s_kFiles.TryGetValue(file, out kValues))
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Settings/" + file) as TextAsset;
			if (asset == null)
			{
				throw new InvalidOperationException("Resources/Settings/" + file + ".txt is missing");
			}
			foreach (string line in asset.text.Split('\n'))
			{
				int sep = line.IndexOf('=');
				if (sep > 0)
				{
					values[line.Substring(0, sep).Trim()] = line.Substring(sep + 1).Trim();
				}
			}
			kValues = values;
			s_kFiles[file] = values;
		}
		return kValues[key];
	}
}
