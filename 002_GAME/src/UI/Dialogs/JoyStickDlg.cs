using UnityForms;

/// <summary>
/// The on-screen joystick that moves the player's character; a warp turns it off.
/// </summary>
public class JoyStickDlg : Form
{
	private Button m_btStick;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Main/DLG_JoyStick", G_ID.JOYSTICK_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_btStick = base.GetControl("BT_Stick") as Button;
	}

	public void SetJoystickEnable(bool bEnable)
	{
		this.m_btStick.controlIsEnabled = bEnable;
	}
}
