/*
 * Keeps timestamped log lines in memory, but only while global logging is enabled. PrintLogs
 * writes a blank line and then every stored line to the debug console.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NrDebugLoger
{
	private List<string> m_arLog = new List<string> ();

	public NrDebugLoger()
	{

	}

	public void Log(string strLog)
	{
		if (NrTSingleton<NrGlobalReference>.Instance.IsEnableLog == false)
			return;

		// "hh" is a 12-hour clock with no AM/PM marker, so morning and evening entries look alike.
		m_arLog.Add (DateTime.Now.ToString ("hh:mm:ss") + " " + strLog);

	}

	public void PrintLogs()
	{
		NrTSingleton<NrDebugConsole>.Instance.Print (string.Empty);

		foreach (string str in m_arLog) {
			NrTSingleton<NrDebugConsole> .Instance.Print (str);
		}
	}
}
