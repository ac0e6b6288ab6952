using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The record of the guild's mine battles; it asks for the list again after a reward was taken.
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
	/// The list header carries no record count, so the rows start empty for each reply.
	/// </summary>
	public void SetList(GS_MINE_BATTLE_RESULT_LIST_ACK kAck, NkDeserializePacket kPacket)
	{
		this.m_nlbRecord.Clear();
		this.m_nlbRecord.RepositionItems();
	}

	/// <summary>
	/// A reward was taken, so a record changed: the list is asked for again.
	/// </summary>
	public void Refresh_If_NonCompleteList()
	{
		SendPacket.GetInstance().SendIDType((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MINE_BATTLE_RESULT_LIST_REQ);
	}
}
