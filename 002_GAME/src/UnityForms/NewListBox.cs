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

		protected List<string> m_ColumnTypes = new List<string>();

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

		/// <summary>
		/// Loads the column layout Resources/UI/&lt;path&gt;.txt (path given with the bundle extension):
		/// a control type per column, one a line. Rows added from now on are built by it.
		/// </summary>
		public void SetColumnData(string path)
		{
			string addPath = NrTSingleton<UIDataManager>.Instance.AddFilePath;
			string file = path.EndsWith(addPath) ? path.Substring(0, path.Length - addPath.Length) : path;
			TextAsset columns = Resources.Load("UI/" + file) as TextAsset;
			if (columns == null)
			{
				Debug.LogError("NewListBox: no column data UI/" + file);
				return;
			}
			this.SetColumnTypes(columns.text.Split('\n'));
		}

		/// <summary>
		/// The column layout: a control type per column ("Label", "Button", "DrawTexture", ...).
		/// Every row has a control for each column, filled or not.
		/// </summary>
		public void SetColumnTypes(string[] types)
		{
			this.m_ColumnTypes.Clear();
			for (int i = 0; i < types.Length; i++)
			{
				string type = types[i].Trim();
				if (type.Length > 0 && type[0] != '#')
				{
					this.m_ColumnTypes.Add(type);
				}
			}
			this.ColumnNum = this.m_ColumnTypes.Count;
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
			int columns = Mathf.Max(item.ColumnCount, this.m_ColumnTypes.Count);
			for (int i = 0; i < columns; i++)
			{
				row.SetElement(i, this.MakeElement(i, item.GetData(i)));
			}
			return row;
		}

		/// <summary>
		/// The control of a column: of the type the column layout gives (past the layout, of the
		/// type its contents need), filled with the column's text, picture or value.
		/// </summary>
		protected AutoSpriteControlBase MakeElement(int column, NewListItem.NewListItemData columnData)
		{
			string type = (column < this.m_ColumnTypes.Count) ? this.m_ColumnTypes[column] : NewListBox.ContentsType(columnData);
			if (type == null)
			{
				return null;
			}
			AutoSpriteControlBase element = NrTSingleton<UIBaseFileManager>.Instance.MakeControl(string.Format("{0}_{1}", base.name, column), type);
			if (element == null)
			{
				Debug.LogError(string.Format("NewListBox {0}: column {1} has unknown type {2}", base.name, column, type));
				return null;
			}
			switch (columnData.kind)
			{
			case NewListItem.eCOLUMN_KIND.TEXT:
				if (element is DrawTexture)
				{
					element.SetTextureKey(columnData.text);
				}
				else
				{
					element.Text = columnData.text;
				}
				break;
			case NewListItem.eCOLUMN_KIND.TEXTURE:
				element.SetTextureKey(columnData.textureKey);
				if (columnData.value > 0f)
				{
					element.width = columnData.value;
				}
				break;
			case NewListItem.eCOLUMN_KIND.SLIDER:
			{
				HorizontalSlider slider = element as HorizontalSlider;
				if (slider != null)
				{
					slider.CallChangeDelegate = false;
					slider.Value = columnData.value;
					slider.CallChangeDelegate = true;
				}
				break;
			}
			case NewListItem.eCOLUMN_KIND.VALUE:
				if (element is CheckBox)
				{
					((CheckBox)element).SetCheckState((int)columnData.value);
				}
				else if (element is ItemTexture)
				{
					((ItemTexture)element).SetSolImageTexure(eCharImageType.SMALL, (int)columnData.value, -1);
				}
				break;
			}
			element.Data = columnData.data;
			element.controlIsEnabled = columnData.enable;
			element.AddValueChangedDelegate(columnData.clickDelegate);
			element.AddMouseDownDelegate(columnData.downDelegate);
			element.Visible = columnData.visible;
			return element;
		}

		/// <summary>
		/// The control type a column's contents need where the list has no layout for it; null for
		/// a column with nothing in it.
		/// </summary>
		private static string ContentsType(NewListItem.NewListItemData columnData)
		{
			switch (columnData.kind)
			{
			case NewListItem.eCOLUMN_KIND.TEXT:
				return (columnData.clickDelegate != null || columnData.downDelegate != null) ? "Button" : "Label";
			case NewListItem.eCOLUMN_KIND.TEXTURE:
				return "DrawTexture";
			case NewListItem.eCOLUMN_KIND.ITEM:
			case NewListItem.eCOLUMN_KIND.SOLDIER:
				return "ItemTexture";
			case NewListItem.eCOLUMN_KIND.SLIDER:
				return "HorizontalSlider";
			case NewListItem.eCOLUMN_KIND.VALUE:
				return (columnData.value == 0f || columnData.value == 1f) ? "CheckBox" : "ItemTexture";
			}
			return (columnData.clickDelegate == null && columnData.data == null) ? null : "Button";
		}
	}
}
