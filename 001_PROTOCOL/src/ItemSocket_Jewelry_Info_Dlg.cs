/*
 * Shows a popup for one jewel and offers equip, unequip or skill-reinforce buttons that act on the
 * jewel sockets of the open item tooltip. Callers load the form, call SetBaseItemSocket, then call
 * SetJewelryInfo for an inventory jewel (INFO mode) or SetEquipJewelryInfo for a socketed jewel
 * (EQUIP mode). Each of these reruns InitComponent, which rebuilds the text, grade icon, button
 * layers and form height. Each click handler reads its payload from the button's Data, forwards
 * the work to ItemTooltipDlg or its renewal variant, and closes this form. While the form is open,
 * Update keeps it on a Z just off the tooltip's, and OnClose clears the socket highlight the
 * tooltip shows.
 */
using GameMessage.Private;
using UnityEngine;
using UnityForms;

public class ItemSocket_Jewelry_Info_Dlg : Form
{
	/// <summary>
	/// Selects which buttons InitComponent sets up: INFO comes from SetJewelryInfo and EQUIP from
	/// SetEquipJewelryInfo. With the default NONE, no button handler is attached.
	/// </summary>
	private enum eTYPE
	{
		NONE,
		EQUIP,
		INFO,
		MAX
	}

	private const float TEXT_TO_BUTTON_MARGIN = 25f;

	private ItemSocket_Jewelry_Info_Dlg.eTYPE m_JewelryType;

	private int m_BaseJewelryUnique;

	private int m_ParentWinID;

	/// <summary>
	/// -1 means no socket. Only SetEquipJewelryInfo assigns a real index, so in INFO mode OnClose
	/// skips the socket deselection.
	/// </summary>
	private GAME.eITEM_SOCKET m_ItemSocketIndex = (GAME.eITEM_SOCKET)(-1);

	/// <summary>
	/// Item whose socket is being filled. The equip check reads it and the skill-reinforce dialog
	/// receives it, so SetBaseItemSocket must run before either button is clicked.
	/// </summary>
	private GAME.ITEM m_BaseItem;

	private FlashLabel m_FLASHLABEL_SET;

	private Label m_LB_SETNAME;

	private DrawTexture m_DT_Jewelgrade;

	private Button m_BT_Set;

	private Button m_BT_Skill;

	private Button m_BT_Set2;

