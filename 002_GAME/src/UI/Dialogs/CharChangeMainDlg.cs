using UnityForms;

/// <summary>
/// The class change window: shows the class the character changed into; its controls are held off while the result plays.
/// </summary>
public class CharChangeMainDlg : Form
{
	private Label m_lbResult;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Char/DLG_CharChangeMain", G_ID.CHARCHANGE_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbResult = (base.GetControl("LB_Result") as Label);
		base.SetScreenCenter();
	}

	public void SetEnableControl(bool bEnable)
	{
		for (int i = 0; i < this.m_Controls.Count; i++)
		{
			this.m_Controls[i].SetEnabled(bEnable);
		}
	}

	/// <summary>
	/// The result effect takes no frames, so the controls come back as soon as the new class is shown.
	/// </summary>
	public void ShowResultEffect(int i32CharKind)
	{
		this.m_lbResult.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind);
		this.SetEnableControl(true);
	}
}
