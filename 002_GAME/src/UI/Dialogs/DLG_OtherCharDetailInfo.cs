using System;
using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityEngine;
using UnityForms;

/// <summary>
/// A window of the game whose own drawing is not in this tree: it keeps what its callers give it.
/// </summary>
public class DLG_OtherCharDetailInfo : Form
{
	private GS_FRIEND_DETAILINFO_ACK m_FriendDetailInfo0;

	private NkDeserializePacket m_FriendDetailInfo1;

	private long m_PersonID0;

	private string m_PersonID1;

	private string m_PersonID2;

	private NrSoldierList m_SoldierList;

	private GAME.USER_FRIEND_INFO m_FriendList;

	private byte m_List;

	public void SetFriendDetailInfo(GS_FRIEND_DETAILINFO_ACK friendDetailInfo0, NkDeserializePacket friendDetailInfo1)
	{
		this.m_FriendDetailInfo0 = friendDetailInfo0;
		this.m_FriendDetailInfo1 = friendDetailInfo1;
	}

	public void SetPersonID(long personID0, string personID1, string personID2)
	{
		this.m_PersonID0 = personID0;
		this.m_PersonID1 = personID1;
		this.m_PersonID2 = personID2;
	}

	public void SetSoldierList(NrSoldierList soldierList)
	{
		this.m_SoldierList = soldierList;
	}

	public void UpdateFriendList(GAME.USER_FRIEND_INFO friendList)
	{
		this.m_FriendList = friendList;
	}

	public void UpdateList(byte list)
	{
		this.m_List = list;
	}

	public void UpsateSoldierList()
	{
	}
}
