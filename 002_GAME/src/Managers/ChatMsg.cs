/// <summary>
/// One line of a whisper room: who said it, what, and the sender's chosen colour key.
/// </summary>
public class ChatMsg
{
	public string Name = string.Empty;
	public string Msg = string.Empty;
	public int Color;

	public ChatMsg()
	{
	}

	public ChatMsg(string strName, string strMsg, int iColor, bool bSystem)
	{
		Name = strName;
		Msg = strMsg;
		Color = iColor;
	}
}
