/*
 * Runs the wedding entry dialog. It loads the dialog's layout, shows the main image and makes the
 * propose button open the proposal message form. It also keeps a reject checkbox in step with the
 * wedding propose system: the saved state is read when components are set, and the box's state
 * number is saved on every change.
 */
using UnityEngine;
using UnityForms;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.LOGIN;

public class WeddingMainDLG : Form
{
    private CheckBox m_RejectCheckBox = null;

	public WeddingMainDLG()
	{
	}
	
	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "wedding/DLG_wedding_main", G_ID.WEDDING_MAIN_DLG, false);
	}
	
	public override void SetComponent()
	{
        // 베이스 클래스 참조
        base.SetComponent();

        DrawTexture dt = GetControl("DrawTexture_MainImage") as DrawTexture;
        dt.SetTextureFromBundle("ui/wedding/wedding_main");

        Button bt = GetControl("BT_Propose") as Button;
        bt.Click += OnClickProposeStart;


        m_RejectCheckBox = GetControl("CheckBox_Propose") as CheckBox;
        m_RejectCheckBox.AddValueChangedDelegate(OnClickRejectCheckBox);

        // The stored reject flag becomes a check state: 1 when it is true, 0 otherwise.
        m_RejectCheckBox.SetCheckState(CWeddingSystem.Instance.GetProposeSystem().IsRejectCheck() == true ? 1 : 0);

        SetScreenCenter();
	}

    // 프로포즈 시작 ( DLG_wedding_propose.cs 호출 )
    private void OnClickProposeStart(IUIObject obj)
    {
        NrTSingleton<FormsManager>.Instance.ShowForm(G_ID.WEDDING_PROPOSEMSG_DLG);
    }

    private void OnClickRejectCheckBox(IUIObject obj)
    {
        // StateNum is saved as it is, so the stored value uses the same numbering that
        // SetComponent turns back into a check state.
        CWeddingSystem.Instance.GetProposeSystem().SaveRejectCheck(m_RejectCheckBox.StateNum);
    }
}
