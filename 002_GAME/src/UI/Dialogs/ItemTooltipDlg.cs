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

	/// <summary>The item goes to the break confirmation as the artifact tooltip's does.</summary>
	private void ClickItemBreak(IUIObject obj)
	{
		if (ArtifactsToolTip.ConfirmItemBreak(this.m_Item))
		{
			base.Close();
		}
	}
}
