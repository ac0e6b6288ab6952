using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class FacebookFriendInviteDlg : Form
{
	private static GAME.FACEBOOK_FRIEND_GAMEINFO m_FacebookFriendUpdate;

	private GAME.FACEBOOK_FRIEND_GAMEINFO m_UserData;

	public static void FacebookFriendUpdate(GAME.FACEBOOK_FRIEND_GAMEINFO facebookFriendUpdate)
	{
		FacebookFriendInviteDlg.m_FacebookFriendUpdate = facebookFriendUpdate;
	}

	public void SetUserData(GAME.FACEBOOK_FRIEND_GAMEINFO userData)
	{
		this.m_UserData = userData;
	}

	public void UpdateList()
	{
	}
}
