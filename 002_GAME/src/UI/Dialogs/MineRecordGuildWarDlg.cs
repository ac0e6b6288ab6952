using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The record of the guild war's mine battles, opened by the server's list.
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
	/// The list header carries no record count, so the rows start empty for each reply.
	/// </summary>
	public void SetList(GS_MINE_BATTLE_RESULT_GUILDWAR_LIST_ACK kAck, NkDeserializePacket kPacket)
	{
		this.m_nlbRecord.Clear();
		this.m_nlbRecord.RepositionItems();
	}
}
