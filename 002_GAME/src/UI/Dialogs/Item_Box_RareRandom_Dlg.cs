/*
 * Loads the rare box result layout, binds its three labels and an OK button that closes the form,
 * and fills the labels once Set_Item_Complete is given the item.
 */
using GAME;
using UnityForms;

/// <summary>
/// What a rare random box gave: the item and its count, and how many boxes were opened.
/// </summary>
public class Item_Box_RareRandom_Dlg : Form
{
	private Label m_lbItemName;

	private Label m_lbItemNum;

	private Label m_lbBoxNum;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_Item_Box_RareRandom", G_ID.ITEM_BOX_RESULT_POSSESSION_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemName = base.GetControl("LB_ItemName") as Label;
		this.m_lbItemNum = base.GetControl("LB_ItemNum") as Label;
		this.m_lbBoxNum = base.GetControl("LB_BoxNum") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
	}

	/// <summary>
	/// The counts shown are the two arguments; kItem gives only the unique whose name is looked up.
	/// </summary>
	public void Set_Item_Complete(ITEM kItem, int i32ItemNum, int i32BoxNum)
	{
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
		this.m_lbItemNum.SetText(i32ItemNum.ToString());
		this.m_lbBoxNum.SetText(i32BoxNum.ToString());
	}
}
