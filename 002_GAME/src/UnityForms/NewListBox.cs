using System.Collections.Generic;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A list box whose rows are built from NewListItems: each column becomes a control of the row
	/// (label, button, picture, item picture or slider) holding the column's text, data and delegates.
	/// </summary>
	public class NewListBox : UIScrollList
	{
		public int ColumnNum = 32;

		public bool ReUse;

		public bool changeScrollPos;

		public bool ChangeLineHeight;

		public bool BACK_USE_NORMAL;

		public int LimitListNum;

		public int MaxNum;

		public int FreeLoadWaitCount;

		public EZValueChangedDelegate SlidePosChangeDelegate;

		protected EZValueChangedDelegate makeCompleteDelegate;

		protected EZValueChangedDelegate rightMouseDelegate;

		protected EZReUseScrollDelegate reUseScrollDelegate;

		protected List<KeyValuePair<int, NewListItem>> m_Reserved = new List<KeyValuePair<int, NewListItem>>();

		public void SetMakeCompleteDelegate(EZValueChangedDelegate del)
		{
			this.makeCompleteDelegate = del;
		}

		public void AddRightMouseDelegate(EZValueChangedDelegate del)
		{
			this.rightMouseDelegate = (EZValueChangedDelegate)System.Delegate.Combine(this.rightMouseDelegate, del);
		}

		public void AddReUseScrollDelegate(EZReUseScrollDelegate del)
		{
			this.reUseScrollDelegate = (EZReUseScrollDelegate)System.Delegate.Combine(this.reUseScrollDelegate, del);
		}

		public void SetReUseScrollDelegate(EZReUseScrollDelegate del)
		{
			this.reUseScrollDelegate = del;
		}

		public void SetColumnData(string path)
		{
		}

		public void BackButtonAniEnable(bool enable)
		{
		}

		public List<UIListItemContainer> GetItems()
		{
			return this.m_Items;
		}

		/// <summary>
		/// Items added while Reserve is on wait here until the list is next laid out.
		/// </summary>
		public int GetReserverItemCount()
		{
			return this.m_Reserved.Count;
		}

		/// <summary>
		/// With ReUse on, the list keeps only as many rows as fit its view; past that, rows are blank
		/// until the reuse-scroll delegate fills them.
		/// </summary>
		public bool IsReUseListItemsExcced()
		{
			if (!this.ReUse || this.LineHeight <= 0f)
			{
				return false;
			}
			int rowsInView = Mathf.CeilToInt(this.viewableArea.y / (this.LineHeight + this.itemSpacing)) + 1;
			return this.Count >= rowsInView;
		}

		/// <summary>
		/// Scrolls to a row and has the reuse-scroll delegate fill it.
		/// </summary>
		public void ReuseScrollImmediate(int index)
		{
			this.ScrollToItem(index, 0f);
			UIListItemContainer item = base.GetItem(index);
			if (item != null && this.reUseScrollDelegate != null)
			{
				this.reUseScrollDelegate(item, index);
			}
		}

		public void ScrollToItem(int index, float time)
		{
			if (this.Count > 1)
			{
				base.ScrollPosition = (float)index / (float)(this.Count - 1);
			}
		}

		public float MoverPosY()
		{
			float contentHeight = (float)this.Count * (this.LineHeight + this.itemSpacing);
			return base.scrollPos * Mathf.Max(0f, contentHeight - this.viewableArea.y);
		}

		public void Add(NewListItem item)
		{
			this.InsertAdd(this.Count + this.m_Reserved.Count, item);
		}

		public void InsertAdd(int index, NewListItem item)
		{
			if (this.Reserve)
			{
				this.m_Reserved.Add(new KeyValuePair<int, NewListItem>(index, item));
				return;
			}
			base.InsertItem(index, this.MakeRow(item));
		}

		/// <summary>
		/// Puts new contents into the row at index (or adds a row past the end).
		/// </summary>
		public void UpdateContents(int index, NewListItem item)
		{
			this.RemoveAdd(index, item);
		}

		public void RemoveAdd(int index, NewListItem item)
		{
			if (index >= 0 && index < this.Count)
			{
				bool selected = this.m_SelectedItem == base.GetItem(index);
				base.RemoveItem(index, true);
				base.InsertItem(index, this.MakeRow(item));
				if (selected)
				{
					this.m_SelectedItem = base.GetItem(index);
				}
			}
			else
			{
				base.InsertItem(this.Count, this.MakeRow(item));
			}
		}

		public void RemoveAddNew(int index, NewListItem item)
		{
			this.RemoveAdd(index, item);
		}

		public void UpdateAdd(int index, NewListItem item)
		{
			this.RemoveAdd(index, item);
		}

		public override void Clear()
		{
			this.m_Reserved.Clear();
			base.Clear();
		}

		public override void RepositionItems()
		{
			for (int i = 0; i < this.m_Reserved.Count; i++)
			{
				base.InsertItem(this.m_Reserved[i].Key, this.MakeRow(this.m_Reserved[i].Value));
			}
			this.m_Reserved.Clear();
			base.RepositionItems();
			if (this.makeCompleteDelegate != null)
			{
				this.makeCompleteDelegate(this);
			}
		}

		protected UIListItemContainer MakeRow(NewListItem item)
		{
			ListBoxItem row = base.CreateRow<ListBoxItem>(string.Format("{0}_item", base.name));
			row.Data = item.Data;
			row.controlIsEnabled = item.m_bEnable;
			row.SetTextureKey(item.m_strBackImgKey);
			row.SetValueChangedDelegate(item.m_ClickDelegate);
			row.SetMouseDownDelegate(item.m_DownDelegate);
			for (int i = 0; i < item.ColumnCount; i++)
			{
				row.SetElement(i, this.MakeElement(row, i, item.GetData(i)));
			}
			return row;
		}

		protected AutoSpriteControlBase MakeElement(UIListItemContainer row, int column, NewListItem.NewListItemData columnData)
		{
			AutoSpriteControlBase element;
			GameObject go = new GameObject(string.Format("{0}_{1}", base.name, column));
			switch (columnData.kind)
			{
			case NewListItem.eCOLUMN_KIND.TEXT:
				if (columnData.clickDelegate != null || columnData.downDelegate != null)
				{
					element = go.AddComponent<Button>();
				}
				else
				{
					element = go.AddComponent<Label>();
				}
				element.Text = columnData.text;
				break;
			case NewListItem.eCOLUMN_KIND.TEXTURE:
				element = go.AddComponent<DrawTexture>();
				element.SetTextureKey(columnData.textureKey);
				if (columnData.value > 0f)
				{
					element.width = columnData.value;
				}
				break;
			case NewListItem.eCOLUMN_KIND.ITEM:
			case NewListItem.eCOLUMN_KIND.SOLDIER:
				element = go.AddComponent<ItemTexture>();
				break;
			case NewListItem.eCOLUMN_KIND.SLIDER:
			{
				HorizontalSlider slider = go.AddComponent<HorizontalSlider>();
				slider.CallChangeDelegate = false;
				slider.Value = columnData.value;
				slider.CallChangeDelegate = true;
				element = slider;
				break;
			}
			case NewListItem.eCOLUMN_KIND.VALUE:
				if (columnData.value == 0f || columnData.value == 1f)
				{
					CheckBox check = go.AddComponent<CheckBox>();
					check.SetCheckState((int)columnData.value);
					element = check;
				}
				else
				{
					ItemTexture portrait = go.AddComponent<ItemTexture>();
					portrait.SetSolImageTexure(eCharImageType.SMALL, (int)columnData.value, -1);
					element = portrait;
				}
				break;
			default:
				if (columnData.clickDelegate == null && columnData.data == null)
				{
					Object.Destroy(go);
					return null;
				}
				element = go.AddComponent<Button>();
				break;
			}
			element.Data = columnData.data;
			element.controlIsEnabled = columnData.enable;
			element.AddValueChangedDelegate(columnData.clickDelegate);
			element.AddMouseDownDelegate(columnData.downDelegate);
			element.Visible = columnData.visible;
			return element;
		}
	}
}
