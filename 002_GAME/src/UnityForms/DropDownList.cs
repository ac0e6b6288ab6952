using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A drop-down: a list of entries, one of them selected; pressing one runs the delegate.
	/// Forms also look it up as the ListBox it drops down.
	/// </summary>
	public class DropDownList : ListBox
	{
		protected int m_nViewCount;

		/// <summary>
		/// The list that drops down; the drop-down is its own list.
		/// </summary>
		public UIScrollList _ListBox
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// An entry shown as the text, its row's data a ListItem keyed by the value given.
		/// </summary>
		public void AddItem(string text, object data)
		{
			ListItem item = new ListItem();
			item.Key = data;
			item.SetColumnStr(0, text);
			base.Add(item);
		}

		public void SetViewArea(int count)
		{
			this.m_nViewCount = count;
		}

		public void SetVisible(bool visible)
		{
			this.Visible = visible;
		}

		public void ResizeViewableArea()
		{
			this.viewableArea = new Vector2(this.width, this.LineHeight * (float)this.m_nViewCount);
		}

		/// <summary>
		/// Selects the first entry; set from code, it runs no delegate (a press does).
		/// </summary>
		public void SetFirstItem()
		{
			this.SetIndex(0);
		}

		public void SetIndex(int index)
		{
			if (base.GetItem(index) != null)
			{
				this.m_SelectedItem = base.GetItem(index);
			}
		}

		public object GetSelectItemData()
		{
			return (this.m_SelectedItem == null) ? null : this.m_SelectedItem.Data;
		}
	}
}
