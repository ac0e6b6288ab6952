/*
 * SetMsg stores both callbacks with their objects, fills the labels and shows the box. The OK
 * button runs the OK callback. The cancel and close buttons share OnClickCancel, so both run the
 * cancel callback with its object.
 */
using System;
using UnityForms;

/// <summary>
/// The message box of the start screens (patch, login): a title, a message and one or two buttons
/// whose callbacks get the box and the object given with them.
/// </summary>
public class IntroMsgBoxDlg : Form
{
	private Label m_lbTitle;

	private Label m_lbMessage;

	private Button m_btOK;

	private Button m_btCancel;

	private Action<IntroMsgBoxDlg, object> m_OkCallback;

	private object m_OkParam;

	private Action<IntroMsgBoxDlg, object> m_CancelCallback;

	private object m_CancelParam;

	private Button m_btClose;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Message/DLG_IntroMsgBox", G_ID.INTRO_MSGBOX_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_lbMessage = base.GetControl("LB_Message") as Label;
		this.m_btOK = base.GetControl("BT_OK") as Button;
		this.m_btCancel = base.GetControl("BT_Cancel") as Button;
		this.m_btClose = base.GetControl("BT_Close") as Button;
		// The X button is wired to the cancel handler, so closing by X acts exactly like pressing
		// cancel.
		this.m_btClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		this.m_btOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		this.TopMost = true;
	}

	public void SetMsg(Action<IntroMsgBoxDlg, object> ok, object okParam, string title, string message, eMsgType type)
	{
		// This overload passes no cancel callback, which hides the cancel button below.
		this.SetMsg(ok, okParam, null, null, title, message, type);
	}

	public void SetMsg(Action<IntroMsgBoxDlg, object> ok, object okParam, Action<IntroMsgBoxDlg, object> cancel, object cancelParam, string title, string message, eMsgType type)
	{
		this.m_OkCallback = ok;
		this.m_OkParam = okParam;
		this.m_CancelCallback = cancel;
		this.m_CancelParam = cancelParam;
		this.m_lbTitle.Text = title;
		this.m_lbMessage.Text = message;
		// Only the cancel button depends on the cancel callback. The close button keeps whatever
		// SetClose last set, and pressing it with no cancel callback just closes the box.
		this.m_btCancel.Visible = cancel != null;
		this.Show();
	}

	public void SetBtnChangeName(string ok)
	{
		this.m_btOK.Text = ok;
	}

	public void SetBtnChangeName(string ok, string cancel)
	{
		this.m_btOK.Text = ok;
		this.m_btCancel.Text = cancel;
	}

	/// <summary>
	/// Whether the box has its close (X) button.
	/// </summary>
	public void SetClose(bool close)
	{
		this.m_btClose.Visible = close;
	}

	private void OnClickOK(IUIObject obj)
	{
		// The box is closed before the callback runs, so the callback sees it already closed.
		this.Close();
		if (this.m_OkCallback != null)
		{
			this.m_OkCallback(this, this.m_OkParam);
		}
	}

	private void OnClickCancel(IUIObject obj)
	{
		// A null cancel callback is allowed: the box then only closes.
		this.Close();
		if (this.m_CancelCallback != null)
		{
			this.m_CancelCallback(this, this.m_CancelParam);
		}
	}
}
