using UnityForms;

/// <summary>
/// Shows the battle record a replay is shared from: the replay type and the record id.
/// </summary>
public class Battle_ShareReplayDlg : Form
{
	private Label m_lbReplayType;

	private Label m_lbRecordID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Battle/DLG_Battle_ShareReplay", G_ID.BATTLE_ARENA_SHAREREPLAY_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbReplayType = base.GetControl("LB_ReplayType") as Label;
		this.m_lbRecordID = base.GetControl("LB_RecordID") as Label;
		base.SetScreenCenter();
	}

	public void SetReplayInfo(int replayType, long recordID)
	{
		this.m_lbReplayType.SetText(replayType.ToString());
		this.m_lbRecordID.SetText(recordID.ToString());
	}
}
