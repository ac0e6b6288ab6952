using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using UnityForms;

/// <summary>
/// Confirms breaking an item up: the item and what it gives (which item, how many at least and at
/// most); OK asks the server to break it.
/// </summary>
public class ItemSellDlg : Form
{
	private Label m_lbItemName;

	private Label m_lbGetItem;

	private ITEM m_kBreakItem;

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

	public void SetArtifactBreak(ITEM kItem, int i32GetItemUnique, int i32MinNum, int i32MaxNum)
	{
		this.SetItemBreak(kItem, i32GetItemUnique, i32MinNum, i32MaxNum);
	}

	public void SetItemBreak(ITEM kItem, int i32GetItemUnique, int i32MinNum, int i32MaxNum)
	{
		this.m_kBreakItem = kItem;
		this.m_lbItemName.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(kItem.m_nItemUnique));
		this.m_lbGetItem.SetText(string.Format("{0} {1}~{2}", NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32GetItemUnique), i32MinNum, i32MaxNum));
	}

	private void OnClickOK(IUIObject obj)
	{
		GS_DISASSEMBLEITEM_REQ kReq = new GS_DISASSEMBLEITEM_REQ();
		kReq.i64ItemID = this.m_kBreakItem.m_nItemID;
		kReq.i32PosType = this.m_kBreakItem.m_nPosType;
		kReq.i32ItemPos = this.m_kBreakItem.m_nItemPos;
		SendPacket.GetInstance().SendObject(PROTOCOL.GAME.ID.eGAME_PACKET_ID.GS_DISASSEMBLEITEM_REQ, kReq);
		this.Close();
	}
}
