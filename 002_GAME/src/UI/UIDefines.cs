/// <summary>
/// Layers every form layout shares.
/// </summary>
public enum ECOMMON_UI_TYPE
{
	BACK = 1
}

/// <summary>
/// Column numbers of the two-sided result rows.
/// </summary>
public enum NewListBoxColumn
{
	COLUMN_0 = 0,
	COLUMN_9 = 9
}

/// <summary>
/// Columns of the ranking list's rows: the nine quick-info columns, then the nine right-info ones.
/// </summary>
public static class LIST_ITEM_DEFIFNITY
{
	public const int ISLOT_QUICKINFO_01 = 1;

	public const int ISLOT_QUICKINFO_09 = 9;

	public const int ISLOT_RIGHTINFO_01 = 10;

	public const int ISLOT_RIGHTINFO_09 = 18;
}

/// <summary>
/// Columns of the ranking list's top row.
/// </summary>
public static class LIST_ITEM_DEFIFNITY_RIGHTTOP
{
	public const int ISLOT_RIGHTINFO_TITLE = 0;
}

/// <summary>
/// Columns of an event list row.
/// </summary>
public class UIListItemCtrl_EventInfo
{
	public enum UI_COUNT
	{
		UI_COUNT_NEW
	}
}

/// <summary>
/// The forms each stage keeps open when it starts.
/// </summary>
public static class FormsDefine
{
	public static class LobbyStage
	{
		public static readonly G_ID[] KEEP_DIALOGS = new G_ID[]
		{
			G_ID.LOBBY_DLG,
			G_ID.CHAT_RENEWAL_DLG,
			G_ID.SYSTEM_MESSAGE_DLG
		};
	}
}
