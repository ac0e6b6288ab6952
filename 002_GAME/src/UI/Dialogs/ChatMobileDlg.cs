using System.Collections.Generic;
using UnityForms;

/// <summary>
/// The mobile chat window: one chat list per channel.
/// </summary>
public class ChatMobileDlg : Form
{
	public ChatLabel GetChatLable(CHAT_TYPE type)
	{
		return base.GetControl("CL_Chat_" + type.ToString()) as ChatLabel;
	}
}
