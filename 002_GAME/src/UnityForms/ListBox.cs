using System.Collections.Generic;
using UnityEngine;

namespace UnityForms
{
	/// <summary>
	/// A list of ListItems laid out in column rectangles.
	/// </summary>
	public class ListBox : UIScrollList
	{
		public int ColumnNum;

		public bool UseColumnRect;

		public bool AutoListBox;


		public void Add(ListItem item)
		{
			ListBoxItem row = base.CreateRow<ListBoxItem>(string.Format("{0}_item", base.name));
			row.Data = item;
			item.FillRow(row, base.name);
			base.AddItem(row);
		}
	}
}
