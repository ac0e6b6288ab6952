using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Tells the player an item evolution or exchange is complete, with the money left after it.
/// </summary>
public class CompleteBox_DLG : Form
{
	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_CompleteBox", G_ID.COMPLETE_BOX_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		base.SetScreenCenter();
	}

	public void SetEvolutionResultData(GS_ITEMEVOLUTION_ACK kAck)
	{
		this.m_lbMoney.Text = kAck.LeftMoney.ToString();
	}

	public void SetExchangeResultData(GS_ITEMEXCHANGE_ACK kAck)
	{
		this.m_lbMoney.Text = kAck.LeftMoney.ToString();
	}
}
