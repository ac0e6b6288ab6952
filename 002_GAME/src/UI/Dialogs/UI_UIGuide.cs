using UnityEngine;
using UnityForms;

/// <summary>
/// A tutorial guide: a pointer (m_Touch) shown at a control of another form. Setting CloseUI
/// closes the guide on the next frame.
/// </summary>
public class UI_UIGuide : Form
{
	public UIButton m_Touch;

	public bool CloseUI;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Tutorial/DLG_UIGuide", G_ID.UIGUIDE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_Touch = base.GetControl("BT_Touch") as UIButton;
		base.Draggable = false;
		this.TopMost = true;
	}

	public override void Update()
	{
		if (this.CloseUI)
		{
			this.Close();
		}
	}

	/// <summary>
	/// Puts the pointer at one point and the guide's text box at another.
	/// </summary>
	public void Move(Vector2 touchPos, Vector2 boxPos)
	{
		this.m_Touch.transform.position = new Vector3(touchPos.x, touchPos.y, this.m_Touch.transform.position.z);
		base.SetLocation(boxPos.x, boxPos.y);
	}

	public void SetTouchAnchorAndRot(SpriteRoot.ANCHOR_METHOD anchor, float rotX, float rotY)
	{
		this.m_Touch.SetAnchor(anchor);
		base.InteractivePanel.transform.eulerAngles = new Vector3(rotX, rotY, base.InteractivePanel.transform.eulerAngles.z);
	}
}
