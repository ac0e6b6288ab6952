/// <summary>
/// One chat message waiting to be shown: its channel, speaker, text, colour and linked item.
/// </summary>
public class MainChatMsg
{
	public CHAT_TYPE type;

	public string name = string.Empty;

	public string msg = string.Empty;

	public string color = string.Empty;

	public GAME.ITEM linkItem;

	public bool bMyChat;
}
