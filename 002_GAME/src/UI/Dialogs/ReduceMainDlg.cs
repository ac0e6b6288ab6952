using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The item repair window: the last repair's result and the money left; the repair button is off
/// while a request waits for its answer.
/// </summary>
public class ReduceMainDlg : Form
{
	private Label m_lbItemInfo;

	private Label m_lbMoney;

	private Button m_btRepair;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Reforge/DLG_ReduceMain", G_ID.REFORGEREPAIR_MAIN_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemInfo = (base.GetControl("LB_ItemInfo") as Label);
		this.m_lbMoney = (base.GetControl("LB_Money") as Label);
		this.m_btRepair = (base.GetControl("BT_Repair") as Button);
		this.m_lbMoney.Text = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString();
		base.SetScreenCenter();
	}

	public void InitRepairData()
	{
		this.m_lbItemInfo.Text = string.Empty;
		this.m_lbMoney.Text = NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString();
	}

	public void RefreshSelectItemInfo(GS_ENHANCEITEM_ACK kAck)
	{
		this.m_lbItemInfo.Text = string.Format("{0} {1}", (eITEM_UPGRADE_TYPE)kAck.UpgradeType, kAck.Result);
		this.m_lbMoney.Text = kAck.LeftMoney.ToString();
	}

	public void SetEnable(bool bEnable)
	{
		this.m_btRepair.SetEnabled(bEnable);
	}
}
