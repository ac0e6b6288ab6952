using UnityForms;

/// <summary>
/// Refreshes the lobby's notice badges after a packet changed what they show.
/// </summary>
public class NoticeManager
{
	private NoticeManager()
	{
	}

	public void Update_BookMarkNotice(BookmarkDlg.TYPE eType)
	{
		LobbyMain_DLG kLobby = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
		if (kLobby != null)
		{
			kLobby.Set_BookMarkNotice(eType);
		}
	}

	public void Update_LobbyMainNotice(LobbyMain_DLG.eLOBBY_MAIN_CONTENTS eContents)
	{
		LobbyMain_DLG kLobby = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.LOBBY_DLG) as LobbyMain_DLG;
		if (kLobby != null)
		{
			kLobby.Update_LobbyContentsNotice(eContents);
		}
	}
}
