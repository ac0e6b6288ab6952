using System;
using System.IO;
using UnityEngine;

/// <summary>Platform helpers that need no instance.</summary>
public static class TsPlatform
{
	/// <summary>Appends a line to the run's log file in the file folder.</summary>
	public static void FileLog(string strLog)
	{
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "FileLog.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strLog + Environment.NewLine);
	}
}
