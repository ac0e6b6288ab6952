/*
 * A caller fills the box with SetMsg, which stores the yes, no and check callbacks, sets the four
 * texts and shows the form; SetFloorInfo can add the floor afterwards. Pressing either check box
 * hands the box itself to its callback, so that callback can read IsFastChecked, IsFriendChecked,
 * Floor and FloorType. OK and cancel both close the form before calling their callback with the
 * object given to SetMsg.
 */
using UnityForms;

/// <summary>
/// A message box with two check boxes (e.g. fast battle, with friends) and the floor it is about.
/// Each check box can run a callback when pressed; OK runs the yes callback with the box.
/// </summary>
public class MsgBoxTwoCheckUI : Form
{
	public short Floor;

	public short FloorType;

	private Label m_lbTitle;

	private Label m_lbMessage;

	private CheckBox m_cbFast;

	private CheckBox m_cbFriend;

	private Button m_btOK;

	private Button m_btCancel;

	private YesDelegate m_YesDelegate;

	private object m_YesObject;

	private NoDelegate m_NoDelegate;

	private object m_NoObject;

	private YesDelegate m_FastCheckDelegate;

	private YesDelegate m_FriendCheckDelegate;

	private eMsgType m_eType;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Message/DLG_MsgBoxTwoCheck", G_ID.MSGBOX_TWOCHECK_DLG, false);
	}

	/// <summary>
	/// SetMsg writes into these controls, so this must have run before SetMsg is called.
	/// </summary>
	public override void SetComponent()
	{
		this.m_lbTitle = base.GetControl("LB_Title") as Label;
		this.m_lbMessage = base.GetControl("LB_Message") as Label;
		this.m_cbFast = base.GetControl("CB_Fast") as CheckBox;
		this.m_cbFriend = base.GetControl("CB_Friend") as CheckBox;
		this.m_btOK = base.GetControl("BT_OK") as Button;
		this.m_btCancel = base.GetControl("BT_Cancel") as Button;
		this.m_cbFast.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnCheckFast));
		this.m_cbFriend.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnCheckFriend));
		this.m_btOK.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		this.m_btCancel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickCancel));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Any callback may be null; each handler checks it before calling.
	/// </summary>
	public void SetMsg(YesDelegate yes, object yesObject, NoDelegate no, object noObject, string title, string message, string fastText, YesDelegate fastCheck, string friendText, YesDelegate friendCheck, eMsgType type)
	{
		this.m_YesDelegate = yes;
		this.m_YesObject = yesObject;
		this.m_NoDelegate = no;
		this.m_NoObject = noObject;
		this.m_FastCheckDelegate = fastCheck;
		this.m_FriendCheckDelegate = friendCheck;
		this.m_eType = type;
		this.m_lbTitle.Text = title;
		this.m_lbMessage.Text = message;
		this.m_cbFast.Text = fastText;
		this.m_cbFriend.Text = friendText;
		this.Show();
	}

	public void SetFloorInfo(short floor, short floorType)
	{
		this.Floor = floor;
		this.FloorType = floorType;
	}

	public bool IsFastChecked()
	{
		return this.m_cbFast.IsChecked();
	}

	public bool IsFriendChecked()
	{
		return this.m_cbFriend.IsChecked();
	}

	/// <summary>
	/// Picks the sweep (repeat) battle: the fast check box is ticked.
	/// </summary>
	public void ClickSweepBattle(IUIObject obj)
	{
		// 1 is the ticked state.
		this.m_cbFast.SetCheckState(1);
	}

	private void OnCheckFast(IUIObject obj)
	{
		if (this.m_FastCheckDelegate != null)
		{
			// The box itself is passed, not a stored object, so the callback can read both check
			// states and the floor.
			this.m_FastCheckDelegate(this);
		}
	}

	private void OnCheckFriend(IUIObject obj)
	{
		if (this.m_FriendCheckDelegate != null)
		{
			this.m_FriendCheckDelegate(this);
		}
	}

	private void OnClickOK(IUIObject obj)
	{
		// The form closes first, so it is already closed when the callback runs.
		this.Close();
		if (this.m_YesDelegate != null)
		{
			this.m_YesDelegate(this.m_YesObject);
		}
	}

	private void OnClickCancel(IUIObject obj)
	{
		this.Close();
		if (this.m_NoDelegate != null)
		{
			this.m_NoDelegate(this.m_NoObject);
		}
	}
}
