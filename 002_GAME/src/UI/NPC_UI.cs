/// <summary>
/// One menu entry of an NPC's talk window: its text, kind, icon and the level it needs.
/// </summary>
public class NPC_UI
{
	public enum E_NPC_UI_TYPE
	{
		E_NPC_UI_TYPE_NONE,
		E_NPC_UI_TYPE_COMMON
	}

	public string strMenu = string.Empty;

	public E_NPC_UI_TYPE byMenuType;

	public string strIconPath = string.Empty;

	public short nLimintLevel;
}
