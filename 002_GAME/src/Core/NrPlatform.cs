using System;
using System.IO;
using UnityEngine;

/// <summary>
/// What the game asks of the device it runs on: the Android phone the client ships for (not the
/// editor, no store platform); device answers come from the engine stand-in.
/// </summary>
public class NrPlatform : NrTSingleton<NrPlatform>
{
	public string APP_VERSION_AND = "1.0.0";
	public string APP_VERSION_IOS = "1.0.0";

	// Set once the first mobile notice has been opened in this run.
	public bool FirstNoticeOpen;

	private NrPlatform()
	{
	}

	public bool IsEditor
	{
		get { return Application.isEditor; }
	}

	public bool IsMobile
	{
		get { return IsAndroid || IsIPhone; }
	}

	public bool IsAndroid
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public bool IsIPhone
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public bool IsWeb
	{
		get { return false; }
	}

	// The store/sign-in platform the build is made for; this build is for none of them.
	public bool IsKakao
	{
		get { return false; }
	}

	public bool IsBand
	{
		get { return false; }
	}

	public bool isKOREA
	{
		get { return false; }
	}

	public bool isQA()
	{
		return false;
	}

	public bool IsIPad()
	{
		return false;
	}

	public void SetMovieText(string strText)
	{
	}

	public void OpenURL(string strURL)
	{
		Application.OpenURL(strURL);
	}

	// Web-view options (title, toolbar/zoom/back/close flags) have no meaning without a web view.
	public void OpenURL(string strURL, string strTitle, bool bOption1, bool bOption2, bool bOption3, bool bOption4, bool bOption5)
	{
		Application.OpenURL(strURL);
	}

	public string GetFileDir()
	{
		return Application.persistentDataPath;
	}

	public void FileLog(string strLog)
	{
		TsPlatform.FileLog(strLog);
	}

	public string GetMobileDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>Free space (MB) where the game keeps its files.</summary>
	public long GetSDCardCapacity()
	{
		DriveInfo kDrive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(GetFileDir())));
		return kDrive.AvailableFreeSpace / (1024 * 1024);
	}

	/// <summary>Virtual memory (MB) the process uses.</summary>
	public long GetVirtualMemory()
	{
		return System.Diagnostics.Process.GetCurrentProcess().VirtualMemorySize64 / (1024 * 1024);
	}

	/// <summary>The phone is on wifi, never on mobile data.</summary>
	public bool IsWifiConnect()
	{
		return true;
	}

	/// <summary>The play-lock id lives with the store's sign-in; without one there is none.</summary>
	public string GetPlayLockID()
	{
		return string.Empty;
	}
}
