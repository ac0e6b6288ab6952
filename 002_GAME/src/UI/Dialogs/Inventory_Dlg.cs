using System.Collections.Generic;
using GAME;
using PROTOCOL;
using PROTOCOL.GAME;
using PROTOCOL.GAME.ID;
using UnityEngine;
using UnityForms;

/// <summary>
/// The player's inventory: a tab per item position type (tab 0 the bag), its pages of
/// INVENTORY_ITEMSLOT_MAX item slots and the item action buttons, which act on the slot pressed
/// last; a press on an item also opens its tooltip. The picks are the items given to the break
/// confirmation (ItemSellDlg, which sends the break) or the item to move to another page
/// (InventoryItemMove_Dlg).
/// </summary>
public class Inventory_Dlg : Form
{
	protected Toolbar m_tbToolbar;

	protected ImageView c_ivImageView;

	protected Button m_btDelete;

	protected Button m_btItemSell;

	protected Button m_btLock;

	protected Button m_btItemBreak;

	protected Button m_HelpButton;

	protected Button m_btnAddGold;

	protected Button m_btPagePrev;

	protected Button m_btPageNext;

	protected Button m_btItemMove;

	protected Label m_lbPage;

	protected int m_nCurrentTap;

	protected int m_nCurrentPage = 1;

	protected List<ITEM> m_BreakItemList = new List<ITEM>();

	protected ImageSlot m_DragSlot;

	public int CurrentTap
	{
		get
		{
			return this.m_nCurrentTap;
		}
	}

