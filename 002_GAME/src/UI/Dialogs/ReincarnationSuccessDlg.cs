/*
 * Writes two character-kind names, looked up through the kind info manager, into labels that
 * SetComponent binds; SetComponent must run before SetResult, and it also centers the form over a
 * half-dimmed background.
 */
using UnityForms;

/// <summary>
/// The rebirth result: the soldier kind the soldier became and the face it shows; OK closes it.
/// </summary>
public class ReincarnationSuccessDlg : Form
{
	private Label m_lbCharName;

	private Label m_lbFaceName;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Char/DLG_ReincarnationSuccess", G_ID.REINCARNATIONSUCCESS_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbCharName = (base.GetControl("LB_CharName") as Label);
		this.m_lbFaceName = (base.GetControl("LB_FaceName") as Label);
		Button button = base.GetControl("BT_OK") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// The face kind comes first and fills LB_FaceName, so swapped arguments swap the two labels.
	/// </summary>
	public void SetResult(int i32FaceCharKind, int i32CharKind)
	{
		this.m_lbCharName.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32CharKind);
		this.m_lbFaceName.Text = NrTSingleton<NrCharKindInfoManager>.Instance.GetName(i32FaceCharKind);
	}
}
