/*
 * SetComponent rebuilds the list from the friend table each time it runs and stores each friend as
 * its row's data. OnClickFriend reads that friend back, sends one invite for it and closes the
 * list.
 */
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The own friends, one row each, to invite into the whisper room RoomUnique; a row sends the
/// invite.
/// </summary>
public class WhisperFriendsDlg : Form
{
	public int RoomUnique;

	private NewListBox m_nlbFriend;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "CHAT/DLG_WhisperFriends", G_ID.WHISPER_FRIENDS_LIST, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFriend = base.GetControl("NLB_Friend") as NewListBox;
		this.m_nlbFriend.Clear();
		foreach (GAME.USER_FRIEND_INFO friend in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendInfoValues())
		{
			NewListItem item = new NewListItem(this.m_nlbFriend.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickFriend));
			item.Data = friend;
			item.SetListItemData(0, TKString.NEWString(friend.szName));
			item.SetListItemData(1, friend.i16Level.ToString());
			this.m_nlbFriend.Add(item);
		}
		this.m_nlbFriend.RepositionItems();
	}

	/// <summary>
	/// RoomUnique is read here, when a row is pressed, so it must be set before the press rather
	/// than before the list is built.
	/// </summary>
	private void OnClickFriend(IUIObject obj)
	{
		GAME.USER_FRIEND_INFO friend = obj.Data as GAME.USER_FRIEND_INFO;
		// A row without friend data is ignored, and the list stays open.
		if (friend == null)
		{
			return;
		}
		GS_WHISPER_INVITE_REQ req = new GS_WHISPER_INVITE_REQ();
		req.i32RoomUnique = this.RoomUnique;
		req.i64InvitePersonID = friend.nPersonID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_WHISPER_INVITE_REQ, req);
		this.Close();
	}
}
