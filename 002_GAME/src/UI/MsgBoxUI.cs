/*
 * Every SetMsg overload goes through the nine-argument one. It stores the three
 * delegate-and-object pairs, fills the texts, picks which buttons show and shows the box. The
 * other setters then change single controls, and they must come after it wherever they change what
 * it sets. OK goes to OnClickOK, and cancel and the close button go to OnClickCancel. Update turns
 * an expired AutoCloseTime into a single cancel press.
 */
using UnityEngine;
using UnityForms;

/// <summary>
/// The message box: a title, a message and OK / cancel (and a second cancel) buttons whose
/// delegates get the object given with them. A press closes the box (at the next frame, so the
/// delegate still finds it open), then runs the delegate.
/// </summary>
public class MsgBoxUI : Form
{
	/// <summary>
	/// When off, OK runs its delegate but leaves the box open.
	/// </summary>
	public bool OkEventImmediatelyClose = true;

	/// <summary>
	/// Time.time at which the box closes by itself as cancelled; 0 for never.
	/// </summary>
	public float AutoCloseTime;

	private Label m_lbTitle;

	private Label m_lbMessage;

	private Label m_lbPolicy;

	private Button m_btOK;

	private Button m_btCancel;

	private Button m_btCancel2;

	private Button m_btClose;

	private CheckBox m_cbCheck;

	private DrawTexture m_dtMileageNoti;

	/// <summary>
	/// Each delegate is run with its paired object; when a delegate is null, its button only closes
	/// the box.
	/// </summary>
	private YesDelegate m_YesDelegate;

	private object m_YesObject;

	private NoDelegate m_NoDelegate;

	private object m_NoObject;

	private NoDelegate m_No2Delegate;

	private object m_No2Object;

	public bool ShowHide
	{
		get
		{
			return base.Visible;
		}
	}

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Message/DLG_MsgBox", G_ID.MSGBOX_DLG, false, true);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_lbMessage = base.GetControl("LB_Message") as Label;
		this.m_lbPolicy = base.GetControl("LB_Policy") as Label;
		this.m_btOK = base.GetControl("BT_OK") as Button;
		this.m_btCancel = base.GetControl("BT_Cancel") as Button;
		this.m_btCancel2 = base.GetControl("BT_Cancel2") as Button;
		this.m_btClose = base.GetControl("BT_Close") as Button;
		this.m_cbCheck = base.GetControl("CB_Check") as CheckBox;
		this.m_dtMileageNoti = base.GetControl("DT_MileageNoti") as DrawTexture;
		this.m_btOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		this.m_btCancel2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel2));
		// The close button counts as cancel and runs the cancel delegate.
		this.m_btClose.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		// These four are hidden here, and each appears only through its own setter.
		this.m_lbPolicy.Visible = false;
		this.m_cbCheck.Visible = false;
		this.m_dtMileageNoti.Visible = false;
		this.m_btClose.Visible = false;
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		// The dimmed background's press handler is cleared, so only the buttons respond to the
		// player.
		this.BLACK_BG.SetValueChangedDelegate(null);
	}

	public override void Update()
	{
		if (this.AutoCloseTime > 0f && Time.time >= this.AutoCloseTime)
		{
			// Reset before cancelling, so the auto-close fires once and not on every later frame.
			this.AutoCloseTime = 0f;
			this.OnClickCancel(null);
		}
	}

	public void SetMsg(YesDelegate yes, object yesObject, string title, string message, eMsgType type, int buttonCount = 2)
	{
		this.SetMsg(yes, yesObject, null, null, null, null, title, message, type);
		// Runs after the full SetMsg, so it overrides the cancel visibility chosen from the type.
		// Since no no-delegate is stored, a visible cancel only closes the box.
		if (buttonCount < 2)
		{
			this.m_btCancel.Visible = false;
		}
	}

	public void SetMsg(YesDelegate yes, object yesObject, NoDelegate no, object noObject, string title, string message, eMsgType type)
	{
		this.SetMsg(yes, yesObject, no, noObject, null, null, title, message, type);
	}

	public void SetMsg(YesDelegate yes, object yesObject, NoDelegate no, object noObject, string title, string message, string okText, eMsgType type)
	{
		this.SetMsg(yes, yesObject, no, noObject, null, null, title, message, type);
		this.SetButtonOKText(okText);
	}

	/// <summary>
	/// A box with a second cancel button (no2) besides OK and cancel.
	/// </summary>
	public void SetMsg(YesDelegate yes, object yesObject, NoDelegate no, object noObject, NoDelegate no2, object no2Object, string title, string message, eMsgType type)
	{
		this.m_YesDelegate = yes;
		this.m_YesObject = yesObject;
		this.m_NoDelegate = no;
		this.m_NoObject = noObject;
		this.m_No2Delegate = no2;
		this.m_No2Object = no2Object;
		this.m_lbTitle.Text = title;
		this.m_lbMessage.Text = message;
		this.m_btOK.Visible = true;
		// OK is re-enabled on every SetMsg, undoing SetButtonEnabled(false), while the cancel
		// buttons keep their earlier state.
		this.m_btOK.controlIsEnabled = true;
		// Cancel shows for every type except MB_OK and CONFIRM.
		this.m_btCancel.Visible = type != eMsgType.MB_OK && type != eMsgType.CONFIRM;
		this.m_btCancel2.Visible = no2 != null;
		this.Show();
	}

	public void SetButtonOKText(string text)
	{
		this.m_btOK.Text = text;
	}

	public void SetButtonCancelText(string text)
	{
		this.m_btCancel.Text = text;
	}

	public void SetButtonCancel2Text(string text)
	{
		this.m_btCancel2.Text = text;
		// Shows the second cancel even when no no2 delegate was given, in which case pressing it
		// only closes the box.
		this.m_btCancel2.Visible = true;
	}

	public void SetButtonCancelTexture(string textureKey)
	{
		this.m_btCancel.SetTextureKey(textureKey);
	}

	public void SetButtonEnabled(bool enable)
	{
		this.m_btOK.controlIsEnabled = enable;
		this.m_btCancel.controlIsEnabled = enable;
		// The close button's state is left as it is.
		this.m_btCancel2.controlIsEnabled = enable;
	}

	public void IsCloseButton(bool show)
	{
		this.m_btClose.Visible = show;
	}

	public void SetCheckBoxState(bool check)
	{
		this.m_cbCheck.Visible = true;
		this.m_cbCheck.SetCheckState(check ? 1 : 0);
	}

	public void ShowItemMallPolicy(bool show)
	{
		this.m_lbPolicy.Visible = show;
	}

	public void SetPolicy(string text)
	{
		this.m_lbPolicy.Text = text;
	}

	public void ShowMileageRewardNoti(bool show)
	{
		this.m_dtMileageNoti.Visible = show;
	}

	private void OnClickOK(IUIObject obj)
	{
		// With OkEventImmediatelyClose off the box stays up, so the yes delegate can run again on
		// a later press.
		if (this.OkEventImmediatelyClose)
		{
			this.Close();
		}
		if (this.m_YesDelegate != null)
		{
			this.m_YesDelegate(this.m_YesObject);
		}
	}

	private void OnClickCancel(IUIObject obj)
	{
		// Unlike OK, cancel always closes the box before its delegate runs.
		this.Close();
		if (this.m_NoDelegate != null)
		{
			this.m_NoDelegate(this.m_NoObject);
		}
	}

	private void OnClickCancel2(IUIObject obj)
	{
		this.Close();
		if (this.m_No2Delegate != null)
		{
			this.m_No2Delegate(this.m_No2Object);
		}
	}
}
