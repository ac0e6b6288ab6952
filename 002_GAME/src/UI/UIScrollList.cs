/*
 * Holds a list's rows in order and keeps each row's index equal to its position by renumbering
 * after every insert or removal. A press on a row reaches ClickItem through the row's OnClick, and
 * the list records it as selected, runs the row's own delegates, then the list's change delegate.
 * The scroll position is a 0 to 1 fraction mirrored to an optional slider; Clear and RemoveItem
 * destroy the rows they drop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityForms;

/// <summary>
/// A scrolling list of rows; a press on a row selects it and runs the list's delegate.
/// </summary>
public class UIScrollList : AutoSpriteControlBase
{
	public Vector2 viewableArea;

	public bool touchScroll = true;

	public bool Reserve;

	public bool ListDrag = true;

	public float LineHeight;

	public float itemSpacing;

	public string SelectStyle = string.Empty;

	public bool AutoScroll;

	/// <summary>The list's slider, if it has one; it follows ScrollPosition.</summary>
	public UISlider slider;

	protected List<UIListItemContainer> m_Items = new List<UIListItemContainer>();

	protected Dictionary<int, Rect> m_ColumnRects = new Dictionary<int, Rect>();

	protected UIListItemContainer m_SelectedItem;

	protected float m_fScrollPos;

	public int Count
	{
		get
		{
			return this.m_Items.Count;
		}
	}

	public UIListItemContainer SelectedItem
	{
		get
		{
			return this.m_SelectedItem;
		}
		set
		{
			this.m_SelectedItem = value;
		}
	}

	public float ScrollPosition
	{
		get
		{
			return this.m_fScrollPos;
		}
		set
		{
			// Clamping keeps the value in 0..1, so 1.4 becomes 1 and -0.2 becomes 0; the slider
			// gets the clamped value, not the raw one.
			this.m_fScrollPos = Mathf.Clamp01(value);
			if (this.slider != null)
			{
				this.slider.Value = this.m_fScrollPos;
			}
		}
	}

	/// <summary>
	/// Read-only second name for the same clamped position.
	/// </summary>
	public float scrollPos
	{
		get
		{
			return this.m_fScrollPos;
		}
	}

	/// <summary>
	/// Where a column's control sits in a row.
	/// </summary>
	public void SetColumnRect(int column, Rect rc)
	{
		this.m_ColumnRects[column] = rc;
	}

	/// <summary>
	/// The anchor and font size are taken but not stored; only the rectangle is kept.
	/// </summary>
	public void SetColumnRect(int column, Rect rc, SpriteText.Anchor_Pos anchor, float fontSize)
	{
		this.SetColumnRect(column, rc);
	}

	public void SetColumnRect(int column, int x, int y, int w, int h, SpriteText.Anchor_Pos anchor = SpriteText.Anchor_Pos.Upper_Left, float fontSize = 0f)
	{
		this.SetColumnRect(column, new Rect(x, y, w, h));
	}

	public UIListItemContainer GetItem(int index)
	{
		if (index < 0 || index >= this.m_Items.Count)
		{
			return null;
		}
		return this.m_Items[index];
	}

	public UIListItemContainer GetSelectItem()
	{
		return this.m_SelectedItem;
	}

	/// <summary>
	/// Selects the row from code; as a press does, the list's delegate runs (not the row's own).
	/// </summary>
	public void SetSelectedItem(int index)
	{
		// An index out of range sets the selection to null, dropping any earlier one, and the
		// delegate does not run.
		this.m_SelectedItem = this.GetItem(index);
		if (this.m_SelectedItem != null && this.changeDelegate != null)
		{
			this.changeDelegate(this);
		}
	}

	public void ScrollListTo(float pos)
	{
		this.ScrollPosition = pos;
	}

	public void ResizeViewableArea(float w, float h)
	{
		this.viewableArea = new Vector2(w, h);
	}

	public virtual void Clear()
	{
		for (int i = 0; i < this.m_Items.Count; i++)
		{
			if (this.m_Items[i] != null)
			{
				Object.Destroy(this.m_Items[i].gameObject);
			}
		}
		this.m_Items.Clear();
		this.m_SelectedItem = null;
		this.m_fScrollPos = 0f;
	}

	public void AddItem(UIListItemContainer item)
	{
		this.InsertItem(this.m_Items.Count, item);
	}

	public void InsertItem(int index, UIListItemContainer item)
	{
		// A bad index appends instead: with three rows, index -1 or 7 inserts at position 3.
		if (index < 0 || index > this.m_Items.Count)
		{
			index = this.m_Items.Count;
		}
		item.list = this;
		item.transform.parent = base.transform;
		this.m_Items.Insert(index, item);
		// Rows after the insert point shift down by one, so their indexes are rewritten.
		this.RenumberItems();
	}

	public void RemoveItem(int index)
	{
		this.RemoveItem(index, true);
	}

	public void RemoveItem(int index, bool destroy)
	{
		UIListItemContainer item = this.GetItem(index);
		if (item == null)
		{
			return;
		}
		// With destroy false the row object survives and stays the caller's to reuse or destroy.
		this.m_Items.RemoveAt(index);
		if (this.m_SelectedItem == item)
		{
			this.m_SelectedItem = null;
		}
		if (destroy)
		{
			Object.Destroy(item.gameObject);
		}
		this.RenumberItems();
	}

	/// <summary>
	/// Lays the rows out top to bottom, one line height (plus spacing) apart.
	/// </summary>
	public virtual void RepositionItems()
	{
		this.RenumberItems();
		for (int i = 0; i < this.m_Items.Count; i++)
		{
			// Rows go downward as negative y: with LineHeight 30 and itemSpacing 4, row 2 sits at
			// y = -68.
			this.m_Items[i].SetLocation(0f, -(float)i * (this.LineHeight + this.itemSpacing));
		}
	}

	protected void RenumberItems()
	{
		for (int i = 0; i < this.m_Items.Count; i++)
		{
			this.m_Items[i].index = i;
		}
	}

	/// <summary>
	/// Makes an empty row under the list (not yet added).
	/// </summary>
	protected T CreateRow<T>(string name) where T : UIListItemContainer
	{
		GameObject go = new GameObject(name);
		// The row is parented and linked to the list but is not in m_Items, so the list neither
		// indexes nor lays it out until AddItem or InsertItem.
		go.transform.parent = base.transform;
		T row = go.AddComponent<T>();
		row.list = this;
		return row;
	}

	public virtual bool ClickItem(UIListItemContainer item)
	{
		if (!this.m_bVisible || !this.controlIsEnabled || item == null)
		{
			return false;
		}
		// The selection is set first, so handlers that call GetSelectItem see the clicked row.
		this.m_SelectedItem = item;
		item.RunOwnDelegates();
		if (this.changeDelegate != null)
		{
			this.changeDelegate(this);
		}
		return true;
	}

	public override string DescribeText()
	{
		List<string> rows = new List<string>();
		for (int i = 0; i < this.m_Items.Count; i++)
		{
			if (this.m_Items[i].Visible)
			{
				string text = this.m_Items[i].DescribeText();
				// Only visible rows are counted and shown; the selected one gets a star, e.g. "(2)
				// Sword | *Shield".
				rows.Add((this.m_Items[i] == this.m_SelectedItem) ? ("*" + text) : text);
			}
		}
		return string.Format("({0}) {1}", rows.Count, string.Join(" | ", rows.ToArray()));
	}
}
