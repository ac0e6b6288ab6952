/*
 * Shows the items held in m_InvenItemLIst as rows of the equipment list and tracks which one the
 * player picks. RefreshData clears and rebuilds every row from that list. The drop-down change,
 * UpdateSolData and EvolutionEffect all lead to RefreshData. A click on a row reads the row's
 * attached ITEM back into m_SelectItem.
 */
using System.Collections.Generic;
using GAME;
using UnityForms;

/// <summary>
/// Equipment evolution: the player's equipment in a list (sortable by the drop-down), the chosen
/// item and the result.
/// </summary>
public class ItemEvolution_Dlg : Form
{
	protected NewListBox m_NLB_EquipmentList;

	protected Toolbar m_ToolBar_tab;

	protected DropDownList m_DropDownList_DropDownList1;

	protected List<ITEM> m_InvenItemLIst = new List<ITEM>();

	protected ITEM m_SelectItem;

	public override void InitializeComponent()
	{
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref this.m_Form, "Item/itemskill/dlg_equipmentevolution", G_ID.ITEM_EVOLUTION_DLG, true);
	}

	public override void SetComponent()
	{
		this.m_NLB_EquipmentList = base.GetControl("NLB_EquipmentList") as NewListBox;
		this.m_ToolBar_tab = base.GetControl("ToolBar_tab") as Toolbar;
		this.m_DropDownList_DropDownList1 = base.GetControl("DropDownList_DropDownList1") as DropDownList;
		this.m_NLB_EquipmentList.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnClickItem));
		this.m_DropDownList_DropDownList1.AddValueChangedDelegate(new EZValueChangedDelegate(this.OnChangeSortSolList));
		base.SetScreenCenter();
		base.ShowBlackBG(0.5f);
	}

	public void RefreshData()
	{
		this.m_NLB_EquipmentList.Clear();
		for (int i = 0; i < this.m_InvenItemLIst.Count; i++)
		{
			// Each row is built fresh, and SetItemColum stores the ITEM as its Data, which
			// OnClickItem later reads back.
			NewListItem item = new NewListItem(this.m_NLB_EquipmentList.ColumnNum, true, string.Empty);
			this.SetItemColum(this.m_InvenItemLIst[i], i, ref item);
			this.m_NLB_EquipmentList.Add(item);
		}
		this.m_NLB_EquipmentList.RepositionItems();
	}

	public void UpdateSolData()
	{
		this.RefreshData();
	}

	protected void SetItemColum(ITEM item, int index, ref NewListItem listItem)
	{
		listItem.Data = item;
		listItem.SetListItemData(0, item, index, null, null);
	}

	protected void OnChangeSortSolList(IUIObject obj)
	{
		this.RefreshData();
	}

	protected void OnClickItem(IUIObject obj)
	{
		UIListItemContainer selected = this.m_NLB_EquipmentList.SelectedItem;
		// With no row selected the choice is cleared instead of keeping the previous item.
		this.m_SelectItem = (selected == null) ? null : (selected.Data as ITEM);
	}

	protected void EvolutionEffect(object obj)
	{
		this.RefreshData();
	}
}
