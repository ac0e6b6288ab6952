using System.Collections.Generic;
using GAME;
using UnityForms;

/// <summary>
/// The Facebook friends who play the game; records that arrive while the window is closed are kept for its next opening.
/// </summary>
public class FacebookFriendInviteDlg : Form
{
	private static List<FACEBOOK_FRIEND_GAMEINFO> s_kFriendList = new List<FACEBOOK_FRIEND_GAMEINFO>();

	/// <summary>
	/// Set once a list has been shown: the next record starts a new list.
	/// </summary>
	private static bool s_bListShown;

	private NewListBox m_nlbFriend;

	private Label m_lbCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "community/DLG_FacebookFriendInvite", G_ID.FACEBOOKFRIEND_INVITE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFriend = (base.GetControl("NLB_Friend") as NewListBox);
		this.m_lbCount = (base.GetControl("LB_Count") as Label);
		base.SetScreenCenter();
		this.UpdateList();
	}

	public static void FacebookFriendUpdate(FACEBOOK_FRIEND_GAMEINFO kInfo)
	{
		if (FacebookFriendInviteDlg.s_bListShown)
		{
			FacebookFriendInviteDlg.s_kFriendList.Clear();
			FacebookFriendInviteDlg.s_bListShown = false;
		}
		FacebookFriendInviteDlg.s_kFriendList.Add(kInfo);
	}

	public void SetUserData(FACEBOOK_FRIEND_GAMEINFO kInfo)
	{
		FacebookFriendInviteDlg.FacebookFriendUpdate(kInfo);
	}

	public void UpdateList()
	{
		this.m_nlbFriend.Clear();
		for (int i = 0; i < FacebookFriendInviteDlg.s_kFriendList.Count; i++)
		{
			NewListItem item = new NewListItem(1, true, string.Empty);
			item.Data = FacebookFriendInviteDlg.s_kFriendList[i];
			item.SetListItemData(0, (i + 1).ToString());
			this.m_nlbFriend.Add(item);
		}
		this.m_nlbFriend.RepositionItems();
		this.m_lbCount.Text = FacebookFriendInviteDlg.s_kFriendList.Count.ToString();
		FacebookFriendInviteDlg.s_bListShown = true;
	}
}
