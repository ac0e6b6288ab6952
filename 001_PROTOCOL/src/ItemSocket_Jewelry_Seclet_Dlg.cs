/*
 * Lists the player's jewels that could go into a socket of a base item, filtered by type and
 * sorted by grade through two drop-down lists. Picking a row opens ItemSocket_Jewelry_Info_Dlg for
 * that jewel. SetItemSocketInfo is the entry point: it stores the base item and, unless the
 * requested socket is already filled, builds the list through SetJewelryList and
 * SetInvenJewelryList. Changing either drop-down stores its selected key in m_SortType or
 * m_SortOption and rebuilds the list from the jewel manager. Each row carries a new GAME.ITEM
 * holding the jewel unique and the inventory count, and the detail popup receives it along with
 * the base item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

public class ItemSocket_Jewelry_Seclet_Dlg : Form
{
	private enum eSortOption
	{
		NONE,
		GRADE_ASC,
		GRADE_DES,
		MAX
	}

	/// <summary>
	/// Jewel type filter, set from DDL_Sort01 keys. NONE (the default) and MAX both let every type
	/// through.
	/// </summary>
	private GAME.eITEM_JEWELRY_TYPE m_SortType;

	/// <summary>
	/// Grade order, set from DDL_Sort02 keys. InitComponent starts it at GRADE_ASC.
	/// </summary>
	private ItemSocket_Jewelry_Seclet_Dlg.eSortOption m_SortOption;

	private GAME.ITEM m_BaseItem;

	private List<ITEM_JEWELRY> m_UserJewelryLIst;

	private NewListBox m_NewListBox_Jewel;

	private Button m_Button_Exit;

	private DropDownList m_DDL_Sort01;

	private DropDownList m_DDL_Sort02;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "item/DLG_jewelItemSelect", G_ID.ITEM_JEWEL_SELECT_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_NewListBox_Jewel = (base.GetControl("NewListBox_Jewel") as NewListBox);
		this.m_NewListBox_Jewel.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClick_JewelryList));
		this.m_Button_Exit = (base.GetControl("Button_Exit") as Button);
		this.m_Button_Exit.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClick_Close));
		this.m_DDL_Sort01 = (base.GetControl("DDL_Sort01") as DropDownList);
		// The first entry joins two interface texts and carries key 9. OnChangeSortJewelryType
		// casts whichever key is chosen straight to GAME.eITEM_JEWELRY_TYPE.
		this.m_DDL_Sort01.AddItem(string.Format("{0} {1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("779")), (byte)9);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4396"), (byte)1);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4397"), (byte)2);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4398"), (byte)3);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4399"), (byte)4);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4392"), (byte)5);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4393"), (byte)6);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4394"), (byte)7);
		this.m_DDL_Sort01.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4395"), (byte)8);
		this.m_DDL_Sort01.SetViewArea(this.m_DDL_Sort01.Count);
		this.m_DDL_Sort01.RepositionItems();
		this.m_DDL_Sort01.SetFirstItem();
		this.m_DDL_Sort01.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSortJewelryType));
		this.m_DDL_Sort02 = (base.GetControl("DDL_Sort02") as DropDownList);
		// Keys here cast to eSortOption: 1 is GRADE_ASC and 2 is GRADE_DES. The first entry's key
		// 3 is MAX, which SortUserJewelyList has no branch for, so that choice keeps the manager's
		// order.
		this.m_DDL_Sort02.AddItem(string.Format("{0} {1}", NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("120"), NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("824")), (byte)3);
		this.m_DDL_Sort02.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1891"), (byte)1);
		this.m_DDL_Sort02.AddItem(NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("1892"), (byte)2);
		this.m_DDL_Sort02.SetViewArea(this.m_DDL_Sort02.Count);
		this.m_DDL_Sort02.RepositionItems();
		this.m_DDL_Sort02.SetFirstItem();
		this.m_DDL_Sort02.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSortJewelryOption));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
		this.InitComponent();
	}

	public override void Update()
	{
		ItemTooltipDlg itemTooltipDlg = NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_DLG) as ItemTooltipDlg;
		if (itemTooltipDlg == null)
		{
			itemTooltipDlg = (NrTSingleton<FormsManager>.Instance.GetForm(G_ID.ITEM_TOOLTIP_RENEWAL_DLG) as ItemTooltipRenewalDlg);
		}
		if (itemTooltipDlg != null)
		{
			// This list sits 10 units off the tooltip's Z and the info popup uses 15, so the popup
			// stays 5 units further along the same axis.
			base.SetLocationZ(itemTooltipDlg.GetLocationZ() - 10f);
		}
	}

	/// <summary>
	/// Creates the jewel list and sets the default sort. No rows exist until SetItemSocketInfo
	/// runs.
	/// </summary>
	private void InitComponent()
	{
		this.m_UserJewelryLIst = new List<ITEM_JEWELRY>();
		this.m_SortOption = ItemSocket_Jewelry_Seclet_Dlg.eSortOption.GRADE_ASC;
	}

	private void SetJewelryList()
	{
		this.SetInvenJewelryList();
	}

	private void OnClick_Close(IUIObject obj)
	{
		this.Close();
	}

	private void OnClick_JewelryList(IUIObject obj)
	{
		if (null == this.m_NewListBox_Jewel.SelectedItem)
		{
			return;
		}
		// Row Data is the GAME.ITEM built in SetInvenJewelryList, so a click on the row or on its
		// detail button leads to the same popup.
		GAME.ITEM iTEM = (GAME.ITEM)this.m_NewListBox_Jewel.SelectedItem.Data;
		if (iTEM == null)
		{
			return;
		}
		this.ShowJewelryDetailInfo(iTEM);
	}

	private void AllDLGInvisible()
	{
	}

	private void SetEquipJewelryInfo()
	{
	}

	private void SetInvenJewelryList()
	{
		this.m_UserJewelryLIst.Clear();
		// Each rebuild replaces the list with the manager's full jewel list and sorts it before
		// any row is added, so rows appear in sorted order.
		this.m_UserJewelryLIst = NrTSingleton<JewelryManager>.Instance.GetAllJewelryList();
		this.SortUserJewelyList();
		this.m_NewListBox_Jewel.Clear();
		using (List<ITEM_JEWELRY>.Enumerator enumerator = this.m_UserJewelryLIst.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ITEM_JEWELRY current = enumerator.Current;
				// Filters, in order: a base item must be set, and the jewel must have a positive
				// unique and at least one copy in the inventory. Its type must also match
				// m_SortType, unless that is NONE or MAX.
				if (this.m_BaseItem != null)
				{
					if (current != null)
					{
						if (current.JewelryUnique > 0)
						{
							if (NkUserInventory.instance.GetItemCnt(current.JewelryUnique) > 0)
							{
								if (current.JewelryType == this.m_SortType || this.m_SortType == GAME.eITEM_JEWELRY_TYPE.NONE || this.m_SortType == GAME.eITEM_JEWELRY_TYPE.MAX)
								{
									ITEMINFO iTEMINFO = NrTSingleton<ItemManager>.Instance.GetItemInfo(this.m_BaseItem.m_nItemUnique);
									if (iTEMINFO != null)
									{
										bool flag = false;
										// Legend jewels are listed only when the base item's info
										// carries either of the attribute flags 131072 or 524288.
										// Other jewels pass regardless of the flags.
										if (iTEMINFO.IsItemATB(131072L) || iTEMINFO.IsItemATB(524288L))
										{
											flag = true;
										}
										if (flag || !NrTSingleton<JewelryManager>.Instance.IsLegendJewelry(current.JewelryUnique))
										{
											// Row layout: column 1 shows the item and column 2 is
											// the detail button holding it. Column 5 holds the
											// name, 8 and 9 hold texts, and 10 holds the grade
											// icon, built the same way as the info popup's.
											NewListItem newListItem = new NewListItem(this.m_NewListBox_Jewel.ColumnNum, true, string.Empty);
											GAME.ITEM iTEM = new GAME.ITEM();
											iTEM.m_nItemUnique = current.JewelryUnique;
											// The count comes from the inventory, so the row shows
											// how many copies the player holds.
											iTEM.m_nItemNum = NkUserInventory.instance.GetItemCnt(current.JewelryUnique);
											newListItem.SetListItemData(1, iTEM, null, null, null);
											newListItem.SetListItemData(2, string.Empty, iTEM, new EZValueChangedDelegate(this.OnClickJewelryDetailInfo), null);
											newListItem.SetListItemData(5, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(current.JewelryUnique), null, null, null);
											newListItem.SetListItemData(8, NrTSingleton<NrTextMgr>.Instance.GetTextFromInterface("4383"), null, null, null);
											newListItem.SetListItemData(9, NrTSingleton<JewelryManager>.Instance.GetThumbTEXT(current.JewelryUnique), null, null, null);
											string imageName = NrTSingleton<UIDataManager>.Instance.GetString("Win_I_WorrGrade", new object[]
											{
												ItemManager.ChangeRankToString((int)current.JewelryGrade)
											});
											UIBaseInfoLoader uIBaseInfoLoader = NrTSingleton<UIImageInfoManager>.Instance.FindUIImageDictionary(imageName);
											newListItem.SetListItemData(10, uIBaseInfoLoader, null, null, null);
											newListItem.Data = iTEM;
											this.m_NewListBox_Jewel.Add(newListItem);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		this.m_NewListBox_Jewel.RepositionItems();
	}

	private void SortUserJewelyList()
	{
		if (this.m_SortOption == ItemSocket_Jewelry_Seclet_Dlg.eSortOption.NONE)
		{
			return;
		}
		// The comparisons are reversed here, so GRADE_ASC puts higher values first: grades 1, 3, 2
		// come out 3, 2, 1, while GRADE_DES gives 1, 2, 3. The grade sort runs last, so grade
		// decides the final order.
		if (this.m_SortOption == ItemSocket_Jewelry_Seclet_Dlg.eSortOption.GRADE_ASC)
		{
			this.m_UserJewelryLIst.Sort((ITEM_JEWELRY First_Jewelry, ITEM_JEWELRY Second_Jewelry) => Second_Jewelry.LegendSkillLevel.CompareTo(First_Jewelry.LegendSkillLevel));
			this.m_UserJewelryLIst.Sort((ITEM_JEWELRY First_Jewelry, ITEM_JEWELRY Second_Jewelry) => Second_Jewelry.JewelryGrade.CompareTo(First_Jewelry.JewelryGrade));
		}
		if (this.m_SortOption == ItemSocket_Jewelry_Seclet_Dlg.eSortOption.GRADE_DES)
		{
			this.m_UserJewelryLIst.Sort((ITEM_JEWELRY First_Jewelry, ITEM_JEWELRY Second_Jewelry) => First_Jewelry.LegendSkillLevel.CompareTo(Second_Jewelry.LegendSkillLevel));
			this.m_UserJewelryLIst.Sort((ITEM_JEWELRY First_Jewelry, ITEM_JEWELRY Second_Jewelry) => First_Jewelry.JewelryGrade.CompareTo(Second_Jewelry.JewelryGrade));
		}
	}

	private void OnClick_JewelryDetailInfo(IUIObject obj)
	{
	}

	private void OnChangeSortJewelryType(IUIObject obj)
	{
		if (this.m_DDL_Sort01.Count > 0 && this.m_DDL_Sort01.SelectedItem != null)
		{
			UnityForms.ListItem listItem = this.m_DDL_Sort01.SelectedItem.Data as UnityForms.ListItem;
			if (listItem != null)
			{
				// The list item's key is cast directly to the enum, so the keys added in
				// SetComponent must match the enum values.
				byte key = (byte)listItem.Key;
				this.m_SortType = (GAME.eITEM_JEWELRY_TYPE)key;
			}
		}
		this.SetInvenJewelryList();
	}

	private void OnChangeSortJewelryOption(IUIObject obj)
	{
		if (this.m_DDL_Sort02.Count > 0 && this.m_DDL_Sort02.SelectedItem != null)
		{
			UnityForms.ListItem listItem = this.m_DDL_Sort02.SelectedItem.Data as UnityForms.ListItem;
			if (listItem != null)
			{
				byte key = (byte)listItem.Key;
				this.m_SortOption = (ItemSocket_Jewelry_Seclet_Dlg.eSortOption)key;
			}
		}
		this.SetInvenJewelryList();
	}

	private void OnClickJewelryDetailInfo(IUIObject obj)
	{
		UIButton uIButton = (UIButton)obj;
		// The cast is direct, so this handler expects the row's detail button, whose Data is the
		// row's GAME.ITEM.
		if (null == uIButton || uIButton.Data == null)
		{
			return;
		}
		GAME.ITEM iTEM = (GAME.ITEM)uIButton.Data;
		if (iTEM == null)
		{
			return;
		}
		this.ShowJewelryDetailInfo(iTEM);
	}

	private void ShowJewelryDetailInfo(GAME.ITEM tempJewelryItem)
	{
		if (tempJewelryItem == null)
		{
			return;
		}
		// The popup is placed relative to the selected row, so nothing opens when no row is
		// selected, even if an item was passed in.
		UIListItemContainer selectedItem = this.m_NewListBox_Jewel.SelectedItem;
		if (selectedItem == null)
		{
			return;
		}
		UIButton uIButton = selectedItem.GetElement(2) as UIButton;
		if (uIButton == null)
		{
			return;
		}
		ItemSocket_Jewelry_Info_Dlg itemSocket_Jewelry_Info_Dlg = NrTSingleton<FormsManager>.Instance.LoadForm(G_ID.ITEM_JEWEL_TOOLTIP_DLG) as ItemSocket_Jewelry_Info_Dlg;
		if (itemSocket_Jewelry_Info_Dlg != null)
		{
			// The base item must be set before SetJewelryInfo, because that call builds the popup,
			// and the popup's equip button later checks the base item.
			itemSocket_Jewelry_Info_Dlg.SetParentGID(base.WindowID);
			itemSocket_Jewelry_Info_Dlg.SetBaseItemSocket(this.m_BaseItem);
			itemSocket_Jewelry_Info_Dlg.SetJewelryInfo(tempJewelryItem.m_nItemUnique);
			// num is the list's Y minus the row's local Y plus the list's scroll offset. At or
			// beyond the list's Y, the popup shifts back by its own height; otherwise it shifts
			// forward by one button height. For example, list Y 100, row Y -40 and offset 0 give
			// 140, which becomes -60 for a 200-high popup. A row at Y 10 gives 90, which becomes
			// 120 with a 30-high button.
			float num = this.m_NewListBox_Jewel.GetLocationY() - (selectedItem.transform.localPosition.y + this.m_NewListBox_Jewel.MoverPosY());
			if (num >= this.m_NewListBox_Jewel.GetLocationY())
			{
				num -= itemSocket_Jewelry_Info_Dlg.GetSizeY();
			}
			else
			{
				num += uIButton.GetSize().y;
			}
			itemSocket_Jewelry_Info_Dlg.SetLocation(base.GetLocationX() + uIButton.GetLocationX(), num);
		}
		Debug.Log("m_NewListBox_Jewel Select - " + this.m_NewListBox_Jewel.SelectedItem.index);
	}

	/// <summary>
	/// Entry point. A null base item, or a socket that already holds a jewel, builds nothing. The
	/// socket index itself is not stored.
	/// </summary>
	public void SetItemSocketInfo(GAME.ITEM BaseItem, GAME.eITEM_SOCKET SokcetIndex)
	{
		this.m_BaseItem = BaseItem;
		if (this.m_BaseItem == null)
		{
			return;
		}
		if (NrTSingleton<ItemSocketManager>.Instance.IsItemSocketEquip(BaseItem, SokcetIndex))
		{
			return;
		}
		this.SetJewelryList();
	}
}
