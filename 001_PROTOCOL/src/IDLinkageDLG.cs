/*
 * Shows which outside account platforms (Google, Facebook, email) are linked to the player's
 * account and lets the player start a new link. SetComponent binds each platform slot's controls
 * by index-suffixed names, shows every slot as unlinked, hides the Band and Kakao panels, and
 * sends a platform-ID check request. GetPlatFormSync takes a byte list of linked types and
 * switches the matching slots to the linked look. Clicking a slot's link button opens an OK/Cancel
 * message box. Its OK callback, PlatFormLinkOK, routes by the button's stored index to Google Play
 * Games sign-in, Facebook sync, or an email OTP request.
 */
using UnityEngine;
using UnityForms;

public class IDLinkageDLG : Form
{
    /// <summary>
    /// Values are used as indices into m_cPlatform and, plus one, as suffixes in control names. MAX
    /// is the slot count.
    /// </summary>
    enum ePLATFORM_TYPE :int
    {
        GOOGLE = 0,
        FACEBOOK = 1,
        EMAIL = 2,
        MAX = 3,
    };

    UnityForms.Button m_btOK = null;
    UnityForms.Button m_btCancle = null;
    UnityForms.Button m_btUnregister = null;

    UnityForms.Label m_lbBandInformation = null;
    UnityForms.DrawTexture m_dtBandBG = null;

    UnityForms.Label m_lbKakaoUserID = null;
    UnityForms.Label m_lbKakaoInfomation = null;
    UnityForms.DrawTexture m_dtKakaoMark = null;
    UnityForms.DrawTexture m_dtKakaoBackground = null;
    
    /// <summary>
    /// Controls for one platform slot. Once m_bVisible becomes false, ShowPlatFormLink ignores
    /// every later call for that slot.
    /// </summary>
    class PlatForm
    {
        public UnityForms.DrawTexture m_dtBGBox = null;
        public UnityForms.DrawTexture m_dtOnBGBox = null;
        public UnityForms.DrawTexture m_dtIcon = null;
        public UnityForms.DrawTexture m_dtInBox = null;

        public UnityForms.Button m_btPlatform = null;
        public UnityForms.Label m_lbNotice = null;

        public bool m_bVisible = true;
    }

    /// <summary>
    /// Three slots, one per platform, created on demand in SetComponent.
    /// </summary>
    PlatForm[] m_cPlatform = new PlatForm[(int)ePLATFORM_TYPE.MAX];


    UnityForms.Label m_lbSubTitle = null;
    UnityForms.Label m_lbLinkInformation = null;


    public IDLinkageDLG()
    {

    }

    public override void InitializeComponent()
    {
        Form form = this;
        base.Scale = true;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_IDlinkage", G_ID.IDLINKAGE_DLG, false);
    }

