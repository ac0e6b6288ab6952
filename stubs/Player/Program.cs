// Stand-in for the Unity player: does what Unity does with the first scene (creates the start object,
// Awake, then Start and Update every frame), takes typed commands and prints what the renderer would show.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Teldetec.Framework.Stage;
using UnityEngine;
using UnityForms;

public static class Program
{
	private const int FRAME_MS = 33;

	public static int Main(string[] args)
	{
		BlockingCollection<string> kLines = new BlockingCollection<string>();
		Thread kReader = new Thread(() =>
		{
			string strLine;
			while ((strLine = Console.ReadLine()) != null)
			{
				kLines.Add(strLine);
			}
			kLines.CompleteAdding();
		});
		kReader.IsBackground = true;
		kReader.Start();

		GameObject goMain = new GameObject("NmMainFrameWork");
		goMain.AddComponent<NmMainFrameWork>();

		Scene.Type eShownScene = Scene.CurScene;
		Stopwatch kClock = Stopwatch.StartNew();
		long lWaitUntil = 0;
		while (!Application.quitRequested)
		{
			float fDelta = (float)kClock.Elapsed.TotalSeconds;
			kClock.Restart();
			EngineHost.Frame(fDelta > 0f ? fDelta : FRAME_MS / 1000f);
			if (Scene.CurScene != eShownScene)
			{
				Console.WriteLine("[stage] " + eShownScene + " -> " + Scene.CurScene);
				eShownScene = Scene.CurScene;
			}

			string strLine;
			if (Environment.TickCount64 >= lWaitUntil)
			{
				if (kLines.TryTake(out strLine))
				{
					// As Unity does with an exception in an input handler: logged, and the next frame comes.
					try
					{
						if (!Run(strLine.Trim(), ref lWaitUntil))
						{
							break;
						}
					}
					catch (Exception e)
					{
						UnityEngine.Debug.LogException(e);
					}
				}
				else if (kLines.IsCompleted)
				{
					break;
				}
			}
			Thread.Sleep(FRAME_MS);
		}
		return 0;
	}

	/// <summary>
	/// A touch no layout control takes goes to the scene object of that name: a UI control (one copied
	/// at runtime) takes it as a click, as a layout control does; any other object gets it as the engine
	/// sends it to the collider touched.
	/// </summary>
	private static bool Touch(string strName)
	{
		GameObject go = GameObject.Find(strName);
		if (go == null)
		{
			return false;
		}
		AutoSpriteControlBase kControl = go.GetComponent<AutoSpriteControlBase>();
		if (kControl != null)
		{
			return kControl.OnClick();
		}
		go.SendMessage("OnMouseUpAsButton");
		return true;
	}

	/// <summary>One typed command; false ends the program.</summary>
	private static bool Run(string strLine, ref long lWaitUntil)
	{
		string[] arParts = strLine.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (arParts.Length == 0)
		{
			return true;
		}
		FormsManager kForms = NrTSingleton<FormsManager>.Instance;
		switch (arParts[0])
		{
		case "quit":
			return false;
		case "show":
			Console.Write(kForms.DescribeShown());
			break;
		case "click":
			if (arParts.Length < 2 || !(kForms.ClickControl(arParts[1]) || Touch(arParts[1])))
			{
				Console.WriteLine("[click] no shown control " + (arParts.Length < 2 ? string.Empty : arParts[1]));
			}
			break;
		case "type":
			if (arParts.Length < 2 || !kForms.InputText(arParts[1], arParts.Length < 3 ? string.Empty : arParts[2]))
			{
				Console.WriteLine("[type] no shown text field " + (arParts.Length < 2 ? string.Empty : arParts[1]));
			}
			break;
		case "wait":
			int iMs;
			if (arParts.Length > 1 && int.TryParse(arParts[1], out iMs))
			{
				lWaitUntil = Environment.TickCount64 + iMs;
			}
			break;
		default:
			Console.WriteLine("commands: show | click <control> | type <control> <text> | wait <ms> | quit");
			break;
		}
		return true;
	}
}
