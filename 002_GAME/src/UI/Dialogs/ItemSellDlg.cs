/*
 * Holds one item and whether OK means a sale or a disassembly. SetItemSell or SetItemBreak must be
 * called before OK, because OnClickOK reads the stored item and flag. OK builds the matching
 * request from the item's ID, position type and slot, sends it, and closes the dialog; Cancel
 * closes it without sending anything.
 */
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Confirms selling an item (the item, how many and the gold they sell for), or breaking it up: the item and what it gives
/// (which item, how many at least and at most); OK asks the server to sell or break it.
/// </summary>
public class ItemSellDlg : Form
{
	private Label m_lbItemName;

	private Label m_lbGetItem;

	private ITEM m_kBreakItem;

	private bool m_bSell;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_ItemSell", G_ID.MESSETERIDL, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemName = base.GetControl("LB_ItemName") as Label;
		this.m_lbGetItem = base.GetControl("LB_GetItem") as Label;
		(base.GetControl("BT_OK") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickOK));
		(base.GetControl("BT_Cancel") as Button).AddValueChangedDelegate(new EZValueChangedDelegate(this.CloseForm));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	/// <summary>
	/// Forwards unchanged to SetItemBreak, so an artifact is shown and sent exactly as any other
	/// broken item.
	/// </summary>
	public void SetArtifactBreak(ITEM kItem, int i32GetItemUnique, int i32MinNum, int i32MaxNum)
	{
		this.SetItemBreak(kItem, i32GetItemUnique, i32MinNum, i32MaxNum);
	}

	public void SetItemSell(ITEM kItem)
	{
		this.m_kBreakItem = kItem;
		this.m_bSell = true;
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
		ITEM_SELL kSell = NrTSingleton<NrBaseTableManager>.Instance.GetResource<ITEM_SELL>(kItem.m_nItemUnique.ToString());
		// The price is the table's unit sell price times the stack size, and an item with no
		// ITEM_SELL row shows 0. For example, a unit price of 50 on a stack of 3 gives 150.
		long i64Price = (kSell == null) ? 0L : kSell.m_nSellPrice * kItem.m_nItemNum;
		this.m_lbGetItem.SetText(string.Format("x{0} {1}", kItem.m_nItemNum, ANNUALIZED.Convert(i64Price)));
	}

	public void SetItemBreak(ITEM kItem, int i32GetItemUnique, int i32MinNum, int i32MaxNum)
	{
		this.m_kBreakItem = kItem;
		// Clearing the flag makes OK send a disassembly request instead of a sale.
		this.m_bSell = false;
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
		this.m_lbGetItem.SetText(string.Format("{0} {1}~{2}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32GetItemUnique), i32MinNum, i32MaxNum));
	}

	private void OnClickOK(IUIObject obj)
	{
		if (this.m_bSell)
		{
			GS_SELLITEM_REQ kSellReq = new GS_SELLITEM_REQ();
			kSellReq.i64ItemID = this.m_kBreakItem.m_nItemID;
			kSellReq.i32PosType = this.m_kBreakItem.m_nPosType;
			kSellReq.i32ItemPos = this.m_kBreakItem.m_nItemPos;
			// A sale always sends the whole stack; the disassembly request below carries no count.
			kSellReq.i32ItemNum = this.m_kBreakItem.m_nItemNum;
			SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_SELLITEM_REQ, kSellReq);
			this.Close();
			return;
		}
		GS_DISASSEMBLEITEM_REQ kReq = new GS_DISASSEMBLEITEM_REQ();
		kReq.i64ItemID = this.m_kBreakItem.m_nItemID;
		kReq.i32PosType = this.m_kBreakItem.m_nPosType;
		kReq.i32ItemPos = this.m_kBreakItem.m_nItemPos;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DISASSEMBLEITEM_REQ, kReq);
		this.Close();
	}
}
