using System;
using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The chat strip of the soldier-batch screen: it keeps the lines pushed to it, newest last.
/// </summary>
public class Batch_Chat_DLG : Form
{
	public const int MAX_LINES = 50;

	private readonly List<string> m_Lines = new List<string>();

	public IList<string> Lines
	{
		get
		{
			return this.m_Lines;
		}
	}

	/// <summary>
	/// Adds a line "name: message" (or only the message when there is no name); color is the
	/// color code the server gave, kept in the line as a [#code] prefix.
	/// </summary>
	public void PushMsg(string name, string msg, string color)
	{
		string line = string.IsNullOrEmpty(name) ? msg : (name + ": " + msg);
		if (!string.IsNullOrEmpty(color))
		{
			line = "[#" + color + "]" + line;
		}
		this.m_Lines.Add(line);
		if (this.m_Lines.Count > Batch_Chat_DLG.MAX_LINES)
		{
			this.m_Lines.RemoveAt(0);
		}
	}

	public void PushMsg(string name, string msg, CHAT_TYPE type)
	{
		this.PushMsg(name, msg, string.Empty);
	}
}
