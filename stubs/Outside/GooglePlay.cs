// Stands in for Google Play Games (GooglePlayGames.PlayGamesPlatform) and the game's achievement
// reporter around it (AchivementGoogleManager). There is no Google Play here: no one is signed in
// and achievement scores are not sent anywhere.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private sealed class SignedOutUser : ILocalUser
		{
			public string id { get { return string.Empty; } }
		}

		private readonly ILocalUser m_kLocalUser = new SignedOutUser();

		public ILocalUser localUser
		{
			get { return m_kLocalUser; }
		}

		/// <summary>Makes Google Play Games the device's social platform (Social.Active).</summary>
		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform kPlatform = new PlayGamesPlatform();
			Social.Active = kPlatform;
			return kPlatform;
		}

		public void SignOut()
		{
		}
	}
}

public class AchivementGoogleManager
{
	private AchivementGoogleManager()
	{
	}

	public void AchivementSetScore(int challengeUnique, int value)
	{
	}
}
