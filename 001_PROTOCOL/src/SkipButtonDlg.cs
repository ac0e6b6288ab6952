/*
 * Shows a skip dialog whose panel Box forwards clicks to OnClick. OnClick calls the caller's
 * m_onClickEvent if one is set, and Update reapplies m_posZ as the dialog depth every frame.
 */
using UnityEngine;
using GAME;
using UnityForms;

public class SkipButtonDlg : Form
{
	Button m_btSkip;

	public delegate void OnClickEvent();

	public OnClickEvent m_onClickEvent = null;
	
	public float m_posZ = 0.0f;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "uibutton/DLG_SkipButton", G_ID.SKIPBUTTON_DLG, false);
	}
	
	public override void SetComponent()
	{
		DeleteFrontBoxCollider();
		ShowBlackBG(0.01f);

		UnityForms.Box box = InteractivePanel.gameObject.GetComponentInChildren<UnityForms.Box>();
		if (box != null)
		{
			box.SetValueChangedDelegate(OnClick);
		}
	}

	public void OnClick(IUIObject Obj)
	{
		// Without a registered callback, a click does nothing.
		if (m_onClickEvent == null)
		{
			return;
		}

		m_onClickEvent();
		return;
	}

    public override void Update()
    {
        SetLocationZ(m_posZ);

        return;
    }
}
