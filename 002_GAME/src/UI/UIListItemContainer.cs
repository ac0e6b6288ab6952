using System.Collections.Generic;
using UnityEngine;
using UnityForms;

/// <summary>
/// One row of a list: its index, its data and the controls (elements) of its columns.
/// </summary>
public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
	public int index;

	public UIScrollList list;

	protected List<AutoSpriteControlBase> m_Elements = new List<AutoSpriteControlBase>();

	public int GetIndex()
	{
		return this.index;
	}

	public AutoSpriteControlBase GetElement(int column)
	{
		if (column < 0 || column >= this.m_Elements.Count)
		{
			return null;
		}
		return this.m_Elements[column];
	}

	public void SetElement(int column, AutoSpriteControlBase element)
	{
		while (this.m_Elements.Count <= column)
		{
			this.m_Elements.Add(null);
		}
		this.m_Elements[column] = element;
		if (element != null)
		{
			element.transform.parent = base.transform;
		}
	}

	/// <summary>
	/// A press on the row selects it in its list, then the list's delegate runs.
	/// </summary>
	public override bool OnClick()
	{
		if (!this.m_bVisible || !this.controlIsEnabled)
		{
			return false;
		}
		if (this.list != null)
		{
			return this.list.ClickItem(this);
		}
		return base.OnClick();
	}

	/// <summary>
	/// Delegates set on the row itself (grid cells) run when the row is pressed.
	/// </summary>
	public void RunOwnDelegates()
	{
		if (this.mouseDownDelegate != null)
		{
			this.mouseDownDelegate(this);
		}
		if (this.changeDelegate != null)
		{
			this.changeDelegate(this);
		}
	}

	public override string DescribeText()
	{
		List<string> texts = new List<string>();
		if (this.m_strText.Length > 0)
		{
			texts.Add(this.m_strText);
		}
		for (int i = 0; i < this.m_Elements.Count; i++)
		{
			AutoSpriteControlBase element = this.m_Elements[i];
			if (element != null && element.Visible)
			{
				string text = element.DescribeText();
				if (text.Length > 0 && element is UnityForms.Label)
				{
					texts.Add(text);
				}
			}
		}
		return string.Join(" ", texts.ToArray());
	}
}
