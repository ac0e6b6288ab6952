using System.Collections.Generic;
using UnityEngine;
using UnityForms;

/// <summary>
/// The system message strip: ADDMessage shows a line for a few seconds; up to MAX_LINES stand at once.
/// </summary>
public class Main_UI_SystemMessage : Form
{
	private class MESSAGE
	{
		public string text;

		public string color;

		public float endTime;
	}

	public const int MAX_LINES = 5;

	public const float SHOW_TIME = 5f;

	/// <summary>
	/// Messages stand above every other form unless a caller turns this off for one message.
	/// </summary>
	public static bool m_bUseTopMost = true;

	private List<MESSAGE> m_Messages = new List<MESSAGE>();

	private ChatLabel m_clMessage;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Message/DLG_SystemMessage", G_ID.SYSTEM_MESSAGE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_clMessage = base.GetControl("CL_Message") as ChatLabel;
		base.Draggable = false;
	}

	public static void ADDMessage(string text)
	{
		Main_UI_SystemMessage.ADDMessage(text, SYSTEM_MESSAGE_TYPE.NORMAL_MESSAGE, string.Empty);
	}

	public static void ADDMessage(string text, SYSTEM_MESSAGE_TYPE type)
	{
		Main_UI_SystemMessage.ADDMessage(text, type, string.Empty);
	}

	public static void ADDMessage(string text, SYSTEM_MESSAGE_TYPE type, string color)
	{
		Main_UI_SystemMessage form = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.SYSTEM_MESSAGE_DLG) as Main_UI_SystemMessage;
		if (form == null)
		{
			return;
		}
		form.TopMost = Main_UI_SystemMessage.m_bUseTopMost;
		form.AddLine(text, type, color);
	}

	public static void CloseUI()
	{
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.SYSTEM_MESSAGE_DLG);
	}

	public static void ClearText()
	{
		Main_UI_SystemMessage form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_MESSAGE_DLG) as Main_UI_SystemMessage;
		if (form != null)
		{
			form.m_Messages.Clear();
			form.Refresh();
		}
	}

	/// <summary>
	/// Brings the messages in front of the forms opened since.
	/// </summary>
	public static void Dopth()
	{
		Main_UI_SystemMessage form = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.SYSTEM_MESSAGE_DLG) as Main_UI_SystemMessage;
		if (form != null && form.Visible)
		{
			form.Show();
		}
	}

	private void AddLine(string text, SYSTEM_MESSAGE_TYPE type, string color)
	{
		MESSAGE message = new MESSAGE();
		message.text = (text == null) ? string.Empty : text;
		message.color = color;
		message.endTime = Time.time + Main_UI_SystemMessage.SHOW_TIME;
		this.m_Messages.Add(message);
		if (this.m_Messages.Count > Main_UI_SystemMessage.MAX_LINES)
		{
			this.m_Messages.RemoveAt(0);
		}
		this.Refresh();
	}

	/// <summary>
	/// Lines whose time is up go; with none left the strip hides.
	/// </summary>
	public override void Update()
	{
		int count = this.m_Messages.Count;
		this.m_Messages.RemoveAll((MESSAGE m) => Time.time >= m.endTime);
		if (count != this.m_Messages.Count)
		{
			this.Refresh();
		}
	}

	private void Refresh()
	{
		this.m_clMessage.Clear();
		for (int i = 0; i < this.m_Messages.Count; i++)
		{
			this.m_clMessage.PushText(this.m_Messages[i].color + this.m_Messages[i].text);
		}
		if (this.m_Messages.Count == 0)
		{
			this.Hide();
		}
	}
}
