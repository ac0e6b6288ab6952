using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The tournament matching room: shows the opponent's state as the server reports it.
/// </summary>
public class ColosseumNoticeDlg : Form
{
	private Label m_lbState;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Colosseum/DLG_ColosseumNotice", G_ID.COLOSSEUM_MATCHING_ROOM_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbState = (base.GetControl("LB_State") as Label);
		base.SetScreenCenter();
	}

	public void SetReady(GS_TOURNAMENT_PLAYER_STATE_NFY kNfy)
	{
		this.m_lbState.Text = kNfy.nPlayerState.ToString();
	}
}
