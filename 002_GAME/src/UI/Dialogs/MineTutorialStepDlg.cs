using PROTOCOL;
using UnityForms;

/// <summary>
/// The mine tutorial at its step; OK asks for the tutorial's item, and the server's answer closes
/// the window.
/// </summary>
public class MineTutorialStepDlg : Form
{
	private Label m_lbStep;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Mine/DLG_MineTutorialStep", G_ID.MINE_TUTORIAL_STEP_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbStep = base.GetControl("LB_Step") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void SetStep(long i64Step)
	{
		this.m_lbStep.SetText(i64Step.ToString());
	}

	private void OnClickOK(IUIObject obj)
	{
		SendPacket.GetInstance().SendIDType((int)PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MINE_TUTORIAL_DIRECTION_ITEM_GET_REQ);
	}
}
