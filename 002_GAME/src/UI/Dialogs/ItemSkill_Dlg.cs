using GAME;
using UnityForms;

/// <summary>
/// Item enhancement: the item being enhanced with its rank, and the player's money; both are read
/// again after each enhancement.
/// </summary>
public class ItemSkill_Dlg : Form
{
	private Label m_lbItemName;

	private Label m_lbMoney;

	private ITEM m_kItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/DLG_ItemSkill", G_ID.ITEM_SKILL_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemName = base.GetControl("LB_ItemName") as Label;
		this.m_lbMoney = base.GetControl("LB_Money") as Label;
		base.SetScreenCenter();
	}

	/// <summary>
	/// The enhanced item is the one at that inventory place now.
	/// </summary>
	public void UpdateData(int nItemPos, int nPosType)
	{
		this.m_kItem = NkUserInventory.GetInstance().GetItem(nPosType, nItemPos);
		this.RefrshData();
	}

	public void RefrshData()
	{
		this.m_lbItemName.SetText((this.m_kItem == null) ? string.Empty : string.Format("{0} +{1}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_kItem.m_nItemUnique), this.m_kItem.m_nRank));
		this.m_lbMoney.SetText(Protocol_Item.Money_Format(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money));
	}
}
