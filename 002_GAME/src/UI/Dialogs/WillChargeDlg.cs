using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Too little will for a babel tower invite: the own will and its maximum; the invite is taken
/// up again (once charged) or declined from here.
/// </summary>
public class WillChargeDlg : Form
{
	public GS_BABELTOWER_INVITE_FRIEND_ACK BabelInvitePersonInfo;

	private Label m_lbWill;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_WillCharge", G_ID.WILLCHARGE_DLG, false);
		base.ShowBlackBG(0.5f);
		base.SetScreenCenter();
	}

	public override void SetComponent()
	{
		this.m_lbWill = base.GetControl("LB_Will") as Label;
		NrMyCharInfo myCharInfo = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo;
		this.m_lbWill.Text = string.Format("{0} / {1}", myCharInfo.m_nActivityPoint, myCharInfo.m_nMaxActivityPoint);
		(base.GetControl("BT_Accept") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAccept));
		(base.GetControl("BT_Cancel") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
	}

	private void OnClickAccept(IUIObject obj)
	{
		this.Close();
		if (this.BabelInvitePersonInfo != null)
		{
			NrReceiveGame.OnBabelInviteAccept(this.BabelInvitePersonInfo);
		}
	}

	private void OnClickCancel(IUIObject obj)
	{
		this.Close();
		if (this.BabelInvitePersonInfo != null)
		{
			NrReceiveGame.OnBabelInviteCancel(this.BabelInvitePersonInfo);
		}
	}
}
