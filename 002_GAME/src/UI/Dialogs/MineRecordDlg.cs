using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The record of the guild's mine battles, a row per battle: when, the mine, won or lost, the enemy
/// guild (unless hidden) and the item it gave; it asks for the list again after a reward was taken.
/// </summary>
public class MineRecordDlg : Form
{
	private NewListBox m_nlbRecord;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineRecord", G_ID.MINE_RECORD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRecord = base.GetControl("NLB_Record") as NewListBox;
		base.SetScreenCenter();
	}

	/// <summary>
	/// Reads the records that follow the header; each reply replaces the rows.
	/// </summary>
	public void SetList(GS_MINE_BATTLE_RESULT_LIST_ACK kAck, NkDeserializePacket kPacket)
	{
		this.m_nlbRecord.Clear();
		for (int i = 0; i < kAck.i32Count; i++)
		{
			MINE_BATTLE_RESULT_INFO kInfo = kPacket.GetPacket<MINE_BATTLE_RESULT_INFO>();
			NewListItem item = new NewListItem(this.m_nlbRecord.ColumnNum, true, string.Empty);
			item.SetListItemData(0, PublicMethod.GetDueDate(kInfo.i64BattleTime).ToString("yyyy-MM-dd HH:mm"));
			item.SetListItemData(1, GetMineName(kInfo.i16MineDataID));
			item.SetListItemData(2, GetResultText(kInfo.bWin));
			item.SetListItemData(3, kInfo.bIsHiddenName ? string.Empty : TKString.NEWString(kInfo.szEnemyGuildName));
			item.SetListItemData(4, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kInfo.i32ItemUnique));
			item.SetListItemData(5, kInfo.i32ItemNum.ToString());
			item.Data = kInfo;
			this.m_nlbRecord.Add(item);
		}
		this.m_nlbRecord.RepositionItems();
	}

	/// <summary>
	/// The mine of a data id by name, its grade from the mine's create data.
	/// </summary>
	public static string GetMineName(short i16MineDataID)
	{
		MINE_CREATE_DATA kData = BASE_MINE_CREATE_DATA.GetMineCreateDataFromID(i16MineDataID);
		return (kData == null) ? string.Empty : BASE_MINE_DATA.GetMineName(kData.GetGrade(), i16MineDataID);
	}

	/// <summary>
	/// Victory or defeat, as the kings war result names them.
	/// </summary>
	public static string GetResultText(bool bWin)
	{
		return NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface(bWin ? "3825" : "3824");
	}

	/// <summary>
	/// A reward was taken, so a record changed: the list is asked for again.
	/// </summary>
	public void Refresh_If_NonCompleteList()
	{
		SendPacket.GetInstance().SendIDType((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MINE_BATTLE_RESULT_LIST_REQ);
	}
}
