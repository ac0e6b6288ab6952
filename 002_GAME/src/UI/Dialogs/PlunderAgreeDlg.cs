using UnityForms;

/// <summary>
/// The hero battle agreement: once the server took the agreement, a message box tells so and the
/// window closes.
/// </summary>
public class PlunderAgreeDlg : Form
{
	private Label m_lbTitle;

	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Plunder/DLG_PlunderAgree", G_ID.PLUNDER_AGREE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbTitle = (base.GetControl("LB_Title") as Label);
		this.m_lbResult = (base.GetControl("LB_Result") as Label);
		this.m_lbResult.Visible = false;
		base.SetScreenCenter();
	}

	public void SetResultMsgBox()
	{
		NrTSingleton<FormsManager>.Instance.ShowMessageBox(this.m_lbTitle.Text, this.m_lbResult.Text, eMsgType.MB_OK, null, null);
		this.Close();
	}
}