	public List<ITEM> BreakItemList
	{
		get
		{
			return this.m_BreakItemList;
		}
	}

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Inventory/DLG_Inventory", G_ID.INVENTORY_DLG, false, true);
	}

	public override void SetComponent()
	{
		this.m_tbToolbar = base.GetControl("ToolBar") as Toolbar;
		this.c_ivImageView = base.GetControl("ImageView_Inven") as ImageView;
		this.m_btDelete = base.GetControl("BT_Delete") as Button;
		this.m_btItemSell = base.GetControl("BT_ItemSell") as Button;
		this.m_btLock = base.GetControl("BT_Lock") as Button;
		this.m_btItemBreak = base.GetControl("BT_ItemBreak") as Button;
		this.m_HelpButton = base.GetControl("BT_Help") as Button;
		this.m_btnAddGold = base.GetControl("BT_AddGold") as Button;
		this.m_btPagePrev = base.GetControl("BT_PagePrev") as Button;
		this.m_btPageNext = base.GetControl("BT_PageNext") as Button;
		this.m_btItemMove = base.GetControl("BT_ItemMove") as Button;
		this.m_lbPage = base.GetControl("LB_Page") as Label;
		for (int i = 0; i < this.m_tbToolbar.Count; i++)
		{
			this.m_tbToolbar.Control_Tab[i].ButtonClick = new EZValueChangedDelegate(this.OnClickTab);
		}
		this.m_btDelete.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickDelete));
		this.m_btItemSell.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemSell));
		this.m_btLock.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickLock));
		this.m_btItemBreak.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemBreak));
		this.m_btnAddGold.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickAddGold));
		this.m_btPagePrev.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPagePrev));
		this.m_btPageNext.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickPageNext));
		this.m_btItemMove.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItemMove));
		base.SetScreenCenter();
	}

	public override void Show()
	{
		base.Show();
		this.RefreshItems();
	}

	public void SetTap(int tap)
	{
		this.m_nCurrentTap = tap;
		this.m_tbToolbar.SetSelectTabIndex(tap);
		this.m_nCurrentPage = 1;
		this.RefreshItems();
	}

	/// <summary>The item position type the current tab shows.</summary>
	public int GetPosType()
	{
		return this.m_nCurrentTap + (int)eITEM_POSTYPE.ITEM_POSTYPE_BAG;
	}

	/// <summary>Shows a page (from 1) of the current tab.</summary>
	public void SetPage(int page)
	{
		if (page < 1 || page > NkUserInventory.instance.GetInventoryMaxPage(this.GetPosType()))
		{
			return;
		}
		this.m_nCurrentPage = page;
		this.RefreshItems();
	}

	/// <summary>
	/// Moves the picked items into the free slots of a page (pages from 1) of the current tab.
	/// </summary>
	public void MoveItem(int page)
	{
		int posType = this.GetPosType();
		int slot = (page - 1) * ItemDefine.INVENTORY_ITEMSLOT_MAX;
		int endSlot = slot + ItemDefine.INVENTORY_ITEMSLOT_MAX;
		foreach (ITEM item in this.m_BreakItemList)
		{
			while (slot < endSlot && NkUserInventory.instance.GetItem(posType, slot) != null)
			{
				slot++;
			}
			if (slot >= endSlot)
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("932"));
				break;
			}
			GS_ITEM_MOVE_REQ req = new GS_ITEM_MOVE_REQ();
			req.m_nMoveType = NrTSingleton<ItemManager>.Instance.GetItemMoveType_InvenToInven(posType);
			req.m_nSrcItemID = item.m_nItemID;
			req.m_nSrcItemPos = item.m_nItemPos;
			req.m_nDestItemPos = slot++;
			SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEM_MOVE_REQ, req);
		}
		this.InitMultiItem();
	}

	/// <summary>
	/// A slot of the inventory changed: the page is shown again when it is on the current tab.
	/// </summary>
	public void Refresh_PosType(int posType, int itemPos)
	{
		if (posType == this.GetPosType())
		{
			this.RefreshItems();
		}
	}

	/// <summary>
	/// Fills the grid with the current page of the current tab, an empty slot where no item lies.
	/// </summary>
	public void RefreshItems()
	{
		int posType = this.GetPosType();
		int firstSlot = (this.m_nCurrentPage - 1) * ItemDefine.INVENTORY_ITEMSLOT_MAX;
		this.m_DragSlot = null;
		this.m_BreakItemList.RemoveAll(x => NkUserInventory.instance.GetItemFromItemID(x.m_nItemID) == null);
		this.c_ivImageView.Clear();
		for (int i = 0; i < ItemDefine.INVENTORY_ITEMSLOT_MAX; i++)
		{
			ITEM item = NkUserInventory.instance.GetItem(posType, firstSlot + i);
			ImageSlot slot = new ImageSlot();
			slot.p_nAddEnableSlot = i;
			slot.c_oItem = item;
			slot.c_bEnable = item != null;
			slot.Index = firstSlot + i;
			slot.imageStr = "Win_T_ItemEmpty";
			slot.WindowID = base.WindowID;
			if (item != null)
			{
				slot.itemunique = item.m_nItemUnique;
				slot.SlotInfo._visibleNum = item.m_nItemNum > 1;
				slot.SlotInfo._visibleRank = Protocol_Item.Is_EquipItem(item.m_nItemUnique);
				slot.SlotInfo.Set(item.m_nItemNum.ToString(), "+" + item.m_nRank.ToString());
			}
			this.c_ivImageView.SetImageSlot(i, slot, new EZValueChangedDelegate(this.DragDrop), new EZValueChangedDelegate(this.On_Right_Mouse_Up), null, null);
		}
		this.c_ivImageView.RepositionItems();
		this.m_lbPage.SetText(string.Format("{0}/{1}", this.m_nCurrentPage, NkUserInventory.instance.GetInventoryMaxPage(posType)));
	}

	/// <summary>The item of the slot pressed last, or null.</summary>
	protected ITEM GetSelectItem()
	{
		return (this.m_DragSlot == null) ? null : this.m_DragSlot.c_oItem;
	}

	/// <summary>
	/// Ends picking several items at once: the picks are dropped.
	/// </summary>
	public void InitMultiItem()
	{
		this.m_BreakItemList.Clear();
	}

	public void AddBreakItem(ITEM item)
	{
		if (item != null && !this.m_BreakItemList.Contains(item))
		{
			this.m_BreakItemList.Add(item);
		}
	}

	public virtual void ShowUIGuide(string param1, string param2, int winID)
	{
		this.ShowUIGuideFix(param1, param2, winID, string.Empty);
	}

	/// <summary>
	/// param1 is "control,anchor,x angle,y angle": the guide's pointer is put on that control.
	/// </summary>
	public virtual void ShowUIGuideFix(string param1, string param2, int winID, string param3)
	{
		if (string.IsNullOrEmpty(param1))
		{
			return;
		}
		string[] fields = param1.Split(',');
		AutoSpriteControlBase target = base.GetControl(fields[0]);
		if (target == null)
		{
			return;
		}
		if (!this.guideWinIDList.Contains(winID))
		{
			this.guideWinIDList.Add(winID);
		}
		if (this._Touch == null)
		{
			this._Touch = UICreateControl.Button("touch", "Main_I_Touch01", 196f, 154f);
		}
		this._Touch.gameObject.SetActive(true);
		this._Touch.transform.parent = target.transform;
		this._Touch.transform.localPosition = Vector3.zero;
	}

	protected void OnClickTab(IUIObject obj)
	{
		UIPanelTab tab = obj as UIPanelTab;
		if (tab != null)
		{
			this.SetTap(tab.index);
		}
	}

	/// <summary>
	/// Sells the item of the pressed slot once the sell window confirms it.
	/// </summary>
	protected void OnClickItemSell(IUIObject obj)
	{
		ITEM item = this.GetSelectItem();
		if (item == null)
		{
			return;
		}
		ItemSellDlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MESSETERIDL) as ItemSellDlg;
		if (dlg != null)
		{
			dlg.SetItemSell(item);
		}
	}

	/// <summary>
	/// Throws away the item of the pressed slot once the box confirms it.
	/// </summary>
	protected void OnClickDelete(IUIObject obj)
	{
		ITEM item = this.GetSelectItem();
		if (item == null)
		{
			return;
		}
		MsgBoxUI msgBox = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBox != null)
		{
			msgBox.SetMsg(new YesDelegate(this.MsgBoxOKEvent_Delete), item, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("10"), NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(item.m_nItemUnique) + " x" + item.m_nItemNum, eMsgType.OK_CANCEL);
		}
	}

	private void MsgBoxOKEvent_Delete(object obj)
	{
		ITEM item = obj as ITEM;
		GS_ITEM_DELETE_REQ req = new GS_ITEM_DELETE_REQ();
		req.i64ItemID = item.m_nItemID;
		req.i32PosType = item.m_nPosType;
		req.i32ItemPos = item.m_nItemPos;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEM_DELETE_REQ, req);
	}

	/// <summary>
	/// Locks the item of the pressed slot, or unlocks it when locked.
	/// </summary>
	protected void OnClickLock(IUIObject obj)
	{
		ITEM item = this.GetSelectItem();
		if (item == null)
		{
			return;
		}
		GS_ITEM_LOCK_REQ req = new GS_ITEM_LOCK_REQ();
		req.i64ItemID = item.m_nItemID;
		req.i32PosType = item.m_nPosType;
		req.i32ItemPos = item.m_nItemPos;
		req.i32Lock = item.IsLock() ? 0 : 1;
		SendPacket.GetInstance().SendObject(eGAME_PACKET_ID.GS_ITEM_LOCK_REQ, req);
	}

	/// <summary>
	/// Breaks down the item of the pressed slot once the break window confirms it, as the item's
	/// tooltip does.
	/// </summary>
	protected void OnClickItemBreak(IUIObject obj)
	{
		ArtifactsToolTip.ConfirmItemBreak(this.GetSelectItem());
	}

	protected void OnClickPagePrev(IUIObject obj)
	{
		this.SetPage(this.m_nCurrentPage - 1);
	}

	protected void OnClickPageNext(IUIObject obj)
	{
		this.SetPage(this.m_nCurrentPage + 1);
	}

	/// <summary>
	/// Picks the item of the pressed slot and opens the move window on the current page, which
	/// moves it to the page chosen there. The window takes the tab's item position type.
	/// </summary>
	protected void OnClickItemMove(IUIObject obj)
	{
		ITEM item = this.GetSelectItem();
		if (item == null)
		{
			return;
		}
		this.InitMultiItem();
		this.AddBreakItem(item);
		InventoryItemMove_Dlg dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.INVENTORYITEMMOVE_DLG) as InventoryItemMove_Dlg;
		if (dlg != null)
		{
			dlg.Init((byte)this.GetPosType(), this.m_nCurrentPage);
		}
	}

	/// <summary>
	/// Opens the item mall on its gold page.
	/// </summary>
	protected void OnClickAddGold(IUIObject obj)
	{
		NrTSingleton<ItemMallItemManager>.Instance.Send_GS_ITEMMALL_INFO_REQ(eITEMMALL_TYPE.ITEMMALL_TYPE_GOLD, true);
	}

	/// <summary>
	/// A press on a slot picks it: the action buttons act on its item.
	/// </summary>
	protected void DragDrop(IUIObject obj)
	{
		this.m_DragSlot = obj.Data as ImageSlot;
	}

	/// <summary>
	/// A press on an item opens its tooltip: the artifact tooltip for an artifact, else the item
	/// tooltip.
	/// </summary>
	protected void On_Right_Mouse_Up(IUIObject obj)
	{
		ImageSlot slot = obj.Data as ImageSlot;
		if (slot == null || slot.c_oItem == null)
		{
			return;
		}
		if (NrTSingleton<ItemManager>.Instance.IsItemATB(slot.c_oItem.m_nItemUnique, 137438953472L))
		{
			ArtifactsToolTip artifactsToolTip = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ARTIFACTS_INFO) as ArtifactsToolTip;
			if (artifactsToolTip != null)
			{
				artifactsToolTip.SetToolTip(slot.c_oItem);
			}
			return;
		}
		Protocol_Item.Item_ShowItemInfo((G_ID)base.WindowID, slot.c_oItem);
	}
}
