using UnityEngine;
using UnityForms;

/// <summary>
/// The login's choice of sign-in platform. The guest button signs in through the WELVIVIK platform,
/// whose token the agent verifies; NexonHandler then logs in to the game while the login check waits.
/// </summary>
public class Login_Select_PlatformDLG : Form
{
	private Label m_lbTitle;

	private Button m_btGuest;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Login/DLG_Select_Platform", G_ID.LOGIN_SELECT_PLATFORM, false);
	}

	public override void SetComponent()
	{
		m_lbTitle = GetControl("Label_Title") as Label;
		m_lbTitle.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromPreloadText("LOGIN"));
		m_btGuest = GetControl("Btn_Guest") as Button;
		m_btGuest.AddValueChangedDelegate(OnClickGuest);
		SetScreenCenter();
		// The game-rating notice stands beside the platform choice at login.
		NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOGINRATING_DLG);
	}

	private void OnClickGuest(IUIObject obj)
	{
		// The agent (URL form) pumps its answers every frame from here on.
		NexonAgent_Manager.Instance.Init(NrGlobalReference.MOBILEID, NrTSingleton<NrGlobalReference>.Instance.GetCurrentServiceArea().ToString(), Application.persistentDataPath, "http://" + NrGlobalReference.strWebPageDomain);
		WELVIVIKListerner.instance.Login(WELVIVIKListerner.eTOY_LOGINTYPE.TL_GUEST);
		// Until the game answers, the login check waits; it can bring this choice back (ShowPlatformLogin).
		LoginCheck_Dlg kCheckDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.LOGINCHECK_DLG) as LoginCheck_Dlg;
		if (kCheckDlg != null)
		{
			kCheckDlg.LoginCheckStart();
		}
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.LOGINRATING_DLG);
		Close();
	}
}