    public override void SetComponent()
    {
        // For example, i = 1 (FACEBOOK) binds "DT_OffBGBox2", "Btn_Link2", "LB_Notice2" and the
        // matching icon and box.
        for(int i =0 ;i<(int)ePLATFORM_TYPE.MAX ; i++)
        {
            if(m_cPlatform[i] == null)
            {
                m_cPlatform[i] = new PlatForm();
            }

            m_cPlatform[i].m_dtBGBox = GetControl("DT_OffBGBox" + (i+1).ToString())as UnityForms.DrawTexture;
            m_cPlatform[i].m_dtOnBGBox = GetControl("DT_OnBGBox" + (i + 1).ToString()) as UnityForms.DrawTexture;
            m_cPlatform[i].m_dtIcon = GetControl("DT_Icon" + (i + 1).ToString()) as UnityForms.DrawTexture;
            m_cPlatform[i].m_dtInBox = GetControl("DT_InBox" + (i + 1).ToString()) as UnityForms.DrawTexture;

            m_cPlatform[i].m_btPlatform = GetControl("Btn_Link" + (i + 1).ToString()) as UnityForms.Button;
            // The slot index is stored on the button so that PlatFormLinkOK can turn it back into
            // an ePLATFORM_TYPE.
            m_cPlatform[i].m_btPlatform.Data = i;
            m_cPlatform[i].m_btPlatform.AddValueChangedDelegate(On_ClickPlatFormLink);

            m_cPlatform[i].m_lbNotice = GetControl("LB_Notice" + (i + 1).ToString()) as UnityForms.Label;

            // Every slot starts unlinked: the off box and link button are shown and the notice is
            // hidden.
            ShowPlatFormLink(i, false);
        }

        m_lbSubTitle = GetControl("Label_Subtitle01") as UnityForms.Label;
        m_lbLinkInformation = GetControl("LB_Notice") as UnityForms.Label;
        

        m_btCancle = GetControl("Button_cancel") as UnityForms.Button;
        m_btCancle.AddValueChangedDelegate(CloseForm);

        m_btOK = GetControl("Btn_OK") as UnityForms.Button;
        m_btOK.AddValueChangedDelegate(CloseForm);

        m_btUnregister = GetControl("Button_Withdrawal") as UnityForms.Button;
        m_btUnregister.AddValueChangedDelegate(OnClickUnregister);

        m_dtBandBG = GetControl("DrawTexture36") as UnityForms.DrawTexture;
        m_dtBandBG.Visible = false;
        m_lbBandInformation = GetControl("Label37") as UnityForms.Label;
        m_lbBandInformation.Visible = false;

        m_lbKakaoUserID = GetControl("Label_Kakaomem2") as UnityForms.Label;

        m_lbKakaoInfomation = GetControl("Label_Kakaomem1") as UnityForms.Label;

		m_dtKakaoMark = GetControl("DrawTexture38") as UnityForms.DrawTexture;
		m_dtKakaoBackground = GetControl("DrawTexture_Kakaomem") as UnityForms.DrawTexture;
		m_dtKakaoMark.Visible = false;
		m_dtKakaoBackground.Visible = false;

        m_lbKakaoUserID.Visible = false;
        m_lbKakaoInfomation.Visible = false;

        SetScreenCenter();
        ShowBlackBG(0.5f);

       //링크 정보를 준다
        PROTOCOL.WORLD.WS_PLATFORMID_CHECK_REQ ReqMsg = new PROTOCOL.WORLD.WS_PLATFORMID_CHECK_REQ();
        // Asks the server for the account's current platform links. No request fields are set
        // here.
        PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_PLATFORMID_CHECK_REQ, ReqMsg);
    }

    void OnClickUnregister(IUIObject _Obj)
    {
        // Outside the editor, a Korea build or QA, the unregister button does nothing.
        if (!NrTSingleton<NrPlatform>.Instance.IsEditor && !NrTSingleton<NrPlatform>.Instance.isKOREA && !NrTSingleton<NrPlatform>.Instance.isQA())
            return;

        // The unregister dialog is loaded only when it is not already open, so clicking again does
        // not create a second copy.
        if (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.UNREGISTER_CHAR_DLG) == null)
            NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.UNREGISTER_CHAR_DLG);
    }



    /// <summary>
    /// Passes on only the type and link flag, so the int overload runs with its default visibility
    /// of true.
    /// </summary>
    void ShowPlatFormLink(ePLATFORM_TYPE _type, bool _blink,bool _bvisibile = true)
    {
        ShowPlatFormLink((int)_type, _blink);
    }

    void ShowPlatFormLink(int _type,bool _blink, bool _bvisibile = true)
    {
        // A slot hidden with _bvisibile false stays frozen, because its controls are never updated
        // again.
        if (!m_cPlatform[_type].m_bVisible)
            return;

        // Linked and visible: the on box, icon, inner box and notice are shown, and the off box
        // and link button are hidden, so a linked platform offers no link button. Unlinked: the
        // off box and button are shown and the notice is hidden.
        m_cPlatform[_type].m_dtBGBox.Visible = _bvisibile && !_blink ? true : false;
        m_cPlatform[_type].m_dtOnBGBox.Visible = _bvisibile && _blink ? true : false;
        m_cPlatform[_type].m_dtIcon.Visible = _bvisibile;
        m_cPlatform[_type].m_dtInBox.Visible = _bvisibile;


        m_cPlatform[_type].m_btPlatform.Visible = _bvisibile && !_blink ? true : false;

        m_cPlatform[_type].m_lbNotice.Visible = _bvisibile && _blink ? true : false;
        m_cPlatform[_type].m_bVisible = _bvisibile;
    }

    /// <summary>
    /// Zero bytes are skipped. Values that match no known eUSER_CHANGEID_TYPE are ignored. A
    /// repeated value just applies the same linked state again, so the order of the bytes does not
    /// matter.
    /// </summary>
    public void GetPlatFormSync(byte[]SyncData)
    {
        for(int i =0;i< SyncData.Length;i++)
        {
            if (SyncData[i] == 0)
                continue;
            if(SyncData[i] == (byte)eUSER_CHANGEID_TYPE.FACEBOOK)
            {
                ShowPlatFormLink(ePLATFORM_TYPE.FACEBOOK,true);
            }
            if (SyncData[i] == (byte)eUSER_CHANGEID_TYPE.GOOGLE)
            {
                ShowPlatFormLink(ePLATFORM_TYPE.GOOGLE, true);
            }
            if (SyncData[i] == (byte)eUSER_CHANGEID_TYPE.EMAIL)
            {
                ShowPlatFormLink(ePLATFORM_TYPE.EMAIL, true);
            }
        }
    }

    /// <summary>
    /// obj is the clicked button, passed as the message box payload in On_ClickPlatFormLink. An
    /// index outside the three platforms falls through to default and does nothing.
    /// </summary>
    public  void PlatFormLinkOK(object obj)
    {
        if(obj == null)
        {
            return;
        }
        UnityForms.Button pButton = obj as UnityForms.Button;
        if (pButton != null )
        {
            switch ((ePLATFORM_TYPE)(int)pButton.data)
            {
                case ePLATFORM_TYPE.GOOGLE:
                    OnClickGooglePlus();
                    break;
                case ePLATFORM_TYPE.FACEBOOK:
                    OnClickFacebook();
                    break;
                case ePLATFORM_TYPE.EMAIL:
                    OnClickEmail();
                    break;
                default:
                    break;
            }            
        }
    } 

    /// <summary>
    /// The message box is loaded before the sender is checked. If the sender is not a Button, the
    /// box is closed again.
    /// </summary>
    void On_ClickPlatFormLink(IUIObject a_cObject)
    {
        UnityForms.Button pClickedButton = a_cObject as UnityForms.Button;
        MsgBoxUI pMsgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
        if (null == pMsgBoxUI)
        {
            return;
        }

        // Message box text keys for the confirmation body and its caption.
        string strNoticeMessage = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("168");
        string strCaption = NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("449");

        if (pClickedButton != null )
        {
            pMsgBoxUI.SetMsg(new YesDelegate(PlatFormLinkOK), pClickedButton, strNoticeMessage, strCaption, eMsgType.MB_OK_CANCEL, 2);
        }
        else
            NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.MSGBOX_DLG);
    }

    /// <summary>
    /// PlatformLinking is set before sign-in starts. The authentication callback clears it whether
    /// or not sign-in succeeds.
    /// </summary>
    void OnClickGooglePlus()
    {
        NrTSingleton<NkClientLogic>.Instance.PlatformLinking = true;
        // An empty local user id means the player is not signed in yet, so authentication runs
        // first and the request is sent only on success.
        if (string.IsNullOrEmpty(UnityEngine.Social.localUser.id))
        {
            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                NrTSingleton<NkClientLogic>.Instance.PlatformLinking = false;
                if (success)
                {
                    // The id is converted to base64, then copied into the request's fixed
                    // character buffer, and tagged as a Google Play Games platform ID.
                    string encodedString = NkUtil.ConvertStrToByteBase64(UnityEngine.Social.localUser.id);
                    PROTOCOL.WORLD.WS_PLATFORMID_SET_REQ kTempGetMessage = new PROTOCOL.WORLD.WS_PLATFORMID_SET_REQ();
                    TKString.StringChar(encodedString, ref kTempGetMessage.m_szPlatformID);
                    kTempGetMessage.m_nPlatformType = (byte)PROTOCOL.WORLD.PlatformID.ePlatformID_GPGS;
                    PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_PLATFORMID_SET_REQ, kTempGetMessage);
                }
                else
                {
                    Debug.Log("Failed to sign in with Google Play Games.");
                }
            });
        }
        else
        {
            // The player is already authenticated, so the same set request is built and sent right
            // away.
            string encodedString = NkUtil.ConvertStrToByteBase64(UnityEngine.Social.localUser.id);
            PROTOCOL.WORLD.WS_PLATFORMID_SET_REQ kTempGetMessage = new PROTOCOL.WORLD.WS_PLATFORMID_SET_REQ();
            TKString.StringChar(encodedString, ref kTempGetMessage.m_szPlatformID);
            kTempGetMessage.m_nPlatformType = (byte)PROTOCOL.WORLD.PlatformID.ePlatformID_GPGS;
            PROTOCOL.SendPacket.GetInstance().SendObject((int)PROTOCOL.WORLD.ID.eWORLD_PACKET_ID.WS_PLATFORMID_SET_REQ, kTempGetMessage);
        }
    }

    void OnClickFacebook()
    {
        // All Facebook linking is handed off to the Facebook manager.
        NmFacebookManager.instance.SyncGestID();
    }

	void OnClickEmail()
	{
        // Email linking starts with an OTP auth-key request marked as a link request.
        NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey(SERVICE.eOTPRequestType.EOTP_REQUEST_TYPE_LINK);
    }
}
