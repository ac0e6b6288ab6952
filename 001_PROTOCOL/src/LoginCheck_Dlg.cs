/*
 * Watches a login that LoginCheckStart has timed. Ten time units after the start, Update opens a
 * yes/no message box whose buttons are disabled and shows a countdown. Thirty units after the
 * start, the buttons are enabled. Confirming clears stored auth info and asks for the platform
 * login.
 */
using UnityForms;

public class LoginCheck_Dlg : Form
{
	private const long LEFTTIME = 30L;

	private const long SHOWTIME = 10L;

	private long m_i64ProgressTime;

	private MsgBoxUI m_BoxDlg;

	public LoginCheck_Dlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Login/DLG_Login_Check", G_ID.LOGINCHECK_DLG, false);
	}

	public override void SetComponent()
	{
		base.SetScreenCenter();
		InitComponent();
	}

	public override void Update()
	{
		// The start time stays zero until LoginCheckStart sets it, so Update does nothing before
		// then.
		if (0L >= m_i64ProgressTime)
		{
			return;
		}
		if (PROTOCOL.PublicMethod.GetCurTime() >= m_i64ProgressTime + 10L)
		{
			// The popup is created once and the same one is reused on later updates.
			if (m_BoxDlg == null)
			{
				ShowLoginCheckPopup();
			}
			if (m_i64ProgressTime + 30L > PROTOCOL.PublicMethod.GetCurTime())
			{
				// For example, with a start of 100, the count at time 115 is 15.
				long num = m_i64ProgressTime + 30L - PROTOCOL.PublicMethod.GetCurTime();
				m_BoxDlg.SetButtonCancel2Text(num.ToString());
			}
			else
			{
				m_BoxDlg.SetButtonCancel2Text(NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("40"));
				m_BoxDlg.SetButtonEnabled(true);
			}
		}
	}

	public void LoginCheckStart()
	{
		m_i64ProgressTime = PROTOCOL.PublicMethod.GetCurTime();
	}

	private void InitComponent()
	{
	}

	private void ShowLoginCheckPopup()
	{
		string title = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("LOGIN");
		string message = NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("1167");
		m_BoxDlg = (NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI);
		if (!(m_BoxDlg == null))
		{
			m_BoxDlg.SetMsg(MsgBoxOKEvent, m_BoxDlg, null, null, title, message, eMsgType.YES_NO);
			m_BoxDlg.SetButtonEnabled(false);
			m_BoxDlg.Show();
		}
	}

	private void MsgBoxOKEvent(object EventObject)
	{
		// Auth info is deleted before the platform login message is sent, and then this dialog
		// closes.
		NrMobileAuthSystem.Instance.Auth.DeleteAuthInfo();
		GameMessage.MsgHandler.Handle("ShowPlatformLogin");
		Close();
	}
}
