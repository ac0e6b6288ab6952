/*
 * Builds the merchant list from AGIT_MERCHANT_SUB_INFO records and sends a purchase request for
 * the picked one. Rows are only laid out once RefreshInfo repositions them, so filling goes
 * ClearMerchantItem, then AddMerchantItem per good, then RefreshInfo, which also redraws the gold
 * label.
 */
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityForms;

/// <summary>
/// The guild hideout's merchant: the goods it offers (one row each: the item, its count and gold
/// price) and the gold the player has; the good picked is bought with the buy button.
/// </summary>
public class Agit_MerchantDlg : Form
{
	private NewListBox m_nlbMerchantItem;

	private Label m_lbMoney;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "NewGuild/Agit/DLG_Agit_Merchant", G_ID.AGIT_MERCHANT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbMerchantItem = base.GetControl("NLB_MerchantItem") as NewListBox;
		this.m_lbMoney = base.GetControl("LB_Money") as Label;
		(base.GetControl("BT_Buy") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickBuy));
		base.SetScreenCenter();
	}

	public void ClearMerchantItem()
	{
		this.m_nlbMerchantItem.Clear();
	}

	public void AddMerchantItem(AGIT_MERCHANT_SUB_INFO kItem)
	{
		NewListItem item = new NewListItem(this.m_nlbMerchantItem.ColumnNum, true, string.Empty);
		item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.i32ItemUnique));
		item.SetListItemData(1, kItem.i32ItemNum.ToString());
		item.SetListItemData(2, ANNUALIZED.Convert(kItem.i64PriceGold));
		// The record is kept on the row so OnClickBuy can cast it back from the selected item.
		item.Data = kItem;
		this.m_nlbMerchantItem.Add(item);
	}

	public void RefreshInfo()
	{
		this.m_nlbMerchantItem.RepositionItems();
		// The gold is read from the player's info at call time; the label does not follow later
		// changes until RefreshInfo runs again.
		this.m_lbMoney.SetText(NrTSingleton<NkCharManager>.Instance.m_kMyCharInfo.m_Money.ToString());
	}

	private void OnClickBuy(IUIObject obj)
	{
		UIListItemContainer item = this.m_nlbMerchantItem.SelectedItem;
		// With no row selected, nothing is sent.
		if (item == null)
		{
			return;
		}
		GS_NEWGUILD_AGIT_NPC_USE_REQ kReq = new GS_NEWGUILD_AGIT_NPC_USE_REQ();
		// Only the item unique goes to the server; the count and price shown in the row are not
		// sent.
		kReq.i32ItemUnique = ((AGIT_MERCHANT_SUB_INFO)item.Data).i32ItemUnique;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_NEWGUILD_AGIT_NPC_USE_REQ, kReq);
	}
}
