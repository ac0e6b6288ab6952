using UnityForms;

/// <summary>
/// Tells the player a purchase is out of reach; for the time shop, the VIP level the item needs.
/// </summary>
public class LackGold_dlg : Form
{
	private Label m_lbNeedVipLevel;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Message/DLG_LackGold", G_ID.LACKGOLD_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbNeedVipLevel = base.GetControl("LB_NeedVipLevel") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void SetDataTimeShop(int i32VipLimitLevel)
	{
		this.m_lbNeedVipLevel.SetText(i32VipLimitLevel.ToString());
	}
}
