using PROTOCOL;
using UnityForms;

/// <summary>
/// The character name change window: it closes when the server accepts the new name and shows why otherwise.
/// </summary>
public class ChangeNameDlg : Form
{
	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Char/DLG_ChangeName", G_ID.CHARACTER_CHANGE_NAME, false);
	}

	public override void SetComponent()
	{
		this.m_lbResult = (base.GetControl("LB_Result") as Label);
		base.SetScreenCenter();
	}

	/// <summary>
	/// Failures use the texts of the name check: 2 is a name in use, any other code a name not allowed.
	/// </summary>
	public void ChangeNameAck(int nResult)
	{
		if (nResult == (int)eERROR_CODE.SUCCESS)
		{
			this.Close();
			return;
		}
		this.m_lbResult.Text = NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify((nResult == 2) ? "90" : "91");
	}
}
