/*
 * Runs a two-step character deletion dialog. SetComponent shows the confirmation layer, hides the
 * unregister layer, wires the buttons and fills three labels with the current character name.
 * Confirm swaps the layers. The unregister button then requests an OTP auth key for character
 * deletion, but only when the trimmed typed name matches the character name. Both cancel buttons,
 * and the hidden close button, close the form.
 */
using System;
using UnityForms;

public class UnregisterDlg : Form
{
    /// <summary>
    /// Layer ids passed to SetShowLayer: layer 1 holds the first confirmation page and layer 2 the
    /// name-entry page.
    /// </summary>
    private class ConstData
    {
        public const int CONFIRM_LAYER = 1;
        public const int UNREGISTER_LAYER = 2;
    }
    
    private Button m_btClose;
    private Button m_btConfirm;
    private Button m_btConfirmCancel;
    private Button m_btUnregister;
    private Button m_btUnregisterCancel;
    private TextField m_tfUserInpunt;
    private DrawTexture m_dtConfirmSolImg;
    private DrawTexture m_dtUnregisterSolImg;
    private Label m_lbUnregisterUserName;
    private Label m_lbConfirmUserName_Sub;
    private Label m_lbConfirmUserName_Main;

    /// <summary>
    /// Loads the dialog layout into this form, and the GetControl calls in SetComponent look up
    /// their controls by name in it.
    /// </summary>
    public override void InitializeComponent()
    {
        Form form = this;
        NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "System/DLG_Withdrawal", G_ID.UNREGISTER_CHAR_DLG, false);
    }
    
    public override void SetComponent()
    {
        base.ShowBlackBG(0.5f);
        SetScreenCenter();
        
        // Start on the confirmation page, so the name field and delete button stay out of view
        // until the user confirms once.
        SetShowLayer(ConstData.CONFIRM_LAYER, true);
        SetShowLayer(ConstData.UNREGISTER_LAYER, false);
        
        m_btConfirm = GetControl("BT_Withdrawal_01") as Button;
        m_btConfirm.AddValueChangedDelegate(OnClickConfirm);
        
        m_btUnregister = GetControl("BT_Withdrawal_02") as Button;
        m_btUnregister.AddValueChangedDelegate(OnClickUnRegister);
        
        m_btClose = GetControl("BT_Close") as Button;
        m_btClose.AddValueChangedDelegate(OnClickClose);    
        m_btClose.Visible = false;  // 비활성화
        
        m_btConfirmCancel = GetControl("BT_Cancel_01") as Button;
        m_btConfirmCancel.AddValueChangedDelegate(OnClickClose);
        
        m_btUnregisterCancel = GetControl("BT_Cancel_02") as Button;
        m_btUnregisterCancel.AddValueChangedDelegate(OnClickClose);
        
        m_tfUserInpunt = GetControl("TextField_Withdrawal") as TextField;
                
        m_dtConfirmSolImg = GetControl("DT_NPC") as DrawTexture;
        m_dtConfirmSolImg.SetTextureFromBundle("ui/soldier/512/freyia_512");
        
        m_dtUnregisterSolImg = GetControl("DT_NPC_02") as DrawTexture;
        m_dtUnregisterSolImg.SetTextureFromBundle("ui/soldier/512/freyia_512");
        
        m_lbUnregisterUserName = GetControl("LB_Withdrawal_03") as Label;
        
        m_lbConfirmUserName_Sub = GetControl("LB_Withdrawal_02") as Label;
        m_lbConfirmUserName_Main = GetControl("LB_Withdrawal_01") as Label;

        // The same string is passed by ref to all three ReplaceParam calls, and each result is
        // sent to its label before the next call.
        string strDest = string.Empty;

        NrTSingleton<CTextParser>.Instance.ReplaceParam(
            ref strDest,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5300"),
            "Charname",
            NrTSingleton<NkCharManager>.Instance.GetCharName() );
        m_lbConfirmUserName_Main.SetText(strDest);

        NrTSingleton<CTextParser>.Instance.ReplaceParam(
            ref strDest,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5301"),
            "charname",
            NrTSingleton<NkCharManager>.Instance.GetCharName() );
        m_lbConfirmUserName_Sub.SetText(strDest);

        NrTSingleton<CTextParser>.Instance.ReplaceParam(
            ref strDest,
            NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("5302"),
            "charname",
            NrTSingleton<NkCharManager>.Instance.GetCharName() );
        m_lbUnregisterUserName.SetText(strDest);        
    }

    private void OnClickConfirm( IUIObject _Obj )
    {
        SetShowLayer(ConstData.CONFIRM_LAYER, false);
        SetShowLayer(ConstData.UNREGISTER_LAYER, true);
    }

    private void OnClickUnRegister(IUIObject _Obj )
    {
        string charName = NrTSingleton<NkCharManager>.Instance.GetCharName();

        // With no character name there is nothing to match, so the click does nothing and shows no
        // message.
        if ( charName == string.Empty )
            return;

        // Trim drops leading and trailing spaces, so typing "  Hero " is accepted for a character
        // named "Hero".
        string inputName = m_tfUserInpunt.Text.Trim();

        // Any nonzero CompareTo result means a mismatch, so the user gets a notice and no request
        // is sent.
        if ( charName.CompareTo( inputName ) != 0 )
        {
            Main_UI_SystemMessage.ADDMessage
                (
                    NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1217"),
                    SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG
                );
            return;
        }
    
        // The dialog does not close itself here; only the buttons bound to OnClickClose close it.
        NrTSingleton<NkClientLogic>.Instance.RequestOTPAuthKey( SERVICE.eOTPRequestType.REQUEST_DELETE_CHAR );
    }

    private void OnClickClose(IUIObject _Obj)
    {
        Close();
    }

}
