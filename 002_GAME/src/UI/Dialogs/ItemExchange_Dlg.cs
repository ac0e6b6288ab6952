/*
 * Lists each valid item of the equipment inventory by name and count. RefreshData rebuilds the
 * whole list and runs once when the controls are set up.
 */
using GAME;
using UnityForms;

/// <summary>
/// Equipment exchange: the items of the player's equipment inventory, read again after each
/// exchange.
/// </summary>
public class ItemExchange_Dlg : Form
{
	private NewListBox m_nlbItem;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/itemskill/DLG_ItemExchange", G_ID.ITEMEXCHANGE_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbItem = base.GetControl("NLB_Item") as NewListBox;
		base.SetScreenCenter();
		this.RefreshData();
	}

	public void RefreshData()
	{
		this.m_nlbItem.Clear();
		for (int i = 0; i < NkUserInventory.SLOT_COUNT; i++)
		{
			ITEM kItem = NkUserInventory.GetInstance().GetItem((int)eITEM_POSTYPE.ITEM_POS_EQUIPINVENTORY, i);
			// Empty slots and invalid items are skipped, so rows follow slot order with the gaps
			// removed.
			if (kItem == null || !kItem.IsValid())
			{
				continue;
			}
			NewListItem item = new NewListItem(this.m_nlbItem.ColumnNum, true, string.Empty);
			item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
			item.SetListItemData(1, kItem.m_nItemNum.ToString());
			// The row keeps the ITEM itself as its Data.
			item.Data = kItem;
			this.m_nlbItem.Add(item);
		}
		this.m_nlbItem.RepositionItems();
	}
}
