using UnityEngine;
using UnityForms;

/// <summary>
/// Pops up the items the player just got, one row each; an attendance reward closes by itself after its time.
/// </summary>
public class GetItemDlg : Form
{
	private NewListBox m_nlbItem;

	private float m_fCloseTime;

	public override void InitializeComponent()
	{
		Form form = this;
		NrTSingleton<UIBaseFileManager>.Instance.LoadFileAll(ref form, "Item/DLG_GetItem", G_ID.GET_ITEM_DLG, false);
	}

	public override void SetComponent()
	{
		this.m_nlbItem = (base.GetControl("NLB_Item") as NewListBox);
	}

	public void SetItem(int i32ItemUnique, int i32ItemNum)
	{
		NewListItem item = new NewListItem(2, true, string.Empty);
		item.Data = i32ItemUnique;
		item.SetListItemData(0, NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(i32ItemUnique));
		item.SetListItemData(1, i32ItemNum.ToString());
		this.m_nlbItem.Add(item);
		this.m_nlbItem.RepositionItems();
		this.Show();
	}

	/// <summary>
	/// The popup slot: each slot sits one window height lower.
	/// </summary>
	public void SetIndex(int nIndex)
	{
		base.SetLocation(base.GetLocationX(), -nIndex * base.GetSizeY());
	}

	public void SetAttendItem(int i32ItemUnique, int i32ItemNum, float fShowTime)
	{
		this.SetItem(i32ItemUnique, i32ItemNum);
		this.m_fCloseTime = Time.time + fShowTime;
	}

	public override void Update()
	{
		if (this.m_fCloseTime > 0f && Time.time >= this.m_fCloseTime)
		{
			this.Close();
		}
	}
}
