using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The record of the guild war's mine battles, opened by the server's list: a row per battle (when,
/// the mine, won or lost, the guild war points).
/// </summary>
public class MineRecordGuildWarDlg : Form
{
	private NewListBox m_nlbRecord;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineRecordGuildWar", G_ID.GUILDWAR_RECORD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbRecord = base.GetControl("NLB_Record") as NewListBox;
		base.SetScreenCenter();
	}

	/// <summary>
	/// Reads the records that follow the header; each reply replaces the rows.
	/// </summary>
	public void SetList(GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK kAck, NkDeserializePacket kPacket)
	{
		this.m_nlbRecord.Clear();
		for (int i = 0; i < kAck.i32Count; i++)
		{
			MINE_BATTLE_RESULT_GUILDWAR_INFO kInfo = kPacket.GetPacket<MINE_BATTLE_RESULT_GUILDWAR_INFO>();
			NewListItem item = new NewListItem(this.m_nlbRecord.ColumnNum, true, string.Empty);
			item.SetListItemData(0, PublicMethod.GetDueDate(kInfo.i64BattleTime).ToString("yyyy-MM-dd HH:mm"));
			item.SetListItemData(1, MineRecordDlg.GetMineName(kInfo.i16MineDataID));
			item.SetListItemData(2, MineRecordDlg.GetResultText(kInfo.bWin));
			item.SetListItemData(3, kInfo.i32GildWarPoint.ToString());
			item.Data = kInfo;
			this.m_nlbRecord.Add(item);
		}
		this.m_nlbRecord.RepositionItems();
	}
}
