using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// One received mail, opened from the mailbox: what it brings; Take asks the server for it.
/// </summary>
public class PostRecvDlg : Form
{
	private Label m_lbContents;

	private Label m_lbMoney;

	private long m_i64MailID;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Post/DLG_PostRecv", G_ID.POSTRECV_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbContents = (base.GetControl("LB_Contents") as Label);
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		Button button = base.GetControl("BT_Take") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickTake));
		base.SetScreenCenter();
	}

	/// <summary>
	/// The server's answer for the mail chosen in the mailbox; the mail itself is the one chosen there.
	/// </summary>
	public void ShowMailInfo(GS_MAILBOX_MAILINFO_ACK kMailInfo)
	{
		PostDlg kPostDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.POST_DLG) as PostDlg;
		GS_MAILBOX_INFO kMail = kPostDlg.GetSelectedMail();
		this.m_i64MailID = kMail.i64MailID;
		this.m_lbContents.Text = PostDlg.GetMailContents(kMail);
		this.m_lbMoney.Text = kMail.i64CharMoney.ToString();
	}

	private void OnClickTake(IUIObject obj)
	{
		GS_MAILBOX_TAKE_REQ kReq = new GS_MAILBOX_TAKE_REQ();
		kReq.i64MailID = this.m_i64MailID;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_MAILBOX_TAKE_REQ, kReq);
		this.Close();
	}
}
