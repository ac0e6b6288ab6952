using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// The result of enhancing an item or reinforcing a jewel's skill: what came of it and the money
/// left.
/// </summary>
public class ItemSkillResult_Dlg : Form
{
	private Label m_lbResult;

	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/DLG_ItemSkillResult", G_ID.ITEM_SKILLRESULT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbResult = base.GetControl("LB_Result") as Label;
		this.m_lbMoney = base.GetControl("LB_Money") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
	}

	/// <summary>
	/// Given only for a successful enhancement.
	/// </summary>
	public void SetData(GS_ENHANCEITEM_ACK kAck)
	{
		this.m_lbResult.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("736"));
		this.m_lbMoney.SetText(Protocol_Item.Money_Format(kAck.LeftMoney));
	}

	public void SetJewelrySkillReinforceData(GS_JEWELRY_SKILLREINFORCE_ACK kAck)
	{
		this.m_lbResult.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kAck.i32ResultItem_Unique));
		this.m_lbMoney.SetText(Protocol_Item.Money_Format(kAck.i64LeftMoney));
	}
}
