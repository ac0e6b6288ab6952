/*
 * Keeps a friend list box in step with the character's friend info. RequestCommunityData sends the
 * request, and Show(type) records the type and rebuilds the whole list through UpdatePage.
 * UpdateFriend changes a single row, found by person ID. Each row stores the friend's person ID as
 * its data, and the reward cells carry the same ID, which the click handlers send back to the
 * server. The sort button only reveals the name and level choices; picking one sets
 * m_bSortByLevel, hides them and rebuilds the list.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The community window: the friend list with each friend's level and lent-soldier and reward state.
/// A row's reward mark takes that friend's reward, its give button gives the friend one; the
/// take-all button takes every reward waiting.
/// </summary>
public class CommunityUI_DLG : Form
{
	/// <summary>
	/// Set both when the request is sent and when Show gets the type back.
	/// </summary>
	public eCOMMUNITYDLG_SHOWTYPE CurShowType;

	private NewListBox m_nlbFriend;

	private Label m_lbFriendCount;

	private Button m_btItemAll;

	private Button m_btSort;

	private Button m_btSortName;

	private Button m_btSortLevel;

	/// <summary>
	/// False, the default, sorts by name; true sorts by level.
	/// </summary>
	private bool m_bSortByLevel;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_CommunityUI", G_ID.COMMUNITYUI_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbFriend = (base.GetControl("NLB_Friend") as NewListBox);
		this.m_lbFriendCount = (base.GetControl("LB_FriendCount") as Label);
		this.m_btItemAll = (base.GetControl("BT_ItemAll") as Button);
		this.m_btItemAll.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemAll));
		this.m_btSort = (base.GetControl("BT_Sort") as Button);
		this.m_btSort.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSort));
		this.m_btSortName = (base.GetControl("BT_SortName") as Button);
		this.m_btSortName.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSortName));
		this.m_btSortLevel = (base.GetControl("BT_SortLevel") as Button);
		this.m_btSortLevel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickSortLevel));
		// The sort choices start hidden until the sort button is pressed.
		this.HideSort();
		base.SetScreenCenter();
	}

	/// <summary>
	/// Asks for the friends' lent-soldier info; the answer shows the list through Show.
	/// </summary>
	public void RequestCommunityData(eCOMMUNITYDLG_SHOWTYPE eShowType)
	{
		this.CurShowType = eShowType;
		GS_FRIEND_HELPSOLINFO_REQ kReq = new GS_FRIEND_HELPSOLINFO_REQ();
		kReq.type = (byte)eShowType;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FRIEND_HELPSOLINFO_REQ, kReq);
	}

	public void Show(byte i8ShowType)
	{
		this.CurShowType = (eCOMMUNITYDLG_SHOWTYPE)i8ShowType;
		this.UpdatePage();
		base.Show();
	}

	/// <summary>
	/// Lays the friend list out again from the character's friend info.
	/// </summary>
	public void UpdatePage()
	{
		// The friend values are copied into a new list before sorting.
		List<USER_FRIEND_INFO> kFriends = new List<USER_FRIEND_INFO>(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendInfoValues());
		if (this.m_bSortByLevel)
		{
			// The level sort is descending because b is compared to a, so a level 50 friend comes
			// before a level 30 one.
			kFriends.Sort((a, b) => b.i16Level.CompareTo(a.i16Level));
		}
		else
		{
			// The name sort is ordinal, by character code, so an uppercase "Z" (90) comes before a
			// lowercase "a" (97).
			kFriends.Sort((a, b) => string.CompareOrdinal(TKString.NEWString(a.szName), TKString.NEWString(b.szName)));
		}
		this.m_nlbFriend.Clear();
		for (int i = 0; i < kFriends.Count; i++)
		{
			this.m_nlbFriend.Add(this.MakeFriendItem(kFriends[i]));
		}
		this.m_nlbFriend.RepositionItems();
		this.m_lbFriendCount.Text = kFriends.Count.ToString();
		// The take-all button is worked out again after every full rebuild.
		this.SetBnt_ItemAll();
	}

	/// <summary>
	/// Redraws the friend's row (a friend not listed yet is added, one no longer a friend removed).
	/// </summary>
	public void UpdateFriend(long i64PersonID, bool bUpdate)
	{
		// With bUpdate false nothing changes, not even for a friend who has left.
		if (!bUpdate)
		{
			return;
		}
		USER_FRIEND_INFO kFriend = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriend(i64PersonID);
		for (int i = 0; i < this.m_nlbFriend.Count; i++)
		{
			object data = this.m_nlbFriend.GetItem(i).Data;
			// Rows are matched by the long person ID in their Data; rows with any other data are
			// passed over.
			if (data is long && (long)data == i64PersonID)
			{
				if (kFriend == null)
				{
					this.m_nlbFriend.RemoveItem(i, true);
				}
				else
				{
					this.m_nlbFriend.UpdateContents(i, this.MakeFriendItem(kFriend));
				}
				// Stops at the first match, so at most one row is changed.
				return;
			}
		}
		// When no row matched, a friend still in the info is added at the end, outside the current
		// sort order, until the next UpdatePage.
		if (kFriend != null)
		{
			this.m_nlbFriend.Add(this.MakeFriendItem(kFriend));
			this.m_nlbFriend.RepositionItems();
		}
	}

	/// <summary>
	/// The take-all button is on while some friend has sent a reward that has not been taken.
	/// </summary>
	public void SetBnt_ItemAll()
	{
		bool bReward = false;
		foreach (USER_FRIEND_INFO kFriend in NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_kFriendInfo.GetFriendInfoValues())
		{
			// A friend whose sent reward has already been taken does not count.
			if (kFriend.bIsFriendSendReward && !kFriend.bIsGetReward)
			{
				bReward = true;
				break;
			}
		}
		this.m_btItemAll.SetEnabled(bReward);
	}

	public void HideSort()
	{
		this.m_btSortName.Visible = false;
		this.m_btSortLevel.Visible = false;
	}

	private NewListItem MakeFriendItem(USER_FRIEND_INFO kFriend)
	{
		NewListItem item = new NewListItem(5, true, string.Empty);
		item.Data = kFriend.nPersonID;
		item.SetListItemData(0, TKString.NEWString(kFriend.szName));
		item.SetListItemData(1, kFriend.i16Level.ToString());
		item.SetListItemData(2, kFriend.bUsedMySol ? 1 : 0);
		bool bReward = kFriend.bIsFriendSendReward && !kFriend.bIsGetReward;
		// The person ID given here comes back as obj.Data in OnClickGetReward. The cell is enabled
		// only while a reward is waiting.
		item.SetListItemData(3, bReward ? 1 : 0, kFriend.nPersonID, new EZValueChangedDelegate(this.OnClickGetReward));
		item.SetListItemEnable(3, bReward);
		item.SetListItemData(4, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("3958"), kFriend.nPersonID, new EZValueChangedDelegate(this.OnClickGiveReward), null, true, SpriteText.Font_Effect.NONE);
		// The give button stays enabled until the player has sent this friend a reward.
		item.SetListItemEnable(4, !kFriend.bIsISendReward);
		return item;
	}

	private void OnClickItemAll(IUIObject obj)
	{
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_ALL_REQ, new GS_FRIEND_HELPSOL_REWARD_GET_ALL_REQ());
	}

	private void OnClickGetReward(IUIObject obj)
	{
		GS_FRIEND_HELPSOL_REWARD_GET_REQ kReq = new GS_FRIEND_HELPSOL_REWARD_GET_REQ();
		// The unboxing cast needs the long person ID set in MakeFriendItem.
		kReq.i64FriendPersonID = (long)obj.Data;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GET_REQ, kReq);
	}

	private void OnClickGiveReward(IUIObject obj)
	{
		GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ kReq = new GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ();
		kReq.i64FriendPersonID = (long)obj.Data;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_FRIEND_HELPSOL_REWARD_GIVE_TO_FRIEND_REQ, kReq);
	}

	private void OnClickSort(IUIObject obj)
	{
		// This only reveals the two choices; the list is sorted when one is picked.
		this.m_btSortName.Visible = true;
		this.m_btSortLevel.Visible = true;
	}

	private void OnClickSortName(IUIObject obj)
	{
		this.m_bSortByLevel = false;
		this.HideSort();
		this.UpdatePage();
	}

	private void OnClickSortLevel(IUIObject obj)
	{
		this.m_bSortByLevel = true;
		this.HideSort();
		this.UpdatePage();
	}
}