	public ItemSocket_Jewelry_Info_Dlg()
	{
	}

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "item/item_jewel_tooltip", G_ID.ITEM_JEWEL_TOOLTIP_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_FLASHLABEL_SET = (base.GetControl("FLASHLABEL_SET") as FlashLabel);
		this.m_LB_SETNAME = (base.GetControl("LB_SETNAME") as Label);
		this.m_DT_Jewelgrade = (base.GetControl("DT_Jewelgrade") as DrawTexture);
		this.m_BT_Set = (base.GetControl("BT_Set") as Button);
		this.m_BT_Skill = (base.GetControl("BT_Skill") as Button);
		this.m_BT_Set2 = (base.GetControl("BT_Set2") as Button);
		base.ShowBlackBG(0f);
		// If no jewel has been set yet, the unique is 0 and this call returns at once. The layout
		// is built later, when SetJewelryInfo or SetEquipJewelryInfo runs it again.
		this.InitComponent();
	}

	public override void Update()
	{
		// The renewal tooltip is assigned to an ItemTooltipDlg variable, so either tooltip form is
		// handled the same way. This lookup repeats throughout the file.
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		if (itemTooltipDlg != null)
		{
			// Each frame this popup is kept 15 units off the tooltip's Z. The jewel select list
			// uses 10, so the two popups stay 5 apart.
			base.SetLocationZ(itemTooltipDlg.GetLocationZ() - 15f);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		// Both the item tooltip and the ITEM_TOOLTIP_BURSERWEAPON_DLG form can show the socket as
		// selected, so each one that exists is cleared.
		if (itemTooltipDlg != null && this.m_ItemSocketIndex != (GAME.eITEM_SOCKET)(-1))
		{
			itemTooltipDlg.SetItemSocket_Select((int)this.m_ItemSocketIndex, false);
		}
		ItemTooltipDlg_Second itemTooltipDlg_Second = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_BURSERWEAPON_DLG) as ItemTooltipDlg_Second;
		if (itemTooltipDlg_Second != null && this.m_ItemSocketIndex != (GAME.eITEM_SOCKET)(-1))
		{
			itemTooltipDlg_Second.SetItemSocket_Select((int)this.m_ItemSocketIndex, false);
		}
	}

	private void InitComponent()
	{
		// A unique of 0 or less means no jewel is set, so nothing is built.
		if (this.m_BaseJewelryUnique <= 0)
		{
			return;
		}
		this.m_LB_SETNAME.SetText(NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_BaseJewelryUnique));
		ITEM_JEWELRY jewelryInfo = NrTSingleton<JewelryManager>.Instance.GetJewelryInfo(this.m_BaseJewelryUnique);
		if (jewelryInfo == null)
		{
			return;
		}
		// The grade icon name comes from the Win_I_WorrGrade template, filled with the rank string
		// of the jewel's grade. The select list builds its row icons the same way.
		string imageName = NrTSingleton<UIDataManager>.Instance.GetString("Win_I_WorrGrade", new object[]
		{
			ItemManager.ChangeRankToString((int)jewelryInfo.JewelryGrade)
		});
		UIBaseInfoLoader texture = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(imageName);
		this.m_DT_Jewelgrade.SetTexture(texture);
		if (this.m_JewelryType == ItemSocket_Jewelry_Info_Dlg.eTYPE.INFO)
		{
			// INFO: the layer-2 buttons are hidden and BT_Set becomes an equip button. Its Data is
			// the jewel unique, which OnClickJewelry_Equip reads back.
			base.SetShowLayer(2, false);
			this.m_BT_Set.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("626"));
			this.m_BT_Set.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelry_Equip));
			this.m_BT_Set.Data = this.m_BaseJewelryUnique;
		}
		else if (this.m_JewelryType == ItemSocket_Jewelry_Info_Dlg.eTYPE.EQUIP)
		{
			// A legend jewel gets layer 2 (BT_Set2 to unequip, plus BT_Skill) when the
			// skill-reinforce content limit is off. Any other equipped jewel gets layer 1, with
			// BT_Set to unequip. In both cases the unequip button's Data is the socket index.
			if (jewelryInfo.JewelryGrade == GAME.eITEM_RANK_TYPE.LEGEND && !NrTSingleton<ContentsLimitManager>.Instance.IsLimitJewelrtSkillReinforce())
			{
				base.SetShowLayer(1, false);
				base.SetShowLayer(2, true);
				this.m_BT_Set2.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("627"));
				this.m_BT_Set2.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelry_UnEquip));
				this.m_BT_Set2.Data = (int)this.m_ItemSocketIndex;
				this.m_BT_Skill.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelry_SkillReinforce));
			}
			else
			{
				base.SetShowLayer(1, true);
				base.SetShowLayer(2, false);
				this.m_BT_Set.SetText(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("627"));
				this.m_BT_Set.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickJewelry_UnEquip));
				this.m_BT_Set.Data = (int)this.m_ItemSocketIndex;
			}
		}
		this.m_FLASHLABEL_SET.SetFlashLabel(NrTSingleton<JewelryManager>.Instance.GetJewelryTooltipTEXT(this.m_BaseJewelryUnique));
		// All three buttons sit 25 units below the bottom of the tooltip text. For example, a
		// label at Y 40 with height 100 puts them at Y 165.
		this.m_BT_Set.SetLocationY(this.m_FLASHLABEL_SET.GetLocationY() + this.m_FLASHLABEL_SET.Height + 25f);
		this.m_BT_Skill.SetLocationY(this.m_FLASHLABEL_SET.GetLocationY() + this.m_FLASHLABEL_SET.Height + 25f);
		this.m_BT_Set2.SetLocationY(this.m_FLASHLABEL_SET.GetLocationY() + this.m_FLASHLABEL_SET.Height + 25f);
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		ItemTooltipDlg_Second itemTooltipDlg_Second = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_BURSERWEAPON_DLG) as ItemTooltipDlg_Second;
		// Buttons stay visible only when the second tooltip form is absent and the item tooltip
		// reports its socket in use. The form then ends half a button below BT_Set: BT_Set at Y
		// 165 with height 30 gives a height of 210.
		if (itemTooltipDlg_Second == null && itemTooltipDlg.IsItemSocketUsed)
		{
			base.SetSize(base.GetSizeX(), this.m_BT_Set.GetLocationY() + this.m_BT_Set.GetSize().y * 1.5f);
			return;
		}
		// Otherwise both button layers are hidden and the form ends 25 units below the text,
		// leaving the popup with no actions.
		base.SetShowLayer(1, false);
		base.SetShowLayer(2, false);
		base.SetSize(base.GetSizeX(), this.m_FLASHLABEL_SET.GetLocationY() + this.m_FLASHLABEL_SET.Height + 25f);
	}

	private void SetJewelryInfo()
	{
	}

	private void OnClickJewelry_Equip(IUIObject obj)
	{
		// Data holds the jewel unique that InitComponent set in INFO mode. A null or non-positive
		// value does nothing, and so does a jewel no longer in the inventory.
		if (((IEZDragDrop)obj).Data == null)
		{
			return;
		}
		int num = (int)((IEZDragDrop)obj).Data;
		if (num <= 0)
		{
			return;
		}
		GAME.ITEM firstItemByUnique = NkUserInventory.instance.GetFirstItemByUnique(num);
		if (firstItemByUnique == null)
		{
			return;
		}
		// A failed socket check shows a notice, with a separate text for legend jewels, and closes
		// the popup without equipping.
		if (!NrTSingleton<ItemSocketManager>.Instance.IsItemSocket_EquipCheck(this.m_BaseItem, num))
		{
			if (NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(num))
			{
				Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromNotify("1149"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
				this.Close();
				return;
			}
			Main_UI_SystemMessage.ADDMessage(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4425"), SYSTEM_MESSAGE_TYPE.IMPORTANT_MSG);
			this.Close();
			return;
		}
		else
		{
			// On success, the tooltip equips the first inventory copy of the jewel, and the select
			// list closes along with this popup.
			ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
			if (itemTooltipDlg == null)
			{
				itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
			}
			if (itemTooltipDlg != null)
			{
				itemTooltipDlg.SetItemSocket_Equip(firstItemByUnique);
			}
			ItemSocket_Jewelry_Seclet_Dlg itemSocket_Jewelry_Seclet_Dlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_JEWEL_SELECT_DLG) as ItemSocket_Jewelry_Seclet_Dlg;
			if (itemSocket_Jewelry_Seclet_Dlg != null)
			{
				itemSocket_Jewelry_Seclet_Dlg.Close();
			}
			this.Close();
			return;
		}
	}

	private void OnClickJewelry_UnEquip(IUIObject obj)
	{
		if (((IEZDragDrop)obj).Data == null)
		{
			return;
		}
		int num = (int)((IEZDragDrop)obj).Data;
		// Data is the socket index from InitComponent. Negative values are ignored, including the
		// -1 that means no socket.
		if (num < 0)
		{
			return;
		}
		GAME.eITEM_SOCKET ItemSocketIndex = (GAME.eITEM_SOCKET)num;
		MsgBoxUI msgBoxUI = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.MSGBOX_DLG) as MsgBoxUI;
		if (msgBoxUI == null)
		{
			return;
		}
		// The confirmation body is written into this string by ReplaceParam, which fills the
		// itemname parameter of message-box text 472 with the jewel's name. The socket index
		// travels to MsgBoxOKEvent as the box's event object.
		string empty = string.Empty;
		NrTSingleton<CTextParser>.Instance.ReplaceParam(ref empty, new object[]
		{
			NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("472"),
			"itemname",
			NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(this.m_BaseJewelryUnique)
		});
		msgBoxUI.SetMsg(new YesDelegate(this.MsgBoxOKEvent), ItemSocketIndex, null, null, NrTSingleton<NrTextMgr>.Instance.GetTextFromMessageBox("471"), empty, eMsgType.NO_AUTO_CLOSE_NO);
		msgBoxUI.Show();
	}

	private void MsgBoxOKEvent(object EventObject)
	{
		// Unboxes the socket index passed through SetMsg. The tooltip first drops the socket
		// highlight, then unequips that socket.
		GAME.eITEM_SOCKET ItemSocketIndex = (GAME.eITEM_SOCKET)((int)EventObject);
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		if (itemTooltipDlg != null)
		{
			itemTooltipDlg.SetItemSocket_Select((int)ItemSocketIndex, false);
			itemTooltipDlg.SetItemSocket_UnEquip(ItemSocketIndex);
		}
		this.Close();
	}

	private void OnClickJewelry_SkillReinforce(IUIObject obj)
	{
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		// Without an open item tooltip there is no SolID to hand over, so nothing opens.
		if (itemTooltipDlg == null)
		{
			return;
		}
		Item_JewelrySkillReinforce_Dlg item_JewelrySkillReinforce_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_JEWELRYSKILLREINFORCE_DLG) as Item_JewelrySkillReinforce_Dlg;
		if (item_JewelrySkillReinforce_Dlg == null)
		{
			return;
		}
		// The reinforce dialog receives the tooltip's SolID, the base item, the jewel and the
		// socket. Both this popup and the tooltip then close.
		item_JewelrySkillReinforce_Dlg.SetJewelrySkillReinforceBaseData(itemTooltipDlg.SolID, this.m_BaseItem, this.m_BaseJewelryUnique, this.m_ItemSocketIndex);
		this.Close();
		itemTooltipDlg.Close();
	}

	public void SetParentGID(int parentID)
	{
		this.m_ParentWinID = parentID;
	}

	/// <summary>
	/// Switches to INFO mode for an inventory jewel and rebuilds the layout at once.
	/// m_ItemSocketIndex is left as it was.
	/// </summary>
	public void SetJewelryInfo(int JewelryUnqiue)
	{
		this.m_BaseJewelryUnique = JewelryUnqiue;
		this.m_JewelryType = ItemSocket_Jewelry_Info_Dlg.eTYPE.INFO;
		this.InitComponent();
	}

	/// <summary>
	/// Switches to EQUIP mode for the jewel in the given socket. The socket index must be stored
	/// before InitComponent runs, because that call copies it into the unequip button's Data.
	/// </summary>
	public void SetEquipJewelryInfo(int JewelryUnqiue, GAME.eITEM_SOCKET ItemSocketIndex)
	{
		this.m_BaseJewelryUnique = JewelryUnqiue;
		this.m_JewelryType = ItemSocket_Jewelry_Info_Dlg.eTYPE.EQUIP;
		this.m_ItemSocketIndex = ItemSocketIndex;
		this.InitComponent();
	}

	public void SetBaseItemSocket(GAME.ITEM BaseItem)
	{
		this.m_BaseItem = BaseItem;
	}
}
