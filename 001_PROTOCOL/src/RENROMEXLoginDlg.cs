/*
 * A login dialog form that loads its layout from a UI file, then binds named controls for user ID,
 * password, a close button, a login button and a background texture. SetComponent looks each
 * control up by name in that loaded layout. Callers read and write the credentials through the
 * accessors: the ID is trimmed on read, the password is returned as typed.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityForms;


public class RENROMEXLoginDlg : Form
{
    public UnityForms.Button requestLogin;

	public UnityForms.TextField textUserId;
	public UnityForms.TextField textUserPw;
	
	
	private UnityForms.Button m_btnClose;
	
	private UnityForms.DrawTexture bg;

	public RENROMEXLoginDlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Login/DLG_VFLogin", G_ID.LOGIN_RENROMEX_DLG, false);
	}

	public override void SetComponent()
	{
		textUserId = (GetControl("TextField_TextField2") as UnityForms.TextField);
		textUserPw = (GetControl("TextField_TextField3") as UnityForms.TextField);
		textUserId.Text = string.Empty;
		textUserPw.Text = string.Empty;
		m_btnClose = ( GetControl("Btn_Close") as UnityForms.Button );
		m_btnClose.AddValueChangedDelegate( new EZValueChangedDelegate( Click_Close ) );
		// Only the close button gets a handler here; the login button is just exposed as a public
		// field.
		requestLogin = ( GetControl("Button_Button10_C") as UnityForms.Button );
		bg = ( GetControl("DrawTexture_DrawTexture4") as UnityForms.DrawTexture );
		
		bg.SetTexture(Resources.Load(NrTSingleton<UIDataManager>.Instance.FilePath + "Texture/LoginBG_mobile") as Texture2D );
		// Places the background so its center sits at (237, 150); for example, a 1024-wide texture
		// gets X = 237 - 512 = -275.
		bg.SetLocationX( ( bg.width/2.0f - 237.0f ) * -1.0f );
		bg.SetLocationY( ( bg.height/2.0f - 150.0f ) * -1.0f );
	}

	public override void Show()
	{
		base.Show();
		base.SetScreenCenter();
	}

	private void Click_Close( IUIObject obj )
	{
		Close();
		// Closes the form itself and also through the forms manager, using the same dialog ID as
		// the layout load.
		NrTSingleton<FormsManager>.Instance.CloseForm(G_ID.LOGIN_RENROMEX_DLG);
	}

	public void SetUserID(string userid)
	{
		textUserId.Text = userid;
	}
	
	public string GetUserID()
	{
		return textUserId.Text.Trim();
	}

	public void SetPassWD(string passwd)
	{
		textUserPw.Text = passwd;
	}
	
	public string GetPassWD()
	{
		return textUserPw.Text;
	}
}
