using UnityForms;

namespace GameMessage.Private
{
	/// <summary>The messages (MsgHandler names) that bring up a stage's forms: the platform login, the lobby.</summary>
	public static class SceneHandler
	{
		/// <summary>Back to the choice of sign-in platform (the login check gave up waiting).</summary>
		public static void ShowPlatformLogin()
		{
			NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.LOGIN_SELECT_PLATFORM);
		}

		/// <summary>The lobby has loaded: its main form shows over the lobby background.</summary>
		public static void Request_LobbyEffect()
		{
			NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.LOBBY_DLG);
		}
	}
}
