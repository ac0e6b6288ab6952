/*
 * Sends formatted messages to Unity's Debug console. Log, warning, error and assert each have
 * their own static switch, and all four start on. Format returns the pattern untouched when there
 * are no arguments. If string.Format throws, it returns the pattern followed by the arguments
 * joined with commas.
 */
using System;

/// <summary>
/// The game's log: formatted messages to the engine console, each kind switchable.
/// </summary>
public static class TsLog
{
	private static bool s_bLog = true;
	private static bool s_bWarning = true;
	private static bool s_bError = true;
	private static bool s_bAssert = true;

	public static void EnableAllLogType(bool bLog, bool bWarning, bool bError, bool bAssert, bool bException)
	{
		s_bLog = bLog;
		s_bWarning = bWarning;
		s_bError = bError;
		s_bAssert = bAssert;
	}

	private static string Format(string strFormat, object[] args)
	{
		// With no arguments the pattern is not passed to string.Format, so braces in it print as
		// they are.
		if (args == null || args.Length == 0)
		{
			return strFormat;
		}
		try
		{
			return string.Format(strFormat, args);
		}
		catch (FormatException)
		{
			return strFormat + " " + string.Join(", ", args);
		}
	}

	public static void Log(string strFormat, params object[] args)
	{
		if (s_bLog)
		{
			UnityEngine.Debug.Log(Format(strFormat, args));
		}
	}

	public static void LogWarning(string strFormat, params object[] args)
	{
		if (s_bWarning)
		{
			UnityEngine.Debug.LogWarning(Format(strFormat, args));
		}
	}

	public static void LogError(string strFormat, params object[] args)
	{
		if (s_bError)
		{
			UnityEngine.Debug.LogError(Format(strFormat, args));
		}
	}

	public static void Assert(bool bCondition, string strFormat, params object[] args)
	{
		// Only a false condition logs, as an error prefixed with "Assert: "; execution then
		// continues.
		if (!bCondition && s_bAssert)
		{
			UnityEngine.Debug.LogError("Assert: " + Format(strFormat, args));
		}
	}
}
