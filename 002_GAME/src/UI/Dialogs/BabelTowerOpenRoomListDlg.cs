using System.Collections.Generic;
using PROTOCOL;
using UnityForms;

/// <summary>
/// The open babel tower rooms of a floor type: per room its floor, leader, members and level range.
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
		this.m_lbFloorType.SetText(this.FloorType.ToString());
		this.m_nlbRoom.Clear();
		foreach (BABELTOWER_OPENROOMLIST kRoom in this.m_kRooms)
		{
			NewListItem item = new NewListItem(this.m_nlbRoom.ColumnNum, true, string.Empty);
			item.SetListItemData(0, string.Format("{0}-{1}", kRoom.i16Floor, kRoom.i16SubFloor));
			item.SetListItemData(1, TKString.NEWString(kRoom.szLeaderName));
			item.SetListItemData(2, string.Format("{0}/{1}", kRoom.byCurUserNum, kRoom.byMaxUserNum));
			item.SetListItemData(3, string.Format("{0}~{1}", kRoom.MinLevel, kRoom.MaxLevel));
			item.Data = kRoom;
			this.m_nlbRoom.Add(item);
		}
		this.m_nlbRoom.RepositionItems();
		this.Show();
	}
}
