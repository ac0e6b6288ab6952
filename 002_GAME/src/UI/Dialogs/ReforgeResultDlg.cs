using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The result of a reforge: success or the failure code, and the money left; OK closes it.
/// </summary>
public class ReforgeResultDlg : Form
{
	private Label m_lbResult;

	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Reforge/DLG_ReforgeResult", G_ID.REFORGE_RESULT, false);
	}

	public override void SetComponent()
	{
		this.m_lbResult = (base.GetControl("LB_Result") as Label);
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		Button button = base.GetControl("BT_OK") as Button;
		button.AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void SetData(GS_ENHANCEITEM_ACK kAck)
	{
		this.m_lbResult.Text = kAck.Result.ToString();
		this.m_lbMoney.Text = kAck.LeftMoney.ToString();
	}
}
