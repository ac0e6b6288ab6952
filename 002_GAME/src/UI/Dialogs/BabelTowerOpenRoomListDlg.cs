using System.Collections.Generic;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The open babel tower rooms of a floor type: per room its floor, leader, members and level range;
/// choosing a room closes the list and asks to enter the room.
/// </summary>
public class BabelTowerOpenRoomListDlg : Form
{
	private NewListBox m_nlbRoom;

	private Label m_lbFloorType;

	private List<BABELTOWER_OPENROOMLIST> m_kRooms = new List<BABELTOWER_OPENROOMLIST>();

	public short FloorType;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "BabelTower/DLG_BabelTowerOpenRoomList", G_ID.BABELTOWER_OPENROOMLIST_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRoom = base.GetControl("NLB_Room") as NewListBox;
		this.m_lbFloorType = base.GetControl("LB_FloorType") as Label;
		base.SetScreenCenter();
	}

	public void InitOpemRoomList()
	{
		this.m_kRooms.Clear();
	}

	public void AddOpenRoominfo(BABELTOWER_OPENROOMLIST kRoom)
	{
		this.m_kRooms.Add(kRoom);
	}

	public void ShowInfo()
	{
		this.m_lbFloorType.SetText(BabelTowerMainDlg.GetFloorTypeText(this.FloorType));
		this.m_nlbRoom.Clear();
		foreach (BABELTOWER_OPENROOMLIST kRoom in this.m_kRooms)
		{
			NewListItem item = new NewListItem(this.m_nlbRoom.ColumnNum, true, string.Empty, new EZValueChangedDelegate(this.OnClickRoom));
			item.SetListItemData(0, BabelTowerMainDlg.GetStageText(kRoom.i16Floor, kRoom.i16SubFloor));
			item.SetListItemData(1, TKString.NEWString(kRoom.szLeaderName));
			item.SetListItemData(2, string.Format("{0}/{1}", kRoom.byCurUserNum, kRoom.byMaxUserNum));
			item.SetListItemData(3, string.Format("{0}~{1}", kRoom.MinLevel, kRoom.MaxLevel));
			item.Data = kRoom;
			this.m_nlbRoom.Add(item);
		}
		this.m_nlbRoom.RepositionItems();
		this.Show();
	}

	/// <summary>Enters the room: its leader's room on its stage, of the listed floor type.</summary>
	private void OnClickRoom(IUIObject obj)
	{
		BABELTOWER_OPENROOMLIST kRoom = obj.Data as BABELTOWER_OPENROOMLIST;
		if (kRoom == null)
		{
			return;
		}
		BabelTowerMainDlg.RequestGoLobby(GS_BABELTOWER_GOLOBBY_REQ.MODE.ENTER, kRoom.i64LeaderPersonID, kRoom.i16Floor, kRoom.i16SubFloor, this.FloorType);
		this.Close();
	}
}
