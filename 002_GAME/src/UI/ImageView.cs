using UnityForms;

/// <summary>
/// A grid of image slots (inventory cells); each cell is a row holding its ImageSlot as data.
/// </summary>
public class ImageView : UIScrollList
{
	public bool clipContents;

	public bool isDragging;

	public bool spacingAtEnds;

	protected EZValueChangedDelegate mouseOutDelegate;

	public void AddMouseOutDelegate(EZValueChangedDelegate del)
	{
		this.mouseOutDelegate = (EZValueChangedDelegate)System.Delegate.Combine(this.mouseOutDelegate, del);
	}

	public void RemoveMouseOutDelegate(EZValueChangedDelegate del)
	{
		this.mouseOutDelegate = (EZValueChangedDelegate)System.Delegate.Remove(this.mouseOutDelegate, del);
	}

	/// <summary>
	/// Grid shape: columns, rows, cell size, spacing and height.
	/// </summary>
	public void SetImageView(int columns, int rows, int cellWidth, int cellHeight, int spaceX, int spaceY, int viewHeight)
	{
		this.LineHeight = cellHeight;
		this.itemSpacing = spaceY;
		this.viewableArea = new UnityEngine.Vector2(columns * (cellWidth + spaceX), viewHeight);
	}

	/// <summary>
	/// Puts a slot into cell index (making the cell if needed); the cell's press runs dragDrop and
	/// the right press rightMouse. The cell shows the item with its count and rank when they are
	/// visible.
	/// </summary>
	public void SetImageSlot(int index, ImageSlot slot, EZValueChangedDelegate dragDrop, EZValueChangedDelegate rightMouse, EZValueChangedDelegate mouseOver, EZValueChangedDelegate mouseOut)
	{
		while (this.Count <= index)
		{
			base.AddItem(base.CreateRow<ListBoxItem>(string.Format("{0}_slot", base.name)));
		}
		UIListItemContainer cell = base.GetItem(index);
		cell.Data = slot;
		cell.SetTextureKey((slot.c_oItem != null) ? ("item/" + slot.itemunique) : slot.imageStr);
		string text = string.Empty;
		if (slot.c_oItem != null)
		{
			text = NrTSingleton<ItemManager>.Instance.GetItemNameByItemUnique(slot.itemunique);
			if (slot.SlotInfo._visibleNum)
			{
				text += " x" + slot.SlotInfo._num;
			}
			if (slot.SlotInfo._visibleRank)
			{
				text += " " + slot.SlotInfo._rank;
			}
		}
		cell.Text = text;
		cell.SetValueChangedDelegate(dragDrop);
		cell.SetMouseDownDelegate(rightMouse);
	}
}
