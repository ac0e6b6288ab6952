using GAME;
using UnityForms;

/// <summary>
/// An item's tooltip: the item (or an item unique) shown by the form that opened it, with the
/// soldier wearing it and the socket picked for a jewel. An owned item can be broken down from
/// it, through the break confirmation.
/// </summary>
public class ItemTooltipDlg : Form
{
	public NkSoldierInfo SolInfo;

	public long SolID;

	public bool IsItemSocketUsed;

	protected G_ID m_eParentID;

	protected ITEM m_Item;

	protected int m_nItemUnique;

	protected int m_nSelectSocket = -1;

	protected Label m_lbItemName;

	protected ItemTexture m_itItem;

	protected Button m_btBreak;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Item/DLG_ItemTooltip", G_ID.ITEM_TOOLTIP_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_lbItemName = base.GetControl("LB_ItemName") as Label;
		this.m_itItem = base.GetControl("IT_Item") as ItemTexture;
		this.m_btBreak = base.GetControl("BT_Break") as Button;
		if (this.m_btBreak != null)
		{
			this.m_btBreak.AddValueChangedDelegate(new EZValueChangedDelegate(this.ClickItemBreak));
		}
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public G_ID ParentID
	{
		get
		{
			return this.m_eParentID;
		}
	}

	public ITEM Item
	{
		get
		{
			return this.m_Item;
		}
	}

	public void Set_Tooltip(G_ID parentID, int itemUnique)
	{
		this.m_eParentID = parentID;
		this.m_Item = null;
		this.m_nItemUnique = itemUnique;
		this.UpdateItemInfo();
	}

	public void Set_Tooltip(G_ID parentID, ITEM item)
	{
		this.Set_Tooltip(parentID, item, null, false);
	}

	/// <summary>
	/// The item, the soldier wearing it (null when in the inventory) and whether it is shown as worn.
	/// </summary>
	public void Set_Tooltip(G_ID parentID, ITEM item, NkSoldierInfo solInfo, bool equip = false)
	{
		this.m_eParentID = parentID;
		this.m_Item = item;
		this.m_nItemUnique = (item == null) ? 0 : item.m_nItemUnique;
		this.SolInfo = solInfo;
		this.UpdateItemInfo();
	}

	public void UpdateItemInfo()
	{
		this.m_lbItemName.Text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_nItemUnique);
		if (this.m_btBreak != null)
		{
			this.m_btBreak.Visible = this.m_Item != null;
		}
		if (this.m_Item != null)
		{
			this.m_itItem.SetItemTexture(this.m_Item);
		}
		else
		{
			this.m_itItem.SetItemTexture(this.m_nItemUnique);
		}
	}

	public void UpdateItemSocketInfo()
	{
		this.IsItemSocketUsed = this.m_nSelectSocket >= 0;
	}

	public void SetItemSocket_Select(int socketIndex, bool select)
	{
		this.m_nSelectSocket = select ? socketIndex : -1;
		this.UpdateItemSocketInfo();
	}

	public void SetItemSocket_Equip(ITEM jewel)
	{
		this.IsItemSocketUsed = jewel != null;
	}

	public void SetItemSocket_UnEquip(eITEM_SOCKET socket)
	{
		this.m_nSelectSocket = -1;
		this.IsItemSocketUsed = false;
	}

	private void ClickItemBreak(IUIObject obj)
	{
		if (ItemTooltipDlg.ConfirmItemBreak(this.m_Item))
		{
			base.Close();
		}
	}

	/// <summary>
	/// Opens the break confirmation for an owned item (as the artifact tooltip does for items that
	/// are no artifact) and picks it in the inventory; false when the item can't be broken down.
	/// </summary>
	public static bool ConfirmItemBreak(ITEM item)
	{
		if (item == null)
		{
			return false;
		}
		if (item.IsLock())
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1210"), SYSTEM_MESSAGE_TYPE.HELP_MESSAGE);
			return false;
		}
		eITEM_PART part = NrTSingleton<ItemManager>.Instance.GetItemPartByItemUnique(item.m_nItemUnique);
		if (part != eITEM_PART.eITEM_PART_EQIP && part != eITEM_PART.eITEM_PART_SCROLL && part != eITEM_PART.eITEM_PART_USE)
		{
			return false;
		}
		if (NrTSingleton<ItemSocketManager>.Instance.IsItemSocketEquip(item))
		{
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("826"), SYSTEM_MESSAGE_TYPE.HELP_MESSAGE);
			return false;
		}
		ITEMINFO itemInfo = NrTSingleton<ItemManager>.Instance.GetItemInfo(item.m_nItemUnique);
		if (itemInfo == null || itemInfo.m_nQualityLevel == 1000 || itemInfo.IsItemATB(68719476736L))
		{
			return false;
		}
		ITEM_BREAK itemBreak = NrTSingleton<Item_Break_Manager>.Instance.Get_RankData(itemInfo.m_nQualityLevel, 6);
		if (itemBreak == null)
		{
			return false;
		}
		int num = item.m_nOption[5] + item.m_nOption[9];
		int itemNumMax = itemBreak.i32ItemNum_Max + num * itemBreak.i32Skill_increase_itemnum;
		ItemSellDlg itemSellDlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MESSETERIDL) as ItemSellDlg;
		if (itemSellDlg != null)
		{
			itemSellDlg.SetItemBreak(item, itemBreak.i32ItemUnique, itemBreak.i32ItemNum_Min + num * itemBreak.i32Skill_increase_itemnum, itemNumMax);
		}
		Inventory_Dlg_ChallengeQuest questInventory = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_DLG) as Inventory_Dlg_ChallengeQuest;
		if (questInventory != null)
		{
			questInventory.SetBreakItem(itemBreak.i32ItemUnique, itemNumMax);
		}
		Inventory_Dlg inventory = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.INVENTORY_DLG) as Inventory_Dlg;
		if (inventory != null)
		{
			inventory.AddBreakItem(item);
		}
		return true;
	}
}
