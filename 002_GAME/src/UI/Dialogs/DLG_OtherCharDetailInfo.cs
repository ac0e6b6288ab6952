/*
 * Fills another player's detail window: name and intro, a soldier list and a friend list, each in
 * its own list box. Soldiers come either from a ready NrSoldierList or are read from a
 * friend-detail ack's packet, and the soldier list box is rebuilt from the stored list each time.
 * Friends are buffered one by one through UpdateFriendList, and a single UpdateList call shows the
 * batch and then empties the buffer.
 */
using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Another player's details: name, intro message, the soldiers they show and their friend list.
/// </summary>
public class DLG_OtherCharDetailInfo : Form
{
	private NrSoldierList m_kSoldierList;

	private List<USER_FRIEND_INFO> m_kFriendList = new List<USER_FRIEND_INFO>();

	private Label m_lbName;

	private Label m_lbIntro;

	private NewListBox m_nlbSoldier;

	private NewListBox m_nlbFriend;

	private Label m_lbFriendCount;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Community/DLG_OtherCharDetailInfo", G_ID.OTHER_CHAR_DETAIL_INFO_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbName = (base.GetControl("LB_Name") as Label);
		this.m_lbIntro = (base.GetControl("LB_Intro") as Label);
		this.m_nlbSoldier = (base.GetControl("NLB_Soldier") as NewListBox);
		this.m_nlbFriend = (base.GetControl("NLB_Friend") as NewListBox);
		this.m_lbFriendCount = (base.GetControl("LB_FriendCount") as Label);
		base.SetScreenCenter();
	}

	public void SetPersonID(long i64PersonID, string strCharName, string strIntroMsg)
	{
		this.m_lbName.Text = strCharName;
		this.m_lbIntro.Text = strIntroMsg;
	}

	/// <summary>
	/// The soldier records follow the ack in the packet and are read here.
	/// </summary>
	public void SetFriendDetailInfo(GS_FRIEND_DETAILINFO_ACK kAck, NkDeserializePacket kDeserializePacket)
	{
		NrSoldierList kSoldierList = new NrSoldierList();
		// Reads one SOLDIER_INFO per counted soldier, in packet order, into slots 0 to count-1, so
		// i16SoldierCnt must match the records that follow the ack.
		for (int i = 0; i < kAck.i16SoldierCnt; i++)
		{
			kSoldierList.SetSoldierInfo(i, kDeserializePacket.GetPacket<SOLDIER_INFO>());
		}
		this.SetSoldierList(kSoldierList);
	}

	public void SetSoldierList(NrSoldierList kSoldierList)
	{
		this.m_kSoldierList = kSoldierList;
		this.UpsateSoldierList();
	}

	public void UpsateSoldierList()
	{
		this.m_nlbSoldier.Clear();
		if (this.m_kSoldierList != null)
		{
			// Scans every slot up to MAX_SOLDIER and skips empty or invalid ones, so gaps between
			// slots leave no blank rows.
			for (int i = 0; i < NrSoldierList.MAX_SOLDIER; i++)
			{
				NkSoldierInfo kSolInfo = this.m_kSoldierList.GetSoldierInfo(i);
				if (kSolInfo == null || !kSolInfo.IsValid())
				{
					continue;
				}
				NewListItem item = new NewListItem(2, true, string.Empty);
				item.Data = kSolInfo.GetSolID();
				item.SetListItemData(0, kSolInfo.GetName());
				item.SetListItemData(1, kSolInfo.GetLevel().ToString());
				this.m_nlbSoldier.Add(item);
			}
		}
		this.m_nlbSoldier.RepositionItems();
	}

	/// <summary>
	/// Friends gather until UpdateList lays the page out.
	/// </summary>
	public void UpdateFriendList(USER_FRIEND_INFO kFriend)
	{
		this.m_kFriendList.Add(kFriend);
	}

	public void UpdateList(byte ui8FriendMaxCount)
	{
		this.m_nlbFriend.Clear();
		for (int i = 0; i < this.m_kFriendList.Count; i++)
		{
			NewListItem item = new NewListItem(2, true, string.Empty);
			item.Data = this.m_kFriendList[i].nPersonID;
			item.SetListItemData(0, TKString.NEWString(this.m_kFriendList[i].szName));
			item.SetListItemData(1, this.m_kFriendList[i].i16Level.ToString());
			this.m_nlbFriend.Add(item);
		}
		this.m_nlbFriend.RepositionItems();
		// Shows this batch's size over the given maximum, for example 3 friends with a maximum of
		// 20 gives "3/20".
		this.m_lbFriendCount.Text = string.Format("{0}/{1}", this.m_kFriendList.Count, ui8FriendMaxCount);
		// Clearing here means a second UpdateList with no new friends added shows an empty list
		// and "0/" plus the maximum.
		this.m_kFriendList.Clear();
	}
}
